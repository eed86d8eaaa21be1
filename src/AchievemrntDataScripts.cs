/*
 * Asset type, created from the editor's asset menu, that holds an editable list of
 * AchievementObject entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;


[CreateAssetMenu(fileName = "AchievementData", menuName = "AchiementData")]
public class AchievemrntDataScripts : ScriptableObject
{
    public List<AchievementObject> achievementObjects = new List<AchievementObject>();
}
