/*
 * Toggles the cursor between locked and free each time the L key is released.
 */
using UnityEngine;

public class LockScreen : MonoBehaviour {

    void Start()
    {
	
	}
	
	void Update()
    {
	    if(Input.GetKeyUp(KeyCode.L))
        {
            if(Cursor.lockState == CursorLockMode.None) Cursor.lockState = CursorLockMode.Locked;
            else Cursor.lockState = CursorLockMode.None;
        }
	}
}
