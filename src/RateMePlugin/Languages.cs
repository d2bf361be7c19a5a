using UnityEngine;

namespace RateMePlugin
{
    public static class Languages
    {
        public enum Language { English, French, Portuguese, Russian, Spanish, Ukrainian }

        /// <summary>
        /// The system language, English for any language not listed.
        /// </summary>
        public static Language GetLanguage()
        {
            Language lang;
            if (System.Enum.TryParse(Application.systemLanguage.ToString(), out lang))
            {
                return lang;
            }
            return Language.English;
        }
    }
}
