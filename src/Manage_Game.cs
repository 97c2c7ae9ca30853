/*
 * Runs level flow as a scene-wide singleton. Start publishes MG and shows the current level.
 * ChangeLevel hides every entry of GameLevels and shows the one for level. Update counts down a
 * per-level timer that advances levels on its own. Player_Controller and Player_Trigger_Ground
 * reach it through MG to bump level, swap music and toggle backgrounds. ChangeLevel reads
 * Player_Controller.PC, which that class sets in Awake, so for objects present at scene load the
 * player already exists when Start runs here.
 */
using UnityEngine;
using UB.Simple2dWeatherEffects.Standard;
using UnityEngine.U2D;

public class Manage_Game : MonoBehaviour
{
    public static Manage_Game MG;

    public D2FogsPE effectBase;
    public SpriteShapeRenderer[] InicioSprite;
    public GameObject FONDOS;

    public GameObject[] GameLevels;
    public Transform SpawnPoint;
    public GameObject ArbolesCerca;
    public GameObject[] LASTLEVEL;

    public float timer = 0;

    public int level;

    //MUSICA
    public AudioSource MYmusic;
    public AudioClip[] TEMASFONDO;

    public AudioSource MYSteps;
    // Start is called before the first frame update
    void Start()
    {
        MG = this;
        // Shows whatever level holds at start, which is the intro setup when it is 0.
        ChangeLevel();
        Screen.SetResolution(1360, 768, true);
    }

    public void ChangeLevel ()
    {
        foreach (var item in GameLevels)
        {
            item.SetActive(false);
        }

        // Every level but 0 gets 25 seconds, resets the player to SpawnPoint and swaps to the regular backgrounds.
        if (level != 0)
        {
            timer = 25;
            Player_Controller.PC.Panda_Anim.SetTrigger("LevelChange");
            Player_Controller.PC.transform.position = SpawnPoint.position;
            InicioSprite[0].enabled = false;
            InicioSprite[1].enabled = false;
            FONDOS.SetActive(true);
        }

        // The clamp comes after the reset block, so a level of 5 or more still resets the player
        // and then shows GameLevels[4].
        if (level > 4)
        {
            level = 4;
        }

        switch (level)
        {
            case 0:
                FONDOS.SetActive(false);
                GameLevels[0].SetActive(true);
                InicioSprite[0].enabled = true;
                InicioSprite[1].enabled = true;
                break;
            case 1:
                GameLevels[1].SetActive(true);
                break;
            case 2:
                GameLevels[2].SetActive(true);
                break;
            case 3:
                // ArbolesCerca is switched on only here, and no branch of ChangeLevel switches it
                // off.
                ArbolesCerca.SetActive(true);
                GameLevels[3].SetActive(true);
                break;
            case 4:
                GameLevels[4].SetActive(true);
                break;
            default:
                break;
        }
    }
   

    void Update()
    {
        // F5 skips straight to the next level; F3 and F4 shift the fog drift by 0.1 for every
        // frame the key is held.
        if (Input.GetKeyDown(KeyCode.F5))
        {
            MG.level++;
            MG.ChangeLevel();
        }

        if (Input.GetKey(KeyCode.F3))
        {
            effectBase.HorizontalSpeed -= 0.1f;
        }

        if (Input.GetKey(KeyCode.F4))
        {
            effectBase.HorizontalSpeed += 0.1f;
        }


        if (level == 0)
            return;

        // timer counts down while a level is played; at 0 the next level gets 25 seconds, until level 3.
        timer -= Time.deltaTime;
        // Example: the timer expires on level 2, so level becomes 3 and gets 25 seconds. On level
        // 3 or 4 the timer stays at or below 0, and the message prints every frame.
        if (timer <= 0) 
        {
            if (level < 3)
            {
                timer = 25;
                level++;
                ChangeLevel();
            }
            else
            {
                print("FINAL DEL JUEGO");
            }
        }
    }
    public void ChangeMusic(int i)
    {
        MYmusic.Stop();
        // i indexes TEMASFONDO; the shown callers pass 0 and 1.
        MYmusic.clip = TEMASFONDO[i];
        MYmusic.Play();
    }

    public void TryPlaySteps () 
    {
        // Starts the step sound only when it is idle, so calls made every frame don't restart the
        // clip.
        if (!MYSteps.isPlaying)
            MYSteps.Play();
    }
}
