/*
 * Aims a turret from the keyboard. D and A turn this object about the world up axis at
 * rotation_speed_y, and W and S tilt internal_gun about its own right axis at rotation_speed_x.
 * Turns are scaled by Time.deltaTime, and D wins over A and W over S when both keys are held.
 */
using UnityEngine;

public class rotation_gun : MonoBehaviour {
    public GameObject internal_gun;
    public float rotation_speed_x = 10f;
    public float rotation_speed_y = 10f;
    // Use this for initialization
    void Start ()
    {
		
	}

    // Update is called once per frame
    void Update () {

        if (Input.GetKey(KeyCode.D))
        {
            this.transform.RotateAround(Vector3.up, rotation_speed_y * Time.deltaTime);
        }
        else if(Input.GetKey(KeyCode.A))
        {
            this.transform.RotateAround(Vector3.up, -rotation_speed_y * Time.deltaTime);
        }

        if (Input.GetKey(KeyCode.W))
        {
            internal_gun.transform.RotateAround(internal_gun.transform.right, rotation_speed_x * Time.deltaTime);
        }
        else if (Input.GetKey(KeyCode.S))
        {
            internal_gun.transform.RotateAround(internal_gun.transform.right, -rotation_speed_x * Time.deltaTime);
        }

    }
}
