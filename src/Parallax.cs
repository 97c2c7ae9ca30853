using UnityEngine;

/// <summary>
/// Moves the sprite by a fraction of the camera's x.
/// </summary>
public class Parallax : MonoBehaviour
{
    private float length;
    private float startpos;

    public GameObject cam;
    /// <summary>
    /// 0 keeps the sprite fixed in the world and 1 makes it follow the camera; at 0.5 and camera x
    /// 10 it shifts by 5.
    /// </summary>
    public float parallaxEffect;

    // Start is called before the first frame update
    void Start()
    {
        startpos = transform.position.x;
        // length is measured here but is not used below.
        length = GetComponent<SpriteRenderer>().bounds.size.x;
        // Overrides any camera set in the Inspector with the main camera.
        cam = Camera.main.gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        float distance = cam.transform.position.x * parallaxEffect;
        transform.position = new Vector3(startpos + distance, transform.position.y, transform.position.z);
    }
}
