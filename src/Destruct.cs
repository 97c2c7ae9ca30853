using UnityEngine;

public class Destruct : MonoBehaviour
{
    public float Timer;
    public GameObject Obj;
    // Start is called before the first frame update
    void Start()
    {
        // With Obj assigned, only that object is destroyed after Timer seconds and this one stays.
        if (Obj != null)
        {
            Destroy(Obj, Timer);
        }
        else
        {
            Destroy(gameObject, Timer);
        }
    }
}
