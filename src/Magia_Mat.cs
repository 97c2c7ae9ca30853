/*
 * Fades Mat's color from Bases[0] to Bases[1] over duration seconds after each enable, and writes
 * the current color t to the material every frame.
 */
using UnityEngine;

public class Magia_Mat : MonoBehaviour
{

    public Material Mat;

    public Color t;

    public Color[] Bases;

    private float timer;
    public bool ChangeColor;
    public float duration = 2.5f;

    /// <summary>
    /// Each enable starts the fade again from Bases[0].
    /// </summary>
    private void OnEnable()
    {
        ChangeColor = true;
        timer = 0;
    }

    private void Update()
    {
        if (ChangeColor)
        {
            // Color.Lerp clamps timer to 0..1, so overshooting 1 just holds Bases[1]; with
            // duration 2.5, timer gains 0.4 per second and arrives after 2.5 seconds. Bases needs
            // at least two entries.
            t = Color.Lerp(Bases[0], Bases[1], timer);
            if (timer < 1)
            {
                timer += Time.deltaTime / duration;
            }
        }
        Mat.color = t;
    }

}
