/*
 * Checks presentation: the intro cinematic's camera, fade and delayed instruction, the effect and
 * sound managers, the global font, and two animator state behaviours. Three of the four tests skip
 * Level and build only the objects they need with Level.Make and AddComponent, and the manager
 * test steps one frame before using the managers' Instance.
 */
using FENRARA;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PresentationTests : Scene
{
    [Fact]
    public void IntroPlacesItsCameraFadesAndShowsTheInstructionLaterOrOnSkip()
    {
        Level level = new Level("bike");
        // Timing of the intro: at 0.5 s the cinematic camera is placed and playing with no fade;
        // by 1.1 s the fade is on but the instruction is still empty; and by 1.3 s the instruction
        // appears.
        Run(0.5f);
        Assert.Equal(new Vector3(0, 0, -20), level.cinematic.points.position);
        Assert.True(level.cinematic.cinamaticCameraAnimator.GetCurrentAnimatorStateInfo(0).IsName("IntroScene"));
        Assert.False(level.cinematic.cameraFader.GetBool("Fade"));
        Run(0.6f);
        Assert.True(level.cinematic.cameraFader.GetBool("Fade"));
        Assert.Equal("", level.instructionText.text);
        Run(0.2f);
        Assert.Equal("Destroy the enemy robot and the tower", level.instructionText.text);

        Host.Clear();
        level = new Level("bike");
        Run(0.1f);
        // Skip brings the instruction forward, so it shows one frame later instead of after the
        // full intro.
        level.cinematic.Skip();
        Run(0.02f);
        Assert.Equal("Destroy the enemy robot and the tower", level.instructionText.text);
    }

    [Fact]
    public void EffectsAndSoundsPlayAtAPointReplaceInactiveEffectsAndStop()
    {
        EffectsManager effects = Level.Make("Effects").AddComponent<EffectsManager>();
        SoundManager sounds = Level.Make("Sounds").AddComponent<SoundManager>();
        AudioSource blast = sounds.gameObject.AddComponent<AudioSource>();
        ParticleSystem original = Level.Make("Blast").AddComponent<ParticleSystem>();
        effects.blast = original;
        Run(0.02f);
        // While its object is usable, PlayEffect keeps the same instance and moves it to the
        // point. After the effect's parent is deactivated, the ref field is replaced by a
        // different instance that is active and playing at the new point, which is why the field
        // is passed by ref.
        EffectsManager.Instance.PlayEffect(ref effects.blast, new Vector3(1, 2, 3));
        Assert.Same(original, effects.blast);
        Assert.True(original.isPlaying);
        Assert.Equal(new Vector3(1, 2, 3), original.transform.position);
        EffectsManager.Instance.StopEffect(ref effects.blast);
        Assert.False(original.isPlaying);

        original.transform.parent = Level.Make("Enemy").transform;
        original.transform.parent.gameObject.SetActive(false);
        EffectsManager.Instance.PlayEffect(ref effects.blast, Vector3.up);
        Assert.NotSame(original, effects.blast);
        Assert.True(effects.blast.gameObject.activeInHierarchy && effects.blast.isPlaying);
        Assert.Equal(Vector3.up, effects.blast.transform.position);

        // Playing the same source twice still leaves it playing, and StopEffect then stops it.
        SoundManager.Instance.PlayEffect(blast);
        SoundManager.Instance.PlayEffect(blast);
        Assert.True(blast.isPlaying);
        SoundManager.Instance.StopEffect(ref blast);
        Assert.False(blast.isPlaying);
    }

    [Fact]
    public void GlobalFontGoesToEveryActiveText()
    {
        Font font = new Font();
        Text shown = Level.Make("Shown").AddComponent<Text>();
        Text hidden = Level.Make("Hidden").AddComponent<Text>();
        // The deactivated text keeps its null font, so ApplyGlobalFont reaches only active texts.
        hidden.gameObject.SetActive(false);
        TextSettings settings = Level.Make("Settings").AddComponent<TextSettings>();
        settings.globalFontStyle = font;
        settings.ApplyGlobalFont();
        Assert.Same(font, shown.font);
        Assert.Null(hidden.font);
    }

    [Fact]
    public void StateBehavioursWriteTheirBoolAndPushTheBodyWhileInTheirState()
    {
        GameObject body = Level.Make("Robot");
        body.transform.rotation = Quaternion.Euler(0, 90, 0);
        Rigidbody rigid = body.AddComponent<Rigidbody>();
        StatesManager states = body.AddComponent<StatesManager>();
        Animator anim = body.AddComponent<Animator>();
        // Both behaviours sit on the "Dodge" state. The body is turned 90°, so the local forward
        // push of 2 becomes world velocity (2, 0, 0). Entering the state sets the bool and the
        // override and clears the earlier (0, 0, 3) velocity.
        ChangeStateBool dodging = new ChangeStateBool { stateName = "Dodging", state = true, resetOnExit = true };
        anim.AddBehaviour("Dodge", dodging);
        anim.AddBehaviour("Dodge", new OverrideForces { directionToAdd = Vector3.forward, forceAmount = 2, time = 0.5f });
        rigid.velocity = new Vector3(0, 0, 3);

        anim.Play("Dodge");
        Assert.True(anim.GetBool("Dodging"));
        Assert.True(states.states.onOverride);
        Assert.Equal(Vector3.zero, rigid.velocity);
        Run(0.2f);
        Assert.Equal(new Vector3(2, 0, 0), rigid.velocity);
        Run(0.4f);
        // After 0.6 s, past the behaviour's time of 0.5 s, a zeroed velocity stays zero, so the
        // push has ended.
        rigid.velocity = Vector3.zero;
        Run(0.1f);
        Assert.Equal(Vector3.zero, rigid.velocity);

        // Leaving for "Idle" clears the override and, through resetOnExit, the bool. Entering
        // "Dodge" again sets the bool again.
        anim.Play("Idle");
        Assert.False(states.states.onOverride);
        Assert.False(anim.GetBool("Dodging"));
        anim.Play("Dodge");
        Assert.True(anim.GetBool("Dodging"));
    }
}
