/*
 * Each frame while the game is in its started state, finds every collider on ItemMask within
 * Radius of this object and activates the ItemReward on each one.
 */
using UnityEngine;
public class ItemDetector : MonoBehaviour
{
    public float Radius = 1f;
    public LayerMask ItemMask;

    void Update()
    {
        if (SceneManagerCustom.instance.currentState==SceneManagerCustom.State.gameStarted)
        {
            Collider2D[] Items = Physics2D.OverlapCircleAll(transform.position, Radius, ItemMask);
            if (Items.Length != 0)
            {
                foreach (var item in Items)
                {
                    item.GetComponent<ItemReward>().ActivateBuff();
                }
            }
        }
        
    }
}
