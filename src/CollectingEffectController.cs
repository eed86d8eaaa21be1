using DG.Tweening;
using UnityEngine;

/// <summary>
/// Flies collected souls or diamonds from the pickup to their HUD icon; each icon that arrives
/// goes back to the pool and adds one to the HUD count.
/// </summary>
public class CollectingEffectController : MonoBehaviour
{
    /// <summary>
    /// 0: soul, 1: diamond, as ItemPoolManager.SpawnItemUI takes them.
    /// </summary>
    public int type;
    public Transform target;

    public void CollectItemAtPosition(int count, Vector3 screenPosition)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject icon = ItemPoolManager.instance.SpawnItemUI(screenPosition, type);
            icon.transform.DOMove(target.position, .5f).OnComplete(delegate ()
            {
                ItemPoolManager.instance.ReturnPoolItemUI(icon);
                if (type == 0)
                {
                    UIController.instance.GetSoul();
                }
                else
                {
                    UIController.instance.GetDiamond();
                }
            });
        }
    }
}
