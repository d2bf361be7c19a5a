/*
 * Picks background audio for the scene at Start. The start menu loops a random fon clip. On the
 * Map, the first visit creates Level 0 and plays speach[0] once, and Level 9 plays speach[1] and
 * then resets progress. Any other Map visit loops fon2 at half volume, and other scenes loop fon2
 * at quarter volume.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FenveFen;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class FonMusic : MonoBehaviour {
    public Enums.Scenes scene;
    public List<AudioClip> fon = new List<AudioClip>();
    public List<AudioClip> fon2 = new List<AudioClip>();
    public List<AudioClip> speach = new List<AudioClip>();
  
 

    public void Start() {

        if(scene == Enums.Scenes.StartMaim1) {
            // The int overload excludes the maximum, so any fon index can be chosen; an empty fon
            // makes fon[0] throw.
            GetComponent<AudioSource>().clip = fon[Random.Range(0, fon.Count)];
            GetComponent<AudioSource>().Play();
            GetComponent<AudioSource>().loop = true;
        } else if(scene == Enums.Scenes.Map) {

            // A missing Level key means the first Map visit; AnimationEvent raises it after each
            // first-time scene completion.
            if(!PlayerPrefs.HasKey("Level")) {
                GetComponent<AudioSource>().volume = 1;

                GetComponent<AudioSource>().loop = false;
                PlayerPrefs.SetInt("Level", 0);
                GetComponent<AudioSource>().clip = speach[0];
                GetComponent<AudioSource>().Play();
            } else if(PlayerPrefs.GetInt("Level") == 9) {
                GetComponent<AudioSource>().volume = 1;

                GetComponent<AudioSource>().loop = false;
				GetComponent<AudioSource>().clip = speach[1];
                GetComponent<AudioSource>().Play();
                StartCoroutine("f_LoadMenu");
            } else {
                GetComponent<AudioSource>().volume = 0.5f;
                GetComponent<AudioSource>().clip = fon2[Random.Range(0, fon2.Count)];
                GetComponent<AudioSource>().Play();
                GetComponent<AudioSource>().loop = true;
            }

        } else {

            GetComponent<AudioSource>().volume = 0.25f;
            GetComponent<AudioSource>().clip = fon2[Random.Range(0, fon2.Count)];
            GetComponent<AudioSource>().Play();
            GetComponent<AudioSource>().loop = true;

        }
    }

    private IEnumerator f_LoadMenu() {


        // Waits for the whole speach[1] clip before resetting.
        yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length);

		// Assigns speach[0] without playing it.
		GetComponent<AudioSource>().clip = speach[0];

        StartMenu.f_SetKey(StartMenu.k_LvlType, 666);

        LightController.Instance.resrt();
        // With Level deleted, the next Map visit takes the first-visit branch again.
        PlayerPrefs.DeleteKey("Level");
        SceneLoader.Instance.SwitchToScene(Scenes.StartMaim1);

    }


}
