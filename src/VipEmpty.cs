/*
 * Shows a star rating through its StarManager, skipping the call when none is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class VipEmpty : MonoBehaviour
{
    public StarManager starManager;
    public void initVip(int star)
    {
        if (starManager != null)
        {
            starManager.ShowStar(star);
        }
    }
}
