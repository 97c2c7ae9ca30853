// Stand-in for the Simple2dWeatherEffects fog image effect, a renderer: it draws nothing and only
// holds the speed that the game's keys change.
namespace UB.Simple2dWeatherEffects.Standard
{
    public class D2FogsPE : EffectBase
    {
        public float HorizontalSpeed;
    }
}
