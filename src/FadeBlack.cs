/*
 * Fades a full-screen black sprite to cover level loads and view swaps. It clears on Start, and
 * fading to black either loads a level or toggles two objects before clearing again.
 */
using UnityEngine;
using DG.Tweening;

public class FadeBlack : MonoBehaviour {
	public static FadeBlack Instance;
	public SpriteRenderer black;
	public float duration;
	public GameObject one,two;
	public AudioSource aud;
	
	void Awake(){
		Instance = this;
	}

	void Start () {
		BlackOff ();
	}
	public void BlackOff() {
		black.DOFade (0, duration);
	}

	public void BlackOn(string name, float delay=0) {
		black.DOFade(1,duration).SetDelay(delay).OnComplete(()=>{Application.LoadLevel(name);});
	}
	public void BlackSwitch(bool tomap = true) {
		black.DOFade(1,duration).OnComplete(()=>{
			// The swap only happens once the screen is fully black.
			if(tomap){one.SetActive(false);two.SetActive(true);}
			if(!tomap){one.SetActive(true);two.SetActive(false);
				if(one.name == "ViewStart"){aud.Play();}
			}
			BlackOff();
			});
	}
}
