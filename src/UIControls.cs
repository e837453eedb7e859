/*
 * Each frame, unless key capture is running, the saved menu key moves to the current slide's
 * target slide and the panic key quits the application. LockScreen locks and hides the cursor when
 * true, and otherwise confines and shows it.
 */
using UnityEngine;

public class UIControls : MonoBehaviour
{
    void Update()
    {
        if(SettingManager.instance.selectButton.enabled == false)
        {
            if (Input.GetKeyDown(SettingManager.instance.currentSettings.menu))
            {
                MenuView.instance.SwapSlide();
            }

            if (Input.GetKeyDown(SettingManager.instance.currentSettings.panic))
            {
                Application.Quit();
            }
        }
    }


    public void LockScreen(bool state)
    {
        if (state)
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }
        else
        {
            Cursor.lockState = CursorLockMode.Confined;
            Cursor.visible = true;
        }
    }
}
