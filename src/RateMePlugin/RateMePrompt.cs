using UnityEngine;
using UnityEngine.UI;

namespace RateMePlugin
{
    /// <summary>
    /// On the rate-me panel and in RateMeScene: shows the prompt and plays its voice when shown.
    /// </summary>
    public class RateMePrompt : MonoBehaviour
    {
        public Text text;

        void OnEnable()
        {
            text.text = RateMeModule.Instance.GetLocalisedText();
            RateMeModule.Instance.PlaySound(true);
        }
    }
}
