/*
 * Holds the key for one input type and shows it as a label of the form "name: key". SettingManager
 * sets keys through KC, SelectButton sets them through KCForcedLanguage, and SelectView starts a
 * key capture for this binding.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingKeyCoder : MonoBehaviour
{
    public Text myTxt;

    public KeyCode kC;

    public iType myInputType;

    public void KC(KeyCode kc)
    {
        kC = kc;
        // KC can run from SettingManager.Awake before this object's Start has fetched the Text, so
        // on failure it fetches the component and retries.
        try
        {
            myTxt.text = LanguageManager.instance.GetInputName(myInputType) + ": " + kC;
        }
        catch
        {
            myTxt = GetComponent<Text>();
            myTxt.text = LanguageManager.instance.GetInputName(myInputType) + ": " + kC;
        }
    }

    public void KCForcedLanguage(KeyCode kc, lang l)
    {
        kC = kc;
        try
        {
            myTxt.text = LanguageManager.instance.GetInputName(myInputType, l) + ": " + kC;
        }
        catch
        {
            myTxt = GetComponent<Text>();
            myTxt.text = LanguageManager.instance.GetInputName(myInputType, l) + ": " + kC;
        }
    }

    void Start()
    {
        myTxt = GetComponent<Text>();
        // Until a language update arrives, the label uses the enum name of the input type.
        myTxt.text = myInputType + ": " + kC;

        LanguageManager.instance.SettingKeyCoderExists(this);
    }

    public void UpdateLanguage(string newTxt)
    {
        try
        {
            myTxt.text = newTxt + ": " + kC;
        }
        catch
        {
            myTxt = GetComponent<Text>();
            myTxt.text = newTxt + ": " + kC;
        }
    }

    public void SelectView()
    {
        // Hands this binding to the SettingManager's SelectButton after switching to the capture
        // slide; the enabled SelectButton also blocks UIControls.
        AudioBank.instance.GetAudio(transform.position, ae.menUButton);

        MenuView.instance.SwapSlide(slide.buttonSelect);
        SettingManager.instance.selectButton.enabled = true;
        SettingManager.instance.selectButton.Use(this);
    }
}
