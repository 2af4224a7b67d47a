/*
 * Static bridges from Unity to the Android activity, usable only in the Android player. Each
 * method fetches the current activity from com.unity3d.player.UnityPlayer through JNI and calls a
 * Java method on it by name. The activity must therefore define OpenExitDialog, openPay taking one
 * string, and resetCoinsTmp. isValidPackage compares the running app's package name with
 * GameData.packageName.
 */
using UnityEngine;

public class U3dCallAndroid  {
	
	//验证包名
	public static bool isValidPackage() {
	   AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");    
	   AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");      
	   string packageName = obj_Activity.Call<string>("getPackageName"); 
	   // Equals is called on GameData.packageName, so the match is exact and case-sensitive.
	   return GameData.packageName.Equals(packageName); 
	}
	

   public static void OpenExitDialog()
   {    
	   AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");    
	   AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");      
	   obj_Activity.Call("OpenExitDialog");  
   }
   
   public static void openPay(string itemname)
   {    
	   AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");    
	   AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");      
	   obj_Activity.Call("openPay", itemname);
   }
   
   //把游戏币暂时重置为0
   public static void resetCoinsTmp()
   {    
	   AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");    
	   AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");      
	   obj_Activity.Call("resetCoinsTmp");
   }
}
