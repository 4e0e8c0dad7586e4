// Stand-in for the encrypted-prefs plug-in: the members the game calls, kept in PlayerPrefs as plain
// values (the game never sees the stored form, so nothing is encrypted).
using UnityEngine;

public static class CryptoPlayerPrefs
{
    public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(key, defaultValue); }

    public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }

    /// <summary>
    /// Deletes every saved pref, the game's plain ones too.
    /// </summary>
    public static void DeleteAll() { PlayerPrefs.DeleteAll(); }
}
