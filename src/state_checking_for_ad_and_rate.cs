/*
 * Counts plays and decides, each time its object starts, whether to show the rate-us prompt and
 * the ad object. Each counter rises by one per run until it reaches its static_class threshold
 * minus one. With turns_after_ad 4, the ad shows on every fourth run. The rate prompt then keeps
 * showing until the player rates, chooses never, or later_rate resets the count. Nothing happens
 * when no save exists.
 */
using UnityEngine;


public class state_checking_for_ad_and_rate : MonoBehaviour {

    save_game l_d;
    public GameObject rate_us;
    public GameObject ads;
    void Start () {
        l_d = static_class.load_game();
        if (l_d != null)
        {
            check_rate();
            check_ad();
        }


    }
    void check_rate()
    {
        if (!l_d.rated )
        {
            if(!l_d.never_rate)
            {
                // With turns_after_rate 4, the counts 0, 1 and 2 are incremented, and at 3 the
                // prompt shows without incrementing.
                if (l_d.played_without_rate >= static_class.turns_after_rate - 1)
                {
                    rate_us.SetActive(true);
                    Debug.Log("rate");
                }
                else
                {
                    l_d.played_without_rate += 1;

                    Debug.Log(l_d.played_without_rate);
                    static_class.save_game(l_d);
                }
            }

        }
       
           

    }
    void check_ad()
    {
        // Counts 0 to 2 increment; at 3 the ads object shows and the count restarts at 0. Either
        // way the save is written.
        if (l_d.played_without_ad >= static_class.turns_after_ad - 1)
        {
            ads.SetActive(true);
            l_d.played_without_ad = 0;
        }
        else
        {
            l_d.played_without_ad += 1;
        }
        static_class.save_game(l_d);
    }
}
