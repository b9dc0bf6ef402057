/*
 * Drives GamePlayManager with a scene builder of its own, which on every load, whatever the index,
 * makes only the manager, ten hidden level and spawn objects and a hidden pause dialogue. With
 * level 3 saved, one frame must show just the third pair. Next must save level 4 with scene 2
 * still loaded, and the main menu call must load scene 1.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Host;

public class GamePlayManagerTests
{
    [Fact]
    public void StartsTheSavedLevelPausesAndLeaves()
    {
        Engine.BuildScene = scene =>
        {
            var manager = new GameObject("GamePlayManager");
            manager.AddComponent<AudioSource>();
            var g = manager.AddComponent<GamePlayManager>();
            g.Levels = Enumerable.Range(1, 10).Select(n => new GameObject("Level" + n)).ToArray();
            g.PlayerPos = Enumerable.Range(1, 10).Select(n => new GameObject("PlayerPos" + n)).ToArray();
            foreach (var o in g.Levels.Concat(g.PlayerPos))
                o.SetActive(false);
            g.PauseDialogue = new GameObject("PauseDialogue");
            g.PauseDialogue.SetActive(false);
        };
        PlayerPrefs.SetInt("Level", 3);
        Engine.Load(2);
        Run("wait 0.01");
        Assert.True(Shown("Level3") && Shown("PlayerPos3"));
        Assert.False(Shown("Level2") || Shown("PlayerPos4"));
        Run("PauseFunc");
        Assert.True(Shown("PauseDialogue"));
        Assert.Equal(0, Time.timeScale);
        // The Escape in the second command must leave the dialogue shown after ResumeFunc.
        Run("ResumeFunc", "key Escape");
        Assert.True(Shown("PauseDialogue"));
        Run("key Escape");
        Assert.False(Shown("PauseDialogue"));
        Assert.Equal(1, Time.timeScale);
        Run("Next");
        Assert.Equal(4, PlayerPrefs.GetInt("Level", 1));
        Assert.Equal(2, Application.loadedLevel);
        Run("MainMenuFunc");
        Assert.Equal(1, Application.loadedLevel);
    }
}
