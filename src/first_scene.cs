/*
 * Title screen logic. Start loads the save, or writes defaults with reset_mem and reloads them
 * when none exists; for a game not yet rated it copies played_without_rate into
 * static_class.times_played. start_race loads scene 1 asynchronously and shows loading_bar if one
 * is assigned, and exit quits the application.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class first_scene : MonoBehaviour {

    public GameObject loading_bar;
    save_game l_d;
    // Use this for initialization
    void Start()
    {
        l_d = static_class.load_game();
        if (l_d != null)
        {

            if (!l_d.rated)
            {

                static_class.times_played = l_d.played_without_rate;

            }

        }
        else
        {
           
            static_class.reset_mem();
            l_d = static_class.load_game();
        }


    }

    IEnumerator start_()
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(1);

        if(loading_bar!=null)
        {
            loading_bar.SetActive(true);
        }

        while (!operation.isDone)
        {
            yield return null;
        }

    }
    public void start_race()
    {
     
        StartCoroutine("start_");
    }
   public void exit()
    {
       
        Application.Quit();
    }
}
