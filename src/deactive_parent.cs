/*
 * Deactivates the object this component is on, not its parent.
 */
using UnityEngine;

public class deactive_parent : MonoBehaviour {

    public void deactive_p()
    {
        this.gameObject.SetActive(false);
    }

}
