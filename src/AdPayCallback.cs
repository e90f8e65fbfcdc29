/*
 * Receives payment results as comma-separated strings on a persistent Unity object and forwards
 * the third field of a successful result to the callback set with SetCallback. Instance triggers
 * Adunion4Unity setup, which creates this object, when no instance exists yet.
 */
using System;
using UnityEngine;

public class AdPayCallback : MonoBehaviour
{

    		public static string _pay = "";
		public static int _id;
		private Action<string> callback;
		
		private static AdPayCallback mInstance;
		public static AdPayCallback Instance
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
			Debug.Log("+++AdPayCallback Awake: ");
			mInstance = this;
			DontDestroyOnLoad(gameObject);
		}
		
		public void handleResult(string result)
		{
			Debug.Log("+++AdPayCallback handleResult: " + result);
			if (!string.IsNullOrEmpty(result))
			{
				string[] fields = result.Split(',');
				// A first field of "1" marks success; for "1,3,gold4" the callback receives
				// "gold4".
				if (fields[0].Equals("1"))
				{
					Debug.Log("+++AdPayCallback payId : " + fields[1]);
					Debug.Log("+++AdPayCallback payStr : " + fields[2]);
					//do callback
					if(callback != null){
						Debug.Log("+++ callback is not null");
						callback(fields[2]);
						// Cleared after one call, so each SetCallback serves a single result.
						callback = null;
					}
						
				}
			
			}
		}
		
		public void SetCallback(Action<string> action){
			this.callback = action;
		}

		void Update () {
		}

}
