/*
 * Tests a run from start to death. This covers the tutorial gate, climbing and jumping between
 * trunks at x = ±6, stamina, climb speed, coins, leaves and lightning that drop the character, the
 * trunk and leaf recycling as the camera rises, and the finish panel's saving of the best and the
 * coins. Commands such as hold and wait drive frames through TestGame, while game.Frames(seconds,
 * true) holds the touch for that long. The tests read the scene's objects and GameControl's
 * statics directly.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests
{
    /// <summary>
    /// The character's local position, read by most assertions below.
    /// </summary>
    private static Vector3 Position(TestGame t) => t.scene.character.transform.localPosition;

    [Fact]
    public void StartShowsTheTutorialOnlyUntilItIsSeenAndTheRunGoesLiveATenthOfASecondLater()
    {
        using var t = new TestGame();
        Assert.Contains("[TutorialPanel] <help_en> [GetIt]", t.Do("tap Start"));
        Assert.Contains("[GamePanel] 0 m <coin> 0", t.Do("tap GetIt"));
        // The run goes live only 0.1 s after the tutorial is dismissed.
        Assert.False(GameControl.isInGame);
        t.Do("wait 0.1");
        Assert.True(GameControl.isInGame);

        // The tutorial flag was saved, so the second start goes straight to the GamePanel.
        t.Restart();
        Assert.Contains("[GamePanel]", t.Do("tap Start"));
        Assert.DoesNotContain("TutorialPanel", t.Do("wait 0.1"));
        Assert.True(GameControl.isInGame);
    }

    [Fact]
    public void ClimbingAndJumpingAcrossRaiseTheCharacterCameraTrunksAndLeaves()
    {
        using var t = new TestGame();
        t.StartRun();
        // Holding climbs the left trunk, and letting go jumps across; 0.2 s later the character
        // stands on the right trunk.
        string screen = t.Do("hold 0.33", "wait 0.2");
        Assert.Equal(CharacterStatueEnum.Stay, t.scene.character.curStatue);
        Assert.Equal(6f, Position(t).x, 3);
        Assert.Contains($"[GamePanel] {GameControl.Score} m", screen);
        // The score is at least the height gained above the start height of −6.2.
        Assert.True(GameControl.Score >= (int)(Position(t).y + 6.2f));

        // The first jump was made with full stamina, so the next climb is 5% faster.
        float before = Position(t).y;
        t.game.Frames(0.2f, true);
        // Expected rise: 12 × 0.25 × 1.05 = 3.15, against 3.00 without the boost.
        Assert.Equal(12 * 0.25f * 1.05f, Position(t).y - before, 2);

        // A touch that the system cancels ends the climb with a jump, as a lifted finger does.
        EngineHost.fingerCancelled = true;
        t.Do("wait 0.25");
        Assert.Equal(CharacterStatueEnum.Stay, t.scene.character.curStatue);
        // The cancelled climb jumps back from the right trunk to x = −6.
        Assert.Equal(-6f, Position(t).x, 3);
        EngineHost.fingerCancelled = false;
        t.Do("hold 0.4", "wait 0.2", "hold 0.2", "wait 0.5");

        Assert.Equal(-6f, Position(t).x, 3);
        Assert.True(Position(t).y > 25f);
        float camera = t.scene.camera.transform.localPosition.y;
        Assert.True(camera > 25f);
        // Both trunks have moved their first piece up to 33.58 + 19.29 = 52.87, following the
        // camera.
        Assert.Equal(33.58f + 19.29f, t.scene.leftTree.trees[0].transform.localPosition.y, 2);
        Assert.Equal(33.58f + 19.29f, t.scene.rightTree.trees[0].transform.localPosition.y, 2);

        // New leaves appear at least 30 above the camera.
        Assert.Contains(TestGame.Tagged("Leaf"), l => l.transform.localPosition.y >= camera + 30f);
    }

    [Fact]
    public void LeavesComeInTurnOnBothTrunksAboveTheCamerasReachAndAboutHalfGetACoin()
    {
        using var t = new TestGame();
        // A fixed seed makes the leaf and coin placement repeat on every run.
        UnityEngine.Random.InitState(3);
        t.StartRun();
        // Thirty steps of 3 raise the camera by 90.
        t.Scroll(30);

        var added = TestGame.Tagged("Leaf").Select(l => l.transform.localPosition).Where(p => p.y > 25f).OrderBy(p => p.y).ToList();
        Assert.True(added.Count >= 6);
        Assert.True(added.Last().y >= t.scene.camera.transform.localPosition.y + 30f);
        for (int i = 1; i < added.Count; i++)
        {
            // Each new leaf sits on the opposite trunk from the one before, 9 to 13 higher.
            Assert.Equal(-added[i - 1].x, added[i].x);
            Assert.InRange(added[i].y - added[i - 1].y, 9f, 13f);
        }
        GameObject[] coins = TestGame.Tagged("Coin");
        // At least one coin appears but fewer than the new leaves, so not every leaf gets one.
        Assert.InRange(coins.Length, 1, added.Count - 1);
        foreach (GameObject coin in coins)
        {
            Vector3 p = coin.transform.localPosition;
            // Each coin sits on a leaf's side, 3 to 8 above that leaf.
            Assert.Contains(added, l => l.x == p.x && p.y - l.y >= 3f && p.y - l.y <= 8f);
        }
    }

    [Fact]
    public void ClimbSpeedsUpOnlyAfterAJumpWithMoreThanHalfTheStamina()
    {
        using var t = new TestGame();
        t.StartRun();
        t.Do("hold 0.33", "wait 0.7");
        // Waiting 0.7 s instead of 0.2 s leaves stamina at or below half before the next climb.
        Assert.True(t.scene.stamina.value <= 0.5f);
        float before = Position(t).y;
        t.game.Frames(0.2f, true);
        // The next climb covers 12 × 0.25 = 3.00, with no 5% boost.
        Assert.Equal(12 * 0.25f, Position(t).y - before, 2);
    }

    [Fact]
    public void StaminaDrainsOnlyAfterTheFirstTouchRefillsWhileClimbingAndDropsTheCharacterAtZero()
    {
        using var t = new TestGame();
        t.StartRun();
        // Stamina stays full for 1.5 s because it only drains after the first touch.
        Assert.Contains("stamina=1.00", t.Do("wait 1.5"));

        t.Do("hold 0.1", "wait 0.5");
        float drained = t.scene.stamina.value;
        // After one short touch, half a second of standing drains it into 0.4–0.7.
        Assert.InRange(drained, 0.4f, 0.7f);
        t.game.Frames(0.1f, true);
        Assert.True(t.scene.stamina.value > drained);

        // Left standing, stamina runs out and the character drops.
        t.Do("wait 1.3");
        Assert.Equal(CharacterStatueEnum.Drop, t.scene.character.curStatue);
    }

    [Fact]
    public void TouchingACoinCountsItPlaysTheCoinSoundAndHidesIt()
    {
        using var t = new TestGame();
        t.StartRun();
        var coin = (GameObject)UnityEngine.Object.Instantiate(t.scene.coinPrefab);
        // The coin sits on the left trunk just above the start height of −6.2, in the climb's
        // path.
        coin.transform.localPosition = new Vector3(-6f, -4.5f, 0f);
        int coinSounds = t.scene.audio.audiosource.playedOneShots.Count(c => c.name == "Coin");

        t.game.Frames(0.15f, true);

        Assert.Contains("[GamePanel] 2 m <coin> 1", t.Do("show"));
        Assert.Equal(coinSounds + 1, t.scene.audio.audiosource.playedOneShots.Count(c => c.name == "Coin"));
        // A collected coin is made transparent instead of destroyed, and the prefab's own alpha
        // stays 1.
        Assert.Equal(0f, coin.GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(1f, t.scene.coinPrefab.GetComponent<SpriteRenderer>().color.a);
    }

    [Fact]
    public void ALeafDropsTheCharacterAndLightningStunsItBeforeItDrops()
    {
        using var t = new TestGame();
        t.StartRun();
        // Climbing 0.6 s without jumping reaches a leaf, which drops the character with the Drop
        // sound.
        t.game.Frames(0.6f, true);
        Assert.Equal(CharacterStatueEnum.Drop, t.scene.character.curStatue);
        Assert.Equal("Drop", t.scene.audio.audiosource.playedOneShots.Last().name);

        // The test waits for the finish panel and restarts to get a fresh run for the lightning
        // case.
        t.Do("wait 1.2", "tap Restart", "wait 0.2");
        var lightning = (GameObject)UnityEngine.Object.Instantiate(t.scene.thunderPrefab);
        lightning.transform.localPosition = new Vector3(-6f, -4f, 0f);
        t.game.Frames(0.1f, true);
        // Lightning first stuns the character (Thunder state, ThunderDrop sound), and 0.5 s later
        // it drops.
        Assert.Equal(CharacterStatueEnum.Thunder, t.scene.character.curStatue);
        Assert.Equal("ThunderDrop", t.scene.audio.audiosource.playedOneShots.Last().name);
        t.Do("wait 0.5");
        Assert.Equal(CharacterStatueEnum.Drop, t.scene.character.curStatue);
    }

    [Fact]
    public void DeathShowsTheFinishPanelAndSavesANewBestAndTheRunsCoins()
    {
        using var t = new TestGame(() => PlayerPrefs.SetInt(GameControl.KEY_SAVE_COIN, 5));
        t.StartRun();
        var coin = (GameObject)UnityEngine.Object.Instantiate(t.scene.coinPrefab);
        coin.transform.localPosition = new Vector3(-6f, -4.5f, 0f);
        t.Do("hold 0.33", "wait 1.5");
        Assert.Equal(CharacterStatueEnum.Drop, t.scene.character.curStatue);
        int score = GameControl.Score;
        Assert.True(score > 5);

        // The run's coin is already saved when the panel shows: 5 + 1 = 6.
        Assert.Contains($"[FinishPanel] SCORE {score} m [Home] [Restart] [Video] [Share]", t.Do("wait 1"));
        Assert.Equal("6+", t.scene.ui.startPanel.transform.FindChild("startCoin").GetComponent<Text>().text);
        Assert.Equal(CharacterStatueEnum.Death, t.scene.character.curStatue);
        Assert.Contains($"BEST {score} 6+", t.Do("tap Home"));
        t.Restart();
        // The new best and the coins survive a relaunch.
        Assert.Contains($"BEST {score} 6+", t.Do("show"));

        // A lower score leaves the best as it is.
        t.StartRun();
        t.Do("hold 0.1", "wait 2.5");
        Assert.Contains($"BEST {score} 6+", t.Do("tap Home"));
    }

    [Fact]
    public void HomeAndRestartPutTheSceneBackForANewRun()
    {
        using var t = new TestGame();
        t.StartRun();
        t.Do("hold 0.33", "wait 0.2", "hold 0.2", "wait 3");
        Assert.Contains("[FinishPanel]", t.Do("show"));

        t.Do("tap Restart");
        // Restart puts the 6 starting leaves back at once, before any frame runs.
        Assert.Equal(6, TestGame.Tagged("Leaf").Length);
        string screen = t.Do("wait 0.2");
        Assert.Contains("[GamePanel] 0 m <coin> 0", screen);
        // A restarted run begins with full stamina, and with a best of 0 there is no best line.
        Assert.Contains("world: Init y=-6.2 cam=0.0 score=0 stamina=1.00 coins=0", screen);
        Assert.DoesNotContain("bestline", screen);

        t.Do("hold 0.33", "wait 3");
        screen = t.Do("tap Home");
        Assert.Contains("[StartPanel]", screen);
        Assert.Contains("world: Init y=-6.2 cam=0.0", screen);
        Assert.Equal(6, TestGame.Tagged("Leaf").Length);
        // Home also puts the first trunk piece back to −5.
        Assert.Equal(-5f, t.scene.leftTree.trees[0].transform.localPosition.y);

        t.Restart(() => PlayerPrefs.SetInt(GameControl.KEY_SAVE_HIGH_SCORE, 200));
        // A saved best of 200 adds a best line to the world output.
        Assert.Contains("bestline=205.2", t.StartRun());
    }

    [Fact]
    public void ATapOnAHiddenButtonDoesNothing()
    {
        using var t = new TestGame();
        Assert.Contains("nothing to tap named GetIt", t.Do("tap GetIt"));
        Assert.Contains("nothing to tap named BallZ", t.Do("tap BallZ"));
        Assert.False(GameControl.isInGame);
        // The tap on the hidden GetIt did not set the saved tutorial flag.
        Assert.Equal(0, PlayerPrefs.GetInt(GameControl.KEY_SAVE_TUTORIAL, 0));
    }
}
