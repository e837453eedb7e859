/*
 * Sets an ambient AudioSource to the ambient volume setting at start and passes itself to
 * ClientManager.instance.IExist. The UpdateVolume overloads reapply the setting or an explicit
 * volume.
 */
using UnityEngine;

public class AmbientObject : MonoBehaviour {
    AudioSource myA;

	// Use this for initialization
	void Start () {
        myA = this.GetComponent<AudioSource>();
        myA.volume = SettingManager.instance.currentSettings.ambientVolume;
        ClientManager.instance.IExist(this);
	}

    public void UpdateVolume() {
        myA.volume = SettingManager.instance.currentSettings.ambientVolume;
    }

    public void UpdateVolume(float vol) {
        myA.volume = vol;
    }
}
