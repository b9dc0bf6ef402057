/*
 * Covers the menu scene's buttons and Escape key, pressed through the same command lines the
 * example host reads. Each test opens the menu through Host.Open. The asserts then read which
 * panels show, the sound pref and listener volume, the time scale, the banner flag and what the
 * store buttons print.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Host;

public class MenuTests
{
    [Fact]
    public void OpeningAppliesTheSoundPrefAndShowsTheBanner()
    {
        // The time scale is zeroed first, so the test shows that opening the menu puts it back to
        // 1.
        Time.timeScale = 0;
        Open(sound: 0);
        Assert.True(Shown("soundOff"));
        Assert.False(Shown("soundOn"));
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(1, Time.timeScale);
        Assert.True(AdsManager.Instance.banner);
    }

    [Fact]
    public void SoundButtonsTurnSoundOffAndOn()
    {
        Open();
        Run("soundOnM");
        Assert.Equal(0, PlayerPrefs.GetInt("sound", 1));
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Shown("soundOff"));
        Run("soundOffM");
        Assert.Equal(1, PlayerPrefs.GetInt("sound", 0));
        Assert.Equal(1, AudioListener.volume);
        Assert.True(Shown("soundOn"));
    }

    [Fact]
    public void PlayOpensTheLevelsPanelAndLevelsBackClosesIt()
    {
        Open();
        Run("Play");
        Assert.True(Shown("LevelsPanel"));
        Assert.False(Shown("MainMenuBtn"));
        Assert.False(AdsManager.Instance.banner);
        Run("LevelsBack");
        Assert.False(Shown("LevelsPanel"));
        Assert.True(Shown("MainMenuBtn"));
    }

    [Fact]
    public void QuitPromptOpensClosesAndQuits()
    {
        Open();
        Run("Exit");
        Assert.True(Shown("QuitPanel"));
        Assert.False(Shown("MainMenuBtn"));
        Run("No");
        Assert.False(Shown("QuitPanel"));
        Assert.True(Shown("MainMenuBtn"));
        Run("Exit", "Yes");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void EscapeClosesTheLevelsPanelElseTogglesTheQuitPrompt()
    {
        Open();
        // With no panel open, Escape toggles the quit prompt. With the levels panel open, it
        // closes that panel and leaves the prompt shut.
        Run("key Escape");
        Assert.True(Shown("QuitPanel"));
        Run("key Escape");
        Assert.False(Shown("QuitPanel"));
        Run("Play", "key Escape");
        Assert.False(Shown("LevelsPanel"));
        Assert.False(Shown("QuitPanel"));
        Assert.True(Shown("MainMenuBtn"));
    }

    [Fact]
    public void MoreAppsAndRateOpenTheStore()
    {
        Open();
        // Output is captured around the two buttons because the stub's OpenURL only prints open
        // and the address.
        var screen = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        Run("MoreBtnFun", "RateBtnFun");
        Console.SetOut(screen);
        Assert.Contains("open https://play.google.com/store/apps/developer?id=Example+Studio", output.ToString());
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.trainingschool", output.ToString());
    }
}
