using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    /// <summary>The example's start (scene 0), then the player's commands.</summary>
    public static void Start(params string[] commands)
    {
        Game.Start();
        Do(commands);
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Game.Command(command);
    }

    /// <summary>A fresh world holding one scene built by hand, loaded and run a frame.</summary>
    public static void Scene(Action build)
    {
        PlayerLoop.Reset();
        PlayerLoop.AddScene("Test", build);
        SceneManager.LoadScene(0);
        PlayerLoop.Frame();
    }

    public static string SceneName => SceneManager.GetActiveScene().name;
    public static int Points => PlayerPrefs.GetInt("Points");
    public static AudioSource Music => BgAudio.Instance.GetComponent<AudioSource>();
    public static bool Shown(string name) => GameObject.Find(name) != null;
    public static T Find<T>(string name) where T : Component => Object.FindObjectsOfType<T>().FirstOrDefault(c => c.gameObject.name == name);
    public static string Text(string name) => Find<Text>(name)?.text;
}
