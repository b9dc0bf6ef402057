/*
 * Helpers for tests that share the one static engine, so parallel runs are turned off. Open resets
 * the sound and unlock prefs and two script statics before opening the menu. Level then saves a
 * level, loads scene 1 and runs one frame for its Start.
 */
using System.Linq;
using UnityEngine;
using Opsive.ThirdPersonController.Wrappers;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Host
{
    public static GameObject Find(string name) => Engine.objects.First(o => o.name == name);
    public static bool Shown(string name) => Find(name).activeInHierarchy;
    public static GameManager Manager => Find("GameManager").GetComponent<GameManager>();

    public static void Run(params string[] lines)
    {
        foreach (var line in lines)
            Game.Run(line);
    }

    public static void Open(int sound = 1, int levelComp = 1)
    {
        PlayerPrefs.SetInt("sound", sound);
        PlayerPrefs.SetInt("LevelComp", levelComp);
        MainMenuManager.next = false;
        cameraChange.camActive = false;
        Game.Open();
    }

    public static void Level(int level, int levelComp = 1)
    {
        Open(1, levelComp);
        Run("level " + level, "wait 0.01");
    }
}
