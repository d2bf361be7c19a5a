/*
 * Shows a rate-this-app prompt at most once a minute while online, and opens the store page when
 * the player picks a positive star. Awake keeps one persistent instance and loads three counters
 * from PlayerPrefs. Button and star events then drive the callbacks, each of which bumps and saves
 * a counter and hides the prompt. ShowDialogue either toggles rate_me_panel or, in scene_mode,
 * routes the scene loader through the rate scene and back to the saved target. Text and voice
 * clips are chosen per language, falling back to English.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RateMePlugin
{
    [RequireComponent (typeof (AudioSource))]
    public class RateMeModule : MonoBehaviour
    {
        public const FenveFen.Scenes rate_scene = FenveFen.Scenes.RateMeScene;

        /// <summary>
        /// Minimum number of seconds between the prompt closing and the next automatic show.
        /// </summary>
        private const float time_interval = 60.0f; // 1 min
        public static RateMeModule Instance;

        // save vars
        private string closed_var = "RateMeModule:closed";
        private string negative_var = "RateMeModule:negative";
        private string positive_var = "RateMeModule:positive";

        /// <summary>
        /// These mirror the PlayerPrefs keys above and are reloaded in Awake.
        /// </summary>
        private int closed_val = 0;
        private int negative_val = 0;
        private int positive_val = 0;

        /// <summary>
        /// The counters persist, so once one reaches its limit CanShow stays false for good.
        /// </summary>
        private int negative_limit = 2;
        private int closed_limit = 5;

        /// <summary>
        /// The scene the loader was heading to before the rate scene was inserted; it is restored
        /// when the prompt hides in scene mode.
        /// </summary>
        private FenveFen.Scenes target_scene;
        /// <summary>
        /// Holds the last star choice and is reset to false on each show, so closing without a
        /// positive star counts as a close.
        /// </summary>
        private bool positive = false;
        /// <summary>
        /// At t = 0 this gives t - last_time = 60, so the very first check already passes the
        /// interval.
        /// </summary>
        private float last_time = -time_interval; // to give permit at the start


        /// <summary>
        /// When true, the prompt is its own scene rather than a panel in the current one.
        /// </summary>
        public bool scene_mode = false;

        public struct LocalisedData
        {
            public AudioClip audio;
            public string txt;

            public LocalisedData(AudioClip a, string t)
            {
                audio = a;
                txt = t;
            }
        }

        public AudioClip snd_en;
        public AudioClip snd_fr;
        public AudioClip snd_pt;
        public AudioClip snd_ru;
        public AudioClip snd_sp;

        private string txt_en = "If you like to play with me, please rate me 5 Stars!";
        private string txt_fr = "Si vous aimez jouer avec moi, se il vous plaît noter m'a 5 étoiles!";
        private string txt_pt = "Se você gosta de jogar comigo, por favor classifique-me com 5 estrelas!";
        private string txt_ru = "Если тебе понравилось со мной играть, пожалуйста поставь мне 5 звездочек!";
        private string txt_sp = "Si te gusta jugar conmigo, por favor puntúame con 5 Estrellas!";

        private AudioSource src;
        private bool is_shown = false;

        private Dictionary<Languages.Language, LocalisedData> localised_data;

        void InitialiseLocalisedData()
        {
            // Five languages get entries, and GetLang maps every other language onto one of these
            // keys.
            localised_data = new Dictionary<Languages.Language, LocalisedData>();
            localised_data.Add (Languages.Language.English, 
                new LocalisedData(snd_en, txt_en));
            localised_data.Add(Languages.Language.French,
                new LocalisedData(snd_fr, txt_fr));
            localised_data.Add(Languages.Language.Portuguese,
                new LocalisedData(snd_pt, txt_pt));
            localised_data.Add(Languages.Language.Russian,
                new LocalisedData(snd_ru, txt_ru));
            localised_data.Add(Languages.Language.Spanish,
                new LocalisedData(snd_sp, txt_sp));

        }
        // we need next available languages ONLY
        Languages.Language GetLang()
        {
            Languages.Language lang = Languages.GetLanguage();
            // Ukrainian players get the Russian text and clip. Any language without an entry falls
            // back to English, so both getters below always find a key.
            switch (lang)
            {
                case Languages.Language.Ukrainian:
                    lang = Languages.Language.Russian;
                    break;
                default:
                    break;
            }
            if (!localised_data.ContainsKey(lang))
            {
                lang = Languages.Language.English;
            }
            return lang;
        }

        public string GetLocalisedText()
        {
            return localised_data[GetLang()].txt;
        }
        public AudioClip GetLocalisedAudio()
        {
            return localised_data[GetLang()].audio;
        }


        public GameObject rate_me_panel;


        public void Awake()
        {
            // The first instance wins and survives scene loads; later copies log a warning and
            // destroy themselves.
            if(Instance == null)
            {
                Instance = this;
                InitialiseLocalisedData();
                src = GetComponent<AudioSource>();
                if (src == null)
                    src = gameObject.AddComponent<AudioSource>();

                DontDestroyOnLoad(gameObject);
                // The counters are read only here. After that, memory is the source and SetVal
                // writes each change straight through.
                GetVariables();
            }else
            {
                Debug.LogWarning("RateMeModule: you have multiple instances of module in your scene");
                Destroy(gameObject);
            }
            
        }

        private void GetVariables()
        {
            closed_val = GetVal(closed_var);
            negative_val = GetVal(negative_var);
            positive_val = GetVal(positive_var);
        }
        private int GetVal(string var)
        {
            return PlayerPrefs.GetInt(var, 0);
        }
        private void SetVal(string var, int val)
        {
            PlayerPrefs.SetInt(var, val);
            // Saving on every change keeps the counter even if the app is killed right afterwards.
            PlayerPrefs.Save();
        }

        public void OnDisable()
        {
            // The events are static and outlive this object, so the handlers are removed when it
            // is disabled or destroyed.
            RateButtonScript.OnRateClicked -= OnRateClicked;
            CloseButton.OnClose -= OnClosed;
            StarScript.OnStarClicked -= OnStarClicked;
        }
        public void OnEnable()
        {
            RateButtonScript.OnRateClicked += OnRateClicked;
            CloseButton.OnClose += OnClosed;
            StarScript.OnStarClicked += OnStarClicked;
        }

        #region callbacks
        void OnStarClicked(bool _positive, float x)
        {
           
            Debug.Log("OnStarClicked " + _positive);
            // A positive star rates at once. A negative one only records the choice, which the
            // rate or close button then acts on.
            positive = _positive;
            if (positive) OnRateClicked();
        }
        void OnClosed()
        {

            // Closing after a positive star is treated as rating, not as dismissing.
            if (positive) OnRateClicked();
            else
            {
                closed_val++;
                SetVal(closed_var, closed_val);
                ShowDialogue(false, false);
            }
        }
        void OnRateClicked()
        {
            if (positive)
            {
                positive_val++;
                SetVal(positive_var, positive_val);
                RateApplication();
            }
            else
            {
                // For example, with negative_val at 1, a second negative rating makes it 2, which
                // equals negative_limit, so CanShow never passes again.
                negative_val++;
                SetVal(negative_var, negative_val);
            }
          
            ShowDialogue(false, false);

        }
        #endregion 

        void SaveTargetScene(FenveFen.Scenes scene)
        {
            target_scene = scene;
        }

        [ContextMenu("ForseShowDialogue")]
        void ForseShow()
        {
            ShowDialogue(true, true);
        }

        public bool ShowDialogue(bool show = true,  bool force = false)
        {
            bool flag = false;
            // Hiding always goes through; showing needs force or CanShow.
            if (force || !show || CanShow(Time.time))
            {
                if (show) positive = false;
                // This is checked before is_shown changes, so hiding a visible prompt stamps the
                // time and the wait counts from the close. For example, closed at 100 s means the
                // next automatic show can come at 160 s.
                if (IsVisible()) last_time = Time.time;
                is_shown = show;

                if (scene_mode)
                {
                    if (show)
                    {
                        // The loader's pending target is saved and replaced by the rate scene, so
                        // the coming transition lands there instead.
                        FenveFen.Scenes current_scene = FenveFen.SceneLoader.Instance.GetTargetScene();
                        if (current_scene != FenveFen.Scenes.RateMeScene)
                        {
                            SaveTargetScene(current_scene);
                            FenveFen.SceneLoader.Instance.SetTargetScene(FenveFen.Scenes.RateMeScene);
                            flag = true;
                        }
                         else Debug.LogError("RateMeModule: Do not call transition to RateMeScene directly! Use RateMeModule.Instance.ShowDialogue() before normal transition to the scene you need. RateMeModule will override transition order itself");
                    }
                    else if (FenveFen.SceneLoader.Instance.GetCurrentScene() == FenveFen.Scenes.RateMeScene)
                    { 
                        // Leaving the rate scene resumes the transition that was diverted when the
                        // prompt was shown.
                        FenveFen.SceneLoader.Instance.SwitchToScene(target_scene);
                        flag = true;
                    }
                }
                if (!scene_mode)
                {
                    ActivatePanel(show);
                    flag = true;
                }
                if(!show)
                {
                    PlaySound(false);
                }

            }
            // True only when a panel toggle or scene change happened. A blocked show, or a
            // scene-mode hide outside the rate scene, returns false.
            return flag;
        }

        public void PlaySound(bool play)
        {
            if(play)
            {
                bool sound_enabled = GameSettings.IsSoundsEnabled();
                var snd = GetLocalisedAudio();

                src.clip = snd;
                // With sounds turned off, the clip still plays but muted rather than being
                // skipped.
                src.mute = !sound_enabled;
                src.Play();
    
            }else
            {
                src.Stop();
            }
        }

        public void PuauseAudio(bool pause)
        {
        }
        void ActivatePanel(bool show)
        {
            if (rate_me_panel != null) rate_me_panel.SetActive(show);
            else Debug.LogError("RateMeModule: rate_me_panel not set");
        }
        bool CanShow(float t)
        {
            // All conditions must hold: online, a minute since the last close, no positive rating
            // yet, fewer than 2 negative ratings and fewer than 5 closes.
            return (IsOnline()
                && t - last_time >= time_interval
                && positive_val < 1
                && negative_val < negative_limit
                && closed_val < closed_limit
                );
        }
        bool IsOnline()
        {
            // Any reachability other than carrier data or local network counts as offline.
            return (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ||
               Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork);
        }

        public bool IsVisible()
        {
            return is_shown;
        }

        public void RateApplication()
        { 
            string app_alias = GetAppAlias();
            // An empty bundle identifier only logs an error and opens nothing.
            if (!string.IsNullOrEmpty(app_alias))
            {
                string url = GetAppMarketURL(app_alias);
                Debug.Log("RateMeDialogue: open URL=" + url);
                Application.OpenURL(url);
            }
            else Debug.LogError("RateMeDialogue: package_name is empty");

        }

        private string android_market_app_url = "market://details?id=";
        private string ios_market_app_url = "itms-apps://itunes.apple.com/app/";
        private string wp_market_app_url = "ms-windows-store:navigate?appid=";

        public string ios_bundle_id = string.Empty;
        public string wp_bundle_id = string.Empty;

        private string GetAppAlias()
        {
            return GetBundleID();
        }
        private string GetAppMarketURL(string app_alias)
        {
            // Builds the store link by appending the alias to the Android market prefix.
            return android_market_app_url + app_alias;
        }
        static string GetBundleID()
        {
            return Application.bundleIdentifier;
        }
    }
}
