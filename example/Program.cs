// The example plays Unity's part: it opens "Main Menu", builds each scene as it opens (Scenes) and
// takes typed lines from standard input until the input ends or the game quits:
//   Method [N] or Class.Method [N]   a button click on the open scene's components
//   wait S                           S seconds of frames, 60 a second
//   speed V                          the player engine's speed
//   touch NAME [BY]                  BY (the player engine unless named) touches NAME
//   load SCENE                       opens a scene by name, as the editor does
//   network on|off                   the device's connection
//   ads finish|skip|none             the next videos finish, are skipped, or none is ready
//   signin                           the player signs in
// After each line it prints what changed on the screen; when a scene opens, what it shows.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ZenFulcrum.Track;
using Object = UnityEngine.Object;

public static class Host
{
    public static bool quit;
    static bool _hooked, _opened;

    static void Main()
    {
        Console.Write(Start());
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            Console.Write(Do(line));
        }
    }

    /// <summary>Opens the scene, runs its first frame and returns what it shows.</summary>
    public static string Start(string scene = "Main Menu")
    {
        if (!_hooked)
        {
            SceneManager.sceneLoaded += (opened, mode) =>
            {
                Scenes.Build(opened.name);
                _opened = true;
            };
            Application.quitting += () => quit = true;
            _hooked = true;
        }
        quit = false;
        return Do("load " + scene);
    }

    public static string Do(string line)
    {
        var words = line.Trim().Split(' ');
        var rest = string.Join(" ", words.Skip(1));
        var before = Screen();
        var said = "";
        _opened = false;
        switch (words[0])
        {
            case "wait":
                Run(float.Parse(rest));
                break;
            case "speed":
                GameObject.FindWithTag("player_engine").GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, float.Parse(rest));
                break;
            case "touch":
                if (!Touch(words[1], words.Length > 2 ? words[2] : null)) said = "  nothing touched\n";
                break;
            case "load":
                SceneManager.LoadScene(rest);
                break;
            case "network":
                Application.internetReachability = rest == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "ads":
                Advertisement.ready = rest != "none";
                Advertisement.result = rest == "skip" ? ShowResult.Skipped : ShowResult.Finished;
                break;
            case "signin":
                Social.localUser.authenticated = true;
                break;
            default:
                if (Click(words[0], words.Length > 1 ? int.Parse(words[1]) : (int?)null) == 0) said = "  nothing has " + words[0] + "\n";
                break;
        }
        PlayerLoop.Frame();
        if (_opened)
        {
            // The new scene's Start runs on the frame after the switch.
            PlayerLoop.Frame();
            return said + "  scene: " + SceneManager.GetActiveScene().name + "\n" + string.Concat(Screen()
                .Where(a => a.Key is string || (a.Key as GameObject ?? (a.Key as Component)?.gameObject)?.activeInHierarchy == true)
                .Select(a => "    " + Name(a.Key) + ": " + a.Value + "\n"));
        }
        var after = Screen();
        return said + string.Concat(after.Where(a => !before.TryGetValue(a.Key, out var was) || was != a.Value)
            .Select(a => "  " + Name(a.Key) + ": " + a.Value + "\n"));
    }

    static string Name(object key) => key is Object o ? o.name : key.ToString();

    public static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60); i++) PlayerLoop.Frame();
    }

    /// <summary>Delivers a click to every component of the open scene that has the public method.</summary>
    public static int Click(string method, int? value = null)
    {
        var names = method.Split('.');
        int clicked = 0;
        foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>())
        {
            if (names.Length == 2 && behaviour.GetType().Name != names[0]) continue;
            var handler = behaviour.GetType().GetMethod(names.Last(), value == null ? Type.EmptyTypes : new[] { typeof(int) });
            if (handler == null) continue;
            handler.Invoke(behaviour, value == null ? null : new object[] { value.Value });
            clicked++;
        }
        return clicked;
    }

    /// <summary>Reports a touch as physics would: to both objects, as a trigger or as a collision.</summary>
    public static bool Touch(string name, string by = null)
    {
        var target = GameObject.Find(name);
        var toucher = by == null ? GameObject.FindWithTag("player_engine") : GameObject.Find(by);
        var targetCollider = target?.GetComponent<Collider>();
        var toucherCollider = toucher?.GetComponent<Collider>();
        if (targetCollider == null || toucherCollider == null || !targetCollider.enabled || !toucherCollider.enabled) return false;
        if (targetCollider.isTrigger)
        {
            target.SendMessage("OnTriggerEnter", toucherCollider);
            toucher.SendMessage("OnTriggerEnter", targetCollider);
        }
        else
        {
            target.SendMessage("OnCollisionEnter", new Collision(toucher));
            toucher.SendMessage("OnCollisionEnter", new Collision(target));
        }
        return true;
    }

    /// <summary>
    /// What the screen shows: the pause, each object shown or hidden, each Text, each Image and
    /// its sprite, each sound, each tween at rest at its start or end, and each track's drive.
    /// </summary>
    static Dictionary<object, string> Screen()
    {
        var screen = new Dictionary<object, string> { ["Time.timeScale"] = "" + Time.timeScale, ["AudioListener.pause"] = "" + AudioListener.pause };
        var objects = new Stack<GameObject>(SceneManager.GetActiveScene().GetRootGameObjects().Reverse());
        while (objects.Count > 0)
        {
            var o = objects.Pop();
            screen[o] = o.activeInHierarchy ? "shown" : "hidden";
            var text = o.GetComponent<Text>();
            if (text != null) screen[text] = "\"" + text.text.Replace("\n", "\\n") + "\"";
            var image = o.GetComponent<Image>();
            if (image != null) screen[image] = (image.enabled ? "image on" : "image off") + (image.sprite == null ? "" : ", sprite " + image.sprite.name);
            var sound = o.GetComponent<AudioSource>();
            if (sound != null) screen[sound] = sound.isPlaying ? "playing " + sound.clip?.name : "silent";
            var tween = o.GetComponent<UITweener>();
            if (tween != null && (tween.tweenFactor == 0f || tween.tweenFactor == 1f)) screen[tween] = tween.tweenFactor == 0f ? "tween at its start" : "tween at its end";
            var track = o.GetComponent<Track>();
            if (track != null) screen[track] = "target speed " + track.acceleration.targetSpeed + ", force " + track.acceleration.maxForce + ", brakes " + track.brakes.maxForce;
            for (int i = o.transform.childCount - 1; i >= 0; i--) objects.Push(o.transform.GetChild(i).gameObject);
        }
        return screen;
    }
}
