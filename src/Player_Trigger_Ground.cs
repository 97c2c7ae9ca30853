/*
 * Watches the player's ground trigger and turns contacts into game state. It sets onGround on
 * Player_Controller, hands out the fairy and raises the final cloud; on exit it bumps the level,
 * enables step sounds or changes music. Objects tagged BACKGROUNOBJECT are made solid while stood
 * on and turned back into triggers on exit.
 */
using UnityEngine;

public class Player_Trigger_Ground : MonoBehaviour
{
    public Player_Controller PC;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "getHada")
        {
            Player_Controller.PC.Hada.SetActive(true);
            Player_Controller.PC.withHada = true;
            
            // Destroying the pickup makes the fairy grant happen once.
            Destroy(collision.gameObject);
        }

        if (collision.tag == "NUBEFINAL")
        {
            collision.GetComponentInParent<FINAL_NUBE>().anim.SetTrigger("SUBE");
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "BACKGROUNOBJECT")
        {
            if (collision.GetComponent<Object_JumpOver>().Col2D.isTrigger)
            {
                PC.onGround = true;
                collision.GetComponent<Object_JumpOver>().Col2D.isTrigger = false;
            }
        }


        // Ignore-tagged colliders skip grounding here, but the exit handler has no such check and
        // still clears onGround for them.
        if (collision.tag == "Ignore")
            return;

        if (collision.tag != "Player" && collision.tag != "NOAFFECT")
        {
            PC.onGround = true;
            PC.onAttackJump = false;
        }

        
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "ChangeLevel")
        {
            Manage_Game.MG.level++;
            Manage_Game.MG.ChangeLevel();
        }

        if (collision.tag == "soundWalk")
        {
            Player_Controller.PC.canPlaySteps = true;
        }

        if (collision.tag == "moreSounds")
        {
            Manage_Game.MG.ChangeMusic(1);
        }

        if (collision.tag == "BACKGROUNOBJECT")
        {
            collision.GetComponent<Object_JumpOver>().Col2D.isTrigger = true;
        }
        // Leaving any one ground collider clears onGround even while another is still touched; the
        // next stay callback sets it again.
        if (collision.tag != "Player" && collision.tag != "NOAFFECT")
        {
            PC.onGround = false;
        }
    }
}
