/*
 * Shows a buff timer as an Image fill that grows from 0 to 1 over buffTimes seconds, then ends the
 * buff on the player and hides the object. Enabling the object restarts the count and, when reward
 * is set, takes the buff type from it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuffItemControl : MonoBehaviour
{
    public float buffTimes = 15f;

    public Image _buffItem;

    private float _fillAmount = 0f;

    public bool StartCount { get; set; }

    public Item reward { get; set; }

    public Item.ItemType rwType;

    private void OnEnable()
    {
        BuffInit();
    }

    private void OnDisable()
    {
    }

    public void BuffInit()
    {
        StartCount = true;
        _buffItem.fillAmount = 0f;
        _fillAmount = 0f;
        if (reward != null)
        {
            rwType = reward.Type;
        }
    }


    private void Update()
    {
        // BuffEnergy is never timed here, so its icon is not hidden by this countdown.
        if (StartCount == true && rwType != Item.ItemType.BuffEnergy)
        {
            _fillAmount += Time.deltaTime;
            // With buffTimes 15, the fill is 0.5 after 7.5 seconds and reaches 1 at 15 seconds,
            // which ends the buff.
            _buffItem.fillAmount = (_fillAmount / buffTimes);
            if (_buffItem.fillAmount >= 1f)
            {
                GameSystem.gs.player.EndBuff(rwType);
                _fillAmount = 0f;
                _buffItem.fillAmount = 0f;
                StartCount = false;
                gameObject.SetActive(false);
            }
        }
    }
}
