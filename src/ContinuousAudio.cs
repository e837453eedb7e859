/*
 * Drives a looping effect source. TryReplay swaps and restarts the clip only when the requested ID
 * changes; otherwise it just resumes the clip if stopped, so calling it every frame does not
 * restart the sound.
 */
using UnityEngine;
using UnityEngine.Audio;

public class ContinuousAudio : MonoBehaviour {
    AudioSource myA;

	// Use this for initialization
	void Start () {
        myA = this.GetComponent<AudioSource>();
        myA.volume = SettingManager.instance.currentSettings.effectVolume;
        ClientManager.instance.IExist(this);
    }

    ae curEff;

    public void TryReplay(ae id) {
        if (curEff != id) {
            curEff = id;
            myA.clip = AudioBank.instance.GetClip(curEff);
            myA.Play();
        }
        else if (!myA.isPlaying) {
            myA.Play();
        }
    }

    public void UpdateVolume() {
        myA.volume = SettingManager.instance.currentSettings.effectVolume;
    }

    public void UpdateVolume(float vol) {
        myA.volume = vol;
    }
}
