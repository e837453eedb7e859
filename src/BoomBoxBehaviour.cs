/*
 * Plays the first clip in songs at start. Each ChangeSong call moves to the next clip and wraps
 * back to index 0 after the last one.
 */
using UnityEngine;

public class BoomBoxBehaviour : MonoBehaviour {
	public AudioClip[] songs;
	private int curSong = 0;
	private AudioSource myA;
	// Use this for initialization
	void Start () {
		myA = GetComponent<AudioSource> ();
		myA.clip = songs [curSong];
		myA.Play ();
	}
	
	public void ChangeSong()
	{
		curSong++;
		if (curSong >= songs.Length) {
			curSong = 0;		
		}
		myA.clip = songs [curSong];
		myA.Play ();
	}
}
