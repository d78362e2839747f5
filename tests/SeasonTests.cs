/*
 * Follows the season clock, which turns spring into thunder weather after about 30 s, and then
 * into summer with clouds, lightning and a falling season title. It also places lightning under
 * leaves while thunder is on. MusicOff shows that the clock runs on the start panel too, without a
 * run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SeasonTests
{
    [Fact]
    public void SeasonsTurnToThunderWeatherAndOnToTheNextSeasonWithItsTitleDuringARun()
    {
        using var t = new TestGame();
        Assert.Contains("thunder=off music=on season=spring fx=spring cloud=1.00", t.Do("show"));
        t.StartRun();
        // About 29.7 s after launch it is still spring, and 0.5 s later thunder starts.
        Assert.Contains("thunder=off music=on season=spring fx=spring cloud=1.00", t.Do("wait 29.5"));
        Assert.Contains("thunder=on music=on season=rain fx=spring,rain cloud=1.00", t.Do("wait 0.5"));
        t.Do("wait 2.2");
        // The clouds are partway through darkening 2.2 s into the thunder.
        Assert.InRange(t.scene.cloud.color.r, 0.5f, 0.8f);
        Assert.Contains("cloud=0.21", t.Do("wait 2"));
        // The spring effect has faded out, leaving only rain, while the background already shows
        // summer.
        Assert.Contains("fx=rain cloud=0.21", t.Do("wait 1"));
        Assert.Equal("bg_summer", t.scene.background.bg1.sprite.name);
        Assert.Equal(1, t.scene.background.thunderBg.sortingOrder);

        Assert.Contains("thunder=off music=on season=summer fx=summer,rain cloud=0.21", t.Do("wait 10"));
        // Thunder has ended, the clouds are back to full and there is no lightning left.
        Assert.Contains("cloud=1.00 lightning=0", t.Do("wait 4"));
        Assert.DoesNotContain("title=", t.Do("show"));
        string screen = t.Do("wait 1");
        Assert.Contains("fx=summer cloud=1.00", screen);
        // The summer title appears only a second later, then moves down to −20.0 within 4 s.
        Assert.Contains("title=title_summer@", screen);
        float y = t.scene.background.seasonTextSp.transform.localPosition.y;
        Assert.InRange(y, 10f, 20f);
        Assert.Contains("title=title_summer@-20.0", t.Do("wait 4"));
    }

    [Fact]
    public void LightningComesBelowTheNextLeafOnlyWhileThunderIsOnInARun()
    {
        using var t = new TestGame();
        Random.InitState(7);
        t.StartRun();
        t.Scroll(30);
        // No lightning appears before thunder, even with new leaves added.
        Assert.Empty(TestGame.Tagged("Thunder"));

        t.Do("wait 30");
        Assert.True(GameControl.isThunder);
        t.Scroll(30);
        GameObject[] lightning = TestGame.Tagged("Thunder");
        Assert.NotEmpty(lightning);
        var leaves = TestGame.Tagged("Leaf").Select(l => l.transform.localPosition).ToList();
        foreach (Vector3 p in lightning.Select(l => l.transform.localPosition))
        {
            // Each bolt sits on a leaf's trunk, 1 to 3 below that leaf.
            Assert.Contains(leaves, l => l.x == p.x && l.y - p.y >= 1f && l.y - p.y <= 3f);
        }

        // The next run starts out of thunder, and the clouds clear with it.
        t.Do("hold 0.1", "wait 2.5", "tap Restart");
        Assert.Contains("thunder=off", t.Do("show"));
        // The clouds return to full within 4.2 s of the new run.
        Assert.Contains("cloud=1.00", t.Do("wait 4.2"));
    }

    [Fact]
    public void MusicOffStopsTheSeasonSoundAndKeepsItFromStarting()
    {
        using var t = new TestGame();
        // Turning music off clears the season sound, but the spring effect stays.
        Assert.Contains("music=off season=- fx=spring", t.Do("tap Setting", "tap Music"));
        // The weather still turns to thunder and rain at 30 s, with no season sound.
        Assert.Contains("thunder=on music=off season=- fx=spring,rain", t.Do("wait 30"));
    }
}
