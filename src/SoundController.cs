/*
 * Loads the current level's voice phrases and a shared clip set from Resources. It plays them as
 * one-shot sounds at the camera position taken in Awake. In pchelenokRoom and LuntikRoom,
 * PlaySoundChar also schedules one random SceneController _sound2 clip, just once. isAlredyPlay
 * records that, and SceneController then skips its own completion clip.
 */
using UnityEngine;
using System.Collections;
using System.Linq;


public class SoundController : MonoBehaviour
{
    public static SoundController Instance;
    public AudioClip[] phrasesMainChar;
    public AudioClip[] otherSound;
    Vector3 soundControllerPos;
    public AudioClip activeclip;
    public bool isAlredyPlay;
    // Use this for initialization
    void Awake()
    {
        // Taken once, so later camera moves do not change where these sounds play.
        soundControllerPos = Camera.main.transform.position;
        isAlredyPlay = false;
        Instance = this;
        FLoadSound();
        FloadOtherSound();
    }

    /// <summary>
    /// index must be below the number of clips found for this build index, or this throws.
    /// </summary>
    public void PlaySoundChar(int index)
    {
        activeclip = phrasesMainChar[index];
        print("zvuk");
        AudioSource.PlayClipAtPoint(activeclip, soundControllerPos);
        if (!isAlredyPlay)
        {
            if (SceneController.Instance != null)
            {
                if ((SceneController.Instance.scene == Enums.Scenes.pchelenokRoom) ||
                    (SceneController.Instance.scene == Enums.Scenes.LuntikRoom))
                {
                    StartCoroutine("F_NextSound", activeclip);
                    // Set after the first scheduling, so later phrases never schedule again while
                    // this controller lives.
                    isAlredyPlay = true;
                }
            }
        }
    }

    IEnumerator F_NextSound(AudioClip clip)
    {
        // A 2-second phrase gets its follow-up clip at 2.5 seconds.
        yield return new WaitForSeconds(0.5f + clip.length);
        AudioSource.PlayClipAtPoint(SceneController.Instance._sound2[Random.Range(0, SceneController.Instance._sound2.Count)], soundControllerPos);
    }

    public void PlayOtherPhrases(string name)
    {
        AudioSource.PlayClipAtPoint(FGetOtherPhrases(name), soundControllerPos);
    }
    /// <summary>
    /// Returns the first clip whose name matches exactly, or null.
    /// </summary>
    AudioClip FGetOtherPhrases(string name)
    {

        foreach (AudioClip f_Clip in otherSound)
        {
            if (name == f_Clip.name)
            {
                return f_Clip;
            }
        }

        return null;
    }

    void FloadOtherSound()
    {
        otherSound = Resources.LoadAll<AudioClip>("RUS/" + 0);
    }

    void FLoadSound()
    {
        // The folder name is the build index; for example, level 3 reads RUS/3.
        phrasesMainChar = Resources.LoadAll<AudioClip>("RUS/" + Application.loadedLevel);
    }
}
