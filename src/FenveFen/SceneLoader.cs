using System.Collections;
using RateMePlugin;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace FenveFen
{
    /// <summary>
    /// Every scene switch goes through here, so the rate-me module can show or redirect it first.
    /// </summary>
    public class SceneLoader : MonoBehaviour
    {
        public enum TransitionMethod { Default }

        static SceneLoader instance;
        Scenes targetScene;

        public static SceneLoader Instance
        {
            get
            {
                // Made on first use, so no scene has to hold it.
                if (instance == null)
                {
                    GameObject go = new GameObject("SceneLoader");
                    instance = go.AddComponent<SceneLoader>();
                    DontDestroyOnLoad(go);
                }
                return instance;
            }
        }

        /// <summary>
        /// delay -1 loads at once.
        /// </summary>
        public void SwitchToScene(Scenes scene, TransitionMethod method = TransitionMethod.Default, float delay = -1f, LoadSceneMode mode = LoadSceneMode.Single)
        {
            SetTargetScene(scene);
            if (RateMeModule.Instance != null)
            {
                RateMeModule.Instance.ShowDialogue();
            }
            StartCoroutine(f_Load(delay, mode));
        }

        IEnumerator f_Load(float delay, LoadSceneMode mode)
        {
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }
            SceneManager.LoadScene(GetTargetScene().ToString(), mode);
        }

        public Scenes GetCurrentScene()
        {
            return (Scenes)Application.loadedLevel;
        }

        public Scenes GetTargetScene()
        {
            return targetScene;
        }

        public void SetTargetScene(Scenes scene)
        {
            targetScene = scene;
        }
    }
}
