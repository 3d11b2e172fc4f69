// The effect scripts (issue 9) on the content that shows them: the battle camera, the pooled
// effects, the coin, skill 3 and the level-up text; the menu's spinning marker, gem label and
// second level panel; the effect-pack demo scenes and the Spine constraint base.
using System.Linq;
using PathologicalGames;
using Spine.Unity;
using UnityEngine;
using Xunit;

public class EffectTests : Play
{
    private class BoneConstraint : SkeletonUtilityConstraint
    {
        public override void DoUpdate() { }
    }

    [Fact]
    public void DemoSwitcherLoadsTheNextSceneAndTheBrowserStepsThroughItsEffects()
    {
        // The demo scene spawns its first effect as a root object named with "(Clone)", which is
        // visible after one frame.
        Engine.LoadScene("smoke_demo01");
        Engine.Frames(1);
        Assert.Contains(Engine.Roots, r => r.name == "smoke01_a(Clone)");
        Input.PressKey(KeyCode.DownArrow);
        Engine.Frames(1);
        // The filter keeps only "(Clone)" roots, so this single-element sequence also proves the
        // down arrow removed the previous effect, not just added the next.
        Assert.Equal(new[] { "embers01(Clone)" }, Engine.Roots.Select(r => r.name).Where(n => n.EndsWith("(Clone)")));
        Input.PressKey(KeyCode.UpArrow);
        Engine.Frames(1);
        Assert.Equal(new[] { "smoke01_a(Clone)" }, Engine.Roots.Select(r => r.name).Where(n => n.EndsWith("(Clone)")));

        // The select component takes the player to the third demo scene; the scene name and its
        // first clone are checked only after two frames.
        Tap("SmokeEmbersSceneSelect", "LoadSmokeDemo03");
        Engine.Frames(2);
        Assert.Equal("smoke_demo03", Engine.SceneName);
        Assert.Equal(new[] { "smoke03_a(Clone)" }, Engine.Roots.Select(r => r.name).Where(n => n.EndsWith("(Clone)")));
    }

    [Fact]
    public void ConstraintRegistersWithTheSkeletonAboveItWhileEnabled()
    {
        // The bone sits under the skeleton before the constraint is added, so an active child with
        // a constraint shows up in the skeleton's constraints list.
        var skeleton = new GameObject("skeleton").AddComponent<SkeletonUtility>();
        var bone = new GameObject("bone");
        bone.transform.parent = skeleton.transform;
        bone.AddComponent<SkeletonUtilityBone>();
        var constraint = bone.AddComponent<BoneConstraint>();
        Assert.Equal(new MonoBehaviour[] { constraint }, skeleton.constraints);
        // Deactivating the bone must take the constraint back out, leaving the list empty rather
        // than holding a stale entry.
        bone.SetActive(false);
        Assert.Empty(skeleton.constraints);
    }

    /// <summary>
    /// Searches every Transform by exact name, not just scene roots, and yields null when nothing
    /// matches; the tests use that null to show an effect was despawned.
    /// </summary>
    static GameObject Root(string name) => Engine.FindAll<Transform>().FirstOrDefault(t => t.name == name)?.gameObject;

    [Fact]
    public void ALevelUpFlashesAndScrollsItsEffectThenClearsItAndItsText()
    {
        Arrive("GamePlay");
        Assert.Equal(DepthTextureMode.Depth, Camera.main.depthTextureMode);
        // A grant this large guarantees at least one level-up, which spawns both the effect and
        // the floating level-up text.
        GameManager.Instance.ChangeExp(100000);
        Engine.Frames(2);
        var eff = Root("EffelevelUp");
        Assert.Equal("Effect", eff.GetComponent<Renderer>().sortingLayerName);
        Assert.True(eff.GetComponent<ParticleSystem>().isPlaying);
        var light = eff.transform.Find("light").GetComponent<Light>();
        var pillar = eff.transform.Find("pillar").GetComponent<Renderer>().material;
        // The light's intensity and the pillar's texture offset are captured right after spawn, so
        // the later checks compare against them.
        float lit = light.intensity, offset = pillar.GetTextureOffset("_MainTex").y;
        Engine.Frames(6);
        // Six frames later the flash must have dimmed by at least 0.3 but not dropped below 0.1.
        Assert.InRange(light.intensity, 0.1f, lit - 0.3f);
        Assert.True(pillar.GetTextureOffset("_MainTex").y > offset + 0.05f);
        Assert.NotNull(Root("levelup(Clone)"));
        Engine.Wait(1.2f);
        // Unity's overloaded == reports a destroyed object as null, which Assert.Null would not
        // see; so the light is gone after 1.2 s while the effect root remains.
        Assert.True(light == null);
        Assert.NotNull(Root("EffelevelUp"));
        Engine.Wait(1);
        Assert.Null(Root("levelup(Clone)"));
        Assert.Null(Root("EffelevelUp"));

        // At a time scale of 0.2, thirty frames are far too little scaled time for the light to be
        // removed, so it must still exist; its removal follows scaled time.
        Time.timeScale = 0.2f;
        GameManager.Instance.ChangeExp(1000000);
        Engine.Frames(30);
        Assert.NotNull(Root("EffelevelUp").transform.Find("light"));
    }

    [Fact]
    public void TheRocksWarningAndCrashClearThemselvesAndTheCoinAndSkill3Turn()
    {
        // ulskill3 is set while the loading screen runs, ahead of the battle scene that the
        // OnSkill3 tap below uses.
        Arrive("GamePlay", () => PlayerPrefs.SetInt("ulskill3", 1));
        var rock = PoolManager.Pools["enemy"].Spawn("Rock").GetComponent<RockControl>();
        // The rock lands four units to the right of the hero, close enough for its warning and
        // crash effects to play.
        rock.Init(PlayerControl.Instance.transform.position.x + 4, 1);
        Engine.Frames(1);
        Assert.NotNull(Root("EffRockInit"));
        Engine.Wait(1.55f);
        Assert.Null(Root("EffRockInit"));
        // The crash effect appears at a time set by the rock, so this polls up to 300 frames
        // instead of waiting a fixed time.
        for (int i = 0; i < 300 && Root("EffRock") == null; i++) Engine.Frame();
        var flash = Root("EffRock").transform.Find("light").GetComponent<Light>();
        Engine.Frames(2);
        Assert.InRange(flash.intensity, 0.1f, 6.5f);
        Engine.Wait(0.5f);
        // Half a second after the crash the light is destroyed (Unity null), and a second later
        // the whole effect is back in its pool.
        Assert.True(flash == null);
        Engine.Wait(1);
        Assert.Null(Root("EffRock"));
        Time.timeScale = 0.2f;
        // Spawned straight from the effect pool at a time scale of 0.2; twelve frames then leave
        // its light alive.
        var slowFlash = PoolManager.Pools["effect"].Spawn("EffRock").Find("light");
        Engine.Frames(12);
        Assert.True(slowFlash != null);
        // The time scale is put back to 1 so the coin and skill steps below run at normal speed.
        Time.timeScale = 1;

        var coin = PoolManager.Pools["item"].Spawn("gold");
        Engine.Frames(3);
        // Three frames after spawning, the coin has turned to 15 degrees about y, compared to
        // three decimals.
        Assert.Equal(15f, coin.eulerAngles.y, 3);
        Tap("InitUIPlayerControl", "OnSkill3");
        var wave = Root("Skill3Render").transform;
        float x = wave.position.x;
        Engine.Frames(3);
        Assert.Equal(-36f, wave.Find("sword").localEulerAngles.z, 3);
        // Besides the sword's tilt, the skill 3 wave must have travelled more than 0.3 along x in
        // those three frames.
        Assert.True(System.Math.Abs(wave.position.x - x) > 0.3f);
    }

    [Fact]
    public void TheMenusMarkerTurnsTheGemLabelReadsTheSaveAndThePanelSlidesAway()
    {
        Arrive("Menu");
        Tap("MenuControl", "Campain", "true");
        var xoay = MenuControl.Instance.EffXoay.transform;
        Assert.True(xoay.gameObject.activeInHierarchy);
        float z = xoay.eulerAngles.z;
        Engine.Frames(3);
        // The spinning marker turns by -6 degrees in z over three frames.
        Assert.Equal(z - 6, xoay.eulerAngles.z, 3);

        PlayerPrefs.SetFloat("gem", 12345);
        Tap("textControl", "Change");
        // A gem count of 12345 is shown in thousands with one decimal, as "12.3K".
        Assert.Equal("12.3K", MenuControl.Instance.TextGem[0].text);

        var panel = MenuControl.Instance.sllv2.GetComponent<UIMenuControl>();
        panel.Active();
        Assert.True(MenuControl.Instance.sllv2.activeSelf);
        Assert.Equal("OnUi", panel.animator.currentState);
        panel.DeActive();
        // DeActive does not hide the panel at once: it is still active after 0.3 s and inactive by
        // 0.6 s.
        Engine.Wait(0.3f);
        Assert.True(MenuControl.Instance.sllv2.activeSelf);
        Engine.Wait(0.3f);
        Assert.False(MenuControl.Instance.sllv2.activeSelf);
    }
}
