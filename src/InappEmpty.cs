/*
 * Fills one shop entry's labels at Start. Entry 1 shows a bought or buy state based on the stored
 * remove-ads flag, showing valueUSD exactly as set. Every other entry shows its name in upper
 * case, its diamond amount, and its price with "$" appended.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class InappEmpty : MonoBehaviour
{
    public int idInapp;
    public int valueDiamond;
    public string NameInapp = "";
    public string valueUSD = "1,999$";
    [Header("UI inapp ")]
    public Text txt_name;
    public Text txt_coin;
    public Text txt_usd;
    public Image img_Buy;
    public Sprite[] sprite;

    void Start()
    {
        initInappEmpty();
    }

    public void initInappEmpty(){
       if(idInapp == 1){
          if(UtilsGame.GetRemovesAds()){
            img_Buy.sprite = sprite[0];
            txt_usd.text ="Bought";
          }else{
             img_Buy.sprite = sprite[1];
             txt_usd.text = valueUSD;
          }
       }else{
        txt_usd.text = valueUSD +"$";
        txt_name.text = NameInapp.ToUpper();
        txt_coin.text = valueDiamond.ToString();
       }    
    }
}
