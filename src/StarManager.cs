/*
 * Draws a star rating: images with an index below level get starSprite[0] and the rest get
 * starSprite[1]. For example, level 3 with five images fills images 0 to 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarManager : MonoBehaviour
{
    public Sprite[] starSprite;
    public Image[] starManager;

    public void ShowStar(int level)
    {
        for (int i = 0; i < starManager.Length; i++)
        {
            if (i <= level - 1)
            {
                starManager[i].sprite = starSprite[0];
            }
            else
            {
                starManager[i].sprite = starSprite[1];
            }
        }
    }
}
