/*
 * Persistent Unity object that receives video ad results and runs a one-shot callback on success.
 * It also shows full-screen ads after a short delay, and shows one once a pause recorded by
 * Adunion4Unity.SetPause has lasted five seconds. Adunion4Unity.Init creates it, and Awake
 * registers the static instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class AdVedioCallBack : MonoBehaviour
{
    private Action callback;
    private static AdVedioCallBack mInstance;


    public static bool pause = false;
    public static float pauseTime = 0f;



    public static bool pauseBug = true;



    public static AdVedioCallBack Instance
    {
        get
        {
            if (mInstance == null)
            {
                _ = Adunion4Unity.Instance;
            }
            return mInstance;
        }
    }
    void Awake()
    {
        Debug.Log("+++AdVedioCallBack Awake: ");
        mInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void handleResult(string result)
    {
        Debug.Log("+++AdVedioCallBack handleResult: " + result);
        if (!string.IsNullOrEmpty(result))
        {
            string[] fields = result.Split(',');
            // Only a first comma field of "1" fires the callback, which is then cleared.
            if (fields[0].Equals("1"))
            {
                Debug.Log("+++AdVedioCallBack str : " + fields[0]);
                //do callback
                if (callback != null)
                {
                    Debug.Log("+++ callback is not null");
                    callback();
                    callback = null;
                }
            }

        }
    }

    public void SetCallback(Action action)
    {
        this.callback = action;
    }

    private float adTime = 0.3f;

    public void DoDelay(string type)
    {
       
        // Ads are skipped when the AdFree preference is 1; an unset key reads as 0.
        if(PlayerPrefs.GetInt("AdFree",0) != 1){
        	Debug.Log("+++ DoDelay");
        	StartCoroutine(AdDelay(type));
       }
       
    }

    IEnumerator AdDelay(string type)
    {
        Debug.Log("+++ ad delay " + adTime + "s");
        yield return new WaitForSeconds(adTime);
        Adunion4Unity.Instance.ShowFullScreenAd(type);

    }
	
	
    void Update()
    {

        // Uses unscaled real time, so the wait counts even while Time.timeScale is 0; a pause set
        // at 100.0 s shows ad type "11" on the first frame at or after 105.0 s.
        if (pause && (Time.realtimeSinceStartup - pauseTime >= 5))
        {
            Adunion4Unity.Instance.ShowFullScreenAd("11");
            pause = false;
        }
    }
}
