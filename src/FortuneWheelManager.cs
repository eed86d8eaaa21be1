/*
 * Runs a prize wheel. A spin can be paid for with a free-spin count, a rewarded video or 100
 * diamonds, and all three go through TurnWheel. TurnWheel picks a weighted target angle and
 * switches the state to RUN. FixedUpdate then eases the Circle rotation toward that angle over
 * four seconds and, on arrival, calls GiveAwardByAngle, which maps the remainder angle to a reward
 * shown through rewardManager. type_Wheel is shared by FixedUpdate and the light coroutines: NODE
 * and BEGIN blink all lights together, RUN chases one light around the ring, and END runs a
 * two-second pause that re-enables the buttons and returns to NODE.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FortuneWheelManager : MonoBehaviour
{
    /// <summary>
    /// Phase of the wheel. The field starts at NODE, the enum default, so the idle blink started in
    /// Start keeps looping.
    /// </summary>
    private enum TYPE_WHEEL
    {
        NODE,
        BEGIN,
        RUN,
        END,
    }
    private TYPE_WHEEL type_Wheel;

    private float[] _sectorsAngles;
    /// <summary>
    /// Negative target rotation: minus thirty full turns minus the sector angle, e.g. -(30*360+23)
    /// = -10823.
    /// </summary>
    private float _finalAngle;
    /// <summary>
    /// Rotation the next spin eases from. After a spin it holds _finalAngle % 360, which
    /// GiveAwardByAngle reads as the prize key.
    /// </summary>
    private float _startAngle;
    /// <summary>
    /// Seconds elapsed in the current spin; TurnWheel resets it to 0.
    /// </summary>
    private float _currentLerpRotationTime;
    
    public GameObject Circle;

    [Header("===BUTTON===")]
    public Button btn_free;
    public Button btn_watchVideo;
    public Button btn_withCoin;
    public Text txt_timer;

    /// <summary>
    /// spritesLight needs at least two entries: the chase gives index 0 to the single highlighted
    /// light and index 1 to the rest.
    /// </summary>
    public Image[] lightSpin;
    public Sprite[] spritesLight;

    /// <summary>
    /// Supplies the item ids for the hat and weapon sectors, read from entries 5, 6 and the last
    /// one.
    /// </summary>
    public List<SpinEmpty> spinEmpties;
    public RewardManager rewardManager;

    public AudioSource music_spin;

    public Animator robotWheelAnimator;

    /// <summary>
    /// The coroutine handles are kept so each loop can be stopped before it is started again,
    /// leaving one copy driving the lights.
    /// </summary>
    private Coroutine coroutineRun;
    private Coroutine coroutineNode;
    private Coroutine coroutineConvert;
    private Coroutine coroutineGift;
    private Coroutine coroutineCoinGift;

    /// <summary>
    /// Shows all three buttons and enables the free one only when spins are left. Sets every light
    /// to the second sprite and starts the idle blink, stopping any earlier one first.
    /// </summary>
    private void Start()
    {
        btn_watchVideo.gameObject.SetActive(true);
        btn_withCoin.gameObject.SetActive(true);
        txt_timer.text = "[" + UserObject.notification_spin + "] FREE";
        btn_free.gameObject.SetActive(true);
        if (UserObject.notification_spin > 0)
        {
            btn_free.interactable = true;
        }
        else
        {
          
            btn_free.interactable = false;
        }

        for (int i = 0; i < lightSpin.Length; i++)
        {
            lightSpin[i].sprite = spritesLight[1];            
        }

        if(coroutineNode != null)
        {
            StopCoroutine(coroutineNode);
            coroutineNode = null;
        }
        coroutineNode = StartCoroutine(LightNode());
    }
    /// <summary>
    /// Refreshes the free-spin count label each time the panel is shown.
    /// </summary>
    private void OnEnable()
    {
        txt_timer.text = "[" + UserObject.notification_spin + "] FREE";
    }
    /// <summary>
    /// Steps the spin in the fixed update loop, where Time.deltaTime yields the fixed timestep;
    /// nothing happens outside RUN.
    /// </summary>
    private void FixedUpdate()
    {
        if(type_Wheel == TYPE_WHEEL.RUN)
        {
            // Length of one spin in seconds.
            float maxLerpRotationTime = 4f;

            // increment timer once per frame
            _currentLerpRotationTime += Time.deltaTime;

            // Calculate current position using linear interpolation
            float lerpRotation = _currentLerpRotationTime / maxLerpRotationTime;

            // Smootherstep 6t^5 - 15t^4 + 10t^3 eases in and out: t=0.25 gives about 0.104 and
            // t=0.5 gives 0.5. Mathf.Lerp clamps t, so after four seconds the angle rests exactly
            // at _finalAngle.
            lerpRotation = lerpRotation * lerpRotation * lerpRotation * (lerpRotation * (6f * lerpRotation - 15f) + 10f);

            // Lerp angle
            float angle = Mathf.Lerp(_startAngle, _finalAngle, lerpRotation);
            // Rotate
            Circle.transform.eulerAngles = new Vector3(0.0f, 0.0f, angle);

            // Compares whole degrees truncated toward zero, so the spin ends once the angle is
            // within one degree of the target, or at the latest when the clamped lerp reaches it.
            if ((int)angle == (int)_finalAngle)
            {
                // khởi tạo lại khi quay xong
                _currentLerpRotationTime = maxLerpRotationTime;
                // The C# remainder keeps the sign: -10823 % 360 = -23, the negative sector angle
                // the switch in GiveAwardByAngle matches. It must be set before that call reads
                // it, and it is also where the next spin starts.
                _startAngle = _finalAngle % 360;

                // show thưởng ở đây.
                GiveAwardByAngle();
                // Leaving RUN keeps this block from running again and ends the chase coroutine at
                // its next check.
                type_Wheel = TYPE_WHEEL.END;

                if(coroutineConvert != null)
                {
                    StopCoroutine(coroutineConvert);
                    coroutineConvert = null;
                }
                
                // Any earlier EndToNodeLight is dropped so only one loop blinks the lights after
                // this spin.
                coroutineConvert = StartCoroutine(EndToNodeLight());
            }
        }
    }

    /// <summary>
    /// Spins only from inside the rewarded-video callback; without an ads manager the click does
    /// nothing.
    /// </summary>
    public void WatchVideoForSpin()
    {
        Debug.Log("VIDE CLICK ");
        if (AdsManager.InstanceAds != null)
        {
            AdsManager.InstanceAds.showVideoReward(() => {
                TurnWheel();
            });
        }
    }

    /// <summary>
    /// Charges 100 diamonds, saves and redraws the balance, then spins. With fewer than 100, it
    /// shows a message panel instead.
    /// </summary>
    public void TurnWheelForCoin()
    {
        if (UserObject.diamondUser >= 100)
        {
            UserObject.diamondUser -= 100;
            UtilsGame.SetDiamondUser();
            MenuUIController.instance.UpdateDiamodText();
            TurnWheel();
        }
        else
        {
            rewardManager.setDataRewardMess("Gold has expired.Please add Gold");
            rewardManager.gameObject.SetActive(true);
        }
        
    }

    /// <summary>
    /// Spins and spends one free spin, then updates the label and the stored count. With no spins
    /// left, the call does nothing.
    /// </summary>
    public void ClickedFree()
    {
        
        if (UserObject.notification_spin > 0)
        {
            TurnWheel();
            UserObject.notification_spin -= 1;
            txt_timer.text = "[" + UserObject.notification_spin + "] FREE";
            UtilsGame.setNotification(UserObject.notification_spin.ToString(), UserObject.notification_spin);
            // TurnWheel has already disabled the button; this keeps it off at zero, since
            // EndToNodeLight re-enables it only when the count is above zero.
            if (UserObject.notification_spin <= 0)
            {
                btn_free.interactable = false;
            }
        }

    }

    /// <summary>
    /// Picks the prize sector, sets the target and switches to RUN, leaving the rotation to
    /// FixedUpdate. It also plays the spin sound when sound is on and swaps the idle blink for the
    /// chase lights. The three buttons are dimmed and disabled until EndToNodeLight restores them;
    /// TurnWheel does not check the state itself, so those disabled buttons are what stop a second
    /// spin mid-turn.
    /// </summary>
    private void TurnWheel()
    {
        if (AudioManager.instance.isSound())
        {
            music_spin.Play();
        }

        _currentLerpRotationTime = 0f;

        float angle = 0;
        // roll is 0..999. As written, the weights are: 23 gets 1..499 plus 0 through the last else
        // (500 of 1000), 291 gets 150, 200 gets 150, 155 gets 100, 115 gets 50, 250 gets 25, 335
        // gets 21 (975..995) and 68 gets the remaining 4 (996..999).
        int roll = Random.Range(0, 1000);
        if (roll > 0 && roll < 500)
        {
            // Dia mond count 23
            angle = 23;
           
        }else
        if (roll >= 500 && roll < 650)
        {
            angle = 291;
        }
        else
        if (roll >= 650 && roll < 800)
        {
            angle = 200;
        }
        else
        if (roll >= 800 && roll < 900)
        {
            // Dia mond count 155
            angle = 155;
        }
        else
        if (roll >= 900 && roll < 950)
        {
            angle = 115;
        }
        else
        if (roll >= 950 && roll < 975)
        {
            // Hat 250
            angle = 250;

        } else if (roll >= 975 && roll <= 995)
        {
            // Hat 335
            angle = 335;

        }
        else if (roll >= 995 && roll < 1000)
        {
            // Weapons 68
            angle = 68;

        }
        else
        {
            // Diamond 23
            angle = 23;
        }
        // Thirty full turns plus the sector angle, negated so every spin turns the same way;
        // sector 291 gives -11091.
        int fullTurns = 30; 
        _finalAngle = - (fullTurns * 360 + angle);

        if(coroutineRun != null)
        {
            StopCoroutine(coroutineRun);
            coroutineRun = null;
        }

        if (coroutineNode != null)
        {
            StopCoroutine(coroutineNode);
            coroutineNode = null;
        }

        type_Wheel = TYPE_WHEEL.RUN;
        coroutineRun = StartCoroutine(showHideLight());

        btn_free.interactable = false;
        btn_free.GetComponent<Image>().color = new Color(255, 255, 255, 0.5f);

        btn_withCoin.interactable = false;
        btn_withCoin.GetComponent<Image>().color = new Color(255, 255, 255, 0.5f);

        btn_watchVideo.interactable = false;
        btn_watchVideo.GetComponent<Image>().color = new Color(255, 255, 255, 0.5f);


        // The robot's ok flag is set for the spin and cleared again in GiveAwardByAngle.
        if(robotWheelAnimator != null)
        {
            robotWheelAnimator.SetBool("ok", true);
        }
    }

    

    /// <summary>
    /// Stops the spin sound and the robot animation, then grants the prize for the integer part of
    /// _startAngle. Each case matches one negative sector angle set in TurnWheel, and any other
    /// value grants nothing. Every grant needs rewardManager to be assigned.
    /// </summary>
    private void GiveAwardByAngle()
    {
        if (AudioManager.instance.isSound())
        {
            music_spin.Pause();
            music_spin.Stop();
        }
        
        if (robotWheelAnimator != null)
        {
            robotWheelAnimator.SetBool("ok", false);
        }

        switch ((int)_startAngle)
        {
            case -23:

                if(rewardManager != null)
                {
                    rewardManager.setDataRewardCoin(100);
                    rewardManager.gameObject.SetActive(true);
                }
                
                break;
            // Extra spins: after the reward call, the label, the free button and the stored
            // notification are all refreshed from UserObject.notification_spin.
            case -200:
                if (rewardManager != null)
                {
                    rewardManager.setDataRewardSpin(2);
                    rewardManager.gameObject.SetActive(true);

                    btn_free.gameObject.SetActive(true);

                    txt_timer.text = "[" + UserObject.notification_spin + "] FREE";
                    if (UserObject.notification_spin > 0)
                    {
                        btn_free.interactable = true;
                    }
                    UtilsGame.setNotification(UserObject.notification_spin.ToString(), UserObject.notification_spin);
                }
                break;
            case -291:
                if (rewardManager != null)
                {
                    rewardManager.setDataRewardSoul(20);
                    rewardManager.gameObject.SetActive(true);
                }
                break;
            case -155:
                if (rewardManager != null)
                {
                    rewardManager.setDataRewardCoin(500);
                    rewardManager.gameObject.SetActive(true);
                }
                break;
            case -115:
                if (rewardManager != null)
                {
                    rewardManager.setDataRewardSoul(50);
                    rewardManager.gameObject.SetActive(true);
                }
                break;
            case -250:
                if (rewardManager != null)
                {
                    // Item sectors look the prize up by id, and equip and show it only when the
                    // database finds it.
                    ItemDataGame prize = ConnectedDatabase.InsConnect.databaseGame.FindDataHat(spinEmpties[5].idItem);
                    if (prize != null)
                    {
                        MenuUIController.instance.AddHatToPlayerEquip(spinEmpties[5].idItem);
                        rewardManager.setDataRewardItem(prize);
                        rewardManager.gameObject.SetActive(true);
                    }                    
                }
                    
                break;
            case -68:
                if (rewardManager != null)
                {
                    // The weapon sector uses the last spinEmpties entry.
                    ItemDataGame prize = ConnectedDatabase.InsConnect.databaseGame.FindDataWeapons(spinEmpties[spinEmpties.Count - 1].idItem);
                    if (prize != null)
                    {
                        MenuUIController.instance.AddWeaponToPlayerEquip(spinEmpties[spinEmpties.Count - 1].idItem);
                        rewardManager.setDataRewardItem(prize);
                        rewardManager.gameObject.SetActive(true);
                    }
                }

                break;
            case -335:
                /// Cái Mũ.
                if (rewardManager != null)
                {
                    ItemDataGame prize = ConnectedDatabase.InsConnect.databaseGame.FindDataHat(spinEmpties[6].idItem);
                    if (prize != null)
                    {
                        MenuUIController.instance.AddHatToPlayerEquip(spinEmpties[6].idItem);
                        rewardManager.setDataRewardItem(prize);
                        rewardManager.gameObject.SetActive(true);
                    }
                }
                break;
            default:
                break;
        }

    }

    

    /// <summary>
    /// Chase: one light at a time gets sprite 0 and the rest sprite 1. It moves to the next light
    /// every 0.2 s, wrapping from the last index back to 0, until the state leaves RUN.
    /// </summary>
    IEnumerator showHideLight()
    {
        int index = 0;
        while (type_Wheel == TYPE_WHEEL.RUN)
        {
            lightSpin[index].sprite = spritesLight[0];

            for(int i = 0; i < lightSpin.Length; i++)
                if(i == index)
                {
                    lightSpin[index].sprite = spritesLight[0];
                }
                else
                {
                    lightSpin[i].sprite = spritesLight[1];
                }
            index++;
            if(index > lightSpin.Length - 1)
            {
                index = 0;
            }
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// Idle blink: all lights switch together between the two sprites each half second while the
    /// state is NODE or BEGIN.
    /// </summary>
    IEnumerator LightNode()
    {
        while(type_Wheel == TYPE_WHEEL.NODE || type_Wheel == TYPE_WHEEL.BEGIN)
        {
            for (int i = 0; i < lightSpin.Length; i++)
            {
                lightSpin[i].sprite = spritesLight[0];
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < lightSpin.Length; i++)
            {
                lightSpin[i].sprite = spritesLight[1];
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Holds every light on sprite 0 for two seconds after a spin, then re-enables the buttons (the
    /// free one only with spins left), returns to NODE and runs the same blink as LightNode.
    /// </summary>
    IEnumerator EndToNodeLight()
    {
        for (int i = 0; i < lightSpin.Length; i++)
        {
            lightSpin[i].sprite = spritesLight[0];
        }
        yield return new WaitForSeconds(2);

        if (UserObject.notification_spin > 0)
        {
            btn_free.interactable = true;
        }
        btn_free.GetComponent<Image>().color = new Color(255, 255, 255, 1f);

        btn_withCoin.interactable = true;
        btn_withCoin.GetComponent<Image>().color = new Color(255, 255, 255, 1f);

        btn_watchVideo.interactable = true;
        btn_watchVideo.GetComponent<Image>().color = new Color(255, 255, 255, 1f);
        // Setting NODE here lets the blink loop below run. A new spin sets RUN, which ends the
        // loop at its next check.
        type_Wheel = TYPE_WHEEL.NODE;
        while (type_Wheel == TYPE_WHEEL.NODE || type_Wheel == TYPE_WHEEL.BEGIN)
        {
            for (int i = 0; i < lightSpin.Length; i++)
            {
                lightSpin[i].sprite = spritesLight[0];
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < lightSpin.Length; i++)
            {
                lightSpin[i].sprite = spritesLight[1];
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Turns seconds into mm:ss: 125 gives 02:05. Minutes are not wrapped, so 3600 gives 60:00.
    /// </summary>
    private string FormatTimeMinutes(int totalSeconds)
    {
        int seconds = totalSeconds % 60;
        int minutes = totalSeconds / 60;
        return string.Format("{0:D2}:{1:D2}", minutes, seconds);
    }
}
