/*
 * Runs a race stage. Start loads the save, or resets it when there is none, then spawns the chosen
 * car from the Cars prefab with its sound, a rate prompt and the sound buttons, and creates a
 * camera with a skybox from Resources. Other scripts report to it: collided calls blast_sound and
 * won, and fallen calls game_over_. won unlocks the next stage, pays the stage reward and saves.
 * game_over_ explodes and hides the car, then shows the game-over panel 0.2 seconds later. Pause,
 * retry, menu and sound buttons act on the spawned player and on scene loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using EasyRoads3Dv3;

public class scene_manager : MonoBehaviour {
    public GameObject pause_panel;
    public GameObject terrain;
    public GameObject loading_bar;
    public GameObject game_over;
    public GameObject win_panel;
    public GameObject[] buttons;
    public GameObject game_play_buttons;
    public GameObject[] players;
    public GameObject blast;
    public GameObject sounds;
    public GameObject death_explosion;
    public Text final_cash;
    /// <summary>
    /// AudioSources on sounds in component order: 0 is the button click, 1 the blast and 2 the win;
    /// at least three are needed.
    /// </summary>
    AudioSource[] sound;
    GameObject sound_;
    GameObject sound_but;
    public Transform spawn_point;
    /// <summary>
    /// The spawned car instance; pausing, game over and blast_ all act on it.
    /// </summary>
    GameObject player;
    save_game l_d;
	// Use this for initialization
	void Start () {
        sound = sounds.GetComponents<AudioSource>();

        // The scene's own camera is removed so that the camera created in ins_cam is the one
        // Camera.main finds.
        Destroy(Camera.main.transform.gameObject);
        // Destroy waits for the end of the frame; hidden now, the old camera is no longer Camera.main.
        Camera.main.transform.gameObject.SetActive(false);

        l_d = static_class.load_game();
       
        if (l_d != null)
        {
            // An unrated save is written back as loaded; a rated one is left as is.
            if(!l_d.rated)
            {
                static_class.save_game(l_d);
            }
           

        }
        else
        {
           
            static_class.reset_mem();
            l_d = static_class.load_game();
        }

        // The order matters: spawn_player needs l_d for car_selected, and ins_cam runs after the
        // scene camera is hidden, so Camera.main finds the new one.
        spawn_player();
       

        sound_buttons_inst();

        ins_cam();
      
    }
    void ins_cam()
    {
        Instantiate(Resources.Load("Cam"));

        GameObject skyb = Instantiate(Resources.Load("sky_b")) as GameObject;
        Camera.main.transform.gameObject.AddComponent<Skybox>();

        // The skybox uses the material from the renderer of the sky_b instance.
        Camera.main.transform.GetComponent<Skybox>().material = skyb.GetComponent<MeshRenderer>().material;

       
    }
    void sound_buttons_inst()
    {
        GameObject a = Instantiate(Resources.Load("Sound_buttons")) as GameObject;
      
        // Child 0 turns sound off and child 1 turns it on; sound_off and sound_on swap which of
        // the two is visible.
        a.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => sound_off());

        a.transform.GetChild(1).GetComponent<Button>().onClick.AddListener(() => sound_on());

        sound_but = a;

        // Needs an object named Canvas in the scene.
        sound_but.transform.SetParent(GameObject.Find("Canvas").transform);
    }
    void spawn_player()
    {

       

        GameObject cars = Instantiate(Resources.Load("Cars")) as GameObject;
        GameObject rate_prompt = Instantiate(Resources.Load("rater")) as GameObject;

        sound_ = Instantiate(Resources.Load("sound")) as GameObject;
     

        rate_prompt.transform.SetParent(GameObject.Find("Canvas").transform);
        // Centers the prompt in screen pixels, for example at (540, 960) on a 1080x1920 screen.
        rate_prompt.GetComponent<RectTransform>().position = new Vector3(Screen.width / 2, Screen.height / 2, 0);

       

        
        
        // The prefab children are hidden so that only the copy of the selected car ends up active;
        // that copy is activated below.
        for (int i=0;i< cars.transform.childCount;i++)
        {
            cars.transform.GetChild(i).gameObject.SetActive(false);
        }
        // car_selected indexes the Cars children; the copy is placed at spawn_point with its
        // rotation.
        player =Instantiate( cars.transform.GetChild(l_d.car_selected).gameObject,spawn_point.transform.position,spawn_point.rotation);
        player.SetActive(true);

       
        sound_.transform.SetParent(player.transform);
       
        player.GetComponent<CarController>().buttons = buttons ;

     
      
        player.transform.tag = "player";
        
        // Source 0 becomes the engine sound, and source 1 becomes the turbine sound only when the
        // car has a turbine.
        AudioSource[] s = sound_.GetComponents<AudioSource>();
        player.GetComponent<CarController>().engine.sound = s[0];
        if (player.GetComponent<CarController>().engine.hasTurbine)
        {
            player.GetComponent<CarController>().engine.turbine.sound = s[1];
        }
    }
	// Update is called once per frame
	void Update () {
		
	}

   public void won()
    {
        win_panel.SetActive(true);
        game_play_buttons.SetActive(false);

        // Stage indices of 100 and above get no unlock or reward. For stage_selected 4, stage 5 is
        // unlocked and stage_reward[4], which is 500 with reset_mem's defaults, is added to cash.
        if(static_class.stage_selected<100)
        {
           

            // The bound check keeps the last stage from unlocking past the array: with 100
            // entries, stage 99 unlocks nothing.
            if (static_class.stage_selected + 1 < l_d.stages_unlocked.Length)
            {
                l_d.stages_unlocked[static_class.stage_selected+1] = true;
            }
          
           
            final_cash.text = l_d.stage_reward[static_class.stage_selected].ToString();
            l_d.cash += l_d.stage_reward[static_class.stage_selected];
        }
        static_class.save_game(l_d);
        win_sound();
        // The car is frozen rather than hidden while the win panel shows.
        disable_player();

    }
    public void restart()
    {
        StartCoroutine("retry");
      
    }
    public void main_menu()
    {
        StartCoroutine("main_m");
       
    }
    public void next_stage()
    {
       
        StartCoroutine("stage_s");
       
    }
    public IEnumerator retry()
    {
        // Reloads the active scene by its build index.
        AsyncOperation operation = SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex);

        if (loading_bar != null)
        {
            loading_bar.SetActive(true);
        }

        while (!operation.isDone)
        {
            yield return null;
        }
    }
    public IEnumerator stage_s()
    {

        // next_stage loads build index 1, the same scene the title screen opens.
        AsyncOperation operation = SceneManager.LoadSceneAsync(1);

        if (loading_bar != null)
        {
            loading_bar.SetActive(true);
        }

        while (!operation.isDone)
        {
            yield return null;
        }
    }
    public IEnumerator main_m()
    {

        AsyncOperation operation = SceneManager.LoadSceneAsync(0);

        if (loading_bar != null)
        {
            loading_bar.SetActive(true);
        }

        while (!operation.isDone)
        {
            yield return null;
        }
    }
    public void pause_game()
    {
        // The pause panel's visibility decides the toggle: showing the panel freezes the car, and
        // hiding it releases the car.
        if (!pause_panel.activeInHierarchy)
        {
            pause_panel.SetActive(true);
            disable_player();
        }
        else
        {
            pause_panel.SetActive(false);
            enable_player();
        }

       
        
    }
    public void terrain_disable()
    {
        
        if (terrain.activeInHierarchy)
        {
          
            terrain.SetActive(false);
        }
        else
        {
          
            terrain.SetActive(true);
        }

    }
   
    public void game_over_()
    {
        death_explosion.SetActive(true);
        death_explosion.transform.position = player.transform.position;
        player.SetActive(false);
        blast_sound();
        // The game-over panel appears 0.2 seconds after the explosion, through game_over_c.
        StartCoroutine("game_over_c");
        game_play_buttons.SetActive(false);
    }
    IEnumerator game_over_c()
    {
        yield return new WaitForSeconds(0.2f);
        game_over.SetActive(true);

    }
    void disable_player()
    {
        // A kinematic rigidbody is no longer moved by physics, so the car stops in place while
        // staying visible.
        player.GetComponent<Rigidbody>().isKinematic = true;
    }
    void enable_player()
    {
        player.GetComponent<Rigidbody>().isKinematic = false;
    }
    public void blast_()
    {
        blast.transform.position = player.transform.position;
        player.SetActive(false);
        blast.SetActive(true);

    }

    public void blast_sound()
    {
        // PlayOneShot lets several blasts overlap on the same source.
        sound[1].PlayOneShot(sound[1].clip);
    }
    public void button_sound()
    {
        sound[0].PlayOneShot(sound[0].clip);
    }
    public void win_sound()
    {
        sound[2].PlayOneShot(sound[2].clip);
    }
    public void cash_ending()
    {

    }
    public void sound_off()
    {
        // Disabling the AudioListener on the camera from ins_cam silences everything the player
        // hears.
        Camera.main.transform.GetComponent<AudioListener>().enabled = false;
        sound_but.transform.GetChild(0).gameObject.SetActive(false);
        sound_but.transform.GetChild(1).gameObject.SetActive(true);
    }
    public void sound_on()
    {
        Camera.main.transform.GetComponent<AudioListener>().enabled = true;
        sound_but.transform.GetChild(0).gameObject.SetActive(true);
        sound_but.transform.GetChild(1).gameObject.SetActive(false);
    }

}
