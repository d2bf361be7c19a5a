/*
 * Starts the named scene through FadeBlack.BlackOn, passing 0 as the second argument.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public void LoadGameScene(string sceneName)
    {
        FadeBlack.Instance.BlackOn(sceneName, 0f);
        
    }
}
