/*
 * Runs a door-guessing scene. Start plays the opening phrase and shuffles the wrong-room sprites.
 * getSprite then gives one sprite for each doorCount value: the three wrong rooms first, then
 * rihtRoom. Escape or f_GoToMap returns to the map scene. The Play methods fire one-shot clips
 * from _sound.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FenveFen
{
    public class SceneMotyaController : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake; if more than one of these wakes, the last one to wake is the one
        /// others reach.
        /// </summary>
        public static SceneMotyaController Instance;
        public List<Sprite> ml_WrongRoom = new List<Sprite>();
        public List<AudioClip> _sound = new List<AudioClip>();
        public Sprite rihtRoom;
        public int doorCount;

        void Awake()
        {
            Instance = this;
        }

        // Use this for initialization
        void Start()
        {
            SoundController.Instance.PlaySoundChar(0);
            ml_WrongRoom.Shuffle();
        }

        // Update is called once per frame
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                FenveFen.SceneLoader.Instance.SwitchToScene
                (FenveFen.Scenes.Map,
                 FenveFen.SceneLoader.TransitionMethod.Default, -1f,
                 UnityEngine.SceneManagement.LoadSceneMode.Single);
            }

        }

        /// <summary>
        /// doorCount 0, 1 and 2 pick entries from the shuffled list, so ml_WrongRoom needs at least
        /// three sprites. 3 returns rihtRoom, and any higher value returns null.
        /// </summary>
        public Sprite getSprite()
        {
            if (doorCount < 3)
            {
                return ml_WrongRoom[doorCount];
            }
            else if (doorCount == 3)
            {
                return rihtRoom;
            }
            return null;
        }

        public void PlaySteps()
        {
            AudioSource.PlayClipAtPoint(Instance._sound[2], Vector3.zero);
        }

        public void PlayBool()
        {
            // The integer Random.Range leaves out its upper bound, so this plays _sound[0] or
            // _sound[1]. PlayDoor reads index 3, so _sound needs at least four clips.
            AudioSource.PlayClipAtPoint(Instance._sound[Random.Range(0, 2)], Vector3.zero);
        }

        public void PlayDoor()
        {
            AudioSource.PlayClipAtPoint(Instance._sound[3], Vector3.zero);
        }

        public void f_GoToMap()
        {
            FenveFen.SceneLoader.Instance.SwitchToScene
            (FenveFen.Scenes.Map,
             FenveFen.SceneLoader.TransitionMethod.Default, -1f,
             UnityEngine.SceneManagement.LoadSceneMode.Single);
        }
    }
}
