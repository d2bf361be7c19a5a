/*
 * Runs one bedtime room. Start places the banner, clears the bed and trigger state and plays the
 * opening phrase. Other scripts then report progress through setFrigerReady, setCharInBed and the
 * lamp list. They query isBedReady, isCharInBed and isLampSwitchOff to tell whether the room is
 * finished. Each Play method maps an event to a _sound index that depends on the scene, so each
 * scene's _sound list must be ordered to match; a scene a method does not name plays nothing.
 * _sound2 holds the random clips.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;



public class SceneController : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so it is set before any Start in the scene reads it.
	/// </summary>
	public static SceneController Instance;
	public bool cat;
	public Enums.Scenes scene;
	public ParticleSystem windsys;
	public Animator an;
	//usloviya vsey komnaty dla zavershenya urovnya
	public List<string> mlTrigers = new List<string> ();
	/// <summary>
	/// Start fills this from mlTrigers with every value false. setFrigerReady and resetTriger write
	/// through the indexer, so an unknown key is added rather than rejected, and it then counts
	/// toward isBedReady.
	/// </summary>
	public Dictionary< string, bool> mdTrigers = new Dictionary<string, bool>();

	/// <summary>
	/// Its length comes from the inspector. Start only resets the entries to false and never
	/// resizes the list, so indexes passed to setCharInBed and resetCharInBedZero must fit it.
	/// </summary>
	public List<bool> mlCharsInBed = new List<bool> ();
	public List<bool> mlLamp = new List<bool> ();

	private void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		// KuzyaRoom and generalRoom put the 320x50 banner bottom-right; every other scene centers
		// it at the bottom.
		if (scene == Enums.Scenes.KuzyaRoom) {
			ManagerGoogle.Instance.RefreshSmallBanner (FenveFen.AdsInterop.AdPosition.Bottom_Right,
			                                          FenveFen.AdsInterop.AdSize.Standard_banner_320x50);	
		} else if (scene == Enums.Scenes.generalRoom) {
			ManagerGoogle.Instance.RefreshSmallBanner (FenveFen.AdsInterop.AdPosition.Bottom_Right,
			                                          FenveFen.AdsInterop.AdSize.Standard_banner_320x50);	
		} else {
			ManagerGoogle.Instance.RefreshSmallBanner (FenveFen.AdsInterop.AdPosition.Bottom_Centered,
			                               FenveFen.AdsInterop.AdSize.Standard_banner_320x50);
		}
		for (int i = 0; i < mlCharsInBed.Count; i++) {
			mlCharsInBed [i] = false;
		}

		for (int i = 0; i < mlTrigers.Count; i++) {
			mdTrigers [mlTrigers [i]] = false;
		}

		// tetyaMotyaRoom gets no opening voice line.
		if (Application.loadedLevel != (int)Enums.Scenes.tetyaMotyaRoom) {
			SoundController.Instance.PlaySoundChar(0);
		}
		if (Application.loadedLevel == (int)Enums.Scenes.MotyaMiniGame) {
			// In MotyaMiniGame the first listed trigger starts satisfied. mlTrigers must not be
			// empty there, or the indexer throws.
			mdTrigers [mlTrigers[0]] = true;
		}

		// This check reads the inspector field scene, while the two checks above compare the
		// loaded build index with the enum. Both must agree for tetyaMotyaRoom to skip the opening
		// phrase and still get the delayed clip.
		if (Instance.scene == Enums.Scenes.tetyaMotyaRoom) {
			// Started by name, so this string must match the coroutine's method name.
			StartCoroutine ("F_NextSound");
		}
	}



	/// <summary>
	/// Waits half a second, then plays one random _sound2 clip at the camera. _sound2 must not be
	/// empty: Random.Range(0, 0) returns 0 and the index then throws.
	/// </summary>
	IEnumerator F_NextSound()
	{
		yield return new WaitForSeconds (0.5f);
		AudioSource.PlayClipAtPoint (Instance._sound2 [Random.Range (0, Instance._sound2.Count)], Camera.main.transform.position);
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Escape leaves for the map scene with the same call as f_GoToMap.
			FenveFen.SceneLoader.Instance.SwitchToScene (FenveFen.Scenes.Map,
			                                                  FenveFen.SceneLoader.TransitionMethod.Default, -1f ,
			                                                  UnityEngine.SceneManagement.LoadSceneMode.Single);
		}

	}

	public void aurasitchOn()
	{
		// Both aura switches do nothing when windsys is unassigned.
		if (windsys != null) {
			windsys.gameObject.SetActive (true);	
		}

	}

	public void aurasitchOff()
	{
		if (windsys != null) {
			windsys.gameObject.SetActive (false);
		}

	}

	/// <summary>
	/// Marks one trigger as satisfied. If every trigger is now true and SoundController has not set
	/// isAlredyPlay, a random _sound2 clip plays at the camera. Example: with keys A and B and A
	/// already true, setFrigerReady("B") plays the clip, and each later call while both stay true
	/// plays it again.
	/// </summary>
	public void setFrigerReady(string key)
	{
		mdTrigers [key] = true;
		if(isBedReady () && !SoundController.Instance.isAlredyPlay)
			AudioSource.PlayClipAtPoint (Instance._sound2 [Random.Range (0, _sound2.Count)], Camera.main.transform.position);
	}

	public void resetTriger(string key)
	{
		// Adds the key if it was missing, so it then counts toward isBedReady.
		mdTrigers [key] = false;
		if(isBedReady () && !SoundController.Instance.isAlredyPlay)
			AudioSource.PlayClipAtPoint (Instance._sound2 [Random.Range (0, _sound2.Count)], Camera.main.transform.position);
	}

	public void resetCharInBedZero(int index)
	{
		mlCharsInBed [index] = false;
	}

	public void setCharInBed(int index)
	{
		mlCharsInBed [index] = true;
	}

	/// <summary>
	/// Counts the true entries and compares the count with the list length, so the result is true
	/// only when every character is in bed. An empty list gives 0 == 0 and returns true.
	/// </summary>
	public bool isCharInBed()
	{
		int temp = 0;
		foreach (var item in mlCharsInBed)
		{
			if (item)
				temp++;
		}
		if (temp == mlCharsInBed.Count) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the opposite of isCharInBed: true while at least one entry is false, false when all
	/// are true or the list is empty.
	/// </summary>
	public bool somecharinbed()
	{
		int temp = 0;
		foreach (var item in mlCharsInBed)
		{
			if (item)
				temp++;
		}
		if (temp == mlCharsInBed.Count) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// True only if every trigger value is true. With no triggers the loop never runs and the
	/// result is true.
	/// </summary>
	public bool isBedReady()
	{

		foreach (var item in mdTrigers)
		{
			if (item.Value == false)
				return false;
		}

		return true;
	}

	/// <summary>
	/// True only when every mlLamp entry is true, and also true for an empty list. This class never
	/// writes mlLamp.
	/// </summary>
	public bool isLampSwitchOff()
	{
		foreach (var item in mlLamp)
		{
			if (item == false)
				return false;
		}

		return true;
	}

	public void PlayTakeSubject()
	{
		// Indexes are slots in _sound for each scene, so reordering a scene's list in the
		// inspector changes which sound each event plays. An index past the end of the list
		// throws.
		switch (scene) {
			
		case Enums.Scenes.KuzyaRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[0], Camera.main.transform.position);
			break;
		case Enums.Scenes.MilaRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[1], Camera.main.transform.position);
			break;
		case Enums.Scenes.babaKapaRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[1], Camera.main.transform.position);
			break;
		case Enums.Scenes.piskarPoom:
			AudioSource.PlayClipAtPoint(Instance._sound[0], Camera.main.transform.position);
			break;
		case Enums.Scenes.LuntikRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[5], Camera.main.transform.position);
			break;
		}
	}

	public void PlayBackSubject()
	{
		switch (scene) {
		case Enums.Scenes.KuzyaRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[1], Camera.main.transform.position);
			break;
			case Enums.Scenes.piskarPoom:
			AudioSource.PlayClipAtPoint(Instance._sound[2], Camera.main.transform.position);
			break;
		}
	}

	public void PlayPlaceBlanket()
	{
		switch (scene) {
		case Enums.Scenes.KuzyaRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[2], Camera.main.transform.position);
			break;
		}
	}

	public void PlayPlacePillow()
	{
		switch (scene) {
		case Enums.Scenes.KuzyaRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[3], Camera.main.transform.position);
			break;
		}
	}

	public void PlayGoBed()
	{
		// In MilaRoom, babaKapaRoom and pchelenokRoom, the named character's own AudioSource is
		// stopped before the bed clip. GameObject.Find only sees active objects, so that object
		// must be active under that exact name, or GetComponent is called on null.
		switch (scene) {
		case Enums.Scenes.KuzyaRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[4], Camera.main.transform.position);
			break;
		case Enums.Scenes.MilaRoom:
			GameObject.Find ("mila").GetComponent<AudioSource> ().Stop ();
			AudioSource.PlayClipAtPoint(Instance._sound[4], Camera.main.transform.position);
			break;
		case Enums.Scenes.babaKapaRoom:
			GameObject.Find ("babaKapaAnim").GetComponent<AudioSource> ().Stop ();
			AudioSource.PlayClipAtPoint(Instance._sound[3], Camera.main.transform.position);
			break;
		case Enums.Scenes.generalRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[6], Camera.main.transform.position);
			break;
		case Enums.Scenes.caterpillarRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[2], Camera.main.transform.position);
			break;
		case Enums.Scenes.pchelenokRoom:
			GameObject.Find ("pchelenok").GetComponent<AudioSource> ().Stop ();
			AudioSource.PlayClipAtPoint(Instance._sound[3], Camera.main.transform.position);
			break;
		case Enums.Scenes.piskarPoom:
			// piskarPoom turns on the animator an here, so an must be assigned in that scene.
			an.enabled = true;
			AudioSource.PlayClipAtPoint(Instance._sound[3], Camera.main.transform.position);
			break;
		case Enums.Scenes.tetyaMotyaRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[4], Camera.main.transform.position);
			break;
		case Enums.Scenes.LuntikRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[2], Camera.main.transform.position);
			break;
		}
	}

	public void PlayGoSleep()
	{
		// generalRoom plays _sound[8] at once and, through PlaySnuffle, _sound[7] two seconds
		// later. LuntikRoom reads index 9, so its list needs ten clips.
		switch (scene) {
		case Enums.Scenes.KuzyaRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[5], Camera.main.transform.position);
			break;
		case Enums.Scenes.MilaRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[5], Camera.main.transform.position);
			break;
		case Enums.Scenes.generalRoom:
			// Started by name and runs alongside the clip on the next line.
			StartCoroutine ("PlaySnuffle");
			AudioSource.PlayClipAtPoint(Instance._sound[8], Camera.main.transform.position);
			break;
		case Enums.Scenes.pchelenokRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[5], Camera.main.transform.position);
			break;
		case Enums.Scenes.piskarPoom:
			AudioSource.PlayClipAtPoint(Instance._sound[4], Camera.main.transform.position);
			break;
		case Enums.Scenes.tetyaMotyaRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[3], Camera.main.transform.position);
			break;
		case Enums.Scenes.LuntikRoom:
			AudioSource.PlayClipAtPoint (Instance._sound [9], Camera.main.transform.position);
			break;
		}
	}

	public void PlayPlaceSubject()
	{
		switch (scene) {
		case Enums.Scenes.MilaRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[2], Camera.main.transform.position);
			break;
		case Enums.Scenes.babaKapaRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[2], Camera.main.transform.position);
			break;
		case Enums.Scenes.piskarPoom:
			AudioSource.PlayClipAtPoint(Instance._sound[1], Camera.main.transform.position);
			break;
		case Enums.Scenes.LuntikRoom:
			AudioSource.PlayClipAtPoint (Instance._sound [6], Camera.main.transform.position);
			break;
		}
	}

	public void PlayPlane()
	{
		switch (scene) {
		case Enums.Scenes.MilaRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[3], Camera.main.transform.position);
			break;
		}
	}

	///////////GENERAL ROOM/////////
	public void PlayIdle()
	{
		// In generalRoom these six methods use slots 0 to 5. PlayGoBed uses 6, PlaySnuffle 7 and
		// PlayGoSleep 8, so the list holds nine clips in all.
		switch (scene) {
		case Enums.Scenes.generalRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[0], Camera.main.transform.position);
			break;
		}
	}

	public void PlayFirewood()
	{
		switch (scene) {
		case Enums.Scenes.generalRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[1], Camera.main.transform.position);
			break;
		}
	}

	public void PlayTicTac()
	{
		switch (scene) {
		case Enums.Scenes.generalRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[2], Camera.main.transform.position);
			break;
		}
	}

	public void PlayTapClock()
	{
		switch (scene) {
		case Enums.Scenes.generalRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[3], Camera.main.transform.position);
			break;
		}
	}

	public void PlayClockFireworks()
	{
		switch (scene) {
		case Enums.Scenes.generalRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[4], Camera.main.transform.position);
			break;
		}
	}

	public void PlayWindClock()
	{
		switch (scene) {
		case Enums.Scenes.generalRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[5], Camera.main.transform.position);
			break;
		}
	}

	public IEnumerator PlaySnuffle()
	{
		// Only generalRoom waits and plays; in any other scene the coroutine ends at once with no
		// sound.
		switch (scene) {
		case Enums.Scenes.generalRoom:
			yield return new WaitForSeconds (2);
			AudioSource.PlayClipAtPoint(Instance._sound[7], Camera.main.transform.position);
			break;
		}
	}
	/////////////////////////////////


	////////////caterpillarRoom///////

	public void PlayTouchFruit()
	{
		// caterpillarRoom uses slot 0 here, slot 1 in PlayHroom, slot 2 in PlayGoBed, and slots 3
		// to 5 through PlayCaterpillarGoSleep.
		switch (scene) {
		case Enums.Scenes.caterpillarRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[0], Camera.main.transform.position);
			break;
		}
	}

	public void PlayHroom()
	{
		switch (scene) {
		case Enums.Scenes.caterpillarRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[1], Camera.main.transform.position);
			break;
		}
	}

	/// <summary>
	/// index 0 to 2 selects clips 3 to 5 in caterpillarRoom and clips 0 to 2 in tetyaMotyaRoom.
	/// Other values and other scenes play nothing.
	/// </summary>
	public void PlayCaterpillarGoSleep(int index)
	{
		switch (scene) {
			case Enums.Scenes.caterpillarRoom:
			switch (index) {
			case 0:
				AudioSource.PlayClipAtPoint (Instance._sound [3], Camera.main.transform.position);
				break;
			case 1:
				AudioSource.PlayClipAtPoint (Instance._sound [4], Camera.main.transform.position);
				break;
			case 2:
				AudioSource.PlayClipAtPoint (Instance._sound [5], Camera.main.transform.position);
				break;
			}
			break;
		// In tetyaMotyaRoom, slots 0 to 2 belong to this method, and slots 3 and 4 to PlayGoSleep
		// and PlayGoBed.
		case Enums.Scenes.tetyaMotyaRoom:
			switch (index) {
			case 0:
				AudioSource.PlayClipAtPoint (Instance._sound [0], Camera.main.transform.position);
				break;
			case 1:
				AudioSource.PlayClipAtPoint (Instance._sound [1], Camera.main.transform.position);
				break;
			case 2:
				AudioSource.PlayClipAtPoint (Instance._sound [2], Camera.main.transform.position);
				break;
			}
			break;
		}
	}

	///////pchelenok/////

	public void PlayBall()
	{
		// pchelenokRoom uses slots 0 to 5: ball, horse, boat, go-bed, bell, then go-sleep.
		switch (scene) {
		case Enums.Scenes.pchelenokRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[0], Camera.main.transform.position);
			break;
		}
	}

	public void PlayHorse()
	{
		switch (scene) {
		case Enums.Scenes.pchelenokRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[1], Camera.main.transform.position);
			break;
		}
	}

	public void PlayBoat()
	{
		switch (scene) {
		case Enums.Scenes.pchelenokRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[2], Camera.main.transform.position);
			break;
		}
	}

	public void PlayBell()
	{
		switch (scene) {
		case Enums.Scenes.pchelenokRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[4], Camera.main.transform.position);
			break;
		}
	}

	////////////////lyali///////

	public void PlayPaper()
	{
		// LuntikRoom spreads its events over slots 0 to 9, and each slot is used by exactly one
		// method, so its list needs ten clips in that order.
		switch (scene) {
		case Enums.Scenes.LuntikRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[0], Camera.main.transform.position);
			break;
		}
	}

	public void PlayWoodCrash()
	{
		switch (scene) {
		case Enums.Scenes.LuntikRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[1], Camera.main.transform.position);
			break;
		}
	}

	public void PlayOpenWindow()
	{
		switch (scene) {
		case Enums.Scenes.LuntikRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[3], Camera.main.transform.position);
			break;
		}
	}

	public void PlayCloseWindow()
	{
		switch (scene) {
		case Enums.Scenes.LuntikRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[4], Camera.main.transform.position);
			break;
		}
	}

	public void PlayCloseHatch()
	{
		switch (scene) {
		case Enums.Scenes.LuntikRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[7], Camera.main.transform.position);
			break;
		}
	}

	public void PlayStartUfo()
	{
		switch (scene) {
		case Enums.Scenes.LuntikRoom:
			AudioSource.PlayClipAtPoint(Instance._sound[8], Camera.main.transform.position);
			break;
		}
	}
	////////////////////////////////////
	public List<AudioClip> _sound = new List<AudioClip>();
	/// <summary>
	/// Random pool read by F_NextSound, by the trigger-completion clip and by SoundController's
	/// delayed clip. Each picks from it with Random.Range(0, Count).
	/// </summary>
	public List<AudioClip> _sound2 = new List<AudioClip>();

	public void f_GoToMap()
	{
		FenveFen.SceneLoader.Instance.SwitchToScene 
		(FenveFen.Scenes.Map,
		 FenveFen.SceneLoader.TransitionMethod.Default, -1f ,
		 UnityEngine.SceneManagement.LoadSceneMode.Single);
	}
}
