/*
 * A clickable prop whose reaction depends on the current scene and on its name field. Clock taps
 * and firewood taps are counted until the collider switches off. Whatever the scene, the "doit"
 * animator trigger fires at the end, including on the click that disables the collider.
 */
using UnityEngine;
using DG.Tweening;

namespace FenveFen {
    public class FunItems : MonoBehaviour {
        /// <summary>
        /// Counts clock taps; count2 counts firewood taps.
        /// </summary>
        private int count;
        private int count2;
        /// <summary>
        /// This field hides the inherited Object.name, so the checks below compare this serialized
        /// string and not the GameObject's name.
        /// </summary>
        public string name;
        void OnMouseUp() {
           Doit();
        }

        public void Doit() {
            switch(SceneController.Instance.scene) {
                case Enums.Scenes.MilaRoom: {
                        SceneController.Instance.PlayPlane();
                        break;
                    }
                case Enums.Scenes.generalRoom: {

                        if(name.Equals("wood")) {
                            // The second click disables the collider, but firewood still plays on
                            // that click.
                            ++count2;
                            if(count2 == 2) {
                                GetComponent<BoxCollider>().enabled = false;
                            }
                            SceneController.Instance.PlayFirewood();
                        } else {
                            SceneController.Instance.PlayTapClock();

                            ++count;
                            // The third tap plays both the tap sound and the fireworks.
                            if(count == 3) {
                                GetComponent<BoxCollider>().enabled = false;
                                SceneController.Instance.PlayClockFireworks();
                            }
                        }
                        

                        break;
                    }

                case Enums.Scenes.pchelenokRoom: {

                        // A name that matches none of these plays no sound but still triggers the
                        // animation.
                        if(name.Equals("ball")) {
                            SceneController.Instance.PlayBall();
                        } else if(name.Equals("boat")) {
                            SceneController.Instance.PlayBoat();
                        } else if(name.Equals("horse")) {
                            SceneController.Instance.PlayHorse();
                        }else if(name.Equals("flower")) {
                            SceneController.Instance.PlayBell();
                        }
                        break;
                    }

                case Enums.Scenes.LuntikRoom: {
                        if(name.Equals("plakat")) {
                            SceneController.Instance.PlayPaper();

                        }else if(name.Equals("piramida")) {
                            // The collider is disabled on the first click, so the crash plays
                            // once.
                            GetComponent<BoxCollider>().enabled = false;
                            SceneController.Instance.PlayWoodCrash();


                        }
                        break;
                    }


            }

            // Needs an Animator on this object and runs for every scene, listed or not.
            GetComponent<Animator>().SetTrigger("doit");
        }
        /// <summary>
        /// Tweens only world x to the given value over 0.5 seconds.
        /// </summary>
        public void FSetPos(float x) {
            transform.DOMoveX(x, 0.5f);
        }
    }
}
