/*
 * Shows one timed notice panel at a time for ids sent on the showMsg message. showMsg hides every
 * panel, shows the one for the id, stores the text and starts a timer; OnGUI then calls DoShowMsg,
 * which writes the text into the label until showTime seconds pass and then clears and hides
 * everything.
 */
using UnityEngine;

public class ShowMessage : MonoBehaviour 
{
	public string strMsg;
	
	public bool bShow;
	public float showTime = 6;
	public float startTime;
	
	public UILabel guiText;
	public GameObject noCoins;
	public GameObject inputNoZero;
	public GameObject buySuccess;
	public GameObject buyClipTip;
	public GameObject gameActivate;
	public GameObject lbOk;
	
	// Use this for initialization
	void Awake () 
	{
		// Subscribed in Awake, so senders reach it as soon as the object exists.
		Messenger<int,string>.AddListener("showMsg",showMsg);
		guiText.gameObject.SetActiveRecursively(true); 
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnGUI()
    {
        DoShowMsg();
    }
	
	// 弹出提示信息
	public void showMsg(int id,string msg)
	{
		hideall();
		switch(id)
		{
		case 0: //buyCoins
			noCoins.SetActiveRecursively(true);
			// Id 0 also opens payment, with one pay item from the store's weapons page and another
			// everywhere else.
			if(GameData.gameState == GameState.GAMESTORE && 
				Store.storeState == StoreState.StoreWeapons )
			{
				U3dCallAndroid.openPay(""+PAYITEM.coins3w);
			}
			else
			{
				U3dCallAndroid.openPay(""+PAYITEM.coins12w);
			}
			break;
		case 1: //InputNoZero
			inputNoZero.SetActiveRecursively(true);
			break;
		case 2: //BuySuccess
			buySuccess.SetActiveRecursively(true);
			break;
		case 3:
			buyClipTip.SetActiveRecursively(true);
			break;
		case 4: //gameActivate
			gameActivate.SetActiveRecursively(true);
			break;
		case 5:
			lbOk.SetActiveRecursively(true);
			break;
		// Unknown ids show no panel but still show the text.
		default:
			break;
		}
		strMsg = msg;
		bShow = true;
		startTime = Time.time;
		guiText.gameObject.SetActiveRecursively(true);
	}
	
    public void DoShowMsg()
    {
        if(bShow)
        {
			if(Time.time-startTime>showTime)
			{
				bShow = false;
				guiText.text = string.Empty;
				hideall();
			}
			else
			{
				guiText.text = strMsg;
			}
        }

    }
	
	public void hideall()
	{
		guiText.gameObject.SetActiveRecursively(false); 
		noCoins.SetActiveRecursively(false); 
		inputNoZero.SetActiveRecursively(false);
		buySuccess.SetActiveRecursively(false);
		buyClipTip.SetActiveRecursively(false);
		lbOk.SetActiveRecursively(false);
		gameActivate.SetActiveRecursively(false);
	}
}
