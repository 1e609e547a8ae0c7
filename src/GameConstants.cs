/*
 * Static fields carry values between screens for this run only, while the methods read and write
 * the save through PlayerPrefs, one int key per value. A write is seen at once by any later read.
 */
using UnityEngine;

// The match's state, and the saved game in PlayerPrefs.
public class GameConstants
{
    public enum WorldLevelGameMode { WORLDMAP_LEVEL1, WORLDMAP_LEVEL2, WORLDMAP_LEVEL3, WORLDMAP_LEVEL4, WORLDMAP_LEVEL5 }

    public static WorldLevelGameMode NestedgameMode;
    public static int comboSeqNo, MapLevelNo, Totalwins, enemyIndexUpdate, MaximumInfiniteLevelsPlayed;
    public static float PlayerStamina, PlayerStamina2;
    public static bool PlayFirstTime;

    public static int getCoins()
    {
        return PlayerPrefs.GetInt("Coins");
    }

    public static void updateCoins(int coins)
    {
        PlayerPrefs.SetInt("Coins", coins);
    }

    public static bool isItemUnlocked(string item)
    {
        // Unlock flags are stored as 1, and a key never set reads 0, so it counts as locked.
        return PlayerPrefs.GetInt(item) == 1;
    }

    public static void unlockItem(string item)
    {
        PlayerPrefs.SetInt(item, 1);
    }

    public static bool isComboInSet(string comboSet)
    {
        return PlayerPrefs.GetInt(comboSet) == 1;
    }

    // The combo (1 to 8) in a slot (0 to 2), 0 for none; a new save holds combo 1 in slot 0.
    public static int getunlockComboSelect(int slot)
    {
        // The key joins the slot number, so slot 2 reads "ComboSelect2", and the default applies
        // only while that key is unset.
        return PlayerPrefs.GetInt("ComboSelect" + slot, slot == 0 ? 1 : 0);
    }

    public static void unlockComboSelect(int slot, int combo)
    {
        PlayerPrefs.SetInt("ComboSelect" + slot, combo);
    }

    public static int getCurrentPlayer()
    {
        // The default 27 is the offset that UFEBridgeScript subtracts, so an unset save picks
        // character index 0.
        return PlayerPrefs.GetInt("CurrentPlayer", 27);
    }

    public static int getStamina(int player)
    {
        // Each player has its own key, such as "Stamina27", and an unset one reads 5.
        return PlayerPrefs.GetInt("Stamina" + player, 5);
    }

    public static int getMaximumInfinteLevelPlayed()
    {
        return PlayerPrefs.GetInt("MaximumInfiniteLevelsPlayed");
    }

    public static void saveMaximumInfinteLevelPlayed(int level)
    {
        // Writes the level as given, with no comparison against the stored value.
        PlayerPrefs.SetInt("MaximumInfiniteLevelsPlayed", level);
    }
}
