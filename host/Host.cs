// The start: does the engine's part for the scripts. It builds the scenes Main_Menu and GamePlay from
// them, loads Main_Menu and reads one typed command a line (see README.md).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Each frame lasts this many unscaled seconds, so one second of game time is 50 frames.
    /// </summary>
    const float FrameTime = 0.02f;

    /// <summary>The triggers that the player's truck is inside.</summary>
    static readonly HashSet<GameObject> inside = new HashSet<GameObject>();

    /// <summary>
    /// Starts in Main_Menu, then runs one command for each input line until the game quits or input
    /// ends. An exception from a command is printed and the next line is read. Such an exception
    /// can come from a bad key name, a non-numeric argument or the script itself. The failed
    /// command skips its closing frame.
    /// </summary>
    public static void Main()
    {
        Start("Main_Menu");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }
        }
    }

    /// <summary>Registers the scene builders, then loads the first scene and runs its first frame.</summary>
    public static void Start(string firstScene)
    {
        // Registering again on a later Start overwrites the same two entries in the engine's
        // table.
        Engine.Register("Main_Menu", MainMenu);
        Engine.Register("GamePlay", GamePlay);
        // Triggers left over from an earlier Start would otherwise still get OnTriggerStay in the
        // first frame.
        inside.Clear();
        Engine.Boot(firstScene);
        // Runs the first frame, which starts the scene's scripts, before any command is read.
        Step();
    }

    public static void Run(string line)
    {
        // The first word is the command and the rest, trimmed, is its argument. For example "enter
        // LevelWin" gives the command "enter" and the argument "LevelWin", while a lone word
        // leaves the argument null.
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : null;
        switch (words[0])
        {
            case "key":
                // The key is only queued here; the frame run at the end of this method is the one
                // in which GetKeyDown sees it.
                Engine.PressKey(Enum.Parse<KeyCode>(arg));
                break;
            case "enter":
            case "exit":
                // Find returns only an active object, so a hidden truck counts as absent.
                GameObject truck = GameObject.Find("Player_Truck");
                if (truck == null)
                {
                    Console.WriteLine("There is no player's truck in this scene.");
                    return;
                }
                GameObject trigger = Other(arg);
                // Kept in the set so that Step sends OnTriggerStay each frame until "exit" or
                // until the trigger stops being active.
                if (words[0] == "enter")
                    inside.Add(trigger);
                else
                    inside.Remove(trigger);
                // The message carries the trigger's Collider, which Other adds only to an object
                // it creates. An existing tagged object without one passes null.
                truck.SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", trigger.GetComponent<Collider>());
                break;
            case "hit":
                // The collision is sent to every active object in the scene, not only to the
                // truck.
                Collision collision = new Collision(Other(arg));
                // ToList copies the scene first, because a handler that creates an object adds to
                // the list being walked.
                foreach (GameObject go in Engine.Objects.ToList())
                    go.SendMessage("OnCollisionEnter", collision);
                break;
            case "wait":
                // Runs one frame fewer than the rounded count, because the Step at the end adds
                // the last one. For example, "wait 1" gives 1 / 0.02 = 50, so the loop runs frames
                // 1 to 49 and the final Step makes 50.
                for (int i = 1; i < Math.Round(float.Parse(arg) / FrameTime); i++)
                    Step();
                break;
            case "show":
                // Returns before the closing Step, so looking at the scene lets no time pass.
                Show();
                return;
            default:
                // Any other word is tried as a Script.method click; an unknown one also returns
                // without running a frame.
                if (!Click(words[0], arg))
                {
                    Console.WriteLine("Unknown command: " + line);
                    return;
                }
                break;
        }
        // Every handled command ends with exactly one frame, plus the first frame of a scene that
        // frame loads.
        Step();
    }

    /// <summary>One frame, and a newly loaded scene's first: the truck stays in each trigger it is inside while that trigger is shown.</summary>
    static void Step()
    {
        // Triggers hidden since they were entered drop out for good, even when shown again, until
        // a new "enter". After a scene load the old root objects are inactive, so all their
        // triggers drop out here.
        inside.RemoveWhere(t => !t.activeInHierarchy);
        foreach (GameObject trigger in inside.ToList())
            GameObject.Find("Player_Truck")?.SendMessage("OnTriggerStay", trigger.GetComponent<Collider>());
        // A frame that loaded a scene is followed at once by the new scene's first frame, so Start
        // runs there before the next command.
        if (Engine.Frame(FrameTime))
            Step();
    }

    /// <summary>The scene's object with that tag, else a new one.</summary>
    static GameObject Other(string tag)
    {
        // Searches hidden objects too, and takes the first one with that tag.
        GameObject other = Engine.Objects.FirstOrDefault(g => g.tag == tag);
        if (other == null)
        {
            // The constructor adds the object to the loaded scene, so a second command with the
            // same tag finds it.
            other = new GameObject(tag) { tag = tag };
            other.AddComponent<Collider>();
        }
        return other;
    }

    /// <summary>A click on a button bound to a public method of the scene's script: Script.method [arg].</summary>
    static bool Click(string command, string arg)
    {
        // "MenuScript.next_truck" splits into the script's type name and the method name.
        string[] name = command.Split('.');
        // Only scripts on active objects can be clicked, and the first of that type wins. A
        // command without exactly one dot matches no script, so the method lookup is never
        // reached.
        MonoBehaviour script = Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>())
            .FirstOrDefault(b => name.Length == 2 && b.GetType().Name == name[0]);
        MethodInfo method = script?.GetType().GetMethod(name[1]);
        // Only public methods with no parameter or one parameter count as clicks; any other method
        // makes the command unknown.
        if (method == null || method.GetParameters().Length > 1)
            return false;
        // An int parameter is parsed from the argument, and any other type gets the argument
        // string as it is. For example "MenuScript.Level_Btns 3" gives the arguments [3].
        object[] args = method.GetParameters().Select(p => p.ParameterType == typeof(int) ? (object)int.Parse(arg) : arg).ToArray();
        // Maps a click to the name of the button that calls it. Level numbers start at 1, so level
        // 3 maps to "LevelsArray[2]".
        string bound = command switch
        {
            "MenuScript.next_truck" => "nextBtn",
            "MenuScript.prev_truck" => "PrevBtn",
            "MenuScript.next_btn" => "NextBtn",
            "MenuScript.Level_Btns" => "LevelsArray[" + ((int)args[0] - 1) + "]",
            _ => null
        };
        // With no mapped button, or no object of that name, the method is called without any
        // interactable check.
        Button button = Engine.Objects.FirstOrDefault(g => g.name == bound)?.GetComponent<Button>();
        // A disabled button swallows the click, yet the method still returns true, so a frame
        // still runs.
        if (button != null && !button.interactable)
            Console.WriteLine(bound + " is not interactable.");
        else
            method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        return true;
    }

    static void Show()
    {
        // Lists only objects that are active in the hierarchy; children of a hidden panel are left
        // out.
        List<GameObject> shown = Engine.Objects.Where(g => g.activeInHierarchy).ToList();
        Console.WriteLine("Scene: " + Application.loadedLevelName + ", time scale: " + Time.timeScale);
        Console.WriteLine("Active: " + string.Join(", ", shown.Select(g => g.name)));
        foreach (GameObject g in shown.Where(g => g.GetComponent<Text>() != null))
            Console.WriteLine("Text " + g.name + ": " + g.GetComponent<Text>().text);
        foreach (GameObject g in shown.Where(g => g.GetComponent<Button>() != null))
            Console.WriteLine("Button " + g.name + (g.GetComponent<Button>().interactable ? ": interactable" : ": not interactable"));
        // These are the prefs held in memory, including values not yet saved to the file.
        Console.WriteLine("Prefs: " + string.Join(", ", Engine.Prefs.Select(p => p.Key + "=" + p.Value)));
    }

    /// <summary>
    /// Builder for Main_Menu, called during a load before any Awake. Its SetActive calls therefore
    /// send no OnEnable or OnDisable, and only the objects left active get Awake afterwards.
    /// </summary>
    static void MainMenu()
    {
        Ads();
        Add<MenuScript>();
        StoreWindow store = Add<StoreWindow>();
        // Store item ids and values pair by index, so "cash_pack_large" is worth 20000.
        store.itemIds = new[] { "cash_pack_small", "cash_pack_large" };
        store.itemValues = new[] { 5000, 20000 };
        Add<INAPPTest>();
        Add<GoogleAnalyticsInitializer>();
        Add<AdsButtoncalling>();
        // Runs after every script is added so that all their public fields get wired. It runs
        // before Place and the button setup, which find the objects Fill created, such as
        // LevelsArray[0] to LevelsArray[9].
        Fill(10, "level_panal truck_Selection loading_panal insufficent_box boxAlert exitPanal Ad_Panal Ad_banner");
        // Parented under truck_Selection, these objects stay hidden while that panel is hidden.
        Place("truck_Selection", "Truck1 Truck2 Truck3 nextBtn PrevBtn NextBtn");
        Place("Truck2", "Truck2PriceBox buyBtn2");
        Place("Truck3", "Truck3PriceBox buyBtn3");
        // Named matches every element, so all ten level buttons and lock images move under the
        // level panel.
        Place("level_panal", "LevelsArray LockImages");
        Place("Ad_Panal", "ad_1 ad_2 ad_exitBtn");
        foreach (GameObject b in Named("nextBtn PrevBtn NextBtn LevelsArray"))
            b.AddComponent<Button>().interactable = !b.name.StartsWith("LevelsArray[") || b.name == "LevelsArray[0]";
        // The first level starts with its lock image hidden.
        Obj("LockImages[0]").SetActive(false);
    }

    static void GamePlay()
    {
        Ads();
        GamePlayScript gps = Add<GamePlayScript>();
        // Added before Fill, which wires the public fields of every script present when it runs.
        Obj("Player_Truck").AddComponent<LevelWin_script>();
        Obj("Load").AddComponent<BoxFalling>();
        Obj("Horn").AddComponent<AudioSource>();
        // Arrays here get 11 elements, one more than in the menu.
        Fill(11, "LevelCompletePanal LevelFailPanal LevelPausedPanal RatePanal ObjectivePanal GamePlayPanal loading SecondCam"
            + " Levels Ad_Panal ParkingBar warning_text Hitted Warnig_text Jeep1 Jeep2 Jeep3");
        Place("Player_Truck", "Load");
        Place("main_jeep", "Jeep1 Jeep2 Jeep3");
        Place("Ad_Panal", "ad_1 ad_2 ad_exitBtn");
        Place("ParkingBar", "InnerParking parking_p_image");
        // These images start empty, since an Image's fill otherwise starts at 1.
        foreach (GameObject g in Named("InnerParking parking_p_image"))
            g.GetComponent<Image>().fillAmount = 0f;
        // Tagged LevelWin so that "enter LevelWin" finds this object through Other and sends its
        // Collider.
        Obj("parkingTrggrt").tag = "LevelWin";
        Obj("parkingTrggrt").AddComponent<Collider>();
        // Spreads the start positions 100 apart on x, so element 2 sits at (200, 0, 0).
        for (int i = 0; i < gps.Truck_Position.Length; i++)
            gps.Truck_Position[i].transform.position = new Vector3(100 * i, 0, 0);
    }

    static void Ads()
    {
        // Each scene builds its own AdsManager. Its ids are set before Awake and are not empty, so
        // AdMob loads succeed, since an empty id fails.
        AdsManager ads = Add<AdsManager>();
        ads.BannerAndroidId = "banner-ad-unit";
        ads.InterstitialAndroidId = "interstitial-ad-unit";
        ads.UnityAd_AndroidId = "unity-ads-game";
        ads.rateUsLink = "https://store.example/rate";
        ads.moreAppsLink = "https://store.example/more-apps";
    }

    static T Add<T>() where T : MonoBehaviour
    {
        // Each script gets its own new object, named after its type, which joins the scene through
        // the constructor.
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    /// <summary>Fills the scripts' public object, array and component fields with objects named after them, hides the named ones.</summary>
    static void Fill(int arraySize, string hidden)
    {
        // ToList snapshots the scripts, because Obj and AddComponent add to the scene while this
        // loop runs. A script added by the component case is not filled in turn.
        foreach (MonoBehaviour script in Engine.Objects.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList())
        {
            foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type type = f.FieldType;
                // A GameObject field gets the object of the field's name, existing or new, so
                // same-named fields share one object.
                if (type == typeof(GameObject))
                    f.SetValue(script, Obj(f.Name));
                else if (type == typeof(GameObject[]))
                    f.SetValue(script, Enumerable.Range(0, arraySize).Select(i => Obj(f.Name + "[" + i + "]")).ToArray());
                else if (type.IsSubclassOf(typeof(Component)))
                    f.SetValue(script, Engine.Objects.SelectMany(g => g.GetComponents<MonoBehaviour>()).FirstOrDefault(type.IsInstanceOfType)
                        ?? Obj(f.Name).AddComponent(type));
            }
        }
        // Objects are hidden after all fields are set; during a load this sends no messages.
        foreach (GameObject g in Named(hidden))
            g.SetActive(false);
    }

    static void Place(string parent, string children)
    {
        // Reparenting makes each child hidden whenever the parent is hidden, and a missing parent
        // is created.
        foreach (GameObject child in Named(children))
            child.transform.parent = Obj(parent).transform;
    }

    /// <summary>The objects of these names, or of the arrays of these names; a missing one is made.</summary>
    static IEnumerable<GameObject> Named(string names)
    {
        // A name also matches its array elements, so "LevelsArray" yields every "LevelsArray[i]".
        return names.Split(' ').SelectMany(n =>
        {
            List<GameObject> found = Engine.Objects.Where(g => g.name == n || g.name.StartsWith(n + "[")).ToList();
            // A name that matches nothing yields one new object of that name.
            return found.Count > 0 ? found : new List<GameObject> { Obj(n) };
        }).ToList();
    }

    static GameObject Obj(string name)
    {
        // Takes the first object of that name, hidden or not, and creates one only when there is
        // none.
        return Engine.Objects.FirstOrDefault(g => g.name == name) ?? new GameObject(name);
    }
}
