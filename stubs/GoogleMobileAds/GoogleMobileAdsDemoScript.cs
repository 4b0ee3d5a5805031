// Stand-in for the ad service's demo script: a kept-alive singleton that writes one line
// for each interstitial ad it would show.
using System;
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public static GoogleMobileAdsDemoScript instance;

    public void Awake()
    {
        singleton();
    }

    public void singleton()
    {
        if (instance != null)
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ShowInterstitial()
    {
        Console.Out.WriteLine("[ad] interstitial");
    }
}
