/*
 * Bridges the game to Android Java classes for ads, payments, sharing, dialogs and a clickable
 * video icon through static JNI calls. The first access to Instance builds the singleton and runs
 * Init. Init loads the Java classes, fetches the current activity and initialises both Java sides.
 * It then creates the two callback GameObjects and passes their names to Java. Payment results
 * come back to AdPayCallback and video results to AdVedioCallBack. SetTime must run before ShareFB
 * can share, and SetPause drives the timer in AdVedioCallBack.Update.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;


public class Adunion4Unity
{
    private readonly string AndroidAdClassName = "com.sdkUnity.UnityApiAbsent";
    private readonly string UnityPlayerName = "com.unity3d.player.UnityPlayer";
    
    private readonly string AndroidPayClassName = "pay.unity.UnityPayAbsent";
    
    private static Adunion4Unity mInstance;
    public static Adunion4Unity Instance 
    {
        get {
            if (mInstance == null) {
                // mInstance is assigned before Init, so later accesses reuse it and Init runs
                // once.
                mInstance = new Adunion4Unity();
                mInstance.Init();
            }
            return mInstance;
        }
    }
    private AndroidJavaClass mAndroidAdClass;
    private AndroidJavaClass mAndroidPayClass;
    
    private AndroidJavaObject mAndroidGameObj;
    private AndroidJavaObject mActivity;
    private AndroidJavaObject mWindow;
    
    bool isShowVideoIcon = false;
    
    void Init () {
    	if (null == mAndroidAdClass) {
			mAndroidAdClass = new AndroidJavaClass (AndroidAdClassName);
		}
		if (null == mAndroidPayClass) {
    		mAndroidPayClass = new AndroidJavaClass (AndroidPayClassName);
		}
    

	    if (null == mActivity) {
			// The activity is read from UnityPlayer's static currentActivity field; the Java init
			// and onCreate calls receive it.
			using (AndroidJavaClass jc = new AndroidJavaClass (UnityPlayerName)) {
				mActivity = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			}
		}
    	if (null != mAndroidAdClass && null != mActivity) {		
    		mAndroidAdClass.CallStatic ("init", mActivity);
    	}
    	
    	if (null != mAndroidPayClass && null != mActivity) {		
    		mAndroidPayClass.CallStatic ("onCreate", mActivity);
    	}

    	if (null == mWindow && null != mActivity) {
			mWindow = mActivity.Call<AndroidJavaObject> ("getWindow");
		}

    	// Each name is handed to Java before the component is added; AddComponent runs Awake,
    	// which sets that callback class's static instance.
    	GameObject  videoCallbackGameobject = new GameObject();
		videoCallbackGameobject.name = "AdVedioCallBack";
		SetHandleName(videoCallbackGameobject.name);
		videoCallbackGameobject.AddComponent<AdVedioCallBack>();
		
		GameObject  payCallbackGameobject = new GameObject();
		payCallbackGameobject.name = "PayCallback";
		if (null != mAndroidPayClass)
			mAndroidPayClass.CallStatic ("setHandleName", payCallbackGameobject.name);
		payCallbackGameobject.AddComponent<AdPayCallback>();
    }
    
    private void SetHandleName(string name){
    	mAndroidAdClass.CallStatic ("setHandleName", mActivity, name);
    }

    public void CloseBanner () {
    	Debug.Log("+++ CloseBanner:");
    }
    
    public void ShowFullScreenAd(string type)
    {
    	Debug.Log("+++ ShowFullScreenAd: "+type);
    	mAndroidAdClass.CallStatic ("showFullAd", mActivity, type);
    }
    
    public void ShowVideoAd(string type)
    {
    	Debug.Log("+++ ShowVideoAd: "+type);
    	mAndroidAdClass.CallStatic ("showVideo", mActivity, type);
    }
    
    public void ExitGame()
    {
    	if (null != mAndroidAdClass) {
    		Debug.Log("+++ ExitGame: ");
    		mAndroidAdClass.CallStatic ("showExitDialog", mActivity,"Are you sure to exit game?");
		}
    }
    
    bool canShareToday = false;
    /// <summary>
    /// canShareToday starts false and only SetTime sets it true, so without SetTime every press
    /// shows the toast.
    /// </summary>
    public void ShareFB(){
    	if(canShareToday){
    		canShareToday = false;
    		Debug.Log("+++ ShareFB");
    		mAndroidAdClass.CallStatic ("shareFb", mActivity);
    	}else{
    	    Toast("Had shared today");	
    	}
    }
    
	/// <summary>
	/// Compares only the day of the month: a stored 14 and today 15 enables sharing, while the same
	/// day number keeps it blocked. The current day is stored on every call.
	/// </summary>
	public void SetTime(){ 
	Debug.Log("+++ current day:"+DateTime.Now.Day);
			if (DateTime.Now.Day != PlayerPrefs.GetInt("last_time", 0)){
				canShareToday = true;
			}
			PlayerPrefs.SetInt("last_time",DateTime.Now.Day);
	}
	
	/// <summary>
	/// cash1–cash6 map to ids 0–5 and gold1–gold6 to ids 6–11, so "gold4" charges id 9 with
	/// "gold4"; any other string charges nothing.
	/// </summary>
	public void Pay(string payStr){
		
		switch (payStr) {
			case "cash1":
				Pay(0,payStr);
				break;
			case "cash2":
				Pay(1,payStr);
				break;
			case "cash3":
				Pay(2,payStr);
				break;
			case "cash4":
				Pay(3,payStr);
				break;
			case "cash5":
				Pay(4,payStr);
				break;
			case "cash6":
				Pay(5,payStr);
				break;
			case "gold1":
				Pay(6,payStr);
				break;
			case "gold2":
				Pay(7,payStr);
				break;
			case "gold3":
				Pay(8,payStr);
				break;
			case "gold4":
				Pay(9,payStr);
				break;
			case "gold5":
				Pay(10,payStr);
				break;
			case "gold6":
				Pay(11,payStr);
				break;
		}
	}
	
	public void Pay(int payid){

		if (null != mAndroidPayClass) {
			Debug.Log("+++ pay id: "+ payid);
    		mAndroidPayClass.CallStatic  ("doCharge", payid);
    	}
	}
	
	public void Pay(int payid,string payStr){
		if (null != mAndroidPayClass) {
			Debug.Log("+++ pay id: "+ payid);
			Debug.Log("+++ pay str: "+ payStr);
    		mAndroidPayClass.CallStatic  ("doCharge", payid,payStr);
    	}
	}
	 
    /// <summary>
    /// Returns false only for a button named "Hello" and true for every other name.
    /// </summary>
    public bool OnBtnClick(GameObject  button){
    	string name = button.name;
    	Debug.Log("+ _ + Click " + name);
    	switch (name) {
			case "Hello":
				return false;
    	}
    	return true;
    }
    
    public void Toast(string msg)
    {
    	Debug.Log("+++ Show Toast:" + msg);
    	mAndroidAdClass.CallStatic ("showAlertDialog", msg);
    }
    
    public void ShowVideoRewardDlg(int coin)
    {
    	string msg = string.Format("Congratulations! Get a reward, Coin: {0}", coin);
        Toast(msg);
    }
    
    
    
    
    public void ShowVideoIcon(string imgName,string position,int x,int y,int w,int h,bool animation){
    	isShowVideoIcon = true;
    	mAndroidAdClass.CallStatic ("showVideoIcon", imgName,position,x,y,w,h,animation);
    }
    
    public void HiddenVideoIcon(){
    	Debug.Log("+++ Hide icon");
    	isShowVideoIcon = false;
    	mAndroidAdClass.CallStatic ("hiddenVideoIcon");
    }
    
    public void ShowVideoIcon(){
    	Debug.Log("+++ ShowDoubleIcon");
    	ShowVideoIcon("doublereward_icon","14",90,100,0,0,true);
    }
    
    /// <summary>
    /// Chooses offsets per image: cush_icon 70,75, gold_icon 75,-5, anything else 50,105; all use
    /// position "14", zero width and height, and animation on.
    /// </summary>
    public void ShowVideoIcon(string imgName){
    	if(imgName.Equals("cush_icon")){
    		ShowVideoIcon(imgName,"14",70,75,0,0,true);
    	}else if(imgName.Equals("gold_icon")){
    		ShowVideoIcon(imgName,"14",75,-5,0,0,true);
    	}else{
    		Debug.Log("+++ ShowVideoIcon:"+imgName);
    		ShowVideoIcon(imgName,"14",50,105,0,0,true);
    	}
    }
    
    
    //return true when clicked Video icon;
    public bool CheckInVideoIconArea(){
    	// Checks only the frame where the first touch begins, and only while an icon is marked
    	// shown; Java decides the hit from the screen-space touch position.
    	if(isShowVideoIcon&& Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) {
			float touchPosX = Input.GetTouch(0).position.x;
			float touchPosY = Input.GetTouch(0).position.y;
			bool clicked = mAndroidAdClass.CallStatic<bool> ("checkVideoIconClick",touchPosX,touchPosY);
			Debug.Log("+++ CheckInVideoIconArea : "+" x: "+touchPosX+" y: "+touchPosY+"flag: "+clicked);
    		return clicked;
    	}else
    		return false;
    }
    
    
    
    
    /// <summary>
    /// Records the pause start in unscaled time; AdVedioCallBack.Update shows an ad five seconds
    /// later and clears the flag.
    /// </summary>
    public void SetPause(){
		AdVedioCallBack.pause = true;
		AdVedioCallBack.pauseTime = Time.realtimeSinceStartup;
    }
    
	/// <summary>
	/// Iterating a Transform yields only its direct children, so deeper descendants are not logged.
	/// </summary>
	public void PrintChild(Transform  trans){
		foreach (Transform t in trans) {
			Debug.Log("+++ Child:" + t.gameObject.name);
		}
	}
    /// <summary>
    /// Exact, case-sensitive match; any other text, including extra spaces, returns false.
    /// </summary>
    public static bool SetWord(string text)
		{
			if (text.Equals("One Time Offer"))
			{
				return true;
			}
			else
				return false;
		}
}
