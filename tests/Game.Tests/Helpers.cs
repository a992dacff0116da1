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

    public static CarMovement Run(params string[] commands)
    {
        Start();
        return Drive(commands);
    }

    /// <summary>A run started from the start menu, with no enemies sent unless asked.</summary>
    public static CarMovement Drive(params string[] commands)
    {
        Do("click Play", "click StartButton");
        Find<TheSpawner>("Spawns").enabled = false;
        var car = GameObject.FindGameObjectWithTag("Player").GetComponent<CarMovement>();
        Do(commands);
        return car;
    }

    /// <summary>Puts the named object where the target is, and lets the physics see it.</summary>
    public static void Hit(string name, Component target)
    {
        GameObject.Find(name).transform.position = target.transform.position;
        Do("wait 0.05");
    }

    /// <summary>Stops the car where it is: no thrust, no speed.</summary>
    public static void Freeze(CarMovement car)
    {
        car.acc = 0;
        car.GetComponent<Rigidbody2D>().velocity = default;
    }

    public static void Near(Vector3 expected, Vector3 actual, float within = 0.01f) =>
        Assert.True((expected - actual).magnitude < within, $"expected {expected}, got {actual}");

    public static GameManager Manager => Find<GameManager>("GameManager");
    public static string SceneName => SceneManager.GetActiveScene().name;
    public static int Points => PlayerPrefs.GetInt("Points");
    public static AudioSource Music => BgAudio.Instance.GetComponent<AudioSource>();
    public static bool Shown(string name) => GameObject.Find(name) != null;
    public static T Find<T>(string name) where T : Component => Object.FindObjectsOfType<T>().FirstOrDefault(c => c.gameObject.name == name);
    public static string Text(string name) => Find<Text>(name)?.text;
}
