/*
 * Shows and answers the popup dialog. PopMsg is reached through the "PopMsg" message. It records
 * the shown case in curMsgShow, turns on the background and the parts for that case, and sets the
 * static bShowMsg. ResponseMsgBtn receives a button name through "ResponseMsgBtn" and acts
 * according to curMsgShow. Game-over cases save gun bullets and set Player.bGameOver; closing or
 * confirming some popups sets Play.bBack, so Play returns to the menu.
 */
using UnityEngine;

public class Msg : MonoBehaviour {

	public GameObject msgAll;
	public GameObject msgBg;
	public GameObject jihuo;
	public GameObject map2desc;
	public GameObject map3desc;
	public GameObject openBtn,okBtn,okLabel,closeBtn;
	
	public GameObject lbDesc;
	public GameObject lbBtn;
	
	/// <summary>
	/// Static so other scripts can see whether a popup is up. Every PopMsg call sets it at its end,
	/// and CloseBtn or OkBtn clears it.
	/// </summary>
	public static bool bShowMsg=false;
	
	public MSGSHOW curMsgShow;
	
	public GameObject successObj,successCObj,successFail;
	
	void Start(){
		Messenger<MSGSHOW>.AddListener("PopMsg",PopMsg);
		Messenger<string>.AddListener("ResponseMsgBtn",ResponseMsgBtn);
	}
	
	/// <summary>
	/// Button names are compared exactly and case-sensitively; an unknown name does nothing.
	/// </summary>
	public void ResponseMsgBtn(string btnname){
		if("CloseBtn".Equals(btnname)){
			// Closing the JihuoMsg popup ends the game and requests the return to the menu.
			if(curMsgShow==MSGSHOW.JihuoMsg){
				Player.bGameOver=true;
				Play.bBack=true;
			}
			
			msgAll.SetActiveRecursively(false);
			bShowMsg=false;
		}else if("Open".Equals(btnname)){
			if(curMsgShow==MSGSHOW.Map2Msg){
				U3dCallAndroid.openPay(""+PAYITEM.scene1);
			}else if(curMsgShow==MSGSHOW.Map3Msg){
				U3dCallAndroid.openPay(""+PAYITEM.scene2);
			}else if(curMsgShow==MSGSHOW.JihuoMsg){
				U3dCallAndroid.openPay(""+PAYITEM.activate);
			}
		}else if("OkBtn".Equals(btnname)){
			bShowMsg=false;
			msgAll.SetActiveRecursively(false);
			// Success restarts through "startGame"; failure sets Play.bBack, which Play's Update
			// acts on while Player.bGameOver is true.
			if(curMsgShow==MSGSHOW.LevelModeGameOverSucess){
				Messenger.Broadcast("startGame");
			}else if(curMsgShow==MSGSHOW.LevelModeGameOverFail){
				Play.bBack=true;
			}else if(curMsgShow==MSGSHOW.CustomModeGameOverSucess){
				Messenger.Broadcast("startGame");
			}else if(curMsgShow==MSGSHOW.CustomModeGameOverFail){
				Play.bBack=true;
			}		
		}else if("LbBtn".Equals(btnname)){
			PopMsg(MSGSHOW.LBMsg);
		}else if("Buy".Equals(btnname)){
			U3dCallAndroid.openPay(""+PAYITEM.coins1wgift);
		}
	}
	
	void Update () {
	
	}
	
	public void PopMsg(MSGSHOW msgIndex){
		// A new popup raised during play, after game over and while another popup is up, first
		// requests the return to the menu.
		if(bShowMsg&&GameData.gameState==GameState.GAMEPLAY&&Player.bGameOver){
			Play.bBack=true;
		}
		curMsgShow=msgIndex;
		switch(msgIndex){
			case MSGSHOW.LevelModeGameOverSucess:
				// Each case first deactivates msgAll, then enables only the parts it needs.
				msgAll.SetActiveRecursively(false);
				msgBg.SetActiveRecursively(true);
				successObj.SetActiveRecursively(true);
				okBtn.SetActiveRecursively(true);
				okLabel.SetActiveRecursively(true);
				closeBtn.SetActiveRecursively(false);
				// The game-over cases save bullet counts and mark the game over, which stops
				// normal input in Play's Update.
				GameData.saveGunBullets();
				Player.bGameOver=true;
				break;
			case MSGSHOW.CustomModeGameOverSucess:
				msgAll.SetActiveRecursively(false);
				msgBg.SetActiveRecursively(true);
				successCObj.SetActiveRecursively(true);
				okBtn.SetActiveRecursively(true);
				okLabel.SetActiveRecursively(true);
				closeBtn.SetActiveRecursively(false);
				GameData.saveGunBullets();
				Player.bGameOver=true;
				break;
			case MSGSHOW.LevelModeGameOverFail:
			case MSGSHOW.CustomModeGameOverFail:
				msgAll.SetActiveRecursively(false);
				msgBg.SetActiveRecursively(true);
				okLabel.SetActiveRecursively(true);
				okBtn.SetActiveRecursively(true);
				successFail.SetActiveRecursively(true);
				closeBtn.SetActiveRecursively(false);
				GameData.saveGunBullets();
				Player.bGameOver=true;
				break;
			case MSGSHOW.Map2Msg:
				msgAll.SetActiveRecursively(false);
				msgBg.SetActiveRecursively(true);
				map2desc.SetActiveRecursively(true);
				openBtn.SetActiveRecursively(true);
				break;
			case MSGSHOW.Map3Msg:
				msgAll.SetActiveRecursively(false);
				msgBg.SetActiveRecursively(true);
				map3desc.SetActiveRecursively(true);
				openBtn.SetActiveRecursively(true);
				break;
			case MSGSHOW.JihuoMsg:
				msgAll.SetActiveRecursively(false);
				msgBg.SetActiveRecursively(true);
				jihuo.SetActiveRecursively(true);
				openBtn.SetActiveRecursively(true);
				break;
			case MSGSHOW.LBMsg:
				msgAll.SetActiveRecursively(false);
				msgBg.SetActiveRecursively(true);
				lbDesc.SetActiveRecursively(true);
				lbBtn.SetActiveRecursively(true);
				break;
			// Other values still set curMsgShow and bShowMsg but change no objects.
			default:
				break;
		}
		bShowMsg=true;
	}
}
