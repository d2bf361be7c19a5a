/*
 * Drives the room scenes through the Game harness. Each test loads a room with Room and fills its
 * trigger, in-bed and lamp lists. It then drags, taps or advances time and checks the clips in
 * played, the log, the scenes in loads and the messages a Probe collects. Together the tests pin
 * down the flow: placed items make triggers ready, a ready bed takes the character, and the lamp
 * goes off over a sleeper. Finishing then counts the level once and returns to the map.
 */
using System.Linq;
using FenveFen;
using UnityEngine;
using Xunit;

public class RoomTests : Game
{
    /// <summary>
    /// Each row gives the banner position expected in the log and the opening clip. Among these
    /// rows, only tetyaMotyaRoom, which has no opening clip, plays ready within 0.5 s, and only
    /// MotyaMiniGame starts with blanket already set.
    /// </summary>
    [Theory]
    [InlineData(Scenes.KuzyaRoom, "Bottom_Right", "2-0")]
    [InlineData(Scenes.generalRoom, "Bottom_Right", "5-0")]
    [InlineData(Scenes.MilaRoom, "Bottom_Centered", "3-0")]
    [InlineData(Scenes.tetyaMotyaRoom, "Bottom_Centered", null)]
    [InlineData(Scenes.MotyaMiniGame, "Bottom_Centered", "11-0")]
    public void RoomStartsWithBannerVoiceAndNothingReady(Scenes scene, string banner, string voice)
    {
        SceneController room = Room(scene, c =>
        {
            c.mlTrigers.AddRange(new[] { "blanket", "pillow" });
            // Both characters are listed as in bed, yet start is expected to clear every flag.
            c.mlCharsInBed.AddRange(new[] { true, true });
        });
        Assert.Contains("ManagerGoogle: banner " + banner + " Standard_banner_320x50", log);
        Assert.Equal(voice == null ? new string[0] : new[] { voice }, played);
        Assert.Equal(scene == Scenes.MotyaMiniGame, room.mdTrigers["blanket"]);
        Assert.False(room.mdTrigers["pillow"] || room.mlCharsInBed.Any(b => b));
        Run(0.5f);
        Assert.Equal(scene == Scenes.tetyaMotyaRoom, played.Contains("ready"));
    }

    Probe target;

    /// <summary>
    /// KuzyaRoom with triggers blanket and pillow, one character out of bed and the lamp not off.
    /// </summary>
    SceneController Kuzya()
    {
        SceneController room = Room(Scenes.KuzyaRoom, c =>
        {
            c.mlTrigers.AddRange(new[] { "blanket", "pillow" });
            c.mlCharsInBed.Add(false);
            c.mlLamp.Add(false);
        });
        target = Make<Probe>();
        return room;
    }

    ItemControl Item(string name, bool show = false)
    {
        // The place is at (2, 1) and the item starts at (-4, -3); the drag tests drop within or
        // far outside the 0.5 minDistance.
        Transform place = Make<Transform>(null, 2, 1);
        return Make<ItemControl>(c =>
        {
            c.isTrigerObj = true;
            c.nameTrigerObj = name;
            c.mDestPos = place;
            c.minDistance = 0.5f;
            c.showAftreSet = show;
            c.target = To(target);
        }, -4, -3);
    }

    [Fact]
    public void ItemsDraggedOntoTheirPlacesMakeTheBedReady()
    {
        SceneController room = Kuzya();
        ItemControl blanket = Item("blanket"), pillow = Item("pillow", true);
        // Blanket plays s2 and hides because showAftreSet is false. Pillow stays visible and snaps
        // to (2, 1); as the second trigger it completes the bed, so s3 and ready follow.
        Drag(blanket, 2, 1);
        Assert.Equal(new[] { "2-0", "s2" }, played);
        Assert.True(room.mdTrigers["blanket"]);
        Assert.False(blanket.gameObject.activeSelf);
        Drag(pillow, 2, 1);
        Run(1);
        Assert.Equal(new[] { "2-0", "s2", "s3", "ready" }, played);
        Assert.True(pillow.gameObject.activeSelf && room.isBedReady());
        Assert.Equal((2f, 1f), (pillow.transform.position.x, pillow.transform.position.y));
        Assert.Equal(new object[] { "reaction2", "reaction2" }, target.got);
    }

    [Fact]
    public void ItemDroppedOffItsPlaceGoesBack()
    {
        SceneController room = Kuzya();
        ItemControl blanket = Item("blanket");
        // (-1, 3) lies about 3.6 from the place, so the drop fails: s1 plays, reaction1 is sent
        // and the item is back at its start by 0.6 s.
        Drag(blanket, -1, 3);
        Run(0.6f);
        Assert.Equal(new[] { "2-0", "s1" }, played);
        Assert.Equal((-4f, -3f), (blanket.transform.position.x, blanket.transform.position.y));
        Assert.False(room.mdTrigers["blanket"]);
        Assert.Equal(new object[] { "reaction1" }, target.got);
    }

    [Fact]
    public void LooseItemHidesOnlyOnceEveryoneIsInBed()
    {
        SceneController room = Kuzya();
        // The non-trigger item ignores the first tap; it hides only when tapped after the
        // character is put in bed.
        ItemControl toy = Make<ItemControl>(c => { c.objNotTriger = true; c.minDistance = 1; c.target = To(target); });
        Tap(toy);
        Run(0.6f);
        Assert.True(toy.gameObject.activeSelf);
        room.setCharInBed(0);
        Tap(toy);
        Assert.False(toy.gameObject.activeSelf);
        Assert.Equal(new object[] { null }, target.got);
    }

    [Fact]
    public void CharacterGoesToBedOnlyWhenTheBedIsReady()
    {
        SceneController room = Kuzya();
        PlaceSleep bed = Make<PlaceSleep>(p => { p.target = To(target); p.gameObject.AddComponent<BoxCollider>(); });
        // The first tap comes before any trigger is ready and changes nothing. After both are set,
        // a tap beds the character, disables the collider, plays s4 and sends goBed.
        Tap(bed);
        Assert.False(room.isCharInBed());
        room.setFrigerReady("blanket");
        room.setFrigerReady("pillow");
        Tap(bed);
        Assert.True(room.isCharInBed());
        Assert.False(bed.GetComponent<BoxCollider>().enabled);
        Assert.Equal("s4", played.Last());
        Assert.Equal(new object[] { "goBed" }, target.got);
    }

    [Fact]
    public void LampGoesOffOnlyOverASleeperAndThenTheSleepMessageGoesOut()
    {
        SceneController room = Room(Scenes.caterpillarRoom, c => { c.mlTrigers.Add("bed"); c.mlCharsInBed.Add(false); c.mlLamp.Add(false); });
        target = Make<Probe>();
        LampController lamp = Make<LampController>(l => l.gameObject.AddComponent<Animator>());
        FenveFen.AnimationEvent sleep = Make<FenveFen.AnimationEvent>(e => e.target = To(target));
        // The first tap has a ready bed but no sleeper, and the second has a sleeper but the bed
        // was reset. Neither turns the lamp off, and SetCharsSleep sends nothing.
        room.setFrigerReady("bed");
        Tap(lamp);
        room.setCharInBed(0);
        room.resetTriger("bed");
        Tap(lamp);
        sleep.SetCharsSleep("goSleep");
        room.setFrigerReady("bed");
        Assert.False(lamp.GetComponent<Animator>().GetBool("LightOff") || room.mlLamp[0]);
        Assert.Empty(target.got);
        // With both conditions met, the tap sets LightOff and mlLamp, and only then does
        // SetCharsSleep pass goSleep on.
        Tap(lamp);
        sleep.SetCharsSleep("goSleep");
        Assert.True(lamp.GetComponent<Animator>().GetBool("LightOff") && room.mlLamp[0]);
        Assert.Equal("s3", played.Last());
        Assert.Equal(new object[] { "goSleep" }, target.got);
    }

    [Fact]
    public void FinishedRoomCountsOnceAndGoesToTheMap()
    {
        Kuzya();
        FenveFen.AnimationEvent events = Make<FenveFen.AnimationEvent>();
        // loads already holds the room's own entry, so Skip(1) being empty shows nothing more has
        // loaded by 0.4 s. The double call still yields a single Map.
        events.LoadLEvel();
        events.LoadLEvel();
        Run(0.4f);
        Assert.Empty(loads.Skip(1));
        Run(0.2f);
        Assert.Equal((1, 42), (PlayerPrefs.GetInt("Level"), StartMenu.f_GetKey("KuzyaRoom")));
        Assert.Equal(new[] { "KuzyaRoom", "Map" }, loads);
        // Finishing the same room again leaves Level at 1; a door mini game below goes to Map
        // without writing Level or its key.
        Kuzya();
        Make<FenveFen.AnimationEvent>().LoadLEvel();
        Run(0.6f);
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void DoorMiniGameNeverCountsOrSetsAKey()
    {
        Room(Scenes.MotyaMiniGame, c => c.mlTrigers.Add("door"));
        Make<FenveFen.AnimationEvent>().LoadLEvel();
        Run(0.6f);
        Assert.Equal("Map", Application.loadedLevelName);
        Assert.False(PlayerPrefs.HasKey("Level") || PlayerPrefs.HasKey("MotyaMiniGame"));
    }

    [Fact]
    public void IdleReactionComesAfterFifteenQuietSeconds()
    {
        Room(Scenes.generalRoom, c => c.mlCharsInBed.Add(false));
        CharCjontrol kuzya = Make<CharCjontrol>(c =>
        {
            c.charAmin = c.gameObject.AddComponent<Animator>();
            c.isNothimgAnimatiom = c.blinkable = true;
            c.aura = c.gameObject.AddComponent<SpriteRenderer>();
            c.aura.color = new Color(1, 1, 1, 0);
        });
        // The quiet count restarts when hello plays. Nothing happens at 14.9 s after it, but
        // reaction1 and s0 arrive by 15.2 s. The aura alpha is 1 at 16.0 s and 0 at 19.6 s.
        Run(10);
        kuzya.PlayAnimation("hello");
        Run(14.9f);
        Assert.False(kuzya.charAmin.GetBool("reaction1"));
        Run(0.3f);
        Assert.True(kuzya.charAmin.GetBool("reaction1"));
        Assert.Equal("s0", played.Last());
        Run(0.8f);
        Assert.Equal(1, kuzya.aura.color.a);
        Run(3.6f);
        Assert.Equal(0, kuzya.aura.color.a);
    }

    [Fact]
    public void GoSleepPlaysTheRoomsSleepClip()
    {
        Kuzya();
        CharCjontrol kuzya = Make<CharCjontrol>(c => c.charAmin = c.gameObject.AddComponent<Animator>());
        kuzya.PlayAnimation("goSleep");
        Run(0);
        Assert.Equal("s5", played.Last());
        Assert.True(kuzya.charAmin.GetBool("goSleep"));
    }

    [Fact]
    public void MovingGoesBackAndForthAndPausesByName()
    {
        // One leg takes 1 s. At 1.1 s the bird is at x 4 facing back with scale -1, and at 2.1 s
        // it is at 0 facing forward. Paused half way out, it holds x for 1 s; after TweenPlay, the
        // remaining 0.5 s brings it to 4.
        Moving bird = Make<Moving>(m => { m.duration = 1; m.destPos = new Vector3(4, 0, 0); });
        Run(1.1f);
        Assert.Equal(4, bird.transform.position.x, 3);
        Assert.Equal(-1, bird.transform.localScale.x);
        Run(1);
        Assert.Equal(0, bird.transform.position.x, 3);
        Assert.Equal(1, bird.transform.localScale.x);
        Run(0.5f);
        bird.TweenPause();
        float x = bird.transform.position.x;
        Run(1);
        Assert.Equal(x, bird.transform.position.x);
        bird.TweenPlay();
        Run(0.5f);
        Assert.Equal(4, bird.transform.position.x, 3);
    }

    [Fact]
    public void DraggedMovingItemPausesUntilItIsBack()
    {
        Kuzya();
        ItemControl bird = Make<ItemControl>(c =>
        {
            c.isTrigerObj = true;
            c.nameTrigerObj = "blanket";
            c.mDestPos = Make<Transform>(null, 2, 1);
            c.target = To(target);
            Moving m = c.gameObject.AddComponent<Moving>();
            m.duration = 10;
            m.destPos = new Vector3(-4, 0, 0);
        });
        // The bird is dropped at (x, -4), far from its place. It has not moved while held, is back
        // at (x, 0) within 0.5 s, and then resumes toward smaller x.
        Run(1);
        float x = bird.transform.position.x;
        Drag(bird, x, -4);
        Assert.Equal(x, bird.transform.position.x, 4);
        Run(0.5f);
        Assert.Equal((x, 0f), (bird.transform.position.x, bird.transform.position.y));
        Run(1);
        Assert.True(bird.transform.position.x < x - 0.1f);
    }

    [Theory]
    [InlineData(Scenes.pchelenokRoom, true)]
    [InlineData(Scenes.KuzyaRoom, false)]
    public void FollowUpClipComesHalfASecondAfterTheFirstPhraseOnce(Scenes scene, bool follows)
    {
        // Only pchelenokRoom adds ready after phrase 0: absent at 0.9 s, present once at 1.1 s and
        // not repeated by 3.1 s.
        Room(scene);
        SoundController.Instance.PlaySoundChar(0);
        Run(0.9f);
        Assert.DoesNotContain("ready", played);
        Run(0.2f);
        Assert.Equal(follows ? 1 : 0, played.Count(c => c == "ready"));
        Run(2);
        Assert.Equal(follows ? 1 : 0, played.Count(c => c == "ready"));
    }

    [Fact]
    public void SharedPhrasesPlayByNameAndTheSleepOneOnlyOverSleepers()
    {
        // LuntikRoom opens with 10-0, phrase 2 adds 10-2 and PlayOtherPhrases plays sleep.
        // fplaysleep is silent while nobody is in bed and plays once the character is, giving four
        // clips.
        SceneController room = Room(Scenes.LuntikRoom, c => c.mlCharsInBed.Add(false));
        SoundController.Instance.PlaySoundChar(2);
        SoundController.Instance.PlayOtherPhrases("sleep");
        FenveFen.AnimationEvent events = Make<FenveFen.AnimationEvent>();
        events.fplaysleep("sleep");
        Run(0);
        Assert.Equal(new[] { "10-0", "10-2", "sleep" }, played);
        room.setCharInBed(0);
        events.fplaysleep("sleep");
        Run(0);
        Assert.Equal("sleep", played.Last());
        Assert.Equal(4, played.Count);
    }
}
