/*
 * On mouse-down, if AllowClick.allowClick permits and a method name is set, sends methodName
 * through SendMessage to forwardGO's GameObject. It can pass this GameObject as the argument, and
 * a missing receiver raises no error.
 */
using UnityEngine;

public class ClickForward : MonoBehaviour {
	
	public MonoBehaviour forwardGO;
	public string methodName;
	public bool isSendOwnGO;
	
	void OnMouseDown(){
		if(!AllowClick.allowClick){
			return;
		}
		if(forwardGO == null || methodName == null || methodName == string.Empty) {
			return;
		}
		if(isSendOwnGO){
			forwardGO.SendMessage(methodName,gameObject, SendMessageOptions.DontRequireReceiver);
		}else{
			forwardGO.SendMessage(methodName,SendMessageOptions.DontRequireReceiver);
		}
		
	}
}
