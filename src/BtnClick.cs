/*
 * Relays NGUI clicks as two messenger broadcasts: a bare "buttonClick", then "ResponseMsgBtn"
 * carrying this GameObject's name.
 */
using UnityEngine;

public class BtnClick : MonoBehaviour {
	
	public static bool bBtnPressed = false;
	
	private void OnClick()
	{
		Messenger.Broadcast("buttonClick");
		Messenger<string>.Broadcast("ResponseMsgBtn",this.name);
	}
	
	
	public void OnPress(bool isPressed)
	{
		bBtnPressed = true;
	}
}
