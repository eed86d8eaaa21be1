using UnityEngine;

/// <summary>
/// The saved endless record, read with the keys GameStats writes.
/// </summary>
public class Endless
{
    public float timer;
    public int killed;
    public int diamond;

    public void OnInit()
    {
        timer = PlayerPrefs.GetFloat("EndlessTimer", 0);
        killed = PlayerPrefs.GetInt("Killed", 0);
        diamond = PlayerPrefs.GetInt("EndlessDiamondGot", 0);
    }
}
