/*
 * Clickable lamps. LampController turns its lamp off only when SceneController reports the
 * character in bed and the bed ready. It then records the lamp in mlLamp and, in the caterpillar
 * and Motya rooms, starts the sleep sequence for its index. LampIskra calls
 * SceneMotyaController.PlayBool and spawns a spark on each release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace FenveFen
{
    public class LampController : MonoBehaviour
    {
        /// <summary>
        /// Used both as the mlLamp slot and as the argument to PlayCaterpillarGoSleep.
        /// </summary>
        public int index;
        private void OnMouseUp()
        {
            LightOff();
        }

        public void LightOff()
        {
            if (SceneController.Instance.isCharInBed() && SceneController.Instance.isBedReady())
            {
                SceneController.Instance.mlLamp[index] = true;
                GetComponent<Animator>().SetTrigger("LightOff");
                switch (SceneController.Instance.scene)
                {

                    case Enums.Scenes.caterpillarRoom:
                        SceneController.Instance.PlayCaterpillarGoSleep(index);
                        break;
                    case Enums.Scenes.tetyaMotyaRoom:
                        SceneController.Instance.PlayCaterpillarGoSleep(index);
                        break;
                    default:
                        break;
                }
            }
        }
    }
    public class LampIskra : MonoBehaviour 
    {
        public ParticleSystem iskra;
        private void OnMouseUp()
        {
            SceneMotyaController.Instance.PlayBool();
            Instantiate(iskra, transform.position, Quaternion.identity);
        }
        
    }
}
