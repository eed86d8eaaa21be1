/*
 * Keeps a 0–100 power charge shown as an image's fill; reaching 100 makes it opaque and clickable,
 * and ResetPower empties and disables it.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PowerManager
{
    [Range(0, 100)] public int Power;

    public Image PowerImage;

    public void AddPower(int power)
    {
        Power += power;
        Power = Mathf.Clamp(Power, 0, 100);
        PowerImage.fillAmount = Power / 100f;

        if (Power == 100)
        {
            PowerImage.color = new Color(1, 1, 1, 1);
            PowerImage.GetComponent<Button>().interactable = true;
        }
    }

    public void ResetPower()
    {
        Power = 0;
        PowerImage.color = new Color(1, 1, 1, 0.6f);
        PowerImage.GetComponent<Button>().interactable = false;
    }
}
