/*
 * Clicking plays the click sound at the world origin and switches to toScena. On enable, a button
 * for KuzyaRoom shifts the main camera right by the amount its x lies past GetScreen.right; for
 * example, right 5 and button x 7 move the camera 2 units.
 */
using DG.Tweening;
using FenveFen;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace FenveFen {
public class BtnLoadScene : MonoBehaviour {

    public Scenes toScena;
        public string levelname;
        public AudioClip click;
        void OnMouseDown() {
            AudioSource.PlayClipAtPoint(click, Vector3.zero);
            SceneLoader.Instance.SwitchToScene(toScena);
        }
        void OnEnable() {
            if(toScena == Scenes.KuzyaRoom) {
                Vector3 v = transform.position;
                float right = GetScreen.right;
                if(right < v.x) {

                    Camera cam = Camera.main;
                    if(cam != null) {
                        Transform t = cam.transform;
                        Vector3 cpos = t.position;
                        cpos.x += (v.x - right);
                        t.position = cpos;
                    }


                }
            }
        }
} 
}
