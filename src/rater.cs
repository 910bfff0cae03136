/*
 * Handles the rate-us prompt, and both rate buttons show no_net when there is no network. The
 * first step only opens the r_u_sure confirmation. The second opens the store page for this app,
 * marks the save as rated and hides the prompt. later_rate resets the play counter and never_rate
 * stops later prompts; both save only if a save was loaded in Start.
 */
using UnityEngine;


public class rater : MonoBehaviour {
    save_game l_d;
    public GameObject no_net;
    public GameObject r_u_sure;

	// Use this for initialization
	void Start () {
        l_d = static_class.load_game();
      
	}
    public void rate_five_stars_1()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            no_net.SetActive(true);
        }
        else
        {
            r_u_sure.SetActive(true);
        }
    }
    public void later_rate()
    {
        Debug.Log("rate_later");
        if (l_d != null)
        {
            l_d.played_without_rate = 0;
            static_class.save_game(l_d);
        }
    }
     public void  never_rate()
    {
        if (l_d != null)
        {
            l_d.never_rate = true;
            static_class.save_game(l_d);
        }
    }

    public void rate_five_stars_2()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            no_net.SetActive(true);
        }
        else
        {
            open_play_store();
            l_d.rated = true;
            static_class.save_game(l_d);
            r_u_sure.SetActive(false);
            this.gameObject.SetActive(false);
        }
    }
    public void open_play_store()
    {
        // The market: URI opens the store listing for this application's own identifier.
        Application.OpenURL("market://details?id=" + Application.identifier);

    }
}
