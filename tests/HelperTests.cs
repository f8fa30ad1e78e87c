// J24: the scenery helpers, each in a scene the Player runs.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks each scenery helper script in a scene of its own. The pool is built from scene lines, and
/// its static Spawn and Destroy are then called directly. The other helpers are driven only by
/// scene commands and trace asserts. The scene in EachHelperDoesItsOneThing sets the static
/// QualityManager.quality, so the test puts it back to High afterward and other tests don't inherit
/// Medium.
/// </summary>
public class HelperTests
{
    [Fact]
    public void ThePoolHandsOutItsCopiesInTurnAndTakesThemBack()
    {
        // One cache of size 2 for Bullet. The trace shows both copies made at frame 0, before any
        // Spawn call.
        List<string> trace = SceneRun.Play(".", "object Bullet", "object Rocket", "object Pool : Spawner",
            "set Pool.Spawner.caches [1]", "set Pool.Spawner.caches.0.prefab @Bullet", "set Pool.Spawner.caches.0.cacheSize 2");
        Assert.Equal(2, trace.FindAll(line => line == "    0 instantiate Bullet(Clone)").Count);

        // Objects made by the scene can still be found after Play returns, so the test works on
        // them directly.
        GameObject bullet = GameObject.Find("Bullet"), rocket = GameObject.Find("Rocket");
        GameObject first = Spawner.Spawn(bullet, new Vector3(1, 2, 3), Quaternion.identity);
        GameObject second = Spawner.Spawn(bullet, Vector3.zero, Quaternion.identity);
        Assert.NotSame(first, second);
        Assert.True(first.activeSelf);
        Assert.Equal(new Vector3(1, 2, 3), first.transform.position);
        // With both copies handed out, the third spawn gives back the first copy again.
        Assert.Same(first, Spawner.Spawn(bullet, Vector3.zero, Quaternion.identity));

        // Destroying a pooled copy only deactivates it. Rocket has no cache, so its copy is really
        // destroyed. Unity's bool conversion after Host.Frame shows the pooled copy still alive
        // and the other one gone.
        Spawner.Destroy(second);
        Assert.False(second.activeSelf);
        GameObject unpooled = Spawner.Spawn(rocket, Vector3.zero, Quaternion.identity);
        Spawner.Destroy(unpooled);
        Host.Frame();
        Assert.True(second);
        Assert.False(unpooled);
    }

    [Fact]
    public void ConstrainMotionKeepsTheFreeVelocityAndTakesAwayTheRest()
    {
        List<string> trace = SceneRun.Play(".", "object Body : Rigidbody ConstrainMotion",
            "set Body.ConstrainMotion.xMotion false", "set Body.ConstrainMotion.zMotion false",
            "set Body.Rigidbody.velocity 3,5,2", "frames 50", "show Body.Rigidbody.velocity");

        // After 50 frames, x and z still read 3 and 2, while y has gone from 5 to -0.2.
        Assert.Contains("   50 show Body.Rigidbody.velocity = (3.0, -0.2, 2.0)", trace);
    }

    [Fact]
    public void EachHelperDoesItsOneThing()
    {
        // The finally block restores the quality even when an assert inside throws.
        try
        {
            EachHelperInAScene();
        }
        finally
        {
            QualityManager.quality = Quality.High;
        }
    }

    static void EachHelperInAScene()
    {
        // Fancy keeps the default threshold, Plain is given Medium, and quality is set to Medium.
        // Between mouse down and up the pointer moves 100 pixels to the right to drag the crate.
        // The later click at 40,740 is the one followed by the Scene01 reload at frame 7.
        List<string> trace = SceneRun.Play(".", "level Scene01",
            "object Fancy : DeactivatorOnLowQuality", "object Plain : DeactivatorOnLowQuality",
            "set Plain.DeactivatorOnLowQuality.qualityThreshhold Medium", "set QualityManager.quality Medium",
            "object Rain : RainsplashManager", "object Box parent=Rain : MeshFilter RainsplashBox",
            "object MainCamera tag=MainCamera pos=0,0,-10 : Camera", "object Crate : BoxCollider Renderer DragTransform",
            "object Glow : Renderer GlowChange", "object Reset : GUIControls",
            "frames 1", "show Box.MeshFilter.sharedMesh.triangles.Length",
            "mouse 512 384 down", "frames 1", "show Crate.Renderer.material.color", "mouse 612 384", "frames 2", "show Crate",
            "mouse 612 384 up", "frames 1", "send Glow OnSignal",
            "mouse 40 740 down", "frames 1", "mouse 40 740 up", "frames 1");

        Assert.Contains("    1 active Fancy false", trace);
        // Only Fancy is deactivated, so a Medium threshold at Medium quality leaves its object
        // active.
        Assert.DoesNotContain("    1 active Plain false", trace);
        Assert.Contains("    1 show Box.MeshFilter.sharedMesh.triangles.Length = 600", trace);
        Assert.Contains("    2 show Crate.Renderer.material.color = RGBA(0.000, 0.000, 1.000, 1.000)", trace);
        // The 100-pixel drag has moved the crate from x 0 to x 1.5 by frame 4.
        Assert.Contains("    4 show Crate: position (1.5, 0.0, 0.0) rotation (0.0, 0.0, 0.0) active true", trace);
        Assert.Contains("    7 load level Scene01", trace);
    }
}
