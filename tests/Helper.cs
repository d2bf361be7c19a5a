/*
 * Base class for the tests: its constructor resets the engine, registers the Scenes enum names as
 * build scenes, clears the replay flag and hooks the log and scene-load events, and Dispose
 * unhooks the log and fails the test if any exception was logged. Tests build objects with Make or
 * Room, drive them with Tap, Drag and Send, and advance time with Run, which also records clips
 * heard into played. Tests run one at a time because the engine is shared static state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveFen;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the engine afresh, builds objects as a scene would and runs frames.
public class Game : IDisposable
{
    public List<string> log = new List<string>(), played = new List<string>(), loads = new List<string>();
    List<string> exceptions = new List<string>();
    /// <summary>
    /// Each source is recorded at most once, the first time it is seen playing, so a clip name
    /// appears again in played only if another source plays it.
    /// </summary>
    HashSet<AudioSource> heard = new HashSet<AudioSource>();

    public Game()
    {
        Engine.Reset();
        Engine.buildScenes = Enum.GetNames(typeof(Scenes));
        StartMenu.tapReplay = false;
        Application.logMessageReceived += OnLog;
        SceneManager.sceneLoaded += (s, m) => loads.Add(s.name);
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Assert.Empty(exceptions);
    }

    void OnLog(string text, string stack, LogType type)
    {
        log.Add(text);
        if (type == LogType.Exception) exceptions.Add(text + stack);
    }

    public static AudioClip Clip(string name, float seconds = 0.1f)
    {
        // Samples are seconds × 1000 at 1000 per second on one channel, so the default 0.1 s gives
        // 100 samples.
        return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
    }

    // Built inactive, set up, then woken, as a scene load does.
    public T Make<T>(Action<T> setup = null, float x = 0, float y = 0) where T : Component, new()
    {
        GameObject go = new GameObject(typeof(T).Name);
        // Inactive while the component is added, so Attach does not wake it yet; setup thus runs
        // before Awake and OnEnable, which come with SetActive(true).
        go.SetActive(false);
        go.transform.position = new Vector3(x, y, 0);
        // Reuses a component the object already has, which for Transform is the one every game
        // object is built with.
        T c = go.GetComponent<T>() ?? go.AddComponent<T>();
        if (setup != null) setup(c);
        go.SetActive(true);
        return c;
    }

    public static OutputObject To(Component c, string method = "Msg")
    {
        return new OutputObject { targetMessage = c.gameObject, metodName = method };
    }

    public void Load(Scenes scene)
    {
        SceneManager.LoadScene(scene.ToString());
        Run(0);
    }

    // A loaded room: camera, SoundController and a SceneController whose clips are s0..s9 and ready.
    public SceneController Room(Scenes scene, Action<SceneController> setup = null)
    {
        Load(scene);
        Make<Camera>(c => c.transform.position = new Vector3(0, 0, -10));
        Make<SoundController>();
        SceneController room = Make<SceneController>(c =>
        {
            c.scene = scene;
            for (int i = 0; i < 10; i++) c._sound.Add(Clip("s" + i));
            c._sound2.Add(Clip("ready"));
            if (setup != null) setup(c);
        });
        Run(0);
        return room;
    }

    public void Run(float seconds)
    {
        Listen();
        // One 0.1 s frame per tenth of a second, rounded: Run(0.5f) gives 5 frames and Run(1.9f)
        // gives 19; Math.Round rounds halves to even, so 0.25 would give 2.
        for (int i = 0; i < Math.Round(seconds * 10); i++)
        {
            Engine.Frame(0.1f);
            Listen();
        }
        if (seconds == 0) Engine.Frame(0);
        Listen();
    }

    void Listen()
    {
        foreach (AudioSource s in UnityEngine.Object.FindObjectsOfType<AudioSource>())
            if (s.isPlaying && heard.Add(s)) played.Add(s.clip.name);
    }

    public void Send(Component c, string message)
    {
        // DontRequireReceiver keeps a message nobody handles from logging an error.
        c.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
        Listen();
    }

    // A disabled collider takes no taps.
    public void Tap(Component c)
    {
        Run(0);
        BoxCollider collider = c.GetComponent<BoxCollider>();
        // An object with no collider still takes the tap.
        if (collider != null && !collider.enabled) return;
        Send(c, "OnMouseDown");
        Send(c, "OnMouseUp");
    }

    // Holds the item with the mouse over the point for a second, then lets go.
    public void Drag(Component c, float x, float y)
    {
        Run(0);
        // The screen point comes through Camera.main, so the scene needs a camera that Camera.main
        // finds.
        Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
        Send(c, "OnMouseDown");
        // Ten 0.1 s frames, each followed by OnMouseDrag, hold the item for one second.
        for (int i = 0; i < 10; i++)
        {
            Engine.Frame(0.1f);
            Send(c, "OnMouseDrag");
        }
        Send(c, "OnMouseUp");
    }
}

// A target that records the messages it gets.
public class Probe : MonoBehaviour
{
    public List<object> got = new List<object>();
    void Msg(object value) { got.Add(value); }
}
