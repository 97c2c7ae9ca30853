/*
 * Holds a single inspector-set State flag for its object.
 */
using UnityEngine;

public class Level_Object_JumpState : MonoBehaviour
{
    public bool State; 
}
