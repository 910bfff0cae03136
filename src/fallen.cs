/*
 * Trigger that ends the game through scene_manager.game_over_ whenever an object whose root is
 * tagged player enters it.
 */
using UnityEngine;

public class fallen : MonoBehaviour {

    scene_manager sc;

	// Use this for initialization
	void Start () {
        sc = GameObject.Find("scene_manager").GetComponent<scene_manager>();
	}


    void OnTriggerEnter(Collider col)
    {

        if(col.transform.root.tag=="player")
        {
            sc.game_over_();
        }
    }
}
