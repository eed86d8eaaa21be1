/*
 * Keeps one PluginController alive across scenes. BuyInApp plays the purchase sound and runs the
 * completion callback at once, without using the product key.
 */
using UnityEngine;
using System;
using HTTPRequestData;

using UnityEngine.UI;
using JSON;


public class PluginController : MonoBehaviour
{
    public static PluginController _instance;

    void Awake()
    {
        if (!_instance)
        {
            DontDestroyOnLoad(gameObject);
            _instance = this;
        }
        else
        {
            // DestroyImmediate removes the duplicate straight away instead of at the end of the
            // frame.
            DestroyImmediate(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
      
    }
    

    public void BuyInApp(string keyInapp, System.Action actionComlete)

    {
        if (actionComlete != null)
        {
            AudioManager.instance.PurchaseSound();
            actionComlete();
        }
    }



   
}
