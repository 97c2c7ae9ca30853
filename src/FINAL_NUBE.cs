/*
 * Exposes the Animator that Player_Trigger_Ground fires the SUBE trigger on.
 */
using UnityEngine;

public class FINAL_NUBE : MonoBehaviour
{
    public Animator anim;
}
