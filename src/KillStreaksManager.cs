/*
 * Maps kill counts to announcement names. Start fills the table and Streak looks a count up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class KillStreak
{
    public string KillStreakName = string.Empty;

    public KillStreak(string name)
    {
        KillStreakName = name;
    }
} 


public class KillStreaksManager : MonoBehaviour
{
    /// <summary>
    /// Only counts 2 to 5, 8, 12, 15, 18, 25 and 30 have entries.
    /// </summary>
    public IDictionary<int, KillStreak> streaks = new Dictionary<int, KillStreak>();

    /// <summary>
    /// A second call throws ArgumentException, because Dictionary.Add rejects a key that is already
    /// present.
    /// </summary>
    public void InitStreaks()
    {
        streaks.Add(2, new KillStreak("Double Kills"));
        streaks.Add(3, new KillStreak("Triple Kills"));
        streaks.Add(4, new KillStreak("Quadra Kills"));
        streaks.Add(5, new KillStreak("Penta Kills"));
        streaks.Add(8, new KillStreak("Mega Kills"));
        streaks.Add(12, new KillStreak("Wicked Sicks"));
        streaks.Add(15, new KillStreak("Monster"));
        streaks.Add(18, new KillStreak("Unstopable"));
        streaks.Add(25, new KillStreak("Legendary"));
        streaks.Add(30, new KillStreak("Godlike"));
    }
    
    void Start()
    {
        InitStreaks();
    }

    /// <summary>
    /// A count with no entry, such as 1 or 6, makes the indexer throw KeyNotFoundException. So does
    /// any call made before Start has filled the table.
    /// </summary>
    public string Streak(int killStreak)
    {
        return streaks[killStreak].KillStreakName;
    }
}
