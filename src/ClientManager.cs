/*
 * Singleton for the local player's client side. It holds the prompt and notification UI references
 * and keeps lists of ambient, music and continuous effect audio objects that register through
 * IExist, so volume changes can be pushed to each.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class ClientManager : MonoBehaviour {
	
	public static ClientManager instance;
	public PlayerManager myManager;


	public FadeText useFader;
	public FadeText PickFader;
	public Text useFaderTxt;
	public Text PickFaderTxt;

	public FadeText notifyFader;
	public Text notifyTxt;
	public Text ggTxt;

	List<AmbientObject> ambients=new List<AmbientObject>();
	List<MusicObject> musics=new List<MusicObject>();
	List<ContinuousAudio> effects=new List<ContinuousAudio>();

	void Awake(){
		// A second instance destroys its own GameObject and the first one stays.
		if(instance!=null&&instance!=this)
			Destroy(gameObject);
		else instance=this;
	}
	// Use this for initialization
	void Start () {
		// Hides the local player's own meshes listed in notToShowMeshes.
		foreach(MeshRenderer m in myManager.notToShowMeshes)
			m.enabled=false;
	}
	
	
	public void UpdateAmbientVolume(float vol){
		for(int i=0;i<ambients.Count;i++)
			ambients[i].UpdateVolume(vol);
	}
	public void IExist(AmbientObject ambient){
		ambients.Add(ambient);
	}
	public void UpdateMusicVolume(float vol){
		for(int i=0;i<musics.Count;i++)
			musics[i].UpdateVolume(vol);
	}
	public void IExist(MusicObject ambient){
		musics.Add(ambient);
	}
	public void UpdateEffsVolume(float vol){
		// Drops entries whose objects were destroyed before pushing the volume; the ambient and
		// music lists are not purged.
		effects.RemoveAll(e=>e==null);
		for(int i=0;i<effects.Count;i++){
			
			effects[i].UpdateVolume(vol);}
	}
	public void IExist(ContinuousAudio ambient){
		effects.Add(ambient);
	}
	
}
