/*
 * Ties an AudioSource's volume to the echo volume setting: it applies the setting on Start and
 * registers with ClientManager, and UpdateVolume reapplies either the setting or a given value.
 */
using UnityEngine;

public class MusicObject : MonoBehaviour
{
    AudioSource myA;

    void Start()
    {
        myA = GetComponent<AudioSource>();
        myA.volume = SettingManager.instance.currentSettings.echoVolume;
        ClientManager.instance.IExist(this);
    }

    public void UpdateVolume()
    {
        myA.volume = SettingManager.instance.currentSettings.echoVolume;
    }

    public void UpdateVolume(float vol)
    {
        myA.volume = vol;
    }
}
