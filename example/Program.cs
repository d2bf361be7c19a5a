/*
 * Registers a sceneLoaded handler that builds the KuzyaRoom objects whenever that scene loads,
 * queues the load, and then drives the engine in frames of 0.1 s. Drag, Tap and Run all advance
 * time this way and all end in Listen, which uses the shared heard set to report each audio source
 * once. The camera that BuildRoom creates is kept in cam because Drag maps a place's world
 * position to the mouse position through it, so Drag works only once the room has been built. At
 * the end the script prints the loaded scene and the saved values that the game's own code left
 * behind.
 */
using System;
using System.Collections.Generic;
using FenveFen;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the engine's part for KuzyaRoom: builds the room as its scene holds it, then plays it
/// through as a player would. All that happens in the room is the game's own code.
/// </summary>
public static class Program
{
    /// <summary>
    /// Holds every source printed so far for the whole run, so a source that plays again later is
    /// not printed again.
    /// </summary>
    static HashSet<AudioSource> heard = new HashSet<AudioSource>();
    static Camera cam;

    public static void Main()
    {
        // The names are taken in enum order, so each Scenes value's int equals its build index,
        // which SceneLoader.GetCurrentScene relies on.
        Engine.buildScenes = Enum.GetNames(typeof(Scenes));
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Console.WriteLine("== scene loaded: " + scene.name);
            if (scene.name == "KuzyaRoom") BuildRoom();
        };
        // The load only happens at the start of the next frame, so it is Run(1) that builds the
        // room and runs Start on the new objects.
        SceneManager.LoadScene("KuzyaRoom");
        Run(1);

        Console.WriteLine("== the player puts the blanket and the pillow in place");
        Drag(GameObject.Find("blanket"), GameObject.Find("blanketPlace"));
        Drag(GameObject.Find("pillow"), GameObject.Find("pillowPlace"));
        Console.WriteLine("== the player taps Kuzya");
        Tap(GameObject.Find("kuzya"));
        Console.WriteLine("== the player taps the lamp");
        Tap(GameObject.Find("lamp"));
        Console.WriteLine("lamp trigger LightOff: " + GameObject.Find("lamp").GetComponent<Animator>().GetBool("LightOff"));
        Console.WriteLine("== the sleep animation's events");
        // Sends by hand the messages that the sleep animation's events carry, because nothing
        // plays animations here.
        GameObject.Find("kuzya").SendMessage("SetCharsSleep", "goSleep");
        // Listening before LoadLEvel prints the goSleep clip ahead of anything that message
        // starts.
        Listen();
        GameObject.Find("kuzya").SendMessage("LoadLEvel");
        Run(2);

        // f_GetKey reads PlayerPrefs, which gives 0 for a key that was never saved.
        Console.WriteLine("== loaded scene: " + Application.loadedLevelName + ", Level " + PlayerPrefs.GetInt("Level") + ", KuzyaRoom key " + StartMenu.f_GetKey("KuzyaRoom"));
    }

    static void BuildRoom()
    {
        // z -10 only sets the depth; the screen mapping uses the x and y offsets from this camera.
        cam = Make<Camera>("Main Camera", new Vector3(0, 0, -10));
        Make<SoundController>("SoundController", Vector3.zero);
        GameObject kuzya = new GameObject("kuzya");
        GameObject lamp = new GameObject("lamp");
        Make<SceneController>("SceneController", Vector3.zero, c =>
        {
            c.scene = Scenes.KuzyaRoom;
            c.mlTrigers.AddRange(new[] { "blanket", "pillow" });
            c.mlCharsInBed.Add(false);
            c.mlLamp.Add(false);
            // Each clip is 4000 samples at 8000 Hz, so it lasts 0.5 s, or five 0.1 s frames.
            foreach (string clip in new[] { "take", "back", "blanket", "pillow", "goBed", "goSleep" })
                c._sound.Add(AudioClip.Create("kuzya_" + clip, 4000, 1, 8000, false));
            c._sound2.Add(AudioClip.Create("kuzya_ready", 4000, 1, 8000, false));
        });
        // This one output is shared by both items and by Kuzya's components, so all of them send
        // their messages to Kuzya's PlayAnimation.
        OutputObject toKuzya = new OutputObject { targetMessage = kuzya, metodName = "PlayAnimation" };
        foreach (string item in new[] { "blanket", "pillow" })
        {
            // The places sit at (2, 1) and (3, 1), and each item starts well away from its place,
            // at (-4, -3).
            Transform place = Make<Transform>(item + "Place", new Vector3(item == "blanket" ? 2 : 3, 1, 0));
            Make<ItemControl>(item, new Vector3(-4, -3, 0), c =>
            {
                c.isTrigerObj = true;
                c.nameTrigerObj = item;
                c.mDestPos = place;
                c.minDistance = 0.5f;
                c.target = toKuzya;
            });
        }

        // Kuzya stays inactive while its components are added and wired, so nothing on it runs
        // before charAmin and the targets are set.
        kuzya.SetActive(false);
        kuzya.transform.position = new Vector3(2, 0, 0);
        kuzya.AddComponent<BoxCollider>();
        kuzya.AddComponent<CharCjontrol>().charAmin = kuzya.AddComponent<Animator>();
        kuzya.AddComponent<PlaceSleep>().target = toKuzya;
        kuzya.AddComponent<FenveFen.AnimationEvent>().target = toKuzya;
        kuzya.SetActive(true);

        lamp.AddComponent<Animator>();
        lamp.AddComponent<LampController>();
    }

    // Builds an object inactive, sets it up, then wakes it, as a scene load does.
    static T Make<T>(string name, Vector3 position, Action<T> setup = null) where T : Component, new()
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.transform.position = position;
        // Uses GetComponent first so that Transform, which a new object already has, is returned
        // rather than added a second time.
        T c = go.GetComponent<T>() ?? go.AddComponent<T>();
        if (setup != null) setup(c);
        go.SetActive(true);
        return c;
    }

    static void Drag(GameObject item, GameObject place)
    {
        // The mouse is set once, to the place's screen point. For blanketPlace at (2, 1), with the
        // camera at (0, 0, -10), one unit is 1080 / 10 = 108 pixels, which gives (960 + 216, 540 +
        // 108, 10) = (1176, 648, 10).
        Input.mousePosition = cam.WorldToScreenPoint(place.transform.position);
        item.SendMessage("OnMouseDown");
        // Ten frames of 0.1 s, with a drag message after each, give the held item one second of
        // updates.
        for (int i = 0; i < 10; i++)
        {
            Engine.Frame(0.1f);
            item.SendMessage("OnMouseDrag");
        }
        item.SendMessage("OnMouseUp");
        Run(1);
    }

    static void Tap(GameObject go)
    {
        // Either message may have no receiver on the tapped object without causing an error.
        go.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
        Run(1);
    }

    static void Run(float seconds)
    {
        Listen();
        // Runs seconds * 10 frames of 0.1 s, so Run(1) is ten frames and Run(2) is twenty.
        for (int i = 0; i < seconds * 10; i++)
        {
            Engine.Frame(0.1f);
            Listen();
        }
    }

    // Prints each clip that has started playing since the last look.
    static void Listen()
    {
        foreach (AudioSource s in UnityEngine.Object.FindObjectsOfType<AudioSource>())
            if (s.isPlaying && heard.Add(s)) Console.WriteLine("clip: " + s.clip.name);
    }
}
