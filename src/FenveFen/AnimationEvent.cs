/*
 * Public handlers that forward a call either to a configured OutputObject through SendMessage or
 * to the SceneController, SceneMotyaController and SoundController singletons. target receives
 * single-target calls and listTargets receives indexed or broadcast calls. LoadLEvel starts one
 * coroutine per component, guarded by loadstarted. That coroutine waits for the active sound to
 * finish, then records progress in PlayerPrefs and switches to the Map scene. The static count is
 * shared by every instance and is increased only by fplaysleep.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FenveFen {

    public class AnimationEvent : MonoBehaviour {

        public OutputObject target;
        public List<OutputObject> listTargets = new List<OutputObject>();
        private bool loadstarted;
        public static int count = 0;

        /// <summary>
        /// Passes the index as the argument and does nothing when target is unassigned.
        /// </summary>
        public void AnimationTrigerEvent(int index) {
            if(target != null) {
                target.targetMessage.SendMessage(target.metodName, index);
            }
        }

        /// <summary>
        /// Has no null or range check, so index must be valid for listTargets; the method is called
        /// with no argument.
        /// </summary>
        public void AnimationTrigerEventList(int index) {
            listTargets[index].targetMessage.SendMessage(listTargets[index].metodName);
        }

        public void CharInBed(int index) {
            SceneController.Instance.setCharInBed(index);
        }
        public void CharInBedReset(int index) {
            SceneController.Instance.resetCharInBedZero(index);
        }
        public void Event(string name) {
            print(name);
            if(target!=null) {
                target.targetMessage.SendMessage(target.metodName, name);

            }
        }

        /// <summary>
        /// Sends true to target only if it is set, but always sends "reaction1" to listTargets[0],
        /// so the list needs at least one entry.
        /// </summary>
        public void EventSwitch() {
            if(target != null) {
                target.targetMessage.SendMessage(target.metodName, true);

            }

            listTargets[0].targetMessage.SendMessage(listTargets[0].metodName, "reaction1");

        }

        public void resetTriger(string key) {
            SceneController.Instance.resetTriger(key);
        }

        public void EvenеSetPos(int index) {

            listTargets[index].targetMessage.SendMessage(listTargets[index].metodName, transform.position.x);
        }


        /// <summary>
        /// Acts only while the lamp is off; every list entry gets str, and the single target is
        /// used only when the list is empty.
        /// </summary>
        public void SetCharsSleep(string str) {

            if(SceneController.Instance.isLampSwitchOff()) {
                if(listTargets.Count > 0) {
                    foreach(var item in listTargets) {
                        item.targetMessage.SendMessage(item.metodName, str);
                    }
                } else {
                    if(target != null) {
                        target.targetMessage.SendMessage(target.metodName, str);

                    }

                }
            }
        }

        public void MotyaMOve() {
            // Fires only when doorCount is exactly 4; Door.OpenDoor adds one per opened door.
            if(SceneMotyaController.Instance.doorCount == 4) {
                target.targetMessage.SendMessage(target.metodName);

            }
        }
        public void LoadLEvel() {
            print("load");
            // loadstarted is never reset, so every call after the first is ignored.
            if(loadstarted==false) {
                loadstarted = true;
                StartCoroutine(WaitforEndSound());
            }
        }

        private System.Collections.IEnumerator WaitforEndSound() {
            // With no active clip, the scene switch happens without waiting.
            if(SoundController.Instance.activeclip != null) {
                yield return new WaitForSeconds(SoundController.Instance.activeclip.length);
            }                       
                    // Level goes up only the first time a scene completes (its key is not yet 42),
                    // and never for MotyaMiniGame; for example Level 3 becomes 4 on the first
                    // finish and stays 4 on a replay.
                    if(PlayerPrefs.GetInt(Application.loadedLevelName) != 42 && Application.loadedLevelName.Equals("MotyaMiniGame") == false) {
                        PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
                    }

                    if(Application.loadedLevelName.Equals("MotyaMiniGame") == false) {
                        // HouseLight reads this value of 42 through f_GetKey to hide its light.
                        StartMenu.f_SetKey(Application.loadedLevelName, 42);
                    }

                    SceneLoader.Instance.SwitchToScene(Scenes.Map);
                        

        }
        public void fPlayVoise(int count) {
            SoundController.Instance.PlaySoundChar(count);
        }
        public void fPlayOtherVoise(string name) {
            SoundController.Instance.PlayOtherPhrases(name);
        }
        public void fplaysleep(string name) {
            // Increments on every call, whether or not the phrase is played.
            count++;
            if(SceneController.Instance.somecharinbed() == false) {
                SoundController.Instance.PlayOtherPhrases(name);

            }
        }
    }
}
