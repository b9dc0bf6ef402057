/*
 * Plays the level scene the example builds and checks what the game scripts show and set: each
 * level's start state, the instruction panel and timer, the HUD, the controls, winning and losing,
 * pausing and leaving. Each test begins with Host.Level. A wait of t seconds runs ceil(64t)
 * frames, and paired waits bracket each delay, one just short and the next just past.
 */
using UnityEngine;
using UnityEngine.UI;
using Opsive.ThirdPersonController.Wrappers;
using Xunit;
using static Host;

public class LevelTests
{
    static string Text(string name) => Find(name).GetComponent<Text>().text;

    /// <summary>
    /// The statics are set to odd values first, so the asserts show that loading the level resets
    /// them. 240 is the tenth of the example's timers, and SwimInfo must hide within 4 s.
    /// </summary>
    [Fact]
    public void StartShowsTheSavedLevelAndResetsTheStatics()
    {
        GameManager.PlayerHealth = 0;
        GameManager.targetHitted = 7;
        GameManager.levelCleared = true;
        AudioListener.volume = 0;
        Level(10);
        Assert.True(Shown("Level10"));
        Assert.True(Shown("Instructions10"));
        Assert.False(Shown("Level1"));
        Assert.False(Shown("fpsPlayer"));
        Assert.Equal(240, Manager.timeLevel);
        Assert.Equal(100, GameManager.PlayerHealth);
        Assert.Equal(0, GameManager.targetHitted);
        Assert.False(GameManager.levelCleared);
        Assert.Equal(1, AudioListener.volume);
        Assert.False(AdsManager.Instance.banner);
        Assert.True(Shown("SwimInfo"));
        Run("wait 4");
        Assert.False(Shown("SwimInfo"));
    }

    [Fact]
    public void OkPlaysOutThenHidesThePanelAndStartsTheTimer()
    {
        Level(1);
        Assert.True(Shown("fpsPlayer"));
        Run("Ok");
        Assert.Equal("out", Find("InstructionBox1").GetComponent<Animator>().playing);
        // Counting the Ok command's own frame, the checks fall 65 frames (1.016 s) and 78 frames
        // (1.219 s) after Ok, so the panel must hide and the timer start in between.
        Run("wait 1");
        Assert.True(Shown("Instructions1"));
        Assert.Equal(60, Manager.timeLevel);
        Run("wait 0.2");
        Assert.False(Shown("Instructions1"));
        Assert.True(Manager.timeLevel < 60);
    }

    [Fact]
    public void HudShowsTimerTargetsHealthAndBlood()
    {
        Level(2);
        // Each set runs a frame, so the HUD is read after the timer has run well under a second
        // from 90. The test expects 01:29, with whole seconds rounded down, and health 35 as a
        // 0.35 fill.
        Run("Ok", "wait 1.2", "set targetHitted 3", "set PlayerHealth 35", "set bloodSplatter true");
        Assert.Equal("01:29", Text("TimerTxt"));
        Assert.Equal("3 / 10", Text("target"));
        Assert.Equal(0.35f, Find("healthFg").GetComponent<Image>().fillAmount, 3);
        Assert.True(Shown("BloodSplatterImg"));
        Run("set bloodSplatter false");
        Assert.False(Shown("BloodSplatterImg"));
    }

    [Fact]
    public void ControlsSetTheFlagsFromButtonsAndKeys()
    {
        // These flags are static and outlast a test, so they are cleared first.
        GameManager.roll = GameManager.jump = GameManager.action = GameManager.crouch = false;
        Level(3);
        Run("rollBtnFunction", "crouchBtnFunction", "key J", "key A");
        Assert.True(GameManager.roll && GameManager.crouch && GameManager.jump && GameManager.action);
        // By this frame A reads as released (J did so a frame earlier), and the test expects
        // action to clear. A second crouch press must turn crouch off.
        Run("wait 0.01", "crouchBtnFunction");
        Assert.False(GameManager.action);
        Assert.False(GameManager.crouch);
    }

    [Fact]
    public void EachLevelCompletesOnItsOwnGoalAndUnlocksTheNext()
    {
        Level(1);
        // The set frame plus 26 frames is 0.42 s, too early. 13 more make 0.625 s, by which time
        // the dialogue must show, the game freeze and mute, and LevelComp rise to 2.
        Run("set targetHitted 10", "wait 0.4");
        Assert.False(Shown("MissionCompDialogue"));
        Run("wait 0.2");
        Assert.True(Shown("MissionCompDialogue"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelComp", 1));

        Level(10);
        // Level 10 completes on coins and shows the MLCS dialogue instead.
        Run("set coins 10", "wait 0.6");
        Assert.True(Shown("MLCSDialogue"));
        Assert.False(Shown("MissionCompDialogue"));

        Level(5);
        // Level 5 ignores coins and targets and completes only once levelCleared is set.
        Run("set coins 10", "set targetHitted 10", "wait 0.6");
        Assert.False(Shown("MissionCompDialogue"));
        Run("set levelCleared true", "wait 0.6");
        Assert.True(Shown("MissionCompDialogue"));
    }

    [Fact]
    public void ReplayingAnEarlierLevelUnlocksNothing()
    {
        Level(3, levelComp: 5);
        Run("set levelCleared true", "wait 0.6");
        Assert.Equal(5, PlayerPrefs.GetInt("LevelComp", 1));
    }

    [Fact]
    public void LevelOneFailsOutOfAmmo()
    {
        Level(1);
        Run("set golianKhatm true", "wait 0.6");
        Assert.Equal("OUT OF AMMO", Text("gameOverTxt"));
        Assert.True(Shown("GameOverDialogue"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelComp", 1));
    }

    [Fact]
    public void TimeOverFailsAndStopsTheTimer()
    {
        Level(1);
        // 3949 frames plus the Ok frame is 61.72 s: more than the panel's delay of just over a
        // second plus the 60 s timer.
        Run("Ok", "wait 61.7");
        Assert.Equal("TIME OVER", Text("gameOverTxt"));
        Assert.True(Shown("GameOverDialogue"));
        Assert.Equal("00:00", Text("TimerTxt"));
        var left = Manager.timeLevel;
        Run("ResumeFunc", "wait 1");
        Assert.Equal(left, Manager.timeLevel);
    }

    [Fact]
    public void InjuredShowsTheGameOverDialogueLater()
    {
        Level(4);
        Run("set PlayerHealth 0");
        Assert.Equal("INJURED", Text("gameOverTxt"));
        // With the set frame, 91 frames (1.42 s) is too early and 104 frames (1.625 s) late enough
        // for the game over dialogue.
        Run("wait 1.4");
        Assert.False(Shown("GameOverDialogue"));
        Run("wait 0.2");
        Assert.True(Shown("GameOverDialogue"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PauseFreezesAndMutesUntilResumed()
    {
        Level(2);
        Run("key Escape");
        Assert.True(Shown("PauseDialogue"));
        Run("key Escape");
        Assert.False(Shown("PauseDialogue"));
        Run("PauseFunc");
        Assert.True(Shown("PauseDialogue"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Run("PauseFunc");
        Assert.False(Shown("PauseDialogue"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        Run("PauseFunc", "ResumeFunc");
        Assert.False(Shown("PauseDialogue"));
        // Escape must not open the pause dialogue once the player has died or, below, once the
        // level is cleared.
        Run("set PlayerHealth 0", "wait 1.6", "key Escape");
        Assert.False(Shown("PauseDialogue"));
        Level(3);
        Run("set levelCleared true", "wait 0.6", "key Escape");
        Assert.False(Shown("PauseDialogue"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PausedTimeRunsNoTimerAndNoInvoke()
    {
        Level(10);
        Run("Ok", "wait 1.2", "PauseFunc");
        var left = Manager.timeLevel;
        // At time scale 0 deltaTime is 0, so the engine clock and the timer stand still. About 1.2
        // s of game time before the pause and 3 s after it pass the 4 s of the first test.
        Run("wait 5");
        Assert.Equal(left, Manager.timeLevel);
        Assert.True(Shown("SwimInfo"));
        Run("ResumeFunc", "wait 3");
        Assert.False(Shown("SwimInfo"));
    }

    [Fact]
    public void NextOpensTheMenuOnTheLevelsPanelThatEscapeCloses()
    {
        Level(4);
        // Next saves level 5 and opens the menu scene, where the levels panel must be open and the
        // banner hidden.
        Run("Next", "wait 0.01");
        Assert.Equal(5, PlayerPrefs.GetInt("Level", 1));
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(Shown("LevelsPanel"));
        Assert.False(AdsManager.Instance.banner);
        Run("key Escape");
        Assert.False(Shown("LevelsPanel"));
        Assert.False(Shown("QuitPanel"));
        Assert.True(Shown("MainMenuBtn"));
    }

    [Fact]
    public void RestartReloadsTheLevelAndMainMenuLoadsTheMenu()
    {
        Level(6);
        Run("set PlayerHealth 50", "RestartFunc", "wait 0.01");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(100, GameManager.PlayerHealth);
        Assert.True(Shown("Instructions6"));
        Run("MainMenuFunc");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void SecondCameraTakesOverWhileCamActive()
    {
        Level(1);
        // -1 is the stub's default mask, so the second assert shows the main camera restored.
        Run("set camActive true");
        Assert.Equal(0, Camera.main.cullingMask);
        Assert.True(Find("Camera1").GetComponent<Camera>().enabled);
        Run("set camActive false");
        Assert.Equal(-1, Camera.main.cullingMask);
        Assert.False(Find("Camera1").GetComponent<Camera>().enabled);
    }
}
