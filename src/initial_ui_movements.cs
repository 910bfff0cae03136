/*
 * Moves a UI element toward a target position, pos, every frame. Each Update slerps the element's
 * position toward pos by the fraction lerp, which defaults to 0.3. pos starts at
 * intermediate_pos_1, and Start overwrites initial_pos with the element's starting position.
 * pos_to_reach_ picks a new target to glide to, while pos_change jumps straight there. Both take 0
 * for the start, 1 for final_pos and 2 for intermediate_pos_1, and ignore any other value.
 */
using UnityEngine;

public class initial_ui_movements : MonoBehaviour {
    public Vector3 final_pos;
    public Vector3 intermediate_pos_1;
    public Vector3 initial_pos;
    Vector3 pos;
    public float lerp = 0.3f;
    // Use this for initialization
    void Start () {
        initial_pos = GetComponent<RectTransform>().position;
        pos = intermediate_pos_1;
	}
	
	// Update is called once per frame
	void Update ()
    {
        GetComponent<RectTransform>().position = Vector3.Slerp(GetComponent<RectTransform>().position, pos, lerp);




    }
    public void pos_to_reach_(int ind)
    {
        if (ind == 1)
        {
            pos = final_pos;
        }
        else if (ind == 0)
        {
            pos = initial_pos;
        }
        else if (ind == 2)
        {
            pos = intermediate_pos_1;
        }
    }

    public void pos_change(int ind)
    {
        if (ind == 1)
        {

            GetComponent<RectTransform>().position = final_pos;
            pos = final_pos;
        }
        else if (ind == 0)
        {
            GetComponent<RectTransform>().position = initial_pos;
            pos = initial_pos;
        }
        else if (ind== 2)
        {
            GetComponent<RectTransform>().position = intermediate_pos_1;
            pos = intermediate_pos_1;
        }
    }



}
