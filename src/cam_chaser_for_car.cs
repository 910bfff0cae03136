/*
 * Keeps the main camera following this object from an offset measured along the object's own axes:
 * cam_x along forward, cam_y along up and cam_z along right. Start places the camera there at
 * once. Each physics step then turns the camera toward the object and moves it by a 0.1 slerp
 * toward the offset point.
 */
using UnityEngine;

public class cam_chaser_for_car : MonoBehaviour {
    public Transform target;
    public GameObject lokky;
    public float cam_x;
    public float cam_y;
    public float cam_z;
    void Start()
    {
        Camera.main.transform.position = transform.forward * cam_x + transform.position + transform.right * cam_z + transform.up * cam_y;

    }
    void FixedUpdate()
    {
        Camera.main.transform.LookAt(transform);

        Camera.main.transform.position = Vector3.Slerp(Camera.main.transform.position, transform.forward * cam_x + transform.position + transform.right * cam_z + transform.up * cam_y, 0.1f);
    }
}
