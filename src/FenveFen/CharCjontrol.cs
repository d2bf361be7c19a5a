/*
 * Runs an idle routine: every 15 seconds, while isNothimgAnimatiom is set and no character is in
 * bed, it fires "reaction1". In generalRoom it also plays the idle sound, and it pulses the aura
 * if blinkable. PlayAnimation resets the timer, so any animation started from outside postpones
 * the next idle. The file also defines OutputObject, the target and method pair used by other
 * components with SendMessage.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
namespace FenveFen {
    public class CharCjontrol : MonoBehaviour {

        public Animator charAmin;
        public List<GameObject> mlChildrens = new List<GameObject>();
        public bool isNothimgAnimatiom;
        private float delay = 15;
        private float time;
        public bool blinkable;
        public SpriteRenderer aura;

        void Start() {
            time = Time.time;

            
        }
        void Update() {
            if(isNothimgAnimatiom && SceneController.Instance.isCharInBed() == false) {
                // time is reset both here and in PlayAnimation, so 15 seconds must pass with no
                // other animation.
                if(time + delay < Time.time) {

                    string trigerName = Random.Range(0, 2) == 0 ? "t_sleep" : "tobed";


                    PlayAnimation("reaction1");

                    switch(SceneController.Instance.scene) {
                        case Enums.Scenes.generalRoom:
                            SceneController.Instance.PlayIdle();
                            break;
                    }

                    time = Time.time;
                    if(blinkable) {
                        // Fades in over 0.6 seconds and then fades out after a 3-second hold.
                        aura.DOFade(1, 0.6f).OnComplete(()=> {
                            aura.DOFade(0, 0.6f).SetDelay(3);
                        });
                    }
                }
            }
        }

        public void f_ChildrenOff(int index) {
            // index must be valid for mlChildrens.
            mlChildrens[index].SetActive(false);
        }
        public void PlayAnimation(string trigerName) {
            // "goSleep" also plays the sleep sound before the trigger is set.
            if(trigerName.Equals("goSleep")) {
                SceneController.Instance.PlayGoSleep();
            }
            print("PlayAnimation " + trigerName);
            time = Time.time;
            charAmin.SetTrigger(trigerName);
        }
    }
}

/// <summary>
/// metodName must name a method on a component of targetMessage; SendMessage by default logs an
/// error when no receiver exists.
/// </summary>
[System.Serializable]
public class OutputObject {
    public GameObject targetMessage;
    public string metodName;
}
