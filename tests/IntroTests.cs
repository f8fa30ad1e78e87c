// J2: the intro and the cut scene, as the Player runs them.
using System.Collections.Generic;
using Xunit;

/// <summary>
/// Runs the intro and the first cut-scene level through SceneRun.Play and checks the sounds, object
/// changes and level loads in the trace. A second run checks that a touch ends the cut scene early.
/// </summary>
public class IntroTests
{
    [Fact]
    public void TheIntroPlaysTheLogoSoundByImpactSpeedAndLoadsTheCutSceneAfterItsWait()
    {
        // Ball hits the logo at 7.5 units per frame downward and Soft at 1.5. The trace holds only
        // one logo sound, at volume 0.51, so the softer hit plays nothing.
        List<string> trace = SceneRun.Play(".", "level Introduction", "object Intro : IntroductionControl",
            "object Logo : Collider AudioSource LogoOnHitSOund",
            "object Ball : Collider Rigidbody", "set Ball.Rigidbody.velocity 0,-7.5,0",
            "object Soft : Collider Rigidbody", "set Soft.Rigidbody.velocity 0,-1.5,0",
            "collide Ball Logo", "collide Soft Logo", "frames 110");

        Assert.Contains("    1 sound Logo plays clip at volume 0.51", trace);
        Assert.Single(trace, line => line.Contains("sound Logo"));
        Assert.Contains("  101 load level CutScene01", trace);
    }

    [Fact]
    public void TheCutSceneRunsItsTimelineToTheMenuAndATouchSkipsIt()
    {
        // Meteor01 fills both the single Meteor01 field and the Meteors list.
        List<string> trace = SceneRun.Play(".", "level CutScene01", "object Music : AudioSource",
            "object StoryPart03 inactive", "object Meteor01", "object Cut : CutScene01Control",
            "set Cut.CutScene01Control.MyAudio @Music", "set Cut.CutScene01Control.StoryPart03 @StoryPart03",
            "set Cut.CutScene01Control.Meteor01 @Meteor01",
            "set Cut.CutScene01Control.Meteors @Meteor01", "frames 900", "show Cut", "frames 1200",
            "show Music.AudioSource.volume", "frames 400");

        Assert.Contains("   51 active Meteor04 false", trace);
        Assert.Contains("  251 destroy Meteor01", trace);
        Assert.Contains("  900 show Cut: position (0.0, 0.0, 0.0) rotation (46.8, 180.0, 180.0) active true", trace);
        Assert.Contains(" 1826 active StoryPart03 true", trace);
        Assert.Contains(" 2100 show Music.AudioSource.volume = 0.2600007", trace);
        // The timeline loads Menu at frame 2426 when nothing skips it.
        Assert.Contains(" 2426 load level Menu", trace);

        // A touch made at frame 20 loads Menu on the next frame, long before the timeline's own
        // load.
        List<string> skipped = SceneRun.Play(".", "level CutScene01", "object Cut : CutScene01Control",
            "frames 20", "touch 0 100 100 began", "frames 5");
        Assert.Contains("   21 load level Menu", skipped);
    }
}
