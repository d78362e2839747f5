/*
 * Covers the settings panel's music and sound switches, the character shop's browsing, unlocking
 * and selection, and the locale-dependent start panel. Restart quits, which saves the prefs, and
 * relaunches on the same folder, so these tests check what survives a new start.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void SettingsSwitchMusicAndSoundAndKeepThemAfterANewStart()
    {
        using var t = new TestGame();
        Assert.Contains("[SettingPanel] [Music] ON [Sound] ON [HowToPlay] [Home]", t.Do("tap Setting"));
        // Stamina reads 0.00 because no run has started yet.
        Assert.Contains("[SettingPanel] [Music] OFF [Sound] ON [HowToPlay] [Home]\nworld: Init y=-6.2 cam=0.0 score=0 stamina=0.00 coins=0 thunder=off music=off",
            t.Do("tap Music"));
        Assert.Contains("[Music] OFF [Sound] OFF", t.Do("tap Sound"));
        Assert.Contains("[SettingPanel] <help_en> [GotIt]", t.Do("tap HowToPlay"));
        Assert.Contains("[SettingPanel] [Music] OFF [Sound] OFF [HowToPlay] [Home]", t.Do("tap GotIt"));
        Assert.Contains("[StartPanel]", t.Do("tap Home"));
        Assert.Contains("[Music] OFF [Sound] OFF", t.Do("tap Setting"));

        // The Music and Sound choices were saved at quit and are read again at launch.
        t.Restart();
        Assert.Contains("music=off", t.Do("show"));
        Assert.Contains("[Music] OFF [Sound] OFF", t.Do("tap Setting"));
        t.Do("tap Home");
        t.StartRun();
        // With sound off, starting a run plays no one-shot clip at all.
        Assert.Empty(t.scene.audio.audiosource.playedOneShots);

        t.Restart();
        Assert.Contains("[Music] ON [Sound] ON [HowToPlay] [Home]\nworld: Init y=-6.2 cam=0.0 score=0 stamina=0.00 coins=0 thunder=off music=on",
            t.Do("tap Setting", "tap Music", "tap Sound"));
        t.Do("tap Home");
        t.StartRun();
        // With sound back on, the same start plays exactly one clip, the coin sound.
        Assert.Equal("Coin", t.scene.audio.audiosource.playedOneShots.Single().name);
    }

    [Fact]
    public void TheShopBrowsesUnlocksWithCoinsAndSelectsACharacterThatIsKept()
    {
        using var t = new TestGame(() => PlayerPrefs.SetInt(GameControl.KEY_SAVE_COIN, 100));
        // Koala is selected by default, and a bracketed (Select) marks a Select button that cannot
        // act.
        Assert.Contains("[ShopPanel] Koala <koala> [Pre] [Next] (Select) Selected [Home]", t.Do("tap Shop"));
        // Pre on the first character stays on Koala instead of wrapping.
        Assert.Contains("[ShopPanel] Koala <koala>", t.Do("tap Pre"));
        Assert.Contains("[ShopPanel] Monkey <monkey> <lock> score 50 coins 80 [Pre] [Next] [Select] Unlock [Home]", t.Do("tap Next"));
        // Monkey costs 80 coins and 100 is more than that, so Select unlocks it and leaves 100 −
        // 80 = 20.
        Assert.Contains("[ShopPanel] Monkey <monkey> [Pre] [Next] [Select] Select [Home]", t.Do("tap Select"));
        Assert.Contains("(Select) Selected", t.Do("tap Select"));
        Assert.Equal("monkey", t.scene.character.playerSprite.sprite.name);
        // Cat needs 1000 coins against the 20 left, so its Select cannot act.
        Assert.Contains("[ShopPanel] Cat <cat> <lock> score 500 coins 1000 [Pre] [Next] (Select) Unlock", t.Do("tap Next", "tap Next", "tap Next"));
        Assert.Contains("[ShopPanel] Squirrel <squirrel> <lock> score 200 coins 300", t.Do("tap Pre"));
        Assert.Contains("BEST 0 20+", t.Do("tap Home"));

        t.Restart();
        Assert.Equal("monkey", t.scene.character.playerSprite.sprite.name);
        Assert.Contains("[ShopPanel] Monkey <monkey> [Pre] [Next] (Select) Selected", t.Do("tap Shop"));
        // Koala stays unlocked but is no longer the selected character after the restart.
        Assert.Contains("[ShopPanel] Koala <koala> [Pre] [Next] [Select] Select", t.Do("tap Pre"));
    }

    [Fact]
    public void UnlockingNeedsMoreThanTheRequirementAndByScoreCostsNothing()
    {
        using var t = new TestGame(() =>
        {
            PlayerPrefs.SetInt(GameControl.KEY_SAVE_HIGH_SCORE, 50);
            PlayerPrefs.SetInt(GameControl.KEY_SAVE_COIN, 80);
        });
        t.Do("tap Shop", "tap Next");
        // A best of exactly 50 and exactly 80 coins are not enough, because each requirement has
        // to be exceeded.
        Assert.Contains("Monkey <monkey> <lock> score 50 coins 80 [Pre] [Next] (Select) Unlock", t.Do("tap Select"));
        t.Restart(() => PlayerPrefs.SetInt(GameControl.KEY_SAVE_HIGH_SCORE, 51));
        // A best of 51 beats the score requirement, so the unlock takes no coins and the total
        // stays 80.
        Assert.Contains("Monkey <monkey> [Pre] [Next] [Select] Select", t.Do("tap Shop", "tap Next", "tap Select"));
        Assert.Equal(80, GameControl.TotalCoinNum);
    }

    [Fact]
    public void AChineseSystemShowsTheChineseHeaderAndHelp()
    {
        // The old LC_ALL is kept and restored in finally so later tests read the original locale.
        string lang = Environment.GetEnvironmentVariable("LC_ALL");
        Environment.SetEnvironmentVariable("LC_ALL", "zh_CN.UTF-8");
        try
        {
            using var t = new TestGame();
            Assert.Contains("[StartPanel] <head_ch> <help_zh> BEST", t.Do("show"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("LC_ALL", lang);
        }
    }
}
