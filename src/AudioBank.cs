/*
 * Persistent singleton that supplies sound clips by ID and pools AudioObject players. GetAudio
 * reuses a pooled player or instantiates one, and the player hands itself back through ReturnAudio
 * when its clip ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioBank : MonoBehaviour {
    public static AudioBank instance;
    public Audios[] audios;
    public GameObject audioObj;

    Stack<AudioObject> aes = new Stack<AudioObject>();

    void Awake() {
        if (instance != null && instance != this) {
            Destroy(this.gameObject);
        }
        else {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    public AudioObject GetAudio(Vector3 pos, ae audioType) {
        return GetAudio(pos, (int)audioType, AudioRolloffMode.Linear);
    }

    public AudioObject GetAudio(Vector3 pos, ae audioType, AudioRolloffMode mode) {
        return GetAudio(pos, (int)audioType, mode);
    }

    public AudioObject GetAudio(Vector3 pos, int id, AudioRolloffMode mode) {
        if (aes.Count <= 0) {
            // A new player is created far from the scene and initialised before Setup, because
            // Setup needs the references that OnInstantiate caches.
            GameObject ao = Instantiate(audioObj, new Vector3(8887,8887,8887), Quaternion.identity);
            aes.Push(ao.GetComponent<AudioObject>());
            aes.Peek().OnInstantiate();
        }

        aes.Peek().Setup(pos, audios[id].c[UnityEngine.Random.Range(0, audios[id].c.Length)], mode);

        return aes.Pop();
    }

    public void ReturnAudio(AudioObject ao) {
        ao.transform.position = new Vector3(4567, 4567, 4567);
        aes.Push(ao);
    }

    public AudioClip GetClip(ae id) {
        return GetClip((int)id);
    }

	public AudioClip GetClip(int id) {
        // Picks a random clip from the ID's entry, so repeated requests for one ID can sound
        // different.
        return audios[id].c[UnityEngine.Random.Range(0, audios[id].c.Length)];
    }
}
