/*
 * Trigger that reacts once to an object whose root is tagged player. An ordinary trigger plays the
 * blast sound through scene_manager, and the one marked last_ ends the stage with won; both
 * activate their first child. collided_ blocks repeat hits, and nothing happens if no
 * scene_manager object was found in Start.
 */
using UnityEngine;

public class collided : MonoBehaviour {
    scene_manager sc;
    public bool last_;
    bool collided_;
    // Use this for initialization
    void Start () {
		if(GameObject.Find("scene_manager")!=null)
        {
            sc = GameObject.Find("scene_manager").GetComponent<scene_manager>();

        }
	}

   void OnTriggerEnter(Collider col)
    {
        if(col.transform.root.tag=="player" && sc!=null && !collided_)
        {
            if (!last_)
            {

                sc.blast_sound();
                this.transform.GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                sc.won();
                this.transform.GetChild(0).gameObject.SetActive(true);
            }
            collided_ = true;
           
        }
    }
}
