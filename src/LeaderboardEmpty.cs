/*
 * Fills one leaderboard row with name, rank and level, and downloads the avatar in a coroutine. A
 * new init stops any download still running for this row, so a reused row ends up with the image
 * from the latest call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardEmpty : MonoBehaviour
{
    public Sprite[] spritesBackground;
    public Image bg_item;
    public Image avatar;
    public Text txt_position;
    public Text txt_name;
    public Text  txt_level;

    Coroutine coroutineImageLoader;
    /// <summary>
    /// Alternates the background sprite by even or odd row index. The displayed rank comes from the
    /// data, not from rowIndex.
    /// </summary>
    public void initLeader(int rowIndex ,LeaderboardObject leaderboard){
          txt_name.text = leaderboard.name;
          txt_position.text = leaderboard.position+"";
          txt_level.text = leaderboard.level+"";
        // Only a null address is skipped. Any other string starts a download.
        if(leaderboard.urlAvatar!=null){
             if (coroutineImageLoader != null)
            {
                StopCoroutine(coroutineImageLoader);
            }
            coroutineImageLoader = this.StartCoroutine(ImageLoader(avatar, leaderboard.urlAvatar));
        }

        if(rowIndex % 2 ==0){
            bg_item.sprite = spritesBackground[0];
        }else{
            bg_item.sprite = spritesBackground[1];
        }
    }


    IEnumerator ImageLoader(Image image , string url)
    {
        Debug.Log("URL : " + url);
        WWW wwwLoader = new WWW(url);
        yield return wwwLoader;
        // The sprite covers the whole downloaded texture and has its pivot at the bottom-left
        // corner.
        image.sprite = Sprite.Create(wwwLoader.texture, new Rect(0.0f, 0.0f, wwwLoader.texture.width, wwwLoader.texture.height), new Vector2(0f, 0f));
    }
}
