using UnityEngine;

/// <summary>
/// The achievements popup, which MenuUIController shows.
/// </summary>
public class AchievementManager : MonoBehaviour
{
}
