/*
 * Slides its object right at velocity units per second, independent of frame rate, and loads build
 * scene index 1 when Return is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Init : MonoBehaviour
{
    public float velocity = 5f;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            SceneManager.LoadScene(1);
        }

        this.transform.Translate(Vector3.right * Time.deltaTime * velocity);
    }
}
