/*
 * Runs a button cooldown: SetDelayTime starts a countdown shortened by the equipped weapon's
 * cooldown reduction and tells the player controller to wait that long, while Update counts it
 * down and drains the overlay's fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonDelay : MonoBehaviour
{

    public float ButtonDelayTime = 0.5f;
    private float _delayTime = 0.0f;


    public Image ButtonOverlay;

    // Start is called before the first frame update
    void Start()
    {
        _delayTime = 0.0f;
    }

    public void SetDelayTime()
    {
        //Cooldown Reduce
        float cooldownReduceP = ItemManager.instance.currentWeapon.parameter.CooldownReducePercent;
        // This is a percentage cut. For example, 0.5 s with a 20 percent reduction gives 0.5 - 0.1
        // = 0.4 s.
        _delayTime = ButtonDelayTime - (ButtonDelayTime*(cooldownReduceP/100));

        ButtonOverlay.fillAmount = 1f;
        PlayerController.instance.SetWaitingTime(_delayTime, 0f);
    }
    // Update is called once per frame
    void Update()
    {
        if (_delayTime > 0)
        {
            if(!ButtonOverlay.enabled)
            {
                ButtonOverlay.enabled = true;
            }

            _delayTime -= Time.deltaTime;
            if(_delayTime <= 0)
            {
                _delayTime = 0.0f;
            }

            // Fill is the remaining share of the unreduced ButtonDelayTime and reaches 0 when the
            // countdown ends.
            ButtonOverlay.fillAmount =_delayTime/ButtonDelayTime;
        }
    }
}
