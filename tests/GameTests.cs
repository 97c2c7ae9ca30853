// The jobs of the game, played frame by frame through the scenes that the example builds.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game's statics (Manage_Game.MG, Player_Controller.PC, the engine's frame) are shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Read through properties, so each access gets the statics of the scene loaded last.
    /// </summary>
    static Manage_Game MG => Manage_Game.MG;
    static Player_Controller PC => Player_Controller.PC;

    /// <summary>Loads the game and plays its first frame, with no key held, which runs every Start.</summary>
    static void Game()
    {
        Example.Open(1);
        Example.Play("");
    }

    static void Play(params string[] lines)
    {
        foreach (var line in lines)
            Example.Play(line);
    }

    /// <summary>
    /// Each empty line is one 0.1 s frame with no key held and no contact.
    /// </summary>
    static void Frames(int count) => Play(Enumerable.Repeat("", count).ToArray());

    static T Find<T>() where T : Object => Object.FindObjectsOfType<T>().FirstOrDefault();

    /// <summary>
    /// The indexes of the shown level objects among the five, so { 1 } means level 1 alone is
    /// active.
    /// </summary>
    static int[] ActiveLevels() => Enumerable.Range(0, 5).Where(i => MG.GameLevels[i].activeSelf).ToArray();

    [Fact]
    public void TitleScrollsRightAndEnterLoadsTheGame()
    {
        Example.Open(0);
        // Two 0.1 s frames on the title bring it to x 1, checked to three decimals.
        Play("", "");
        Assert.Equal(1, Find<Init>().transform.position.x, 3);
        // Engine.Scene is already 1 because Engine.Frame performs a requested scene load at the
        // end of the same frame.
        Play("Return");
        Assert.Equal(1, Engine.Scene);
        Assert.NotNull(Find<Manage_Game>());
    }

    [Fact]
    public void GameStartsAtLevelZero()
    {
        Game();
        Assert.Equal(new[] { 0 }, ActiveLevels());
        Assert.True(MG.InicioSprite.All(s => s.enabled));
        Assert.False(MG.FONDOS.activeSelf);
        // Compares the resolution and the full-screen flag as one tuple.
        Assert.Equal((1360, 768, true), (Screen.width, Screen.height, Screen.fullScreen));
    }

    [Fact]
    public void LevelExitAndF5AdvanceUpToLevelFour()
    {
        Game();
        Play("exit:ChangeLevel");
        Assert.Equal(new[] { 1 }, ActiveLevels());
        Assert.Equal(MG.SpawnPoint.position.x, PC.transform.position.x);
        Assert.True(PC.Panda_Anim.GetBool("LevelChange"));
        Assert.DoesNotContain(MG.InicioSprite, s => s.enabled);
        Assert.True(MG.FONDOS.activeSelf);
        Assert.False(MG.ArbolesCerca.activeSelf);
        // F5 is pressed only on every other frame, because GetKeyDown counts a key only when it
        // was not held the frame before. Held for two frames in a row, it would count once. These
        // two presses move from level 1 to level 3.
        Play("F5", "", "F5");
        Assert.Equal(new[] { 3 }, ActiveLevels());
        Assert.True(MG.ArbolesCerca.activeSelf);
        // Two more presses, again with a gap between them, reach level 4.
        Play("", "F5", "", "F5");
        Assert.Equal(4, MG.level);
        Assert.Equal(new[] { 4 }, ActiveLevels());
    }

    [Fact]
    public void TimerAdvancesEveryTwentyFiveSecondsThenEndsTheGame()
    {
        var output = new StringWriter();
        // print writes to Console, so the captured output holds the end message.
        System.Console.SetOut(output);
        Game();
        Play("exit:ChangeLevel");
        // After the level change, 245 frames are 24.5 s and leave the level at 1. Five more frames
        // make 25 s and level 2.
        Frames(245);
        Assert.Equal(1, MG.level);
        Frames(5);
        Assert.Equal(2, MG.level);
        Frames(251);
        Assert.Equal(3, MG.level);
        // The end message must be missing after these 245 frames and present after six more, with
        // the level still 3.
        Frames(245);
        Assert.DoesNotContain("FINAL DEL JUEGO", output.ToString());
        Frames(6);
        Assert.Contains("FINAL DEL JUEGO", output.ToString());
        Assert.Equal(3, MG.level);
    }

    [Fact]
    public void F3AndF4HeldChangeTheFogSpeed()
    {
        Game();
        Play("F3", "F3", "F3", "F4");
        // Three frames with F3 held and one with F4 leave the speed at -0.2.
        Assert.Equal(-0.2, MG.effectBase.HorizontalSpeed, 3);
    }

    [Fact]
    public void WalkingFacesTheWayAndPlaysStepsAfterSoundWalk()
    {
        Game();
        // Contacts come before Update in each frame, so the panda is grounded when D is read.
        // Moving right sets flipX.
        Play("stay:Ground D");
        Assert.Equal(5, PC._playerRigidbody.velocity.x);
        Assert.True(PC.GetComponent<SpriteRenderer>().flipX);
        Assert.True(PC.Panda_Anim.GetBool("Walking"));
        Assert.False(MG.MYSteps.isPlaying);
        // The steps start playing only after the feet leave soundWalk.
        Play("exit:soundWalk A", "stay:Ground A");
        Assert.Equal(-5, PC._playerRigidbody.velocity.x);
        Assert.False(PC.GetComponent<SpriteRenderer>().flipX);
        Assert.True(MG.MYSteps.isPlaying);
        Play("");
        Assert.Equal(0, PC._playerRigidbody.velocity.x);
        Assert.False(PC.Panda_Anim.GetBool("Walking"));
    }

    [Fact]
    public void JumpOnlyFromTheGroundSwapsTheTwoStates()
    {
        Game();
        // W without any ground contact does not jump, and the panda counts as falling.
        Play("W");
        Assert.Equal(0, PC.StatusJumper);
        Assert.True(PC.Panda_Anim.GetBool("Falling"));
        // Before any jump, state 0 is shown and state 1 is hidden.
        Assert.Contains("states=on/off", Example.Show());
        // Grounding comes first, then W with D gives the velocity (5, 8), from the playerVelocity
        // and playerJump set in the example's build.
        Play("stay:Ground", "W D");
        Assert.Equal((5f, 8f), (PC._playerRigidbody.velocity.x, PC._playerRigidbody.velocity.y));
        Assert.True(PC.onJumpState);
        Assert.Equal(1, PC.StatusJumper);
        Assert.False(PC.Panda_Anim.GetBool("Falling"));
        Play("");
        Assert.Contains("states=off/on", Example.Show());
        Play("W");
        Assert.False(PC.onJumpState);
        Assert.Equal(0, PC.StatusJumper);
    }

    [Fact]
    public void SpaceHoldsZenAndQRoarsForTimerSeconds()
    {
        Game();
        Play("Space");
        Assert.True(PC.ZEN.activeSelf);
        // The panda is moved to x 2 so the test can see the roar copy appear at the panda's
        // position.
        PC.transform.position = new Vector3(2, 1, 0);
        Play("Q");
        Assert.False(PC.ZEN.activeSelf);
        Assert.Equal(2, Find<Destruct>().transform.position.x);
        // The roar survives nine more 0.1 s frames and is gone three frames later.
        Frames(9);
        Assert.NotNull(Find<Destruct>());
        Frames(3);
        Assert.Null(Find<Destruct>());

        // A Destruct with Obj set destroys that object after one frame, while its own object
        // stays.
        var target = new GameObject("target");
        var holder = new GameObject("holder").AddComponent<Destruct>();
        holder.Obj = target;
        Frames(1);
        Assert.DoesNotContain(target.transform, Object.FindObjectsOfType<Transform>());
        Assert.Same(holder, Find<Destruct>());
    }

    [Fact]
    public void TheFairyPickedUpSwapsWorldsWithACooldownAndTheMagicFadesAnew()
    {
        Game();
        // E does nothing before the fairy is picked up.
        Play("E");
        Assert.False(PC.Hada_Anim.GetBool("Ilumina"));
        Assert.False(MG.LASTLEVEL[1].activeSelf);
        Play("enter:getHada");
        Assert.True(PC.Hada.activeSelf && PC.withHada);
        // Picking up the fairy takes the getHada collider out of the scene.
        Assert.DoesNotContain(Object.FindObjectsOfType<Collider2D>(), c => c.tag == "getHada");
        Play("E");
        Assert.True(PC.Hada_Anim.GetBool("Ilumina"));
        Assert.False(MG.FONDOS.activeSelf);
        Assert.True(MG.InicioSprite.All(s => s.enabled));
        Assert.Equal((false, true), (MG.LASTLEVEL[0].activeSelf, MG.LASTLEVEL[1].activeSelf));
        Assert.Equal("tema0", MG.MYmusic.clip.name);
        // An E two frames after the swap does not swap back: the cooldown is still running.
        Play("", "E");
        Assert.True(MG.LASTLEVEL[1].activeSelf);
        var magic = MG.LASTLEVEL[1].GetComponent<Magia_Mat>().Mat;
        // After 30 frames, the red of the magic color has risen to 1.
        Frames(30);
        Assert.Equal(1, magic.color.r);
        Play("E");
        Assert.True(MG.FONDOS.activeSelf);
        Assert.DoesNotContain(MG.InicioSprite, s => s.enabled);
        Assert.Equal((true, false), (MG.LASTLEVEL[0].activeSelf, MG.LASTLEVEL[1].activeSelf));
        Assert.Equal("tema1", MG.MYmusic.clip.name);
        // After the swap back and 13 idle frames, a new E starts the fade again from black, and
        // red is 0.04 three frames in.
        Frames(13);
        Play("E", "", "");
        Assert.Equal(0.04, magic.color.r, 3);
    }

    [Fact]
    public void LeavingMoreSoundsPlaysTheSecondTheme()
    {
        Game();
        Play("exit:moreSounds");
        Assert.Same(MG.TEMASFONDO[1], MG.MYmusic.clip);
        Assert.True(MG.MYmusic.isPlaying);
    }

    [Fact]
    public void FeetGroundOnAllButIgnoredTagsAndTouchJumpOverAndCloud()
    {
        Game();
        // Set by hand to check that only a grounding contact clears it.
        PC.onAttackJump = true;
        // The Ignore and NOAFFECT tags, and the panda's own Player capsule, do not ground the
        // feet.
        Play("stay:Ignore stay:NOAFFECT stay:Player");
        Assert.False(PC.onGround);
        Assert.True(PC.onAttackJump);
        Play("stay:Ground");
        Assert.True(PC.onGround);
        Assert.False(PC.onAttackJump);
        // Leaving NOAFFECT or Player does not lift the ground; only leaving Ground does.
        Play("exit:NOAFFECT exit:Player");
        Assert.True(PC.onGround);
        Play("exit:Ground");
        Assert.False(PC.onGround);

        var jumpOver = Find<Object_JumpOver>().Col2D;
        // Standing on the jump-over makes it solid and grounds the panda, and leaving it makes it
        // a trigger again.
        Play("stay:BACKGROUNOBJECT");
        Assert.False(jumpOver.isTrigger);
        Assert.True(PC.onGround);
        Play("exit:BACKGROUNOBJECT");
        Assert.True(jumpOver.isTrigger);
        Assert.False(PC.onGround);

        // Entering the cloud's NUBEFINAL child sets the cloud's SUBE bool.
        Play("enter:NUBEFINAL");
        Assert.True(Find<FINAL_NUBE>().anim.GetBool("SUBE"));
    }

    [Fact]
    public void ParallaxFollowsTheCameraByItsEffect()
    {
        Game();
        // The camera is at x 10, the layer starts at x 3 and the effect is 0.5.
        Assert.Equal(3 + 10 * 0.5f, Find<Parallax>().transform.position.x);
    }
}
