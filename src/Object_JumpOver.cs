/*
 * Holds the PolygonCollider2D that Player_Trigger_Ground switches between trigger and solid as the
 * player touches it.
 */
using UnityEngine;

public class Object_JumpOver : MonoBehaviour
{
    public PolygonCollider2D Col2D;

    void Updsate()
    {
        if (!Player_Controller.PC.onGround)
        {
            Col2D.isTrigger = false;
        }
        else
        {
            Col2D.isTrigger = true;
        }
       
    }
}
