/*
 * Plays the Debug scene through the Play helper and checks scene pieces by their effects after set
 * numbers of wait steps: a grenade's timed blast, a self-deleting effect, an object that fades
 * after its joint breaks, a cycling emission colour and an arrow-driven wheel.
 */
using UnityEngine;
using Xunit;

public class PiecesTests
{
    [Fact]
    public void J37_GrenadeExplodesAfterItsDelayPushingBodiesNearIt()
    {
        Play.Start("Debug");
        // The grenade must still exist after 149 waits and be gone three later, which brackets its
        // delay.
        Play.Do("wait 149");
        Assert.NotNull(GameObject.Find("Grenade"));
        Play.Do("wait 3");
        Assert.Null(GameObject.Find("Grenade"));
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Assert.True(Play.Find<Rigidbody>("Box").velocity.x > 1);
    }

    [Fact]
    public void J38_DeleteSelfGoesAfterItsLifetime()
    {
        Play.Start("Debug");
        GameObject effect = Object.Instantiate(Play.Find<Grenade>("Grenade").explosionEffect);
        Play.Do("wait 49");
        // Uses != and == rather than Assert.Null, because Unity's overloaded equality reports a
        // destroyed object as null while the C# reference stays set.
        Assert.True(effect != null);
        Play.Do("wait 2");
        Assert.True(effect == null);
    }

    [Fact]
    public void J39_AfterItsJointBreaksTheObjectFadesMovesToLayer12AndGoes()
    {
        Play.Start("Debug");
        GameObject fade = GameObject.Find("FadeObject");
        Play.Do("wait 153");
        Assert.Null(fade.GetComponent<Joint>());
        Play.Do("wait 50");
        Material material = fade.GetComponent<Renderer>().material;
        // Queue 3000 is Unity's transparent queue, and the alpha range shows the fade under way.
        Assert.Equal(3000, material.renderQueue);
        Assert.InRange(material.color.a, 0.56f, 0.95f);
        Play.Do("wait 100");
        Assert.Equal(12, fade.layer);
        Assert.InRange(material.color.a, 0.55f, 0.56f);
        Play.Do("wait 250");
        Assert.True(fade == null);
        Play.NoErrors();
    }

    [Fact]
    public void J40_EmissionCyclesThroughTheColours()
    {
        Play.Start("Debug");
        Material lamp = null;
        Play.Do("wait 50");
        lamp = GameObject.Find("Lamp").GetComponent<Renderer>().materials[0];
        Color early = lamp.GetColor("_EmissionColor");
        Play.Do("wait 30");
        Color later = lamp.GetColor("_EmissionColor");
        Assert.NotEqual(early, later);
        // The colours are scaled by their intensity changes, 0.5 each.
        Assert.True(early.b == 0 && later.b == 0);
        Assert.Equal(0.5f, early.r + early.g, 3);
        // 450 waits later red is zero and the 0.5 sum has moved into green and blue.
        Play.Do("wait 450");
        Color next = lamp.GetColor("_EmissionColor");
        Assert.Equal(0f, next.r);
        Assert.Equal(0.5f, next.g + next.b, 3);
    }

    [Fact]
    public void J41_ArrowsSpinTheWheelAndItsMotionIsClamped()
    {
        Play.Start("Debug");
        Material wheel = GameObject.Find("Wheel").GetComponent<Renderer>().material;
        Play.Do("UpArrow 10");
        // Ten UpArrow steps give about 0.1, fifty reach the 0.25 ceiling, and eighty DownArrow
        // steps reach the -0.25 floor.
        Assert.InRange(wheel.GetFloat("_MotionAmount"), 0.08f, 0.1f);
        Play.Do("UpArrow 40");
        Assert.Equal(0.25f, wheel.GetFloat("_MotionAmount"));
        Play.Do("DownArrow 80");
        Assert.Equal(-0.25f, wheel.GetFloat("_MotionAmount"));
    }
}
