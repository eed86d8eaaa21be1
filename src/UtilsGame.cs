/*
 * Static helpers that persist the game's settings, currencies, achievement counters and ownership
 * flags in PlayerPrefs, plus one timer formatter. Every key is a fixed prefix, sometimes followed
 * by an id or key argument, and ends with Application.identifier. Each setter calls
 * PlayerPrefs.Save at once, so values reach disk without waiting for application quit. Boolean
 * flags are stored as ints, and a missing key reads as the getter's default, which is mostly 0 and
 * so false.
 */
using System;
using UnityEngine;

public class UtilsGame
{
	public static string Inapp_key_vip = "key02";

	/// <summary>
	/// Ten entries that repeat the three keys in a cycle, so indices 0, 3, 6 and 9 all map to
	/// "key1".
	/// </summary>
	public static string[] Inapp_key_shop = new string[10] { "key1", "key2", "key3", "key1", "key2", "key3", "key1", "key2", "key3", "key1" };

	public static void setRemoveAds()
	{
		// This flag is separate from SetRemoveAds(bool), which uses a different key, so the two do
		// not see each other's value.
		PlayerPrefs.SetInt("STICKMAN_REMOVE_ADS" + Application.identifier, 1);
		PlayerPrefs.Save();
	}

	public static bool isRemoveAds()
	{
		return PlayerPrefs.GetInt("STICKMAN_REMOVE_ADS" + Application.identifier) == 1;
	}

	public static void setNotification(bool isOn)
	{
		int value = 0;
		if (isOn)
		{
			value = 1;
		}
		PlayerPrefs.SetInt("STICKMAN_Notification_" + Application.identifier, value);
		PlayerPrefs.Save();
	}

	public static bool isNotification()
	{
		return PlayerPrefs.GetInt("STICKMAN_Notification_" + Application.identifier) == 1;
	}

	public static void setEffectBlood(bool isOn)
	{
		int value = 0;
		if (isOn)
		{
			value = 1;
		}
		PlayerPrefs.SetInt("STICKMAN_EFFECT_BLOOD_" + Application.identifier, value);
		PlayerPrefs.Save();
	}

	public static bool isEffectBlood()
	{
		return PlayerPrefs.GetInt("STICKMAN_EFFECT_BLOOD_" + Application.identifier) == 1;
	}

	public static void SetDiamondUser()
	{
		// Writes the current value of the static UserObject.diamondUser, so callers must update
		// that field before calling this.
		PlayerPrefs.SetInt("USER_CURRENT_DIAMOND" + Application.identifier, UserObject.diamondUser);
		PlayerPrefs.Save();
	}

	public static int GetDiamondUser()
	{
		// Returns only the stored value and does not assign it back to UserObject.
		return PlayerPrefs.GetInt("USER_CURRENT_DIAMOND" + Application.identifier, 0);
	}

	public static void SetUserSouls()
	{
		PlayerPrefs.SetInt("USER_CURRENT_SOUL" + Application.identifier, UserObject.souls);
		PlayerPrefs.Save();
	}

	public static int GetSouls()
	{
		return PlayerPrefs.GetInt("USER_CURRENT_SOUL" + Application.identifier, 0);
	}

	/// <summary>
	/// For 3725 seconds, hours is 1.03 and becomes 1, minutes is 62.08 % 60 and becomes 2, seconds
	/// is 5, giving "01:02:05". Hours are not wrapped, so 100 or more hours print three digits.
	/// </summary>
	public static string FormatTimerHours(float totalSeconds)
	{
		float hours = totalSeconds / 3600f;
		float seconds = totalSeconds % 60f;
		float minutes = totalSeconds / 60f % 60f;
		return string.Format("{0:D2}:{1:D2}:{2:D2}", (int)hours, (int)minutes, (int)seconds);
	}

	public static bool GetRemovesAds()
	{
		// Explicit default 0 means a fresh install reports ads enabled.
		return PlayerPrefs.GetInt("GAME_STICKMAN_USER_REMOVE_ADS" + Application.identifier, 0) == 1;
	}

	public static void SetRemoveAds(bool isAds)
	{
		int value = 0;
		if (isAds)
		{
			value = 1;
		}
		PlayerPrefs.SetInt("GAME_STICKMAN_USER_REMOVE_ADS" + Application.identifier, value);
		PlayerPrefs.Save();
	}

	public static bool isInstall()
	{
		return PlayerPrefs.GetInt("GAME_STICKMAN_INSTALL_" + Application.identifier) == 1;
	}

	public static void setInstall(bool isInstall)
	{
		int value = 0;
		if (isInstall)
		{
			value = 1;
		}
		PlayerPrefs.SetInt("GAME_STICKMAN_INSTALL_" + Application.identifier, value);
		PlayerPrefs.Save();
	}

	public static void setViewDailyReward(int value)
	{
		// Any int can be stored, but isViewDailyReward treats only 1 as true.
		PlayerPrefs.SetInt("GAME_STICKMAN_VIEW_DAILY_" + Application.identifier, value);
		PlayerPrefs.Save();
	}

	public static bool isViewDailyReward()
	{
		return PlayerPrefs.GetInt("GAME_STICKMAN_VIEW_DAILY_" + Application.identifier) == 1;
	}

	public static void setLevelItemAchievement(int id, int level)
	{
		PlayerPrefs.SetInt("GAME_STICKMAN_LEVEL_ACHIEVEMENT_ITEM_" + id + "_" + Application.identifier, level);
		PlayerPrefs.Save();
	}

	public static int getLevelItemAchievement(int id)
	{
		// Unset achievement items default to level 1, not 0.
		return PlayerPrefs.GetInt("GAME_STICKMAN_LEVEL_ACHIEVEMENT_ITEM_" + id + "_" + Application.identifier, 1);
	}

	public static void setEnemyDead(int enemydead)
	{
		PlayerPrefs.SetInt("GAME_STICKMAN_ENEMY_ACHIEVEMENT_ITEM_DEAD_" + Application.identifier, enemydead);
		PlayerPrefs.Save();
	}

	public static int getEnemyDead()
	{
		return PlayerPrefs.GetInt("GAME_STICKMAN_ENEMY_ACHIEVEMENT_ITEM_DEAD_" + Application.identifier, 0);
	}

	public static void setStarAllGame(int star)
	{
		PlayerPrefs.SetInt("GAME_STICKMAN_STAR_ACHIEVEMENT_ITEM_" + Application.identifier, star);
		PlayerPrefs.Save();
	}

	public static int getStarAllGame()
	{
		return PlayerPrefs.GetInt("GAME_STICKMAN_STAR_ACHIEVEMENT_ITEM_" + Application.identifier);
	}

	public static void setCountUpgradeItem(int count)
	{
		PlayerPrefs.SetInt("GAME_STICKMAN_UPGRADE_ACHIEVEMENT_ITEM_" + Application.identifier, count);
		PlayerPrefs.Save();
	}

	public static int getCountUpgradeItem()
	{
		return PlayerPrefs.GetInt("GAME_STICKMAN_UPGRADE_ACHIEVEMENT_ITEM_" + Application.identifier);
	}

	public static void setCountBuyItem(int count)
	{
		PlayerPrefs.SetInt("GAME_STICKMAN_BUY_ACHIEVEMENT_ITEM_" + Application.identifier, count);
		PlayerPrefs.Save();
	}

	public static int getCountBuyItem()
	{
		return PlayerPrefs.GetInt("GAME_STICKMAN_BUY_ACHIEVEMENT_ITEM_" + Application.identifier);
	}

	public static void setCountCollectShields(int shields)
	{
		PlayerPrefs.SetInt("GAME_STICKMAN_COLLECT_SHIELDS_ACHIEVEMENT_ITEM_" + Application.identifier, shields);
		PlayerPrefs.Save();
	}

	public static int getCountCollectShields()
	{
		return PlayerPrefs.GetInt("GAME_STICKMAN_COLLECT_SHIELDS_ACHIEVEMENT_ITEM_" + Application.identifier);
	}

	public static void setCountCollectRevival(int revival)
	{
		PlayerPrefs.SetInt("GAME_STICKMAN_COLLECT_REVIVAL_ACHIEVEMENT_ITEM_" + Application.identifier, revival);
		PlayerPrefs.Save();
	}

	public static int getCountCollectRevival()
	{
		return PlayerPrefs.GetInt("GAME_STICKMAN_COLLECT_REVIVAL_ACHIEVEMENT_ITEM_" + Application.identifier);
	}

	public static void setSaleManager(string key)
	{
		// These setters only ever write 1, and none of the shown methods clear the flag again.
		PlayerPrefs.SetInt("GAME_STICKMAN_SALE_MANAGER_" + key + "_" + Application.identifier, 1);
		PlayerPrefs.Save();
	}

	public static bool isSaleManager(string key)
	{
		// Checks != 0 rather than == 1, so any nonzero stored value counts as set.
		return PlayerPrefs.GetInt("GAME_STICKMAN_SALE_MANAGER_" + key + "_" + Application.identifier) != 0;
	}

	public static void setVIPManager(string key)
	{
		PlayerPrefs.SetInt("GAME_STICKMAN_VIP_MANAGER_" + key + "_" + Application.identifier, 1);
		PlayerPrefs.Save();
	}

	public static bool isVIPManager(string key)
	{
		return PlayerPrefs.GetInt("GAME_STICKMAN_VIP_MANAGER_" + key + "_" + Application.identifier) != 0;
	}

	/// <summary>
	/// Overload with a per-key counter that is stored apart from the single on/off notification
	/// flag.
	/// </summary>
	public static void setNotification(string key, int value)
	{
		PlayerPrefs.SetInt("GAME_STICKMAN_COUNT_NOTIFICATION_" + key + "_" + Application.identifier, value);
		PlayerPrefs.Save();
	}

	public static int getNotification(string key)
	{
		return PlayerPrefs.GetInt("GAME_STICKMAN_COUNT_NOTIFICATION_" + key + "_" + Application.identifier);
	}

	public static void setOwner(string id)
	{
		// The id is upper-cased, so "abc" and "ABC" share one flag. A null id throws on ToUpper.
		PlayerPrefs.SetInt("GAME_STICKMAN_OWNER_" + id.ToUpper() + "_" + Application.identifier, 1);
		PlayerPrefs.Save();
	}

	public static bool isOwner(string id)
	{
		// Uses the same upper-casing as setOwner, so lookups match regardless of the caller's
		// casing.
		return PlayerPrefs.GetInt("GAME_STICKMAN_OWNER_" + id.ToUpper() + "_" + Application.identifier) != 0;
	}
}
