/*
 * Shows Obj only while the player's StatusJumper equals ID, so objects with ID 0 and ID 1 swap
 * visibility on each jump. Obj defaults to this object.
 */
using UnityEngine;

public class Object_EntreEstados : MonoBehaviour
{
    public int ID;
    public GameObject Obj;

    void Start()
    {
        if (Obj == null) 
            Obj = this.gameObject;
    }

    void Update()
    {
        if (Player_Controller.PC.StatusJumper == this.ID)
        {
            if (!Obj.activeInHierarchy)
            {
                Obj.SetActive(true);
            }
        }
        else
        {
            if (Obj.activeInHierarchy)
            {
                Obj.SetActive(false);
            }
        }
    }
}
