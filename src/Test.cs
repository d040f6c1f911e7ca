/*
 * Runs a Unity level where three pieces, tagged parts0 to parts2, must each come to rest on the
 * object tagged Factory or on a piece already placed, while a fifteen-second countdown runs and
 * touching the floor fails the level. The collision scripts write to static flags and slots in
 * mainControllerCollide. Once all three are set, it sets isGameComplete, removes the pieces and
 * moves the bot over the factory. ChangeTexture then sets startLaunch to make it rise, and
 * mainController clears the Destroyable objects and swaps the on-screen buttons. A set
 * isLevelFailed makes mainController reload the scene, whose Start methods clear the statics
 * again. Menu, pause, refresh and settings scripts raycast mouse clicks and act on the tag of the
 * collider hit, and BGSound and SettingsScript share the PlayerPrefs key "Music".
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class BGSound : MonoBehaviour {
	
	/// <summary>
	/// Holds the last value read from the PlayerPrefs key "Music". "Pause" pauses the tagged
	/// AudioSource, an empty value (what GetString returns for a key never set) resumes it, and any
	/// other value leaves it as it is.
	/// </summary>
	[System.NonSerialized]
	public static string musicStatus;

	public void Awake () {
		// Keeps the music object alive across scene loads so playback is not cut by a level
		// reload. The copy that a later load of its scene brings is destroyed, so the music
		// does not play over itself.
		if (GameObject.FindGameObjectsWithTag("BGSound").Length > 1) {
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(GameObject.Find("BGSound").gameObject);
	}

	public void Start () {
		musicStatus = PlayerPrefs.GetString("Music");
	}

	public void Update () {
		// Re-read every frame, so a value SettingsScript stores on a click takes effect here on
		// the next frame without either class holding a reference to the other.
		musicStatus = PlayerPrefs.GetString("Music");
		GameObject music = GameObject.FindWithTag("BGSound");



		if (musicStatus == "Pause" ) {
			music.gameObject.GetComponent<AudioSource>().Pause();
		} else if (musicStatus == "") {
			music.gameObject.GetComponent<AudioSource>().UnPause();
		}

	}

}
/// <summary>
/// Once the level is complete, plays a short texture sequence on this renderer and raises the
/// shared startLaunch flag partway through it.
/// </summary>
[System.Serializable]
public class ChangeTexture : MonoBehaviour {
	
	
	public Texture2D[] fixtroidTextures;
	
	
	[System.NonSerialized]
	public static bool startLaunch;

	public float changeTexture;
	
	// Use this for initialization
	public void Start () {

		GetComponent<Renderer>().material.mainTexture = fixtroidTextures[0];
		startLaunch = false;

	}
	
	// Update is called once per frame
	public void Update () {
	
		if (mainControllerCollide.isGameComplete == true){

			// Adds the fixed step once per rendered frame, so the counter tracks frame count
			// rather than elapsed time: with the default 0.02 step at 60 fps it passes 0.5 after
			// about 25 frames, well under half a second.
			changeTexture += Time.fixedDeltaTime;

		}

		// The checks are not chained with else, so every passed threshold reassigns the texture
		// and the highest one wins. At 0.7 the index set by the 0.6 check stands, giving 2, and
		// the whole run shows 0, 1, 2, 3, 2, 1, 0. The array needs at least four textures.
		if (changeTexture == 0) {
		GetComponent<Renderer>().material.mainTexture = fixtroidTextures[0];
		}
		if (changeTexture > 0.1f) {
			GetComponent<Renderer>().material.mainTexture = fixtroidTextures[1];
		}
		if (changeTexture > 0.3f) {
			GetComponent<Renderer>().material.mainTexture = fixtroidTextures[2];
						}
		if (changeTexture > 0.5f) {
			GetComponent<Renderer>().material.mainTexture = fixtroidTextures[3];
			// Once set it stays true, since only Start clears it; mainControllerCollide waits for
			// it before lifting the bot.
			startLaunch = true;

		}
		if (changeTexture > 0.6f) {
			GetComponent<Renderer>().material.mainTexture = fixtroidTextures[2];
		}
		if (changeTexture > 0.8f) {
			GetComponent<Renderer>().material.mainTexture = fixtroidTextures[1];
		}
		if (changeTexture > 1f) {
			GetComponent<Renderer>().material.mainTexture = fixtroidTextures[0];
		}
	}
}
/// <summary>
/// Counts down fifteen seconds through eleven textures with a tick sound every 1.5 s, and fails the
/// level if it runs out before completion.
/// </summary>
[System.Serializable]
public class CountTimer : MonoBehaviour {
	
	
	public Texture2D[] timerTexture;
	
	public float changeTime;

	public Transform timerSound;

	public bool timerSoundEnable;
	// Use this for initialization
	public IEnumerator Start () {

	


		GetComponent<Renderer>().material.mainTexture = timerTexture[0];
		changeTime = 0;

		// Ten ticks at 1.5, 3 … 15 s line up with the texture changes below. WaitForSeconds uses
		// scaled time, so a pause with timeScale 0 also holds the ticks.
		for (int i=0; i<10; i++) {
			yield return new WaitForSeconds(1.5f);
			Instantiate (timerSound, transform.position, transform.rotation);
				}
	}
	
	// Update is called once per frame
	public void FixedUpdate () {
		// FixedUpdate does not run while timeScale is 0, so Pause freezes the countdown.
		changeTime += Time.fixedDeltaTime;
		
		// Uses the same override pattern as ChangeTexture: the last passed threshold wins, so the
		// index is the number of whole 1.5 s steps passed. At 7.6 s that gives texture 5, and
		// timerTexture needs eleven entries.
		if (changeTime > 0) {
			GetComponent<Renderer>().material.mainTexture = timerTexture[0];
		}
		if (changeTime > 1.5f) {
			GetComponent<Renderer>().material.mainTexture = timerTexture[1];
		}
		if (changeTime > 3f) {
			GetComponent<Renderer>().material.mainTexture = timerTexture[2];
		}
		if (changeTime > 4.5f) {
			GetComponent<Renderer>().material.mainTexture = timerTexture[3];
		
		}
		if (changeTime > 6f) {
			GetComponent<Renderer>().material.mainTexture = timerTexture[4];
		}
		if (changeTime > 7.5f) {
			GetComponent<Renderer>().material.mainTexture = timerTexture[5];
		}
		if (changeTime > 9f) {
			GetComponent<Renderer>().material.mainTexture = timerTexture[6];
		}
		if (changeTime > 10.5f) {
			GetComponent<Renderer>().material.mainTexture = timerTexture[7];
		}
		if (changeTime > 12f) {
			GetComponent<Renderer>().material.mainTexture = timerTexture[8];
		}
		if (changeTime > 13.5f) {
			GetComponent<Renderer>().material.mainTexture = timerTexture[9];
		}
		if (changeTime > 15f) {
			GetComponent<Renderer>().material.mainTexture = timerTexture[10];
		
		}
		// This fires half a second after the last texture (at 15 s), which gives the final frame
		// time to show, unless the level is already complete.
		if (changeTime > 15.5f && mainControllerCollide.isGameComplete == false) {
		mainControllerCollide.isLevelFailed = true;
		
				}
		}

}
[System.Serializable]
public class DestroyJunk : MonoBehaviour {
	
	
	
	public GameObject BulletPrefab;



	// Use this for initialization
	public void Start () {
           
		// Takes the static count mainController last stored when a level completed; in the first
		// scene of a run it still holds the int default 0, so nothing is spawned.
		var junkCount = mainController.junkLeft;

		for(int i = 0; i < junkCount; i++){
			print("Creating enemy number: " + (i));
			Instantiate(BulletPrefab, transform.position, transform.rotation);
		}

	}
	
	// Update is called once per frame
	public void Update () {
	
		if (mainControllerCollide.isGameComplete == true) {


			var findMoveableObjects = GameObject.FindGameObjectsWithTag("Destroyable");	


		}
	}
}
[System.Serializable]
public class FlyBotAnim : MonoBehaviour {
	
	public GameObject flyBot;
	// Use this for initialization
	public void Start () {
	}
	
	// Update is called once per frame
	public void Update () {
		// Only ever shows the object; nothing here hides it again before the scene changes.
		if (mainControllerCollide.isGameComplete == true) {
			flyBot.gameObject.SetActive (true);
		}
		
	}
}
[System.Serializable]
public class ForceToFixtroid : MonoBehaviour {
	
	public float thrust;

	public Rigidbody rb;
	// Use this for initialization
	public void Start () {
	// Replaces any Rigidbody assigned in the inspector with this object's own, which must be
	// present for FixedUpdate.
	rb = GetComponent<Rigidbody>();

	}
	
	// Update is called once per frame
	public void FixedUpdate () {
		if (mainControllerCollide.isGameComplete == true) {

			// Applied every physics step in the default force mode, so the push along the object's
			// local up is continuous and its effect grows with thrust and shrinks with mass.
			rb.AddForce(transform.up * thrust);

				}

	}
}

[System.Serializable]
public class GuidedMissile : MonoBehaviour {
	
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {

		// FindGameObjectWithTag returns a single tagged object, so when the current target is
		// destroyed the next frame picks another one.
		GameObject targetObject = GameObject.FindGameObjectWithTag("Destroyable");

		// Each frame moves a Time.deltaTime fraction along a spherical arc about the world origin
		// toward the first object tagged Destroyable, while one is left.
		if (targetObject == null) return;
		// At 60 fps the fraction is about 0.017, so each frame covers under 2% of what remains and
		// the missile closes in ever more slowly, with no fixed arrival time.
		transform.position = Vector3.Slerp(transform.position, targetObject.transform.position, Time.deltaTime);

		
	}
}
/// <summary>
/// Handles menu-scene input: Escape quits, and a click loads a scene or opens a page depending on
/// the tag of the collider under the mouse.
/// </summary>
[System.Serializable]
public class MenuScript : MonoBehaviour {
	
	
	
	// Update is called once per frame
	public void Update () {
	

		// Application.Quit closes a built player; in the editor it has no effect.
		if (Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();

		}


		// User presses the left mouse button
		if (Input.GetMouseButtonDown(0)) {
			RaycastHit hit = new RaycastHit();
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);        
			// test to see if the mouse click is a hit to the object
			if (Physics.Raycast(ray, out hit)) {
				
				// The first three tags form one else-if chain and the two link tags are tested
				// separately, but a collider has one tag, so at most one branch runs per click.
				if (hit.collider.tag == "PlayButton"){
					
					Application.LoadLevel("GrinBots1");

				}
				else if (hit.collider.tag == "BackButton"){
					
					Application.LoadLevel("SplashScreen");
					
				}
				else if (hit.collider.tag == "NextButton"){
					
					// Loads by build index, so it depends on the order of scenes in the build
					// settings.
					Application.LoadLevel(Application.loadedLevel+1);
					
				}
                if (hit.collider.tag == "WebLink"){
					
					Application.OpenURL("http://www.gamesite.example");
					
				}
                if (hit.collider.tag == "FacebookLink"){
					
					Application.OpenURL("https://www.facebook.com/ExamplePage");
					
				}
			}
		}
	}
}
/// <summary>
/// Toggles the game between frozen and running when the object tagged Pause is clicked, swapping
/// its icon to match.
/// </summary>
[System.Serializable]
public class Pause : MonoBehaviour {
	
	[System.NonSerialized]
	public static bool isPaused;
		
	public Texture playTexture;
	
	public Texture pauseTexture;
	
	// Use this for initialization
	public void Start () {
		
		isPaused= false;
	}
	
	// Update is called once per frame
	public void Update () {
		// User presses the left mouse button
		if (Input.GetMouseButtonDown(0)) {
			RaycastHit hit = new RaycastHit();
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);        
			// test to see if the mouse click is a hit to the object
			if (Physics.Raycast(ray, out hit, 10000)) {
			// While running, the icon shows pauseTexture; a click freezes time and shows
			// playTexture, and the next click reverses both.
			if (hit.collider.tag == "Pause" && !isPaused) {
					
				GameObject PauseControl = GameObject.FindGameObjectWithTag("Pause");
						
				PauseControl.gameObject.GetComponent<Renderer>().material.SetTexture("_MainTex", playTexture);	
				
				// Stops physics steps and scaled time, which halts CountTimer's countdown and
				// falling pieces alike.
				Time.timeScale = 0;
				isPaused = true;

			} 
		else if (hit.collider.tag == "Pause" && isPaused == true) {

				GameObject PauseControl = GameObject.FindGameObjectWithTag("Pause");	
				PauseControl.gameObject.GetComponent<Renderer>().material.SetTexture("_MainTex", pauseTexture);	

				Time.timeScale = 1;
				isPaused = false;
				}

			}

		}

		
	}
}
/// <summary>
/// Turns clicks on the in-level buttons into scene loads: reload, next, menu, info or settings,
/// chosen by the tag hit.
/// </summary>
[System.Serializable]
public class Refresh : MonoBehaviour {

	[System.NonSerialized]
	public static bool gameRefreshed;

	// Use this for initialization
	public void Start () {
				


	}
	
	// Update is called once per frame
	public void Update () {

					
					// Clicks on these buttons are ignored while paused; Pause keeps handling its
					// own button.
					if (Pause.isPaused) return;

					GameObject RefreshLevel = GameObject.FindGameObjectWithTag("Refresh");
					

					if(Input.GetMouseButtonDown(0)) {
						RaycastHit hit = new RaycastHit();
						Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);        
						// test to see if the mouse click is a hit to the object
						if (Physics.Raycast(ray, out hit, 10000)) {
							if (hit.collider.tag == "Refresh") {
								// A static field, so it stays true through the reload; nothing in
								// this class clears it.
								gameRefreshed = true;
								Application.LoadLevel(Application.loadedLevel);
							}
							if (hit.collider.tag == "Next") {
								
								Application.LoadLevel(Application.loadedLevel+1);
								
							}
                            if (hit.collider.tag == "Menu") {
                                
								Application.LoadLevel("SplashScreen");
                                
							}
							if (hit.collider.tag == "info") {
								
								Application.LoadLevel("info");
								
							}
							if (hit.collider.tag == "Settings") {
								
								Application.LoadLevel("Settings");
							}		
						}
					}
	}
}
/// <summary>
/// Shows and toggles the music setting stored under the PlayerPrefs key "Music".
/// </summary>
[System.Serializable]
public class SettingsScript : MonoBehaviour {

	
	[System.NonSerialized]
		public static bool soundMute;

	public GameObject soundCheck;

	public Texture onTexture;
	
	public Texture offTexture;



	// Use this for initialization
	public void Start () {
		BGSound.musicStatus = PlayerPrefs.GetString("Music");
	}

	// Update is called once per frame
	public void Update () {
		BGSound.musicStatus = PlayerPrefs.GetString("Music");
		GameObject muteButton = GameObject.FindWithTag("Mute");
		
		

		// The icon follows the stored value: offTexture for "Pause", onTexture for an empty value.
		if (BGSound.musicStatus == "Pause" ) {
			muteButton.gameObject.GetComponent<Renderer>().material.SetTexture("_MainTex", offTexture);
		} else if (BGSound.musicStatus == "") {
			muteButton.gameObject.GetComponent<Renderer>().material.SetTexture("_MainTex", onTexture);	

		}else if (BGSound.musicStatus == "") {

			muteButton.gameObject.GetComponent<Renderer>().material.SetTexture("_MainTex", onTexture);	
		}


		
		// User presses the left mouse button
		
		
		if (Input.GetMouseButtonUp(0)) {
			
			
			
			// Acts on mouse release rather than press. The toggle below compares against the value
			// read at the top of this same Update, so one click flips the stored setting once,
			// from empty to "Pause" or back.
			RaycastHit hit = new RaycastHit();
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);        
			// test to see if the mouse click is a hit to the object
			if (Physics.Raycast(ray, out hit, 10000)) {
				if (hit.collider.tag == "Mute" && BGSound.musicStatus == "") {
					soundMute = true;
					
					
					// Once written to PlayerPrefs, BGSound picks it up on its next Update;
					// soundMute only mirrors the setting for other code.
					PlayerPrefs.SetString("Music", "Pause");
					

					
				} else if (hit.collider.tag == "Mute" && BGSound.musicStatus == "Pause") {
					
					soundMute = false;
					
					PlayerPrefs.SetString("Music","");
				}		
				
			}
		}
		
	}
}

/// <summary>
/// Start clears timesUp and hides the replay and next buttons until other code shows them.
/// </summary>
[System.Serializable]
public class TimerBar : MonoBehaviour {

	
	public Slider healthBarSlider;
	
	public GameObject replayButton;
	

	public GameObject nextButton;

	public Text timesUpText;

	public Text hurray;

	[System.NonSerialized]
	public static bool timesUp;
	
	// Use this for initialization
	public void Start () {
		timesUp = false;
		replayButton.gameObject.SetActive(false);
		nextButton.gameObject.SetActive(false);



	}

}
/// <summary>
/// Removes this object when clicked or hit by a bullet, spawning a sound or an effect at its
/// position.
/// </summary>
[System.Serializable]
public class clickDestroy : MonoBehaviour {


	public Transform dieEffectsPrefab;

	public int addPoint;


	public Transform destroySound;


	public void OnMouseDown (){
		// Destroy takes effect at the end of the frame, so the position and rotation read on the
		// next line are still this object's.
		Destroy (gameObject);
		Instantiate (destroySound, transform.position, transform.rotation);
		addPoint += 1;



	}

	public void Die(){
		Instantiate (dieEffectsPrefab, transform.position, transform.rotation);
		Destroy (gameObject);

	}

	// Update is called once per frame
	public void Update () {
	
	}

	public void Start () {
		addPoint = 10;
	
	}

	public void OnCollisionEnter(Collision col){
		// Instantiate keeps the prefab name and appends "(Clone)", so spawned bullets match only
		// if the prefab's own name starts with "Bullet".
		if (col.gameObject.name.StartsWith("Bullet")){
			Destroy(gameObject);
		}
	}
}
/// <summary>
/// On a click removes itself and pushes every nearby rigidbody away from its position.
/// </summary>
[System.Serializable]
public class dynamite : MonoBehaviour {

	public float radius = 5.0f;
	public float power = 10.0f;

	public void Die() {
	}


	public void OnMouseDown ()
	{
		Destroy (gameObject);
		Vector3 explosionPos = transform.position;
		// Destroy is deferred, so this object's own collider can still be returned. A Rigidbody
		// with several colliders in range receives the force once per collider.
		Collider[] cols = Physics.OverlapSphere(explosionPos,radius);

		foreach(Collider col in cols){
			// Skips entries that already compare as destroyed.
			if(!col)
				continue;

			// AddExplosionForce weakens with distance and gives nothing beyond radius; the upwards
			// modifier of 3 aims the push as if the centre were 3 units lower, throwing bodies
			// upward.
			if(col.GetComponent<Rigidbody>())
				col.GetComponent<Rigidbody>().AddExplosionForce(power,explosionPos,radius,3.0f);
		}
	}
}
/// <summary>
/// Swaps the head texture to a closed-eye frame at random intervals and back after a short hold.
/// </summary>
[System.Serializable]
public class eyeBlink : MonoBehaviour {
	
	
	public Texture2D[] headTexture;
	
	
	public float i;
	
	public float timeBlink;

	public float stayBlink;
	
	public float changeEye;

	public bool isBlink;

	// Use this for initialization
	public void Start () {
		i = 0;
		GetComponent<Renderer>().material.mainTexture = headTexture[0];
		isBlink = false;

		// The int overload excludes its maximum, so the first wait is a whole number from 2 to 9.
		timeBlink = UnityEngine.Random.Range(2,10);
		
	}
	
	// Update is called once per frame
	public void Update () {
		if (isBlink == false) {
			// Like the other counters, adds the fixed step per rendered frame, so timing depends
			// on frame rate.
			i += Time.fixedDeltaTime;
						}
		else if (isBlink == true){

			stayBlink += Time.fixedDeltaTime;
		
				}
		
		changeEye = i;
		// With timeBlink 3 and 0.02 per frame, i passes 3 after about 150 frames. The eyes close
		// and i restarts, and they reopen once stayBlink passes 0.2, about 11 frames later.
		if (changeEye > timeBlink) {
			GetComponent<Renderer>().material.mainTexture = headTexture[1];
			
			isBlink = true;
			i = 0;
			// Later waits use the float overload, which includes both ends, from 0.2 to 4.5.
			timeBlink = UnityEngine.Random.Range(0.2f,4.5f);
	}
		if (stayBlink > 0.2f) {
			GetComponent<Renderer>().material.mainTexture = headTexture[0];
			isBlink = false;
			stayBlink=0;
				}
		
	}

	public void blinkStay () {

		if (stayBlink > 1f) {
			changeEye = 0;
			stayBlink = 0;
			print("............");
						}


	}
}
[System.Serializable]
public class levelFailed : MonoBehaviour {


	public void OnCollisionStay (Collision other)  {
		// An object carries one tag, so this holds only for contact with parts2; the two negated
		// tests are then always true.
		if (!other.gameObject.CompareTag("parts0") && !other.gameObject.CompareTag("parts1") && other.gameObject.CompareTag("parts2")){
			mainControllerCollide.isLevelFailed = true;
		}
		
		
	}
	
}
/// <summary>
/// Loads the named scene delay seconds after Start; Invoke finds Load by name, so the string must
/// match the method.
/// </summary>
[System.Serializable]
public class loadMenu : MonoBehaviour {
	public string level = "SplashScreen";
	public int delay = 3;
	
	public void  Load (){
		Application.LoadLevel (level);
	}
	
	public void Start (){
		Invoke ("Load", delay);
	}
}
/// <summary>
/// Runs level flow on the static flags: it reloads on failure and on completion clears junk and
/// swaps the visible buttons.
/// </summary>
[System.Serializable]
public class mainController : MonoBehaviour {

	[System.NonSerialized]
	public static int levelNumber;

	[System.NonSerialized]
	public static bool MenuInvoked;

    public GameObject junkDestroyEffect;


    [System.NonSerialized]
    public static int junkLeft;

    public GameObject greenLeaf;
	
	public GameObject clearBot;

	public GameObject pauseButton;

	public GameObject refreshButton;



    public void Start ()
	{
		greenLeaf.SetActive (false);
		clearBot.SetActive(false);
		pauseButton.SetActive(true);
		refreshButton.SetActive(true);
	}

	// Update is called once per frame
	public void Update () {

		if (Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
			
		}


        // The reload only ends the failure because mainControllerCollide.Start in the new scene
        // sets the static isLevelFailed back to false.
        if (mainControllerCollide.isLevelFailed == true) {

				 print (mainControllerCollide.isLevelFailed);
                 Application.LoadLevel(Application.loadedLevel);
						
						}
		// Runs every frame while complete. With five junk objects, the first frame stores 5 in
		// junkLeft, spawns five effects and destroys them; later frames find none unless new
		// objects get the tag, and store 0.
		if (mainControllerCollide.isGameComplete == true) {

			GameObject[] moveableObjects = GameObject.FindGameObjectsWithTag("Destroyable");
			mainController.junkLeft = moveableObjects.Length;
			greenLeaf.SetActive (true);
            clearBot.SetActive(true);
			pauseButton.SetActive(false);
			refreshButton.SetActive(false);
			


			
			foreach (GameObject moveableObject in moveableObjects) {
                Instantiate(junkDestroyEffect, moveableObject.transform.position, moveableObject.transform.rotation);
						Destroy (moveableObject);
			}
						}


	}
}
/// <summary>
/// Keeps the shared level state: three placed-piece flags, their slots, and the complete and failed
/// flags that the other scripts read and set.
/// </summary>
[System.Serializable]
public class mainControllerCollide : MonoBehaviour {

	//pick up
	[System.NonSerialized]
	public static bool parts0Active;
	
	[System.NonSerialized]
	public static bool parts1Active;
	
	[System.NonSerialized]
	public static bool parts2Active;

	/// <summary>
	/// Slot i is true once piece i counts as placed; entries are untyped, which is why the
	/// collision scripts compare them with object.Equals.
	/// </summary>
	[System.NonSerialized]
	public static UnityScript.Lang.Array collideItemArray = new UnityScript.Lang.Array();
	
	[System.NonSerialized]
	public static bool isGameComplete;

	[System.NonSerialized]
	public static bool isLevelFailed;
		
    [System.NonSerialized]
    public static float centerPositionX;
    
    [System.NonSerialized]
    public static float centerPositionY;

	public GameObject RocketPrefab;

	public GameObject objTopPrefab;

	public GameObject objMidPrefab;
	
	public GameObject objBotPrefab;
	
	public int addPoint;
	
	public bool addPointBool;
	
	public bool moveUpGrinbot;
	
	public GameObject finishEffect;
	
	public GameObject tailEffect;

	public float launchTime;

	
	
	
	// Use this for initialization
	public void Start () {
		parts0Active = false;
		parts1Active = false;
		parts2Active = false;


	// Awake runs before any Start, so the entries it pushes exist when these assignments run.
	collideItemArray[0] = false; 
	collideItemArray[1] = false; 
	collideItemArray[2] = false; 

		moveUpGrinbot = false;


		isGameComplete = false;
		isLevelFailed = false;	

        // Integer division happens before the float conversion, so a width of 1025 gives 512, not
        // 512.5.
        centerPositionX = Screen.width/2;
        centerPositionY = Screen.height / 2;
        
		tailEffect.SetActive(false);
		
		
	}
	
	// Update is called once per frame
	public void Update () {
		GameObject rocketParent = GameObject.FindWithTag("GrinBot");
		GameObject factory = GameObject.FindWithTag("Factory");
		
		// The three flags are set only by the parts collision scripts, and Start clears them.
		if (parts0Active == true && parts1Active == true && parts2Active == true) {
						isGameComplete = true;

						GameObject parts0 = GameObject.FindWithTag("parts0");
						Destroy(parts0);
						
						GameObject parts1 = GameObject.FindWithTag("parts1");
						Destroy(parts1);
						
						GameObject parts2 = GameObject.FindWithTag("parts2");
						Destroy(parts2);


					}

		if (isGameComplete == true) {
			// moveUpGrinbot limits this to one frame: it spawns the finish effect and puts the bot
			// at the factory's x and 2 units above its y, keeping its z.
			if (moveUpGrinbot == false ) {

				Instantiate(finishEffect, factory.transform.position, factory.transform.rotation);
			
				Vector3 grinbotPosition = rocketParent.transform.position;
				grinbotPosition.x = factory.transform.position.x;
				rocketParent.transform.position = grinbotPosition;
		
				grinbotPosition = rocketParent.transform.position;
				grinbotPosition.y = factory.transform.position.y +2;
				rocketParent.transform.position = grinbotPosition;

				moveUpGrinbot = true;
				}
		
			}	
		// Starts once ChangeTexture's sequence passes its midpoint; the bot then rises 10 units
		// per second along world up with its tail effect shown.
		if (moveUpGrinbot == true && ChangeTexture.startLaunch == true) {
			rocketParent.transform.Translate(0, Time.deltaTime * 10, 0,Space.World);
				
						
			tailEffect.SetActive(true);
						}
	

		
	}

	/// <summary>
	/// Creates slots 0 to 2 in the shared array before Start assigns them.
	/// </summary>
	public void Awake () {
		collideItemArray.push(false);
		collideItemArray.push(false);
		collideItemArray.push(false);
	}
}
/// <summary>
/// Marks piece 0 placed when it rests on the factory, or on piece 1 or 2 after that piece is
/// placed. With piece 1 on the factory, piece 0 landing on it sets slot 0, and piece 2 landing on
/// piece 0 completes the set.
/// </summary>
[System.Serializable]
public class parts0Collision : MonoBehaviour {

	public void OnCollisionStay (Collision other) {

		if (object.Equals(mainControllerCollide.collideItemArray[0], false)){
			
			if (other.gameObject.CompareTag("Factory")){	
				
				mainControllerCollide.parts0Active = true;
				
				mainControllerCollide.collideItemArray[0] = true;

                print("parts0Active");
				
				
			} 
			
			// Resting on another piece counts only after that piece's own slot is true, so a stack
			// must be built upward from the factory.
			if (other.gameObject.CompareTag("parts2") && object.Equals(mainControllerCollide.collideItemArray[2], true)){	
				
				mainControllerCollide.parts0Active = true;
				
				mainControllerCollide.collideItemArray[0] = true;
                
                print("parts0Active");
				
				
			}	
			
			if (other.gameObject.CompareTag("parts1") && object.Equals(mainControllerCollide.collideItemArray[1], true)){	
				
				mainControllerCollide.parts0Active = true;
				
				mainControllerCollide.collideItemArray[0] = true;
                
                print("parts0Active");
				
				
			}	
				}
		
		// Checked even after the piece is placed: touching the floor before completion clears its
		// slot and fails the level.
		if (other.gameObject.CompareTag("Floor") && mainControllerCollide.isGameComplete == false){
			
			mainControllerCollide.collideItemArray [0] = false;
			
			mainControllerCollide.isLevelFailed = true;
			
			print ("Level Failed");
		}	
	}
}
/// <summary>
/// Same placement and floor rules as parts0Collision, for slot 1 and the flag parts1Active.
/// </summary>
[System.Serializable]
public class parts1Collision : MonoBehaviour {

	public void OnCollisionStay (Collision other) {
		
		
		if (object.Equals(mainControllerCollide.collideItemArray[1], false)){
			
			if (other.gameObject.CompareTag("Factory")){	
				
				mainControllerCollide.parts1Active = true;
				
				mainControllerCollide.collideItemArray[1] = true;
				
				print ("parts1Active");
				
				
			} 
			
			if (other.gameObject.CompareTag("parts2") == true && object.Equals(mainControllerCollide.collideItemArray[2], true)){	
				
				mainControllerCollide.parts1Active = true;
				
				mainControllerCollide.collideItemArray[1] = true;
				
                print("parts1Active");
				
				
			}
			
			if (other.gameObject.CompareTag("parts0") == true && object.Equals(mainControllerCollide.collideItemArray[0], true)){	
				
				mainControllerCollide.parts1Active = true;
				
				mainControllerCollide.collideItemArray[1] = true;
				
				print ("parts1Active");
				
				
			}	
		}
		
		if (other.gameObject.CompareTag("Floor") && mainControllerCollide.isGameComplete == false){
			
			mainControllerCollide.collideItemArray [1] = false;
			
			mainControllerCollide.isLevelFailed = true;
			
			print ("Level Failed");
		}	
	}
}
/// <summary>
/// Same placement and floor rules as parts0Collision, for slot 2 and the flag parts2Active.
/// </summary>
[System.Serializable]
public class parts2Collision : MonoBehaviour {

	public void OnCollisionStay (Collision other) {
		
		
		if (object.Equals(mainControllerCollide.collideItemArray[2], false)){
			
			if (other.gameObject.CompareTag("Factory")){	
				
				mainControllerCollide.parts2Active = true;
				
				mainControllerCollide.collideItemArray[2] = true;
				
				print ("parts2Active");
				
				
			} 
			
			if (other.gameObject.CompareTag("parts1") == true && object.Equals(mainControllerCollide.collideItemArray[1], true)){	
				
				mainControllerCollide.parts2Active = true;
				
				mainControllerCollide.collideItemArray[2] = true;
				
                print("parts2Active");
				
				
			}
			
			if (other.gameObject.CompareTag("parts0") == true && object.Equals(mainControllerCollide.collideItemArray[0], true)){	
				
				mainControllerCollide.parts2Active = true;
				
				mainControllerCollide.collideItemArray[2] = true;
				
				print ("parts2Active");
				
				
			}	
		}
		
		if (other.gameObject.CompareTag("Floor") && mainControllerCollide.isGameComplete == false){
			
			mainControllerCollide.collideItemArray [2] = false;
			
			mainControllerCollide.isLevelFailed = true;
			
			print ("Level Failed");
		}	
	}
}
/// <summary>
/// Start hides the renderer of the object named RocketLaunch, found by name rather than taken from
/// this component.
/// </summary>
[System.Serializable]
public class rocketLaunch : MonoBehaviour {
	
	#region SpriteAnimation
	
	// Update is called once per frame
	public void Update () {
				
		}
	
	public void Start () {
				GameObject rocketLaunch = GameObject.Find("RocketLaunch");
		rocketLaunch.GetComponent<Renderer>().enabled = false;
	
		}
	
	
	#endregion
}

/// <summary>
/// Animates a sprite sheet by moving the material's texture offset and scale to one grid cell at a
/// time.
/// </summary>
[System.Serializable]
public class spriteAnim : MonoBehaviour {
    /// <summary>
    /// Grid size of the sheet; colNumber and rowNumber shift the first cell, totalCells sets how
    /// many cells loop, and fps sets cells per second.
    /// </summary>
    public int colCount =  4;
	public int rowCount =  4;
	
	public int rowNumber = 0; //Zero Indexed
	public int colNumber = 0; //Zero Indexed
	
	public int totalCells = 4;
	public int fps = 10;
	
	public Vector2 offset;
	
	// Update is called once per frame
	public void Update () {
		
		// Passes the inspector fields every frame; the index comes from global Time.time, so
		// instances with the same settings stay in step.
		SetSpriteAnimation(colCount,rowCount,rowNumber,colNumber,totalCells,fps);
		
	}
	
	public void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps){
		// Calculate index
		int index = (int)(Time.time * fps);
		// Repeat when exhausting all cells
		index = index % totalCells;
		
		// Size of every cell
		float sizeX = 1.0f / colCount;
		float sizeY = 1.0f / rowCount;
		Vector2 splitSize = new Vector2(sizeX,sizeY);
		
		// split into horizontal and vertical index
		int uIndex = index % colCount;
		// With a 4x4 grid, totalCells 8, fps 10 and Time.time 0.75, index is 7, uIndex 3 and
		// vIndex 1, so offset is (0.75, 0.5) and scale (0.25, 0.25). A colCount or totalCells of 0
		// makes the modulo throw DivideByZeroException.
		int vIndex = index / colCount;
		
		// build UV point
		// Because Y is inverted, so we need to -1
		offset = new Vector2((uIndex+colNumber) * splitSize.x, (1.0f - splitSize.y) - (vIndex+rowNumber) * splitSize.y);
		
		// Set Value to Material
		GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
		// Scaling to one cell's size shows a single cell; reading Renderer.material gives this
		// renderer its own material copy, so other objects sharing the material are unaffected.
		GetComponent<Renderer>().material.SetTextureScale("_MainTex",splitSize);
	}
}
