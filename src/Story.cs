using UnityEngine;

/// <summary>
/// The saved story progress, read with the keys GameStats writes.
/// </summary>
public class Story
{
    public int level;
    public int star;
    public int diamond;

    public void OnInit()
    {
        level = PlayerPrefs.GetInt("CURRENT_LEVEL", 1);
        star = PlayerPrefs.GetInt("StarGot", 0);
        diamond = PlayerPrefs.GetInt("LevelDiamondGot", 0);

        UserObject.levelCurrent = level;
        UserObject.starUser = star;
    }
}
