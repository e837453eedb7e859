/*
 * Each frame casts the local player's look ray. For a usable or pickable layer, it restarts the
 * matching fade prompt with localized text formatted with the bound key.
 */
using UnityEngine;


public class clientRayer : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		RaycastHit hit;
		if(Physics.Raycast(ClientManager.instance.myManager.rayer.rayPoint.position,ClientManager.instance.myManager.rayer.rayPoint.forward,out hit,ClientManager.instance.myManager.rayer.distance,ClientManager.instance.myManager.rayer.allToCheck)){
			// Layer bit test: an object on layer 8 gives 1<<8 = 256, which passes when that bit is
			// set in the mask. One hit may show both prompts.
			if((1<<hit.collider.gameObject.layer & ClientManager.instance.myManager.rayer.usable.value)>0){
				ClientManager.instance.useFader.Reset();
ClientManager.instance.useFaderTxt.text=string.Format(LanguageManager.instance.GetNotification(notification.use),SettingManager.instance.currentSettings.use);
					ClientManager.instance.useFader.IsOn=true;
				
			}

			if((1<<hit.collider.gameObject.layer & ClientManager.instance.myManager.rayer.pickable.value)>0){
				ClientManager.instance.PickFader.Reset();
				ClientManager.instance.PickFaderTxt.text=string.Format(LanguageManager.instance.GetNotification(notification.pick),SettingManager.instance.currentSettings.pick);
				
				ClientManager.instance.PickFader.IsOn=true;
			}
		}
	}
}
