// Builds each scene, when it opens, from the game's real classes, as Unity's scene files would:
// only the objects, tags, references and tween end points that the scripts need. Fill gives the
// remaining engine fields a new object named after the field, hidden when the game's code shows it
// only on a click or an event.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using ZenFulcrum.Track;
using Object = UnityEngine.Object;

public static class Scenes
{
    /// <summary>DoorOut's station scene, which nothing in the game opens.</summary>
    public const string Station = "_Station";

    /// <summary>The fields whose objects the game's code shows only on a click or an event.</summary>
    static readonly HashSet<string> Hidden = new HashSet<string>
    {
        "BgImg1", "BgImg2", "BgImg3", "BgImg4", "BgImg5", "ExitAds1", "ExitAds2", "ExitAds3", "ExitAds4", "ExitAds5",
        "_loadingScreen", "_NoNetconnection", "OfferSheetBlackPage", "OfferSheetBlackPage_store",
        "manwalk_sitting", "womenwalk2_sitting", "womenwalk3_sitting", "womenwalk4_sitting", "PassangerBoard", "DoorClosing", "PausePanel", "sound_off",
        "passangerOutMsg", "DoorCloseMsg",
        "_respawnImage", "_timeOutImage", "_crashedImage", "_2ndChanceButton", "_failRetryButton", "_failHomeButton", "ClaimActiveDul",
    };

    /// <summary>
    /// Host's sceneLoaded handler calls this while PlayerLoop is still loading. Components added
    /// here and by Fill are therefore not awoken until the switch finishes, and an object that Fill
    /// hides is never awoken. A scene name that matches no case opens with no objects at all.
    /// </summary>
    public static void Build(string scene)
    {
        if (scene == "Main Menu") BuildMenu();
        else if (scene == "_Door") BuildDoor();
        else if (scene == Station) BuildStation();
        else if (scene.StartsWith("_Level")) BuildLevel();
        // FindObjectsOfType returns only components on active objects, so scripts under hidden
        // objects are not filled. The assembly check leaves behaviours from any other assembly
        // alone. Fill sets only null fields, so references wired by the builders above are kept.
        foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.GetType().Assembly == typeof(UIController).Assembly))
        {
            Fill(behaviour);
        }
    }

    static void BuildMenu()
    {
        Services();
        // Tagged MainCamera so that Camera.main can find it.
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        Add<Text>("profile_name").gameObject.tag = "profile_name";
        Add<Image>("profile_pic").gameObject.tag = "profile_pic";
        var ui = Add<UIController>("UIController");
        Sound(ui.gameObject, "menu music");
        ui._levelGridMoveSpeed = 0.2f;
        ui._GarageCameraMoveSpeed = 0.1f;
        // Enumerable.Range(2, 9) yields 2 through 10, nine objects named _lockImage2 to
        // _lockImage10.
        ui._lockImage = Enumerable.Range(2, 9).Select(level => new GameObject("_lockImage" + level)).ToList();
        ui._watchFiveVideoButton = new GameObject("_watchFiveVideoButton");
        // Parenting the text under the button makes it show and hide with the button, because
        // activeInHierarchy follows the parent.
        Add<Text>("_watchFiveVideoText").transform.parent = ui._watchFiveVideoButton.transform;
        var shop = Add<TrainShop>("TrainShop");
        shop._train2Price = 1000;
        shop._train3Price = 2000;
        shop._train4Price = 3000;
        shop._uiController = ui;
        ui._trainShopScript = shop;
        // Filled here, before Build's pass, so the shop's three fields point at the very objects
        // the controller holds. Build's later Fill finds these fields set and leaves them.
        Fill(ui);
        shop._storepanel = ui._StorePanel;
        shop._garagePanel = ui._GaragePanel;
        shop._allTrain = ui._allTrain;
        Add<LevelLockUnlock>("LevelLockUnlock")._uiController = ui;
        Add<ExitImgChange>("ExitImgChange").UIcont = ui;
        Add<offer_sheet>("offer_sheet");
        Add<GotPoint_sheet>("GotPoint_sheet");
        Add<StartPromp>("StartPromp");
        Add<LoadingBarScript>("LoadingBarScript");
    }

    static void BuildDoor()
    {
        // Each tween field and its GameObject field name the same object, so the script reaches
        // one walker either way.
        var door = Add<Dooropen>("Dooropen");
        door.tweenManwalk = Walker("manwalk", 5f);
        door.tweenwomenwalk = Walker("womenwalk4", 5f);
        door.tweenwomenwalk2 = Walker("womenwalk2", 4f);
        door.tweenwomenwalk3 = Walker("womenwalk3", 5f);
        door.manwalk = door.tweenManwalk.gameObject;
        door.womenwalk4 = door.tweenwomenwalk.gameObject;
        door.womenwalk2 = door.tweenwomenwalk2.gameObject;
        door.womenwalk3 = door.tweenwomenwalk3.gameObject;
        door.Open_DoorButton = Add<Image>("Open_DoorButton").gameObject;
        door.Close_DoorButton = Add<Image>("Close_DoorButton").gameObject;
    }

    static void BuildStation()
    {
        var door = Add<DoorOut>("DoorOut");
        door.PassWalk1_2 = Walker("WalkingPass1_2", 10f);
        door.PassWalk2_2 = Walker("WalkingPass2_2", 10f);
        door.PassWalk3_2 = Walker("WalkingPass3_2", -16.24f);
        door.PassWalk4_2 = Walker("WalkingPass4_2", -17.58f);
        door.WalkingPass1_2 = door.PassWalk1_2.gameObject;
        door.WalkingPass2_2 = door.PassWalk2_2.gameObject;
        door.WalkingPass3_2 = door.PassWalk3_2.gameObject;
        door.WalkingPass4_2 = door.PassWalk4_2.gameObject;
        door.Open_DoorButton = Add<Image>("Open_DoorButton").gameObject;
        door.Close_DoorButton = Add<Image>("Close_DoorButton").gameObject;
    }

    static void BuildLevel()
    {
        Services();
        var ui = Add<UIManagerGamePlay>("UIManagerGamePlay");
        // The list order is 3, 2, 1, the order in which a countdown would step through it.
        ui._countDownImage = new List<Sprite> { new Sprite { name = "Count3" }, new Sprite { name = "Count2" }, new Sprite { name = "Count1" } };
        var xp = Add<Text>("float_xp_value");
        xp.gameObject.tag = "float_xp_value";
        xp.gameObject.AddComponent<TweenPosition>();
        var playerTrack = Add<Track>("PlayerTrack");
        var powerBreak = Add<PowerBreak>("PowerBreak");
        // PowerBreak, the Train Reverser and the crash point share this one PlayerTrack. Braking,
        // reversing and backing away therefore all change the track values that Host prints.
        powerBreak.playerTrainTrack = playerTrack;
        ui._powerBreak = powerBreak;
        Add<TrainReverse>("Train Reverser").playerTrainTrack = playerTrack;
        var timer = Add<AllLevelTimer>("AllLevelTimer");
        timer._UiManagergamePlay = ui;

        // The Rigidbody is what Host's speed command sets and what LevelFailed makes kinematic.
        // The Collider lets Touch use the engine as the default toucher.
        var engine = new GameObject("PlayerEngine") { tag = "player_engine" };
        engine.AddComponent<Rigidbody>();
        engine.AddComponent<Collider>();
        engine.AddComponent<AudioSource>();
        engine.AddComponent<MyTrainSound>();
        // For example, after "speed 20", "touch SpeedCheckPoint" sends OnTriggerEnter to the
        // engine. MySpeedController sees the speed_checkpoint tag and a speed of 20, which is
        // above 15, so the count goes up by one.
        engine.AddComponent<MySpeedController>()._speedLimit = 15f;
        engine.AddComponent<demoo>();
        var aiEngine = new GameObject("AIEngine") { tag = "ai_engine" };
        aiEngine.AddComponent<Collider>();
        // LevelFailed's Start records this z of 500 as the AI start, and the respawn puts it back
        // there. Because it has a Collider, "touch CrashPoint AIEngine" is delivered, but
        // LevelFailed ignores any toucher not tagged player_engine.
        aiEngine.transform.position = new Vector3(0f, 0f, 500f);

        // A trigger collider makes Touch send OnTriggerEnter, the message LevelComplete handles.
        var complete = Trigger("CompletePoint").AddComponent<LevelComplete>();
        complete.gameObject.tag = "complete_point";
        complete._uiManagerGamePlay = ui;
        complete._allLevelTimer = timer;
        complete._powerBreak = powerBreak;
        var crash = Trigger("CrashPoint");
        Sound(crash, "fail sound");
        // LevelFailed fetches FailPointSound with GetComponent on its own object, so both must sit
        // on CrashPoint.
        crash.AddComponent<FailPointSound>();
        var failed = crash.AddComponent<LevelFailed>();
        failed._uiManagerGamePlay = ui;
        failed.playerTrainTrack = playerTrack;
        var aiStart = Trigger("AITrainStartPoint").AddComponent<AITrainStartPoint>();
        // The AI has its own track, separate from the PlayerTrack that the player's scripts
        // change.
        aiStart.aiTrainTrack = Add<Track>("AITrack");
        aiStart._AITrainSpeed = 10f;
        aiStart.signal = Add<MeshRenderer>("Signal").gameObject;
        Sound(Trigger("AISoundPlayPoint"), "AI train sound").gameObject.AddComponent<AISoundPlayPoint>();
        Sound(new GameObject("StationAnnoucement"), "station announcement").gameObject.AddComponent<StationAnnoucementSound>();
        Trigger("SpeedCheckPoint").tag = "speed_checkpoint";
    }

    /// <summary>The ad and button-sound objects that the scripts reach through their statics.</summary>
    static void Services()
    {
        Sound(new GameObject("ButtonSoundManager"), "button click").gameObject.AddComponent<ButtonSoundManager>();
        // Both ad scripts sit on one "Ads" object, and each sets its own static instance in Awake.
        Add<ShowRewardedVideoScript>("Ads").gameObject.AddComponent<ShowInterstitialScript>();
    }

    /// <summary>
    /// Each call makes a new object holding just that one component.
    /// </summary>
    static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    static AudioSource Sound(GameObject holder, string clip)
    {
        var sound = holder.AddComponent<AudioSource>();
        // The clip is named so that Host's screen shows "playing" followed by this name.
        sound.clip = new AudioClip { name = clip };
        return sound;
    }

    static GameObject Trigger(string name)
    {
        var trigger = new GameObject(name);
        // isTrigger makes Host.Touch send OnTriggerEnter instead of OnCollisionEnter.
        trigger.AddComponent<Collider>().isTrigger = true;
        return trigger;
    }

    static TweenPosition Walker(string name, float x)
    {
        var walk = Add<TweenPosition>(name);
        walk.gameObject.AddComponent<Animator>().enabled = false;
        // The tween starts at the default (0, 0, 0). At 60 frames a second over 2 seconds, the
        // factor rises by 1/120 a frame, so "wait 2" brings the walker to x.
        walk.to = new Vector3(x, 0f, 0f);
        walk.duration = 2f;
        return walk;
    }

    /// <summary>
    /// Gives each empty serialized field that holds an engine object (a GameObject, an engine
    /// component, a sprite or clip, a list) a new one named after the field.
    /// </summary>
    static void Fill(MonoBehaviour behaviour)
    {
        // Reflection on the runtime type does not return private fields declared in base classes,
        // so only those base fields that are public get filled.
        foreach (var field in behaviour.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            var type = field.FieldType;
            // A value-type field boxes to a non-null value, so ints, floats and structs are always
            // skipped. A List field of any element type gets an empty list. A component type from
            // outside the engine's assembly, such as a game script, stays null.
            if (!(field.IsPublic || field.IsDefined(typeof(SerializeField))) || field.GetValue(behaviour) != null) continue;
            if (type == typeof(GameObject))
            {
                var made = new GameObject(field.Name);
                // Hiding happens during loading, so the object is never awoken.
                made.SetActive(!Hidden.Contains(field.Name));
                field.SetValue(behaviour, made);
            }
            else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) field.SetValue(behaviour, Activator.CreateInstance(type));
            else if (type.Assembly != typeof(GameObject).Assembly) continue;
            else if (type.IsSubclassOf(typeof(Component))) field.SetValue(behaviour, new GameObject(field.Name).AddComponent(type));
            else if (type.IsSubclassOf(typeof(Object)))
            {
                // Sprites, clips and other assets are built with their parameterless constructor.
                // The name lets Host print "sprite" followed by the field's name.
                var asset = (Object)Activator.CreateInstance(type);
                asset.name = field.Name;
                field.SetValue(behaviour, asset);
            }
        }
    }
}
