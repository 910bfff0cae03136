/*
 * Spins every rod's rigidbody about the world z axis at ang_vel radians per second. The velocity
 * is set in Start and set again every frame, so collisions or drag cannot keep a rod slowed.
 */
using UnityEngine;

public class motor : MonoBehaviour {
    public GameObject[] motor_rod;
    public float ang_vel = 100;
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < motor_rod.Length; i++)
        {
            motor_rod[i].GetComponent<Rigidbody>().angularVelocity = Vector3.forward * ang_vel;
        }
    }
	
    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < motor_rod.Length; i++)
        {
            motor_rod[i].GetComponent<Rigidbody>().angularVelocity = Vector3.forward * ang_vel;
        }
    }

}
