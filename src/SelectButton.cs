/*
 * Captures the next key, mouse button or joystick button for a control binding. Use shows a prompt
 * and turns on selectMode. OnGUI then checks each GUI event through GetKeyCode, and on the first
 * hit it returns to the previous slide, hands the key to the SettingKeyCoder and disables itself.
 * UIControls ignores its own keys while this component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectButton : MonoBehaviour
{
    SettingKeyCoder curKC;
    public Text target;
    public GameObject myGO;

    public bool selectMode;

    private void OnGUI()
    {
        if (selectMode)
        {
            KeyCode temp = GetKeyCode(Event.current);
            if (temp != KeyCode.None)
            {
                selectMode = false;
                MenuView.instance.SwapSlide();
                curKC.KCForcedLanguage(temp, (lang)SettingManager.instance.languageI.value);
                // Disabling stops further capture and lets UIControls react to the menu and panic
                // keys again.
                enabled = false;
            }
        }
    }

    public KeyCode GetKeyCode(Event e)
    {
        if (e.isKey && e.keyCode != KeyCode.None)
        {
            return e.keyCode;
        }
        else if (e.isMouse)
        {
            // Mouse codes follow each other in KeyCode, so mouse button 1 gives Mouse1.
            return KeyCode.Mouse0 + e.button;
        }
        else if (e.shift)
        {
            // Event flags only say that a modifier is down; Input tells which side it is, with the
            // left key as the fallback.
            if (Input.GetKey(KeyCode.RightShift))
            {
                return KeyCode.RightShift;
            }
            return KeyCode.LeftShift;
        }
        else if (e.alt)
        {
            if (Input.GetKey(KeyCode.RightAlt))
            {
                return KeyCode.RightAlt;
            }
            else if (Input.GetKey(KeyCode.LeftAlt))
            {
                return KeyCode.LeftAlt;
            }
            return KeyCode.AltGr;
        }
        else if (e.control)
        {
            if (Input.GetKey(KeyCode.RightControl))
            {
                return KeyCode.RightControl;
            }
            return KeyCode.LeftControl;
        }
        // Polls 20 buttons on the generic joystick (y 0) and on joysticks 1 to 8. KeyCode lays
        // these out in blocks of 20, so joystick 2 button 3 gives JoystickButton0 + 43, which is
        // Joystick2Button3. Lower button numbers are checked first.
        for (int i = 0; i < 20; i++)
        {
            for (int y = 0; y < 9; y++)
            {
                if (y > 0)
                {
                    if (Input.GetKey("joystick " + y + " button " + i))
                    {
                        return KeyCode.JoystickButton0 + i + (y * 20);
                    }
                    continue;
                }

                if (Input.GetKey("joystick button " + i))
                {
                    return KeyCode.JoystickButton0 + i + (y * 20);
                }

            }
        }
        return KeyCode.None;
    }

    public void Use(SettingKeyCoder kc)
    {
        myGO.SetActive(true);
        curKC = kc;
        if (SettingManager.instance.autoSaveI.isOn)
        {
            // With auto save the prompt follows the dropdown's unsaved language, otherwise the
            // saved language; '¤' in the text marks line breaks.
            target.text = string.Format(LanguageManager.instance.ButtonChangeTxt[SettingManager.instance.languageI.value], LanguageManager.instance.GetInputName(curKC.myInputType, (lang)SettingManager.instance.languageI.value)).Replace('¤', '\n');
        }
        else
        {
            target.text = string.Format(LanguageManager.instance.ButtonChangeTxt[(int)SettingManager.instance.currentSettings.language], LanguageManager.instance.GetInputName(curKC.myInputType)).Replace('¤', '\n');
        }
        selectMode = true;
    }
}
