using System.Linq;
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
        Engine.LoadScene("smoke_demo01");
        Engine.Frames(1);
        Assert.Contains(Engine.Roots, r => r.name == "smoke01_a(Clone)");
        Input.PressKey(KeyCode.DownArrow);
        Engine.Frames(1);
        Assert.Equal(new[] { "embers01(Clone)" }, Engine.Roots.Select(r => r.name).Where(n => n.EndsWith("(Clone)")));
        Input.PressKey(KeyCode.UpArrow);
        Engine.Frames(1);
        Assert.Equal(new[] { "smoke01_a(Clone)" }, Engine.Roots.Select(r => r.name).Where(n => n.EndsWith("(Clone)")));

        Tap("SmokeEmbersSceneSelect", "LoadSmokeDemo03");
        Engine.Frames(2);
        Assert.Equal("smoke_demo03", Engine.SceneName);
        Assert.Equal(new[] { "smoke03_a(Clone)" }, Engine.Roots.Select(r => r.name).Where(n => n.EndsWith("(Clone)")));
    }

    [Fact]
    public void ConstraintRegistersWithTheSkeletonAboveItWhileEnabled()
    {
        var skeleton = new GameObject("skeleton").AddComponent<SkeletonUtility>();
        var bone = new GameObject("bone");
        bone.transform.parent = skeleton.transform;
        bone.AddComponent<SkeletonUtilityBone>();
        var constraint = bone.AddComponent<BoneConstraint>();
        Assert.Equal(new MonoBehaviour[] { constraint }, skeleton.constraints);
        bone.SetActive(false);
        Assert.Empty(skeleton.constraints);
    }
}
