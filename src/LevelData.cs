using System.Collections.Generic;

/// <summary>
/// One story level: the enemies in spawn order and an optional boss (type 2 means the level has
/// one).
/// </summary>
[System.Serializable]
public class LevelData
{
    public List<NpcAttributes> listEnemy = new List<NpcAttributes>();
    public NpcAttributes Boss = new NpcAttributes();
    public int NumberDiamondForStar;
    /// <summary>
    /// Seconds; a slower win loses one star.
    /// </summary>
    public float TimerLevel;
}
