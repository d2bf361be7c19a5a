/*
 * Tests the rooms' toys and mini games, mostly inside a Room whose SceneController clips are s0 to
 * s9, so each check on played names the clip index used. Probe objects serve as message targets
 * reached through OutputObject, and a test reads what they got. Covered are toy taps, the clock
 * games, flying fruit, Luntik's ship and book, Motya's doors, small tap items, animation event
 * forwarding and the list Shuffle.
 */
using System.Collections.Generic;
using System.Linq;
using FenveFen;
using UnityEngine;
using Xunit;

public class MiniGameTests : Game
{
    Probe target;

    FunItems Toy(string name)
    {
        // The name is set in setup while the object is still inactive, so the FunItems already has
        // it when it wakes.
        return Make<FunItems>(f =>
        {
            f.name = name;
            f.gameObject.AddComponent<Animator>();
            f.gameObject.AddComponent<BoxCollider>();
        });
    }

    [Theory]
    [InlineData(Scenes.MilaRoom, "plane", "s3")]
    [InlineData(Scenes.pchelenokRoom, "ball", "s0")]
    [InlineData(Scenes.pchelenokRoom, "horse", "s1")]
    [InlineData(Scenes.pchelenokRoom, "boat", "s2")]
    [InlineData(Scenes.pchelenokRoom, "flower", "s4")]
    [InlineData(Scenes.LuntikRoom, "plakat", "s0")]
    public void ToyPlaysItsRoomsClip(Scenes scene, string name, string clip)
    {
        // Row (pchelenokRoom, horse): a tap plays s1 and sets the Animator's doit flag.
        Room(scene);
        FunItems toy = Toy(name);
        Tap(toy);
        Assert.Equal(clip, played.Last());
        Assert.True(toy.GetComponent<Animator>().GetBool("doit"));
    }

    [Fact]
    public void WoodTakesTwoTapsTheClockThreeAndThePyramidOne()
    {
        Room(Scenes.generalRoom);
        FunItems wood = Toy("wood"), clock = Toy("clock");
        // Eight taps, alternating wood and clock, must yield exactly the sequence below after the
        // 5-0 heard first.
        for (int i = 0; i < 4; i++)
        {
            Tap(wood);
            Tap(clock);
        }
        Assert.Equal(new[] { "5-0", "s1", "s3", "s1", "s3", "s3", "s4" }, played);
        Room(Scenes.LuntikRoom);
        FunItems pyramid = Toy("piramida");
        Tap(pyramid);
        Tap(pyramid);
        // Skip(7) drops the seven entries from the general room; two pyramid taps give one s1.
        Assert.Equal(new[] { "10-0", "s1" }, played.Skip(7));
        pyramid.FSetPos(3);
        Run(0.6f);
        Assert.Equal(3, pyramid.transform.position.x, 3);
    }

    [Fact]
    public void GeneralsClockGameOpensThenTheWoundClockIsPut()
    {
        Room(Scenes.generalRoom, c => c.mlCharsInBed.Add(false));
        target = Make<Probe>();
        GameObject game = new GameObject("clockGame"), start = new GameObject("start"), end = new GameObject("end");
        game.SetActive(false);
        end.SetActive(false);
        GeneralClock clock = Make<GeneralClock>(c =>
        {
            c.minigame = game;
            c.timeStart = start;
            c.timeEnd = end;
            c.use = true;
            c.animator = c.gameObject.AddComponent<Animator>();
            c.target = To(target);
            c.gameObject.AddComponent<BoxCollider>();
        });
        // The first tap opens the clock game with s2; once SetMiniGameEnded hides the game and
        // start time and shows the end time, the second tap plays s5, sets put, sends reaction2
        // and turns the collider off, so Tap drops any later tap.
        Tap(clock);
        Assert.True(game.activeSelf);
        Assert.Equal("s2", played.Last());
        clock.SetMiniGameEnded();
        Assert.Equal((false, false, true), (game.activeSelf, start.activeSelf, end.activeSelf));
        Tap(clock);
        Assert.False(clock.GetComponent<BoxCollider>().enabled);
        Assert.Equal("s5", played.Last());
        Assert.True(clock.animator.GetBool("put"));
        Assert.Equal(new object[] { "reaction2" }, target.got);
    }

    [Fact]
    public void BeesClockGameOpensOverSleepersAndItsEndReadiesTheFlower()
    {
        SceneController room = Room(Scenes.pchelenokRoom, c => { c.mlCharsInBed.Add(false); c.mlTrigers.Add("sonflow"); });
        target = Make<Probe>();
        GameObject game = new GameObject("clockGame");
        game.SetActive(false);
        GeneralClock clock = Make<GeneralClock>(c => { c.pchel = true; c.minigame = game; c.target = To(target); });
        // With the one character out of bed the tap leaves the game closed; after setCharInBed(0)
        // the same tap opens it.
        Tap(clock);
        Assert.False(game.activeSelf);
        room.setCharInBed(0);
        Tap(clock);
        Assert.True(game.activeSelf);
        clock.SetMiniGameEnded();
        Run(0);
        Assert.False(game.activeSelf);
        Assert.True(room.mdTrigers["sonflow"]);
        Assert.Equal(new object[] { "reaction2" }, target.got);
        Assert.Equal(new[] { "s4", "s4" }, played.Skip(1));
    }

    [Fact]
    public void FruitFliesInTurnToTheCatchers()
    {
        SceneController room = Room(Scenes.caterpillarRoom, c => c.mlTrigers.AddRange(new[] { "apple", "pear" }));
        // Catchers stand at x = -3 and x = 3; each fruit lists both.
        Probe left = Make<Probe>(null, -3), right = Make<Probe>(null, 3);
        Berries Fruit(string name) => Make<Berries>(b =>
        {
            b.nameTriger = name;
            b.gameObject.AddComponent<SpriteRenderer>();
            b.mlDest.Add(new BerriesTarget { dest = left.transform, methodName = "Msg" });
            b.mlDest.Add(new BerriesTarget { dest = right.transform, methodName = "Msg" });
        });
        Berries apple = Fruit("apple"), pear = Fruit("pear");
        // The first tap plays s0 and the fruit stays; the second, 0.5 s later, sends it, and the
        // catch lands between 0.4 and 0.6 s after that tap.
        Tap(apple);
        Assert.Equal("s0", played.Last());
        Run(0.5f);
        Tap(apple);
        Run(0.4f);
        Assert.Empty(left.got);
        Run(0.2f);
        Assert.Equal(new object[] { "catch" }, left.got);
        // apple == null holds once it is destroyed, since a destroyed Object compares equal to
        // null.
        Assert.True(room.mdTrigers["apple"] && apple == null);
        Assert.Equal("s1", played.Last());
        Tap(pear);
        // The pear goes to the other catcher, so the targets are used in turn.
        Run(1.1f);
        Assert.Equal(new object[] { "catch" }, right.got);
    }

    LuntikShip Ship(int windows)
    {
        return Make<LuntikShip>(s =>
        {
            s.anim = s.gameObject.AddComponent<Animator>();
            for (int i = 0; i < windows; i++)
            {
                // Each window stands at x = 2i with its own animator object and two inactive
                // character copies.
                ItemsShip w = new ItemsShip { animator = new GameObject().AddComponent<Animator>(), window = new GameObject("window"), windowCount = i };
                w.window.transform.position = new Vector3(2 * i, 0, 0);
                for (int c = 0; c < 2; c++) w.CharList.Add(new GameObject("copy"));
                w.CharList.ForEach(c => c.SetActive(false));
                s.mlWindowsShip.Add(w);
            }
        });
    }

    [Fact]
    public void FriendsFillTheWindowsThenTheHeroLaunchesTheShip()
    {
        Room(Scenes.LuntikRoom);
        LuntikShip ship = Ship(2);
        MiniGamesChar mila = Make<MiniGamesChar>(m => m.id = 0, -4, -3), kuzya = Make<MiniGamesChar>(m => m.id = 1, -2, -3);
        LuntikGalss hero = Make<LuntikGalss>(g => g.gameObject.AddComponent<Animator>());
        // Mila (id 0) is dropped at (0.5, 0.5), near window 0 at x = 0; 0.6 s later window 0 shows
        // copy 0, is closed, and Mila is hidden.
        Drag(mila, 0.5f, 0.5f);
        Assert.Equal(new[] { "s5", "s3", "s6" }, played.Where(c => c.StartsWith("s")));
        Run(0.6f);
        ItemsShip first = ship.mlWindowsShip[0];
        Assert.True(first.CharList[0].activeSelf && first.isClose && first.animator.GetBool("close"));
        Assert.False(mila.gameObject.activeSelf);
        Assert.Equal("s4", played.Last());
        // Dropped on the filled window, Kuzya goes back to his start x of -2; dropped near window
        // 1 at x = 2 he is seated, and only the hero tap plays s7, with s8 and the ship's start
        // flag a second later.
        Drag(kuzya, 0.5f, 0.5f);
        Run(0.6f);
        Assert.Equal(-2, kuzya.transform.position.x, 3);
        Drag(kuzya, 2, 0.5f);
        Run(0.6f);
        Assert.DoesNotContain("s7", played);
        Tap(hero);
        Assert.Equal("s7", played.Last());
        Run(1);
        Assert.Equal("s8", played.Last());
        Assert.True(ship.anim.GetBool("start"));
    }

    [Fact]
    public void AnOpenWindowKeepsTheShipDown()
    {
        Room(Scenes.LuntikRoom);
        LuntikShip ship = Ship(1);
        // The window starts closed with no character in it; a glass tap reopens it and the hero
        // tap after that leaves it open; with a character in, the next glass tap closes it and s7
        // plays.
        ship.mlWindowsShip[0].isClose = true;
        ShipGlass glass = Make<ShipGlass>(g => g.animator = g.gameObject.AddComponent<Animator>());
        Tap(glass);
        Tap(Make<LuntikGalss>(g => g.gameObject.AddComponent<Animator>()));
        Assert.False(ship.mlWindowsShip[0].isClose);
        Assert.True(glass.animator.GetBool("doit"));
        ship.mlWindowsShip[0].isCharInShip = true;
        Tap(glass);
        Assert.True(ship.mlWindowsShip[0].isClose && glass.animator.GetBool("close"));
        Assert.Equal("s7", played.Last());
    }

    [Fact]
    public void BookOpensItsStoryAndItsEndPutsTheHeroToBed()
    {
        SceneController room = Room(Scenes.LuntikRoom, c => c.mlCharsInBed.Add(false));
        GameObject music = new GameObject("music"), one = new GameObject("one"), two = new GameObject("two");
        LuntikBook book = Make<LuntikBook>(b => { b.MuzObject = music; b.sceneOne = one; b.sceneTwo = two; });
        Tap(book);
        // Tapping the book moves the music object to z = -7 and shows the second scene with 10-2;
        // SwitchScene(true) moves it to -110, shows the first scene and puts character 0 in bed.
        Assert.Equal((-7f, false, true), (music.transform.position.z, one.activeSelf, two.activeSelf));
        Assert.Equal("10-2", played.Last());
        book.SwitchScene(true);
        Assert.Equal((-110f, true, false), (music.transform.position.z, one.activeSelf, two.activeSelf));
        Assert.True(room.mlCharsInBed[0]);
    }

    [Fact]
    public void FourDoorsLeadMotyaToHerRoom()
    {
        Load(Scenes.MotyaMiniGame);
        Make<Camera>();
        Make<SoundController>();
        Sprite[] wrong = { new Sprite(), new Sprite(), new Sprite() };
        SceneMotyaController game = Make<SceneMotyaController>(g =>
        {
            g.ml_WrongRoom.AddRange(wrong);
            g.rihtRoom = new Sprite();
            for (int i = 0; i < 4; i++) g._sound.Add(Clip("m" + i));
        });
        Motya motya = Make<Motya>(m => m.anim = m.gameObject.AddComponent<Animator>());
        Door[] doors = new[] { -4, 2, 6, 8 }.Select(x => Make<Door>(d =>
        {
            // Make<Transform> reuses the new object's own Transform, so each destination is a bare
            // object at that door's x.
            d.dest = Make<Transform>(null, x);
            d.animator = d.gameObject.AddComponent<Animator>();
            d.doorsprite = d.gameObject.AddComponent<SpriteRenderer>();
        })).ToArray();
        target = Make<Probe>();
        FenveFen.AnimationEvent events = Make<FenveFen.AnimationEvent>(e => e.target = To(target));
        LampIskra lamp = Make<LampIskra>(l => l.iskra = Make<ParticleSystem>(), 5, 5);
        Run(0);
        // Starting the game plays 11-0 and keeps all three wrong sprites in its list, in whatever
        // order.
        Assert.Equal(new[] { "11-0" }, played);
        Assert.Equal(3, wrong.Intersect(game.ml_WrongRoom).Count());
        Tap(doors[0]);
        // The second tap while Motya runs is not counted; door 0 at x = -4 lies left of her at 0,
        // so she faces left with scale.x -1.
        Tap(doors[0]);
        Assert.Equal((1, game.ml_WrongRoom[0]), (game.doorCount, doors[0].doorsprite.sprite));
        Assert.Equal((-1f, true, "m2"), (motya.transform.localScale.x, motya.anim.GetBool("run"), played.Last()));
        // The door opens between 1.9 s and 2.1 s after the tap, when Motya stops and m3 plays.
        Run(1.9f);
        Assert.False(doors[0].animator.GetBool("open"));
        Run(0.2f);
        Assert.Equal((true, false, "m3"), (doors[0].animator.GetBool("open"), motya.anim.GetBool("run"), played.Last()));
        Tap(lamp);
        Assert.Contains(played.Last(), new[] { "m0", "m1" });
        // The last particle system found is expected at the lamp's x of 5, not at the iskra's 0.
        Assert.Equal(5, Object.FindObjectsOfType<ParticleSystem>().Last().transform.position.x);
        for (int i = 1; i < 4; i++)
        {
            Tap(doors[i]);
            events.MotyaMOve();
            // Doors 1 and 2 show the next wrong sprites and send nothing; door 3 shows the right
            // room and sends the target one message, and after its 3.2 s wait Motya's room is
            // loaded.
            Assert.Equal(i < 3 ? game.ml_WrongRoom[i] : game.rihtRoom, doors[i].doorsprite.sprite);
            Assert.Equal(i < 3 ? 0 : 1, target.got.Count);
            Run(3.2f);
        }
        Assert.Equal("tetyaMotyaRoom", Application.loadedLevelName);
    }

    [Fact]
    public void SmallTapsDoTheirOneThing()
    {
        target = Make<Probe>();
        Dust dust = Make<Dust>(d => d.system = Make<ParticleSystem>());
        HelpArrow arrow = Make<HelpArrow>();
        arrow.gameObject.SetActive(false);
        LampCaterpillar lamp = Make<LampCaterpillar>(l => l.gameObject.AddComponent<Animator>());
        Listik leaf = Make<Listik>(l => l.target = To(target));
        CharCjontrol kid = Make<CharCjontrol>(c => c.mlChildrens.Add(new GameObject("child")));
        // None of these objects has a collider, so Tap sends to each.
        Tap(dust);
        Tap(lamp);
        Tap(leaf);
        arrow.ShowArrow();
        kid.f_ChildrenOff(0);
        Assert.True(dust.system.isPlaying && arrow.gameObject.activeSelf && lamp.GetComponent<Animator>().GetBool("LightOff"));
        Assert.False(leaf.gameObject.activeSelf || kid.mlChildrens[0].activeSelf);
        Assert.Equal(new object[] { "reaction2" }, target.got);
    }

    [Fact]
    public void AnimationEventsForwardToTheirTargets()
    {
        SceneController room = Room(Scenes.LuntikRoom, c => { c.mlCharsInBed.Add(false); c.mlTrigers.Add("bed"); });
        Probe a = Make<Probe>(), b = Make<Probe>();
        FenveFen.AnimationEvent events = Make<FenveFen.AnimationEvent>(e => { e.target = To(a); e.listTargets.Add(To(b)); }, 7);
        foreach (var (name, value) in new (string, object)[] { ("AnimationTrigerEvent", 3), ("AnimationTrigerEventList", 0), ("Event", "hop"), ("EventSwitch", null), ("Even\u0435SetPos", 0) })
            events.SendMessage(name, value);
        // Messages to target reach a, those to listTargets reach b; 7f equals the events object's
        // x of 7.
        Assert.Equal(new object[] { 3, "hop", true }, a.got);
        Assert.Equal(new object[] { null, "reaction1", 7f }, b.got);
        events.CharInBed(0);
        Assert.True(room.mlCharsInBed[0]);
        events.CharInBedReset(0);
        Assert.False(room.mlCharsInBed[0]);
        room.setFrigerReady("bed");
        events.resetTriger("bed");
        Assert.False(room.mdTrigers["bed"]);
        events.fPlayVoise(1);
        events.fPlayOtherVoise("sleep");
        Run(0);
        // Skip(1) drops the first clip heard; fPlayVoise(1) gives 10-1 and fPlayOtherVoise plays
        // the named clip.
        Assert.Equal(new[] { "10-1", "sleep" }, played.Skip(1));
    }

    [Fact]
    public void ShuffleReordersTheSameItemsAnyWay()
    {
        HashSet<string> orders = new HashSet<string>();
        // With each order equally likely, 300 shuffles miss one of the six orders with a chance of
        // about 6 × (5/6)^300 ≈ 1e-23.
        for (int i = 0; i < 300; i++)
        {
            List<int> items = new List<int> { 0, 1, 2 };
            items.Shuffle();
            orders.Add(string.Join("", items));
        }
        Assert.Equal(new[] { "012", "021", "102", "120", "201", "210" }, orders.OrderBy(o => o));
        List<int> one = new List<int> { 7 }, none = new List<int>();
        // A one-item list and an empty one come back unchanged without throwing.
        one.Shuffle();
        none.Shuffle();
        Assert.Equal(new[] { 7 }, one);
        Assert.Empty(none);
    }
}
