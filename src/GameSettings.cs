using UnityEngine;

public static class GameSettings
{
    public const string k_Sounds = "Sounds";

    /// <summary>
    /// Sounds are on unless the setting is 0.
    /// </summary>
    public static bool IsSoundsEnabled()
    {
        return PlayerPrefs.GetInt(k_Sounds, 1) != 0;
    }
}
