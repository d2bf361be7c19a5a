/*
 * Checks the menu and map: background music per scene and stored level, the reset after the last
 * room, the start button and black fade that swap views, replay resetting room keys, house lights,
 * room buttons and the camera, and Escape walking back from rooms to the menu.
 */
using System.Collections.Generic;
using FenveFen;
using UnityEngine;
using Xunit;

public class MenuMapTests : Game
{
    [Theory]
    [InlineData(Scenes.StartMaim1, -1, "fon", 1f, true)]
    [InlineData(Scenes.Map, -1, "speach0", 1f, false)]
    [InlineData(Scenes.Map, 3, "fon2", 0.5f, true)]
    [InlineData(Scenes.KuzyaRoom, -1, "fon2", 0.25f, true)]
    public void BackgroundMusicSuitsTheScene(Scenes scene, int level, string clip, float volume, bool loop)
    {
        if (level >= 0) PlayerPrefs.SetInt("Level", level);
        AudioSource source = Make<FonMusic>(f =>
        {
            f.scene = scene;
            f.fon.Add(Clip("fon"));
            f.fon2.Add(Clip("fon2"));
            f.speach.Add(Clip("speach0"));
            f.gameObject.AddComponent<AudioSource>();
        }).GetComponent<AudioSource>();
        Run(0);
        Assert.Equal(new[] { clip }, played);
        Assert.Equal((volume, loop), (source.volume, source.loop));
        // Only rows with level 0 or more store a Level; afterwards a Map scene with none stored
        // must have stored 0, and other scenes keep what they had, -1 meaning no key. Row (Map,
        // 3): fon2 at half volume, looping, Level still 3.
        Assert.Equal(scene == Scenes.Map && level < 0 ? 0 : level, PlayerPrefs.GetInt("Level", -1));
    }

    SpriteRenderer House(string room)
    {
        // A house is a game object named after its room, holding a collider, with the light as its
        // child.
        GameObject house = new GameObject(room);
        house.AddComponent<BoxCollider>();
        SpriteRenderer light = Make<SpriteRenderer>();
        light.transform.parent = house.transform;
        return light;
    }

    [Fact]
    public void FinishedGameResetsTheMapAndGoesToTheMenu()
    {
        Load(Scenes.Map);
        PlayerPrefs.SetInt("Level", 9);
        StartMenu.f_SetKey("KuzyaRoom", 42);
        SpriteRenderer light = House("KuzyaRoom");
        BoxCollider house = light.transform.parent.GetComponent<BoxCollider>();
        light.enabled = house.enabled = false;
        Make<LightController>(c => c.mlLight.Add(new Light { name = "KuzyaRoom", light = light }));
        Make<FonMusic>(f =>
        {
            f.scene = Scenes.Map;
            f.speach.AddRange(new[] { Clip("speach0"), Clip("speach1", 1) });
            f.gameObject.AddComponent<AudioSource>();
        });
        // speach1 is one second long: at 0.5 s it is playing and the room key is untouched, and by
        // 1.2 s the room is back to 666 with light and collider on, the level key deleted and the
        // menu scene loaded.
        Run(0.5f);
        Assert.Equal(new[] { "speach1" }, played);
        Assert.Equal(42, StartMenu.f_GetKey("KuzyaRoom"));
        Run(0.7f);
        Assert.Equal(666, StartMenu.f_GetKey("KuzyaRoom"));
        Assert.True(light.enabled && house.enabled);
        Assert.Equal(666, StartMenu.f_GetKey(StartMenu.k_LvlType));
        Assert.False(PlayerPrefs.HasKey("Level"));
        Assert.Equal("StartMaim1", Application.loadedLevelName);
    }

    [Fact]
    public void StartButtonPunchesThenItsTargetSwapsTheViewsUnderBlack()
    {
        GameObject one = new GameObject("ViewStart"), two = new GameObject("ViewMap");
        FadeBlack fade = Make<FadeBlack>(f =>
        {
            f.black = f.gameObject.AddComponent<SpriteRenderer>();
            f.duration = 0.5f;
            f.one = one;
            f.two = two;
            f.aud = one.AddComponent<AudioSource>();
            f.aud.clip = Clip("hello");
        });
        StartButton button = Make<StartButton>(b => { b.click = Clip("click"); b.target = To(fade, "BlackSwitch"); });
        // With a 0.5 s fade, 0.6 s leaves the black clear; after the tap the button is still
        // scaled at 0.2 s and back to 1 by 0.6 s with the first view shown, and by 1.0 s the views
        // have swapped under full black, which clears again 0.6 s later.
        Run(0.6f);
        Assert.Equal(0, fade.black.color.a);
        Tap(button);
        Assert.Equal(new[] { "click" }, played);
        Run(0.2f);
        Assert.NotEqual(1, button.transform.localScale.x);
        Run(0.4f);
        Assert.Equal(1, button.transform.localScale.x);
        Assert.True(one.activeSelf);
        Run(0.4f);
        Assert.Equal((false, true, 1f), (one.activeSelf, two.activeSelf, fade.black.color.a));
        Run(0.6f);
        Assert.Equal(0, fade.black.color.a);
        // Switching back with false restores the first view within 0.5 s, and its audio source
        // plays hello.
        fade.BlackSwitch(false);
        Run(0.5f);
        Assert.Equal((true, false), (one.activeSelf, two.activeSelf));
        Assert.Equal(new[] { "click", "hello" }, played);
    }

    [Fact]
    public void LoadGameSceneFadesToBlackThenLoads()
    {
        FadeBlack fade = Make<FadeBlack>(f => { f.black = f.gameObject.AddComponent<SpriteRenderer>(); f.duration = 1; });
        Make<MainMenu>().LoadGameScene("Map");
        // With a 1 s fade nothing is loaded at 0.5 s and Map is loaded by 1.2 s.
        Run(0.5f);
        Assert.Empty(loads);
        Run(0.7f);
        Assert.Equal(new[] { "Map" }, loads);
    }

    [Fact]
    public void ReplayResetsEveryRoomOnceOnTheMap()
    {
        Make<StartMenu>().SendMessage("f_Replay");
        Assert.True(StartMenu.tapReplay);
        Run(0.1f);
        Assert.Equal("Map", Application.loadedLevelName);
        StartMenu.f_SetKey("KuzyaRoom", 42);
        SpriteRenderer light = House("KuzyaRoom");
        light.enabled = false;
        Make<LightController>(c => c.mlLight.Add(new Light { name = "KuzyaRoom", light = light }));
        // Checked straight after Make with no frame run, so the reset happens while the
        // LightController is woken; the second one, with the replay flag cleared, leaves the key
        // at 42.
        Assert.Equal(666, StartMenu.f_GetKey("KuzyaRoom"));
        Assert.True(light.enabled);
        Assert.False(StartMenu.tapReplay);
        StartMenu.f_SetKey("KuzyaRoom", 42);
        Make<LightController>(c => c.mlLight.Add(new Light { name = "KuzyaRoom", light = light }));
        Assert.Equal(42, StartMenu.f_GetKey("KuzyaRoom"));
    }

    [Fact]
    public void HouseLightHidesOnlyFinishedRooms()
    {
        StartMenu.f_SetKey("KuzyaRoom", 42);
        StartMenu.f_SetKey("MilaRoom", 666);
        SpriteRenderer done = House("KuzyaRoom"), open = House("MilaRoom");
        // The objects are already active, so each HouseLight wakes before its name is set; the
        // zero-length frame runs before the check.
        done.gameObject.AddComponent<HouseLight>().name = "KuzyaRoom";
        open.gameObject.AddComponent<HouseLight>().name = "MilaRoom";
        Run(0);
        Assert.False(done.enabled || done.transform.parent.GetComponent<BoxCollider>().enabled);
        Assert.True(open.enabled && open.transform.parent.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void RoomButtonLoadsItsRoomAndBringsItselfOnScreen()
    {
        Camera cam = Make<Camera>();
        BtnLoadScene button = Make<BtnLoadScene>(b => { b.toScena = Scenes.KuzyaRoom; b.click = Clip("click"); }, 10);
        // With the button at x = 10 the camera x is 10 − 5 × 1920 / 1080 = 10 − 8.8889 ≈ 1.1111,
        // compared to four decimals.
        Assert.Equal(10 - 5 * 1920 / 1080f, cam.transform.position.x, 4);
        Tap(button);
        Run(0.1f);
        Assert.Equal(new[] { "click" }, played);
        // Build scenes are the enum names, so the loaded index is expected to equal the enum
        // value.
        Assert.Equal(("KuzyaRoom", (int)Scenes.KuzyaRoom), (Application.loadedLevelName, Application.loadedLevel));
    }

    [Fact]
    public void EscapeGoesBackFromRoomsToTheMapAndFromTheMapToTheMenu()
    {
        Room(Scenes.KuzyaRoom);
        Input.keysDown.Add(KeyCode.Escape);
        Run(0.2f);
        Assert.Equal("Map", Application.loadedLevelName);
        Load(Scenes.MotyaMiniGame);
        Make<Camera>();
        Make<SoundController>();
        Make<SceneMotyaController>();
        Input.keysDown.Add(KeyCode.Escape);
        Run(0.2f);
        Assert.Equal("Map", Application.loadedLevelName);
        // The first pass on the map loads the menu; the second, made on the menu, must add no
        // load, so loads ends with a single StartMaim1.
        for (int i = 0; i < 2; i++)
        {
            Make<KeyListener>();
            Make<LightController>();
            Input.keysDown.Add(KeyCode.Escape);
            Run(0.2f);
        }
        Assert.Equal(new List<string> { "KuzyaRoom", "Map", "MotyaMiniGame", "Map", "StartMaim1" }, loads);
    }
}
