/*
 * Exercises the rate-me prompt on the Game test harness. Each test builds a RateMeModule whose
 * hidden panel carries a Text and a RateMePrompt, and adds stars or buttons under that panel. It
 * then switches scenes and taps. Assertions read the panel's active state, the prompt text, the
 * clips in played, the harness log, and the answer counters kept in PlayerPrefs under
 * RateMeModule:positive, :negative and :closed.
 */
using System;
using FenveFen;
using RateMePlugin;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RateMeTests : Game
{
    GameObject panel;
    Text text;

    // The module keeps itself and its panel, with the panel's stars and buttons, across scenes.
    RateMeModule Module(bool sceneMode = false)
    {
        // Reachability and bundle id are set before the module is made; the store URL the first
        // test expects contains this id.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Application.bundleIdentifier = "com.example.bedtime";
        return Make<RateMeModule>(m =>
        {
            m.scene_mode = sceneMode;
            m.snd_en = Clip("en");
            m.snd_ru = Clip("ru");
            panel = m.rate_me_panel = new GameObject("panel");
            panel.transform.parent = m.transform;
            // Starting inactive means an activeSelf of true later can only come from the module
            // raising the prompt.
            panel.SetActive(false);
            text = panel.AddComponent<Text>();
            panel.AddComponent<RateMePrompt>().text = text;
        });
    }

    /// <summary>
    /// Parents the new component under the panel, so each star or button is a child of the prompt
    /// it answers.
    /// </summary>
    T OnPanel<T>(Action<T> setup = null) where T : Component, new()
    {
        T c = Make(setup);
        c.transform.parent = panel.transform;
        return c;
    }

    /// <summary>
    /// The 0.1 s advance lets the requested switch take effect before the caller asserts.
    /// </summary>
    void Switch()
    {
        SceneLoader.Instance.SwitchToScene(Scenes.Map);
        Run(0.1f);
    }

    [Fact]
    public void SceneSwitchShowsThePromptAndAPositiveStarOpensTheStore()
    {
        // Ukrainian is expected to get the Russian text and the ru clip, unmuted because the sound
        // setting is left unset.
        Application.systemLanguage = SystemLanguage.Ukrainian;
        RateMeModule module = Module();
        StarScript star = OnPanel<StarScript>(s => s.positive = true);
        Switch();
        Assert.True(panel.activeSelf);
        Assert.StartsWith("Если тебе понравилось", text.text);
        Assert.Equal(new[] { "ru" }, played);
        Assert.False(module.GetComponent<AudioSource>().mute);
        Tap(star);
        Assert.False(panel.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("RateMeModule:positive"));
        Assert.Contains("OpenURL market://details?id=com.example.bedtime", log);
    }

    [Fact]
    public void UnknownLanguageGetsEnglishMutedWhenSoundsAreOff()
    {
        Application.systemLanguage = SystemLanguage.Unknown;
        // With sounds set to 0, the AudioSource is muted but still holds the English clip.
        PlayerPrefs.SetInt(GameSettings.k_Sounds, 0);
        RateMeModule module = Module();
        Switch();
        Assert.StartsWith("If you like to play with me", text.text);
        Assert.True(module.GetComponent<AudioSource>().mute);
        Assert.Equal("en", module.GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void AnswersAreCountedAndThePromptComesOnlineAMinuteApart()
    {
        Module();
        StarScript bad = OnPanel<StarScript>();
        RateButtonScript rate = OnPanel<RateButtonScript>();
        CloseButton close = OnPanel<CloseButton>();
        // Offline, the switch leaves the prompt hidden; the next switch on mobile data shows it.
        Application.internetReachability = NetworkReachability.NotReachable;
        Switch();
        Assert.False(panel.activeSelf);
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        Switch();
        // A non-positive star leaves the panel up; the rate button then records one negative
        // answer and hides it.
        Tap(bad);
        Assert.True(panel.activeSelf);
        Tap(rate);
        Assert.Equal((false, 1), (panel.activeSelf, PlayerPrefs.GetInt("RateMeModule:negative")));
        // About 59.8 s have passed since the prompt showed, counting 59.7 s plus Switch's 0.1 s,
        // so it stays away. Another 0.2 s plus 0.1 s reaches about 60.1 s, and it shows again.
        Run(59.7f);
        Switch();
        Assert.False(panel.activeSelf);
        Run(0.2f);
        Switch();
        Tap(close);
        Assert.Equal((false, 1), (panel.activeSelf, PlayerPrefs.GetInt("RateMeModule:closed")));
    }

    /// <summary>
    /// One negative answer still lets the prompt show; two negatives, five closes or one positive
    /// keep it away.
    /// </summary>
    [Theory]
    [InlineData("RateMeModule:negative", 1, true)]
    [InlineData("RateMeModule:negative", 2, false)]
    [InlineData("RateMeModule:closed", 5, false)]
    [InlineData("RateMeModule:positive", 1, false)]
    public void PromptStaysAwayAfterEnoughAnswers(string key, int count, bool shows)
    {
        PlayerPrefs.SetInt(key, count);
        Module();
        Switch();
        Assert.Equal(shows, panel.activeSelf);
    }

    [Fact]
    public void InSceneModeTheSwitchGoesToRateMeSceneAndItsCloseGoesOn()
    {
        Module(true);
        // In scene mode, a switch to KuzyaRoom loads RateMeScene instead; closing there counts a
        // close and carries on to KuzyaRoom.
        SceneLoader.Instance.SwitchToScene(Scenes.KuzyaRoom);
        Run(0.1f);
        Assert.Equal("RateMeScene", Application.loadedLevelName);
        Text prompt = Make<Text>();
        Make<RateMePrompt>(p => p.text = prompt);
        Assert.StartsWith("If you like", prompt.text);
        Tap(Make<CloseButton>());
        Run(0.1f);
        Assert.Equal("KuzyaRoom", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("RateMeModule:closed"));
        Assert.Equal(new[] { "en" }, played);
    }
}
