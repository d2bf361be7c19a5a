using FenveFen;
using UnityEngine;

/// <summary>
/// The menu's saved keys and its replay handler.
/// </summary>
public class StartMenu : MonoBehaviour
{
    public const string k_LvlType = "LvlType";
    public static bool tapReplay;

    public static int f_GetKey(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public static void f_SetKey(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    /// <summary>
    /// Reached by a menu StartButton's message; the map's LightController resets the rooms.
    /// </summary>
    public void f_Replay()
    {
        tapReplay = true;
        SceneLoader.Instance.SwitchToScene(Scenes.Map);
    }
}
