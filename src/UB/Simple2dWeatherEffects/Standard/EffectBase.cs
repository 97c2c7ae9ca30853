/*
 * A static cache of RenderTextures keyed by string and a static InsideRendering flag, shared by
 * every EffectBase and its subclasses.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UB.Simple2dWeatherEffects.Standard
{
	public class EffectBase : MonoBehaviour {

		public static Dictionary<string, RenderTexture> AlreadyRendered = new Dictionary<string, RenderTexture>();
		private static bool _insiderendering = false;

		public static bool InsideRendering { get { return _insiderendering; } set { _insiderendering = value; } }

	}

}
