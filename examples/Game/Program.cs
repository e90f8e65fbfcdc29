// The game's part: starts the bridge, shows a rewarded video, buys an item, asks for a delayed ad, asks to exit.
using System.Threading;
using UnityEngine;

Adunion4Unity ads = Adunion4Unity.Instance;

AdVedioCallBack.Instance.SetCallback(() => Debug.Log("Game: reward given"));
ads.ShowVideoAd("1");

AdPayCallback.Instance.SetCallback(item => Debug.Log("Game: bought " + item));
ads.Pay("gold1");

AdVedioCallBack.Instance.DoDelay("2");
// Runs frames for half a second, so the ad DoDelay asked for, due about 0.3 s later, shows before
// exit.
float end = Time.realtimeSinceStartup + 0.5f;
while (Time.realtimeSinceStartup < end)
{
    GameObject.RunFrame();
    Thread.Sleep(50);
}

ads.ExitGame();
