// The engine's part: builds the title (scene 0) and the game (scene 1) as the editor's scenes would,
// with placeholders for the art, and plays one frame of 0.1 s per line of standard input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.U2D;
using UB.Simple2dWeatherEffects.Standard;

public static class Example
{
    /// <summary>
    /// The two state objects of scene 1, kept so that Show can print whether each one is visible.
    /// Build assigns them only when it builds scene 1.
    /// </summary>
    static Object_EntreEstados[] states;

    /// <summary>
    /// Prints the title scene, then plays one 0.1 s frame for each input line and prints after each
    /// frame, until input ends.
    /// </summary>
    static void Main()
    {
        Open(0);
        Console.WriteLine(Show());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Play(line);
            Console.WriteLine(Show());
        }
    }

    public static void Open(int scene)
    {
        // Build has to be set before Load, because Load empties the scene and then calls it to
        // fill scene N.
        Engine.Build = Build;
        Engine.Load(scene);
    }

    /// <summary>One frame: the line's key names are held, and enter:TAG, stay:TAG, exit:TAG touch the feet.</summary>
    public static void Play(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Words without a colon are key names, matched by Enum.TryParse, and an unknown name
        // throws. The query is lazy, so the ToList below parses every key before Frame runs, and a
        // bad word stops the line before any time passes.
        var keys = words.Where(w => !w.Contains(':')).Select(w => Enum.TryParse(w, out KeyCode key) ? key : throw new ArgumentException("no key " + w));
        Engine.Frame(0.1f, keys.ToList(), () =>
        {
            // Engine.Frame calls this after Start and before Update, so a contact counts in the
            // same frame as the keys. For example, "stay:Ground" splits into "stay" and "Ground"
            // and becomes the message OnTriggerStay2D, sent with the first active collider tagged
            // Ground.
            foreach (var contact in words.Where(w => w.Contains(':')).Select(w => w.Split(':')))
            {
                // Only colliders on active objects are found. The panda's own capsule carries the
                // Player tag, so "stay:Player" touches the feet with it. A tag with no active
                // collider skips the contact.
                var collider = All<Collider2D>().FirstOrDefault(c => c.tag == contact[1]);
                // The message goes to the first active Player_Trigger_Ground, and the ?. drops it
                // when there is none.
                if (collider != null)
                    All<Player_Trigger_Ground>().FirstOrDefault()?.gameObject.SendMessage("OnTrigger" + char.ToUpper(contact[0][0]) + contact[0][1..] + "2D", collider);
            }
        });
    }

    /// <summary>
    /// FindObjectsOfType returns only components of objects active in the hierarchy, so All never
    /// sees an inactive object.
    /// </summary>
    static T[] All<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>();

    static string On(bool value) => value ? "on" : "off";

    /// <summary>What a player would see after a frame.</summary>
    public static string Show()
    {
        if (Engine.Scene == 0)
            return $"title x={All<Init>()[0].transform.position.x:F2}";
        var mg = All<Manage_Game>()[0];
        var pc = All<Player_Controller>()[0];
        // Keeps the names of the panda's animator bools that are true, in this order.
        var panda = string.Join(",", new[] { "Walking", "Falling", "LevelChange" }.Where(pc.Panda_Anim.GetBool));
        // shown is the index of the first active level object, or -1 when all five are hidden.
        // Each state prints its Obj when it has one, else its own object, because state 0 has no
        // Obj.
        return $"game level={mg.level} shown={Array.FindIndex(mg.GameLevels, l => l.activeSelf)} timer={mg.timer:F1}"
            + $" fondos={On(mg.FONDOS.activeSelf)} start={On(mg.InicioSprite[0].enabled)} trees={On(mg.ArbolesCerca.activeSelf)}"
            + $" last={On(mg.LASTLEVEL[0].activeSelf)}/{On(mg.LASTLEVEL[1].activeSelf)} x={pc.transform.position.x:F2}"
            + $" vel={pc._playerRigidbody.velocity} flipX={pc.GetComponent<SpriteRenderer>().flipX} anim=[{panda}]"
            + $" ground={On(pc.onGround)} jumper={pc.StatusJumper} states={string.Join("/", states.Select(s => On(s.Obj?.activeSelf ?? s.gameObject.activeSelf)))}"
            + $" zen={On(pc.ZEN.activeSelf)} roars={All<Destruct>().Length} fairy={On(pc.Hada.activeSelf)}"
            + $" ilumina={On(pc.Hada_Anim.GetBool("Ilumina"))} music={mg.MYmusic.clip?.name ?? "-"} steps={On(mg.MYSteps.isPlaying)}"
            + $" fog={mg.effectBase.HorizontalSpeed:F1} jumpover={(All<Object_JumpOver>()[0].Col2D.isTrigger ? "trigger" : "solid")}"
            + $" cloud={On(All<FINAL_NUBE>()[0].anim.GetBool("SUBE"))} parallax={All<Parallax>()[0].transform.position.x:F2}"
            + $" magic={mg.LASTLEVEL[1].GetComponent<Magia_Mat>().Mat.color}";
    }

    /// <summary>
    /// Creates a scene object with the given tag and parent, adds one T and returns it. The
    /// object's name can differ from its tag.
    /// </summary>
    static T Make<T>(string name, string tag = "Untagged", Transform parent = null) where T : Component, new()
    {
        var gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.parent = parent;
        return gameObject.AddComponent<T>();
    }

    static void Build(int scene)
    {
        if (scene == 0)
        {
            Make<Init>("Title");
            return;
        }
        // The camera stands at x 10, and the parallax test expects 3 + 10 × 0.5 = 8 from it.
        Make<Camera>("Main Camera", "MainCamera").transform.position = new Vector3(10, 0, -10);

        var mg = Make<Manage_Game>("Manage_Game");
        mg.effectBase = Make<D2FogsPE>("Fog");
        mg.InicioSprite = new[] { Make<SpriteShapeRenderer>("Inicio"), Make<SpriteShapeRenderer>("Inicio") };
        mg.FONDOS = new GameObject("FONDOS");
        mg.GameLevels = Enumerable.Range(0, 5).Select(i => new GameObject("Level " + i)).ToArray();
        mg.SpawnPoint = new GameObject("SpawnPoint").transform;
        mg.SpawnPoint.position = new Vector3(-8, 1, 0);
        mg.ArbolesCerca = new GameObject("ArbolesCerca");
        // ArbolesCerca starts hidden, and the level test expects it to be shown from level 3.
        mg.ArbolesCerca.SetActive(false);
        // LASTLEVEL[1] carries the Magia_Mat, with a new material and two base colors from black
        // to white, and it starts hidden.
        var magic = Make<Magia_Mat>("LASTLEVEL 1");
        magic.Mat = new Material();
        magic.Bases = new[] { new Color(0, 0, 0, 1), new Color(1, 1, 1, 1) };
        mg.LASTLEVEL = new[] { new GameObject("LASTLEVEL 0"), magic.gameObject };
        magic.gameObject.SetActive(false);
        // Both audio sources sit on the manager's object, so only these fields tell them apart:
        // music first, steps second.
        mg.MYmusic = mg.gameObject.AddComponent<AudioSource>();
        mg.TEMASFONDO = new[] { new AudioClip { name = "tema0" }, new AudioClip { name = "tema1" } };
        mg.MYSteps = mg.gameObject.AddComponent<AudioSource>();

        var pc = Make<Player_Controller>("Panda", "Player");
        pc.gameObject.AddComponent<SpriteRenderer>();
        pc._playerRigidbody = pc.gameObject.AddComponent<Rigidbody2D>();
        pc.bCol2D = pc.gameObject.AddComponent<CapsuleCollider2D>();
        // The capsule is 1 wide and 2 high, so its bounds' extents are (0.5, 1, 0).
        pc.bCol2D.bounds.size = new Vector3(1, 2, 0);
        pc.Panda_Anim = pc.gameObject.AddComponent<Animator>();
        pc.playerVelocity = 5;
        pc.playerJump = 8;
        pc.ZEN = new GameObject("ZEN");
        pc.ZEN.SetActive(false);
        pc.Hada_Anim = Make<Animator>("Hada", parent: pc.transform);
        pc.Hada = pc.Hada_Anim.gameObject;
        pc.Hada.SetActive(false);
        // Made as an asset, so it stays out of the scene and out of FindObjectsOfType until it is
        // instantiated. Its Destruct timer is 1.
        pc.Rugido = new GameObject("Rugido", asset: true);
        pc.Rugido.AddComponent<Destruct>().Timer = 1;
        // The feet are a child of the panda, so they follow its active state, and they are given
        // the player directly.
        Make<Player_Trigger_Ground>("Feet", parent: pc.transform).PC = pc;

        // One collider for each contact tag, each on an object named after its tag, so Play can
        // touch the feet with any of them.
        foreach (var tag in new[] { "Ground", "ChangeLevel", "soundWalk", "moreSounds", "getHada", "Ignore", "NOAFFECT" })
            Make<Collider2D>(tag, tag);
        var cloud = Make<FINAL_NUBE>("FINAL_NUBE");
        cloud.anim = cloud.gameObject.AddComponent<Animator>();
        // NUBEFINAL is a child of the cloud, so hiding the cloud also hides it.
        Make<Collider2D>("NUBEFINAL", "NUBEFINAL", cloud.transform);
        var jumpOver = Make<PolygonCollider2D>("BACKGROUNOBJECT", "BACKGROUNOBJECT");
        // The jump-over outline starts as a trigger, and its Object_JumpOver is given this same
        // collider.
        jumpOver.isTrigger = true;
        jumpOver.gameObject.AddComponent<Object_JumpOver>().Col2D = jumpOver;

        // State 0 keeps the default ID and has no Obj. State 1 has ID 1 and shows a separate
        // sprite object.
        states = new[] { Make<Object_EntreEstados>("Estado 0"), Make<Object_EntreEstados>("Estado 1") };
        states[1].ID = 1;
        states[1].Obj = new GameObject("Estado 1 sprite");
        // The parallax layer starts at x 3 with parallaxEffect 0.5.
        var sky = Make<Parallax>("Parallax");
        sky.gameObject.AddComponent<SpriteRenderer>();
        sky.transform.position = new Vector3(3, 0, 0);
        sky.parallaxEffect = 0.5f;
    }
}
