/*
 * A pooled one-shot sound player. Setup places it and starts a clip at the effect volume, and
 * Update returns it to AudioBank once the clip stops.
 */
using UnityEngine;

public class AudioObject : MonoBehaviour {
    Transform transform;
    AudioSource myA;
    bool isActive;

    private void OnLevelWasLoaded(int lvl) {
        // Stopping on scene load lets the next Update see it as finished and return it to the
        // pool.
        myA.Stop();
    }

    public void OnInstantiate() {
        transform = gameObject.transform;

        myA = GetComponent<AudioSource>();

        DontDestroyOnLoad(gameObject);
    }

    public void Setup(Vector3 pos, AudioClip ac, AudioRolloffMode mode) {
        myA.enabled = true;
        myA.volume = SettingManager.instance.currentSettings.effectVolume;

        myA.clip = ac;
        myA.rolloffMode = mode;

        if (mode == AudioRolloffMode.Logarithmic)
            myA.minDistance = 10;

        transform.position = pos;
        myA.Play();
        isActive = true;

    }
	
	void Update () {
        if (isActive && !myA.isPlaying) {
            myA.Stop();
            myA.enabled = false;
            isActive = false;

            AudioBank.instance.ReturnAudio(this);
        }
    }
}
