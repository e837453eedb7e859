/*
 * Each frame, while the menu shows the empty or new-game slide, reads the configured keys and the
 * mouse and forwards them as iType inputs to the local player's control. Movement and look keys
 * send on every frame they are held; jump, use, pick, drop and crouch send only on the press
 * frame.
 */
using UnityEngine;

public class ClientControl : MonoBehaviour {

	float burstWaitTimer;
	public float burstWaitTime=1;
	
	// Update is called once per frame
	void Update () {
		if(MenuView.instance.curSlide==slide.empty||MenuView.instance.curSlide==slide.newGame){
			if(Input.GetKey(SettingManager.instance.currentSettings.forward))
				ClientManager.instance.myManager.control.DoInput(iType.forward);
			if(Input.GetKey(SettingManager.instance.currentSettings.backward))
				ClientManager.instance.myManager.control.DoInput(iType.backward);
			if(Input.GetKey(SettingManager.instance.currentSettings.right))
				ClientManager.instance.myManager.control.DoInput(iType.right);
			if(Input.GetKey(SettingManager.instance.currentSettings.left))
				ClientManager.instance.myManager.control.DoInput(iType.left);
			if(Input.GetKeyDown(SettingManager.instance.currentSettings.jump))
				ClientManager.instance.myManager.control.DoInput(iType.jump);
			
			if(Input.GetKeyDown(SettingManager.instance.currentSettings.use))
				ClientManager.instance.myManager.control.DoInput(iType.use);
			if(Input.GetKeyDown(SettingManager.instance.currentSettings.pick))
				ClientManager.instance.myManager.control.DoInput(iType.pick);
			if(Input.GetKeyDown(SettingManager.instance.currentSettings.drop))
				ClientManager.instance.myManager.control.DoInput(iType.drop);
			// Holding shoot counts burstWaitTimer down, and once it reaches zero a shot is sent on
			// every frame the key stays held. The press frame is excluded because the block below
			// already fires that shot. Example: with burstWaitTime 1, pressing fires once, then
			// after one second of holding fires each frame until release.
			if(Input.GetKey(SettingManager.instance.currentSettings.shoot)){
				burstWaitTimer-=Time.deltaTime;
				if(burstWaitTimer<=0&&!Input.GetKeyDown(SettingManager.instance.currentSettings.shoot))
					ClientManager.instance.myManager.control.DoInput(iType.shoot);
			}
			// Each fresh press restarts the burst delay.
			if(Input.GetKeyDown(SettingManager.instance.currentSettings.shoot)){
				ClientManager.instance.myManager.control.DoInput(iType.shoot);
					burstWaitTimer=burstWaitTime;
			}
				
			if(Input.GetKeyDown(SettingManager.instance.currentSettings.croach))
				ClientManager.instance.myManager.control.DoInput(iType.croach);
			
			
			// Mouse deltas and the fixed ±1 key look values are sent separately, so both can
			// arrive in the same frame.
			if(SettingManager.instance.currentSettings.mouseEnabled){
				ClientManager.instance.myManager.control.DoInput(iType.lookHor,Input.GetAxis("Mouse X"));
				ClientManager.instance.myManager.control.DoInput(iType.lookVer,Input.GetAxis("Mouse Y"));
			}
			if(Input.GetKey(SettingManager.instance.currentSettings.lookRight))
				ClientManager.instance.myManager.control.DoInput(iType.lookHor,1);
			if(Input.GetKey(SettingManager.instance.currentSettings.lookLeft))
				ClientManager.instance.myManager.control.DoInput(iType.lookHor,-1);
				
			if(Input.GetKey(SettingManager.instance.currentSettings.lookUp))
				ClientManager.instance.myManager.control.DoInput(iType.lookVer,1);
			if(Input.GetKey(SettingManager.instance.currentSettings.lookDown))
				ClientManager.instance.myManager.control.DoInput(iType.lookVer,-1);
		}
		
	}
}
