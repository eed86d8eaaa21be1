/*
 * Describes one wheel sector (id, coin, item id, angles, prize type) and makes weapon and hat
 * sectors blink their own Image. initItemSpin toggles the blink: a call while it runs stops it,
 * otherwise it starts it, and other sector types ignore the call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpinEmpty : MonoBehaviour
{
   public enum TYPE_SPIN
    {
        DIAMOND,    //dia mond
        WEAPON,     //Weapon
        HAT,        //Hat
        SOUL,       //Soul
        SPIN        //Them SpineWheel.
    }
    public int id;
    public int coin;
    public string idItem = "";
    public float Angle = 0;
    public float DistanceAngle = 60;
    public TYPE_SPIN type_spine;

    public Image icon;
    public Text txt_name;

    private Coroutine coroutine;
    public void initItemSpin()
    {
        if(type_spine == TYPE_SPIN.WEAPON || type_spine == TYPE_SPIN.HAT)
        {
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
                coroutine = null;
                return;
            }
            coroutine = StartCoroutine(LightItem());
        }
    }

    /// <summary>
    /// Switches this object's Image on and off every half second while the type is weapon or hat.
    /// </summary>
    IEnumerator LightItem()
    {
        var light = this.gameObject.GetComponent<Image>();
        while (type_spine == TYPE_SPIN.WEAPON || type_spine == TYPE_SPIN.HAT)
        {
            light.enabled = true;
            yield return new WaitForSeconds(0.5f);
            light.enabled = false;
            yield return new WaitForSeconds(0.5f);
        }
        // The blink has ended, so a later call starts it again.
        coroutine = null;
        yield return 0;
    }
}
