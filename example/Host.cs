// The host's part, as Unity's scenes and prefabs would hold it: the objects that the scripts find
// or that their inspector fields name, the inspector values, and the buttons wired to the scripts'
// public methods. Then the typed commands that stand for frames, input and physics triggers.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Sets the Application values the scripts read, fills Resources, maps each build index to a
    /// builder method below, opens index 0, then calls Player.run(0.1f), the same call a wait 0.1
    /// command makes.
    /// </summary>
    public static void boot(string persistent_data_path)
    {
        Player.reset();
        Application.persistentDataPath = persistent_data_path;
        Application.identifier = "com.example.car_game";
        // CreateDirectory returns without error when the folder already exists, so booting twice
        // on one path works.
        System.IO.Directory.CreateDirectory(persistent_data_path);
        // Must come before Player.open, because the car_selection builder loads Cars from
        // Resources.
        prefabs();
        Player.scenes[0] = menu;
        Player.scenes[1] = car_selection;
        // Index 2 reuses the menu builder, so it gets the same objects as index 0.
        Player.scenes[2] = menu;
        Player.scenes[3] = stage;
        Player.open(0);
        Player.run(0.1f);
    }

    /// <summary>
    /// click NAME, wait SECONDS, key K SECONDS, enter NAME, net on|off, show.
    /// </summary>
    public static void run(string line)
    {
        // Splitting into at most two parts keeps names with spaces whole: "enter checkpoint 2"
        // gives ["enter", "checkpoint 2"]. A blank line trims to "", which gives [""] and falls
        // into case "".
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "click":
                // Find sees only objects active in the hierarchy, so a button inside a hidden
                // dialog or panel reports no button. The ?. turns a missing object into null
                // before GetComponent.
                Button b = GameObject.Find(rest)?.GetComponent<Button>();
                if (b == null)
                {
                    Console.WriteLine("no button " + rest + " here");
                    return;
                }
                // Persistent calls run in the order they were added, then any listeners.
                b.onClick.Invoke();
                break;
            case "wait":
                // Invariant culture makes "0.5" parse whatever the machine's locale; text that is
                // not a number throws FormatException, which Program.Main prints.
                Player.run(float.Parse(rest, CultureInfo.InvariantCulture));
                return;
            case "key":
                // "key W 2" gives k = ["W", "2"]. A missing seconds part throws
                // IndexOutOfRangeException and an unknown key ArgumentException; Program.Main
                // prints both. Enum.Parse ignores case here, so "w" works too.
                string[] k = rest.Split(' ');
                Player.keys.Add(Enum.Parse<KeyCode>(k[0], true));
                Player.run(float.Parse(k[1], CultureInfo.InvariantCulture));
                // The key counts as held only during this one run, since Input.GetKey checks
                // Player.keys.
                Player.keys.Clear();
                return;
            case "enter":
                GameObject trigger = GameObject.Find(rest);
                GameObject car = player();
                if (trigger == null || car == null)
                {
                    // The car is checked first, so when both are missing the message names the
                    // player.
                    Console.WriteLine("no " + (car == null ? "player" : rest) + " here");
                    return;
                }
                // Calls OnTriggerEnter, with the car's Collider, on every MonoBehaviour of the
                // trigger object, as a physics trigger would.
                trigger.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
                break;
            case "net":
                // Any word but off, or none at all, makes the network reachable. The value
                // overrides the machine's interfaces in Application.internetReachability until it
                // is changed again.
                Application.network = rest == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "show":
                foreach (GameObject g in Player.roots)
                {
                    show(g.transform, "");
                }
                return;
            // A blank line does nothing.
            case "":
                return;
            default:
                // quit never reaches here, because Program.Main ends its loop on it before calling
                // run.
                Console.WriteLine("commands: click NAME, wait SECONDS, key W|A|S|D SECONDS, enter NAME, net on|off, show, quit");
                return;
        }
        // Only click, enter and net get here, so each is followed by one Player.run(0.1f). wait,
        // key, show and failed lookups return before it.
        Player.run(0.1f);
    }

    /// <summary>
    /// The first active object tagged player in Player.all() order, or null when there is none.
    /// </summary>
    public static GameObject player() => Player.all().Find(g => g.tag == "player" && g.activeInHierarchy);

    static void show(Transform t, string indent)
    {
        // An inactive object hides its whole subtree, children included.
        if (!t.gameObject.activeInHierarchy)
        {
            return;
        }
        string text = t.GetComponent<Text>() != null ? " \"" + t.GetComponent<Text>().text + "\"" : "";
        // A MeshRenderer's colour prints as RGBA; for example, sky_b prints RGBA(0.500, 0.700,
        // 1.000, 1.000).
        string color = t.GetComponent<MeshRenderer>() != null ? " " + t.GetComponent<MeshRenderer>().material.color : "";
        // Positions are world ones with two decimals; for example, car 1 prints (0.00, 2.00, 0.00)
        // forward (0.00, 0.00, 1.00).
        Console.WriteLine(indent + t.gameObject.name + " " + t.position + " forward " + t.forward + text + color);
        for (int i = 0; i < t.childCount; i++)
        {
            // Each level of children is indented two more spaces.
            show(t.GetChild(i), indent + "  ");
        }
    }

    /// <summary>
    /// New objects start as roots at the world origin, and SetParent keeps that world position. So
    /// a child of an object away from the origin gets an offset local position: effect under
    /// checkpoint 1, at z 40, has local z -40.
    /// </summary>
    static GameObject obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        if (parent != null)
        {
            g.transform.SetParent(parent.transform);
        }
        // Active is set after parenting. An inactive object stays in the tree, but Find and show
        // skip it and its children.
        g.SetActive(active);
        return g;
    }

    static Button button(string name, GameObject parent, UnityEngine.Object target, string method, object argument = null)
    {
        Button b = obj(name, parent).AddComponent<Button>();
        // The method is kept by name, with its argument, and handed to Player.invoke each time
        // onClick fires.
        b.onClick.add_persistent(target, method, argument);
        return b;
    }

    static Text text(string name, GameObject parent) => obj(name, parent).AddComponent<Text>();

    /// <summary>
    /// A hidden dialog that its close button hides through deactive_parent.
    /// </summary>
    static GameObject dialog(string name, GameObject parent, string close)
    {
        GameObject d = obj(name, parent, false);
        // The deactive_parent sits on the dialog object itself, not on the button, so other code
        // can reach it with GetComponent, as car_selection does for its yes button.
        button(close, d, d.AddComponent<deactive_parent>(), "deactive_p");
        return d;
    }

    static void camera(GameObject g)
    {
        g.tag = "MainCamera";
        g.AddComponent<Camera>();
    }

    static GameObject rate_panel(string name, GameObject parent, bool active)
    {
        GameObject p = obj(name, parent, active);
        rater r = p.AddComponent<rater>();
        // The panel has its own deactive_parent, separate from the ones in its two dialogs. So
        // later and never close the whole panel, while ok and no close only their dialog.
        deactive_parent close = p.AddComponent<deactive_parent>();
        r.no_net = dialog("no_net", p, "ok");
        r.r_u_sure = dialog("r_u_sure", p, "no");
        // yes lives inside r_u_sure, so click can reach it only while that dialog is shown.
        button("yes", r.r_u_sure, r, "rate_five_stars_2");
        button("rate", p, r, "rate_five_stars_1");
        // Two calls on one button: the rater method runs first, then the panel's deactive_p.
        button("later", p, r, "later_rate").onClick.add_persistent(close, "deactive_p");
        button("never", p, r, "never_rate").onClick.add_persistent(close, "deactive_p");
        return p;
    }

    static void prefabs()
    {
        GameObject cars = obj("Cars");
        for (int i = 0; i < 3; i++)
        {
            // Three hidden cars under one Cars root. Car i sits at height i + 1, so car 0 is at
            // (0, 1, 0) and car 2 at (0, 3, 0), and only car 2 has a turbine.
            GameObject car = obj("car " + i, cars, false);
            car.transform.position = new Vector3(0, i + 1, 0);
            car.AddComponent<CarController>().engine.hasTurbine = i == 2;
            car.AddComponent<Rigidbody>();
            car.AddComponent<Collider>();
            cam_chaser_for_car chaser = car.AddComponent<cam_chaser_for_car>();
            // Each car's chaser follows that car's own transform, with offsets -6 and 3.
            chaser.target = car.transform;
            chaser.cam_x = -6;
            chaser.cam_y = 3;
        }
        Resources.add("Cars", cars);
        Resources.add("rater", rate_panel("rater", null, true));
        GameObject sound = obj("sound");
        // Two AudioSources on one object, engine first. GetComponent<AudioSource> gives the engine
        // one, because components come back in the order they were added.
        sound.AddComponent<AudioSource>().clip = new AudioClip { name = "engine" };
        sound.AddComponent<AudioSource>().clip = new AudioClip { name = "turbine" };
        Resources.add("sound", sound);
        GameObject cam = obj("Cam");
        camera(cam);
        cam.AddComponent<AudioListener>();
        Resources.add("Cam", cam);
        GameObject sky = obj("sky_b");
        sky.AddComponent<MeshRenderer>().material.color = new Color(0.5f, 0.7f, 1, 1);
        Resources.add("sky_b", sky);
        GameObject sound_buttons = obj("Sound_buttons");
        obj("sound off", sound_buttons).AddComponent<Button>();
        // sound off starts shown and sound on hidden; neither button has a call wired here.
        obj("sound on", sound_buttons, false).AddComponent<Button>();
        Resources.add("Sound_buttons", sound_buttons);
    }

    /// <summary>
    /// Build indexes 0 and 2.
    /// </summary>
    static void menu()
    {
        GameObject canvas = obj("Canvas");
        // first_scene sits outside the canvas, and its loading bar starts hidden.
        first_scene fs = obj("first_scene").AddComponent<first_scene>();
        fs.loading_bar = obj("loading bar", canvas, false);
        button("start", canvas, fs, "start_race");
        button("exit", canvas, fs, "exit");
        state_checking_for_ad_and_rate check = obj("state_checking_for_ad_and_rate").AddComponent<state_checking_for_ad_and_rate>();
        check.rate_us = rate_panel("rate_us", canvas, false);
        // ads is a hidden root, so its indicators and fail messages stay out of Find and show
        // until it is activated.
        check.ads = obj("ads", null, false);
        AdmobScript ad = check.ads.AddComponent<AdmobScript>();
        ad.fail_messages = text("fail messages", check.ads);
        // The ids are non-empty, so ad requests made with them do not fail for want of an ad unit
        // id.
        ad.app_id = "app-id";
        ad.banner_id = "banner-id";
        ad.interstitial_id = "interstitial-id";
        ad.reward_ad_id = "rewarded-id";
        ad.g = new GameObject[4];
        // g is filled in this order: banner, interstitial, rewarded loaded, rewarded failed. Each
        // entry gets a MeshRenderer, white until changed, to carry its colour.
        string[] indicators = { "banner indicator", "interstitial indicator", "rewarded loaded indicator", "rewarded failed indicator" };
        for (int i = 0; i < 4; i++)
        {
            ad.g[i] = obj(indicators[i], check.ads);
            ad.g[i].AddComponent<MeshRenderer>();
        }
        GameObject panel = obj("menu panel", canvas);
        // The panel starts at y -200, below the 720-high screen. final_pos (640, 360) is the
        // middle of the 1280 by 720 Screen, and (640, 100) lies between the two.
        panel.transform.position = new Vector3(640, -200, 0);
        initial_ui_movements moves = panel.AddComponent<initial_ui_movements>();
        moves.final_pos = new Vector3(640, 360, 0);
        moves.intermediate_pos_1 = new Vector3(640, 100, 0);
        for (int i = 0; i < 3; i++)
        {
            // The loop index is the persistent argument, so slide 1 calls pos_to_reach_ with 1 and
            // jump 2 calls pos_change with 2.
            button("slide " + i, canvas, moves, "pos_to_reach_", i);
            button("jump " + i, canvas, moves, "pos_change", i);
        }
    }

    /// <summary>
    /// Build index 1.
    /// </summary>
    static void car_selection()
    {
        camera(obj("Main Camera"));
        GameObject canvas = obj("Canvas");
        car_selection_scene cs = obj("car_selection_scene").AddComponent<car_selection_scene>();
        // Clones the Cars prefab from Resources; the cast holds because Instantiate clones a
        // GameObject.
        cs.cars = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Cars"));
        // One price per car, in Cars order: car 0 costs 0, car 1 costs 80 and car 2 costs 500.
        cs.car_prices = new[] { 0, 80, 500 };
        cs.price_t = text("price", canvas);
        cs.cash_t = text("cash", canvas);
        cs.lock_ = obj("lock", canvas, false);
        cs.loading_bar = obj("loading bar", canvas, false);
        cs.buy_car_ = button("buy", canvas, cs, "buy_car").gameObject;
        cs.select_car = button("select", canvas, cs, "select_car_").gameObject;
        cs.start_race = button("start", canvas, cs, "start_race_").gameObject;
        button("next", canvas, cs, "next_car");
        button("prev", canvas, cs, "prev_car");
        button("back", canvas, cs, "back");
        cs.not_enough_cash = dialog("not enough cash", canvas, "ok");
        cs.buy_car_confirmation = dialog("buy confirmation", canvas, "no");
        // yes calls buy_car_confirmed first, then the dialog's own deactive_parent, which
        // GetComponent finds because dialog put it on the dialog object.
        button("yes", cs.buy_car_confirmation, cs, "buy_car_confirmed").onClick.add_persistent(cs.buy_car_confirmation.GetComponent<deactive_parent>(), "deactive_p");
    }

    /// <summary>
    /// Build index 3, stage 0.
    /// </summary>
    static void stage()
    {
        camera(obj("Main Camera"));
        GameObject canvas = obj("Canvas");
        scene_manager sm = obj("scene_manager").AddComponent<scene_manager>();
        sm.sounds = obj("sounds");
        foreach (string clip in new[] { "button", "blast", "win" })
        {
            // sounds holds three AudioSources, in the order button, blast, win.
            sm.sounds.AddComponent<AudioSource>().clip = new AudioClip { name = clip };
        }
        sm.spawn_point = obj("spawn point").transform;
        // The spawn point is at z -40, so checkpoint 1 at z 40 and checkpoint 2 at z 80 lie ahead
        // along world forward.
        sm.spawn_point.position = new Vector3(0, 1, -40);
        sm.terrain = obj("Terrain");
        sm.blast = obj("blast", null, false);
        sm.death_explosion = obj("death explosion", null, false);
        sm.loading_bar = obj("loading bar", canvas, false);
        sm.game_play_buttons = obj("game play buttons", canvas);
        // accelerate and brake are children of game play buttons, so hiding that object hides them
        // too.
        sm.buttons = new[] { obj("accelerate", sm.game_play_buttons), obj("brake", sm.game_play_buttons) };
        sm.pause_panel = obj("pause panel", canvas, false);
        sm.game_over = obj("game over", canvas, false);
        sm.win_panel = obj("win panel", canvas, false);
        sm.final_cash = text("final cash", sm.win_panel);
        race_button("pause", sm.game_play_buttons, sm, "pause_game");
        race_button("terrain", sm.game_play_buttons, sm, "terrain_disable");
        foreach (GameObject panel in new[] { sm.pause_panel, sm.game_over, sm.win_panel })
        {
            // Each of the three panels gets its own restart and menu buttons with the same names.
            // click reaches the one in whichever panel is active, or the first one found when more
            // than one panel is active.
            race_button("restart", panel, sm, "restart");
            race_button("menu", panel, sm, "main_menu");
        }
        race_button("next stage", sm.win_panel, sm, "next_stage");
        for (int i = 1; i <= 2; i++)
        {
            GameObject checkpoint = obj("checkpoint " + i);
            checkpoint.transform.position = new Vector3(0, 0, 40 * i);
            // Only checkpoint 2 is marked last_; each checkpoint has a hidden effect child.
            checkpoint.AddComponent<collided>().last_ = i == 2;
            obj("effect", checkpoint, false);
        }
        obj("fall zone").AddComponent<fallen>();
        motor m = obj("obstacle").AddComponent<motor>();
        m.motor_rod = new[] { obj("rod 1", m.gameObject), obj("rod 2", m.gameObject) };
        foreach (GameObject rod in m.motor_rod)
        {
            // Each of the two rods under the obstacle gets a Rigidbody.
            rod.AddComponent<Rigidbody>();
        }
        rotation_gun turret = obj("turret").AddComponent<rotation_gun>();
        turret.internal_gun = obj("gun", turret.gameObject);
    }

    /// <summary>
    /// A race button plays the button sound, then does its job.
    /// </summary>
    static void race_button(string name, GameObject parent, scene_manager sm, string method)
    {
        // Both are persistent calls on one onClick, and Invoke runs them in order, so button_sound
        // comes before the method.
        button(name, parent, sm, "button_sound").onClick.add_persistent(sm, method);
    }
}
