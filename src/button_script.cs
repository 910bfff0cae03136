/*
 * Holds an array of button objects set in the inspector and has no behaviour of its own.
 */
using UnityEngine;

public class button_script : MonoBehaviour {

    public GameObject[] buttons;

}
