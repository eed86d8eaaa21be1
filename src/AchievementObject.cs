using System;

/// <summary>
/// One achievement: idAchievement 1 to 7 names the counter it reads, and maxValue[k - 1] is the
/// threshold at achievement level k.
/// </summary>
[Serializable]
public class AchievementObject
{
    public int idAchievement;
    public int[] maxValue;
}
