/*
 * Drives the player each frame from keyboard input and publishes itself as PC in Awake for other
 * scripts. Update handles jumping, the fairy toggle and spawned effects, then calls MovePlayer to
 * set horizontal velocity and walking animation. onGround is not set here: Player_Trigger_Ground
 * writes it from trigger contacts, and this class uses it to gate jumping, the falling animation
 * and steps. The fairy toggle reaches into Manage_Game.MG to swap backgrounds, last-level objects
 * and music.
 */
using UnityEngine;

public class Player_Controller : MonoBehaviour
{
    public static Player_Controller PC;

    public bool onJumpState;
    public bool onAttractState;
    public bool onAlive;
    public bool onAttackJump;

    public int StatusJumper;
    public bool HadaIlumina;
    public float HadaTimer;
    public float coyoteTime;

    public Animator Panda_Anim;
    public Animator Hada_Anim;

    public bool onGround;
    public Rigidbody2D _playerRigidbody;
    public CapsuleCollider2D bCol2D;
    public float playerVelocity;
    public float playerJump;
    public float CPtoGround;
    private SpriteRenderer _renderer;

    public GameObject ZEN;
    public GameObject Rugido;
    public bool canPlaySteps;

    //HADAS
    public GameObject Hada;
    public bool withHada;
    public bool onPandaAlive = true;
    void Awake()
    {
        // Half the capsule's world-space height.
        CPtoGround = bCol2D.bounds.extents.y;
        _renderer = GetComponent<SpriteRenderer>();
        PC = this;
    }


    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.W) && onGround)
        {
            Jump();
            // Each grounded jump toggles StatusJumper between 0 and 1, which Object_EntreEstados
            // compares against its ID.
            onJumpState = !onJumpState;
            if (StatusJumper == 0)
            {
                StatusJumper = 1;
            }
            else
            {
                StatusJumper = 0;
            }
        }

        Panda_Anim.SetBool("Falling", !onGround);

        ZEN.SetActive(Input.GetKey(KeyCode.Space));

        if (Input.GetKeyDown(KeyCode.Q))
        {
            Instantiate(Rugido, transform.position, transform.rotation);
        }

        // Needs the fairy picked up and the 1.25 second cooldown run out; each press flips between
        // the two world states.
        if (Input.GetKeyDown(KeyCode.E) && HadaTimer <= 0 && withHada)
        {
            print("Arroja el hada");

            HadaIlumina = true;
            Hada_Anim.SetTrigger("Ilumina");
            HadaTimer = 1.25f; 
            onPandaAlive = !onPandaAlive;
            Manage_Game.MG.FONDOS.SetActive(onPandaAlive);

            // When the panda is not alive, this shows the intro sprites, LASTLEVEL[1] and track 0;
            // the other branch restores LASTLEVEL[0] and track 1.
            if (!onPandaAlive)
            {
                Manage_Game.MG.InicioSprite[0].enabled = true;
                Manage_Game.MG.InicioSprite[1].enabled = true;
                Manage_Game.MG.LASTLEVEL[0].SetActive(false);
                Manage_Game.MG.LASTLEVEL[1].SetActive(true);
                Manage_Game.MG.ChangeMusic(0);
            }
            else
            {
                Manage_Game.MG.InicioSprite[0].enabled = false;
                Manage_Game.MG.InicioSprite[1].enabled = false;
                Manage_Game.MG.LASTLEVEL[0].SetActive(true);
                Manage_Game.MG.LASTLEVEL[1].SetActive(false);
                Manage_Game.MG.ChangeMusic(1);
            }
        }

        if (HadaTimer > 0)
        {
            HadaTimer -= Time.deltaTime;
        }

        MovePlayer();
    }

    private void MovePlayer()
    {
        if (Input.GetAxisRaw("Horizontal") > 0)
        {
            // flipX is true while moving right and false while moving left; with no input the last
            // facing stays.
            _renderer.flipX = true;
        }
        else if (Input.GetAxisRaw("Horizontal") < 0)
        {
            _renderer.flipX = false;
        }

        // Steps play only when grounded and after a soundWalk exit has set canPlaySteps.
        if (Input.GetAxisRaw("Horizontal") != 0 && canPlaySteps && onGround)
        {
            Manage_Game.MG.TryPlaySteps();
        }

        var moveBy = Input.GetAxisRaw("Horizontal");

        if (moveBy != 0)
        {
            if (!Panda_Anim.GetBool("Walking"))
            {
                Panda_Anim.SetBool("Walking",true);
            }
        }
        else
        {
            if (Panda_Anim.GetBool("Walking"))
            {
                Panda_Anim.SetBool("Walking",false);
            }
        }

        // On keys the raw axis gives -1, 0 or 1, so speed is playerVelocity with no acceleration;
        // y is kept so gravity and jumps still act.
        _playerRigidbody.velocity = new Vector2(moveBy * playerVelocity, _playerRigidbody.velocity.y);
    }

    private void Jump()
    {
        // MovePlayer replaces x later in the same Update, so only the vertical jump speed survives
        // and horizontal input carries through the jump.
        _playerRigidbody.velocity = new Vector2(0, playerJump); 
    }
}
