// The start: where the engine would load the game, this does the engine's and the player's part.
// It builds each scene from the scripts, with blank placeholder textures and boxes, and reads the
// player's actions from standard input: click NAME, key NAME, wait SECONDS, show.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Game {
	/// <summary>
	/// Builds an object at (x, y, 0) whose Renderer shows a placeholder texture named after it. The
	/// w by h by 1 Collider is added only when w is positive, so with a zero width, clicks and
	/// contacts never reach the object. A prefab stays out of Engine.objects, so Find and messages
	/// pass it over.
	/// </summary>
	public static GameObject Make(string name, string tag, float x, float y, float w, float h, bool prefab = false) {
		GameObject g = new GameObject(name, prefab);
		g.tag = tag;
		g.transform.position = new Vector3(x, y, 0);
		g.AddComponent<Renderer>().material.mainTexture = new Texture2D(name);
		if (w > 0) g.AddComponent<Collider>().size = new Vector3(w, h, 1);
		return g;
	}

	/// <summary>
	/// The Rigidbody makes Physics.Step move the object under gravity and let it land on the top it
	/// reaches.
	/// </summary>
	static GameObject Body(string name, string tag, float x, float y, float w, float h) {
		GameObject g = Make(name, tag, x, y, w, h);
		g.AddComponent<Rigidbody>();
		return g;
	}

	static GameObject Button(string name, float x, float y) {
		GameObject g = Make(name, name, x, y, 1.5f, 1);
		// Moved to z -2 after Make, so its box starts 7.5 ahead of the camera at z -10. That is
		// nearer than any object at z 0 (9.5 ahead), so a click ray over both hits the button.
		g.transform.position = new Vector3(x, y, -2);
		return g;
	}

	static GameObject Sound(string name) {
		GameObject g = Make(name, "Untagged", 0, 0, 0, 0, true);
		g.AddComponent<AudioSource>();
		return g;
	}

	static Texture2D[] Textures(string name, int count) {
		Texture2D[] t = new Texture2D[count];
		// Names run from name0 up: Textures("Timer", 11) gives Timer0 to Timer10.
		for (int i = 0; i < count; i++) t[i] = new Texture2D(name + i);
		return t;
	}

	static void View() {
		// With the camera at (0, 4, -10) and a 1024 by 768 screen, the world point (x, y) maps to
		// screen (x + 512, y + 380), which Do uses to aim clicks.
		Make("Main Camera", "MainCamera", 0, 4, 0, 0).AddComponent<Camera>().transform.position = new Vector3(0, 4, -10);
	}

	static void Menu() {
		View();
		GameObject music = Make("BGSound", "BGSound", 0, 0, 0, 0);
		music.AddComponent<AudioSource>();
		music.AddComponent<BGSound>();
		Make("Menu", "Untagged", 0, 0, 0, 0).AddComponent<MenuScript>();
		Button("PlayButton", 0, 6);
		Button("NextButton", 0, 4);
		Button("WebLink", -3, 2);
		Button("FacebookLink", 3, 2);
	}

	static void Info() {
		View();
		Make("Info", "Untagged", 0, 4, 0, 0).AddComponent<loadMenu>();
	}

	static void Settings() {
		View();
		SettingsScript s = Button("Mute", 0, 5).AddComponent<SettingsScript>();
		s.onTexture = new Texture2D("SoundOn");
		s.offTexture = new Texture2D("SoundOff");
		Button("BackButton", 0, 2).AddComponent<MenuScript>();
	}

	// Three junk hold the parts over the factory, one under each; two more lie on the floor.
	static void Level() {
		View();
		Make("Factory", "Factory", 0, 0.5f, 3, 1);
		Make("Floor", "Floor", 0, -0.5f, 100, 1);
		Make("LevelFailed", "Untagged", -4.25f, 0.5f, 5.5f, 1).AddComponent<levelFailed>();
		GameObject sound = Sound("JunkSound");
		GameObject effect = Make("JunkEffect", "Untagged", 0, 0, 0, 0, true);
		float[] junk = { 0, 1.25f, 0, 2.75f, 0, 4.25f, 6, 0.25f, 7.5f, 0.25f };
		for (int i = 0; i < 5; i++) {
			clickDestroy c = Body("Junk" + (i + 1), "Destroyable", junk[2 * i], junk[2 * i + 1], 1, 0.5f).AddComponent<clickDestroy>();
			c.destroySound = sound.transform;
			c.dieEffectsPrefab = effect.transform;
		}
		// The stack fits edge to edge: Junk1 spans y 1 to 1.5 on the factory's top at 1, then
		// parts2 runs 1.5 to 2.5, Junk2 to 3, parts1 to 4, Junk3 to 4.5 and parts0 to 5.5. So each
		// body lands at once where it starts.
		Body("parts2", "parts2", 0, 2, 1, 1).AddComponent<parts2Collision>();
		Body("parts1", "parts1", 0, 3.5f, 1, 1).AddComponent<parts1Collision>();
		Body("parts0", "parts0", 0, 5, 1, 1).AddComponent<parts0Collision>();
		// Of the level's bodies, only Junk2 (about 1.01 away) and parts2 (about 1.17 away) have
		// centres within the 1.25 radius of this point.
		dynamite d = Make("Dynamite", "Untagged", 1, 2.6f, 0.5f, 0.5f).AddComponent<dynamite>();
		d.radius = 1.25f;
		d.power = 6000;

		GameObject tail = Make("TailEffect", "Untagged", 8, 3, 0, 0);
		tail.AddComponent<spriteAnim>();
		Make("GrinBot", "GrinBot", 8, 5, 0, 0).AddComponent<eyeBlink>().headTexture = Textures("Eye", 2);
		Make("RocketLaunch", "Untagged", 8, 4, 0, 0).AddComponent<rocketLaunch>();
		GameObject fixtroid = Body("ChangeTexture", "Untagged", 5, 6, 1, 1);
		// Without gravity the body keeps still until a force reaches it; Physics.Step still
		// applies forces.
		fixtroid.GetComponent<Rigidbody>().useGravity = false;
		fixtroid.AddComponent<ChangeTexture>().fixtroidTextures = Textures("Fixtroid", 4);
		fixtroid.AddComponent<ForceToFixtroid>().thrust = 20;
		GameObject flyBot = Make("flyBot", "Untagged", -8, 6, 0, 0);
		// Inactive, so Live(), Find, physics and messages all pass it over until it is set active.
		flyBot.SetActive(false);
		Make("FlyBotAnim", "Untagged", -8, 5, 0, 0).AddComponent<FlyBotAnim>().flyBot = flyBot;
		CountTimer timer = Make("Timer", "Untagged", 8, 9, 0, 0).AddComponent<CountTimer>();
		timer.timerTexture = Textures("Timer", 11);
		timer.timerSound = Sound("Tick").transform;

		GameObject controller = Make("GameController", "Untagged", 0, 0, 0, 0);
		Pause pause = controller.AddComponent<Pause>();
		pause.playTexture = new Texture2D("Play");
		pause.pauseTexture = new Texture2D("Pause");
		controller.AddComponent<Refresh>();
		mainController main = controller.AddComponent<mainController>();
		main.pauseButton = Button("Pause", -8, 9);
		main.refreshButton = Button("Refresh", -6, 9);
		Button("Menu", -4, 9);
		Button("info", -2, 9);
		Button("Settings", 0, 9);
		main.greenLeaf = Button("Next", 2, 9);
		main.junkDestroyEffect = Make("JunkDebris", "Destroyable", 0, 0, 0, 0, true);
		main.clearBot = Make("clearBot", "Untagged", 4, 9, 0, 0);
		GameObject bullet = Make("Bullet", "Untagged", 0, 0, 0.5f, 0.5f, true);
		bullet.AddComponent<GuidedMissile>();
		main.clearBot.AddComponent<DestroyJunk>().BulletPrefab = bullet;
		mainControllerCollide collide = controller.AddComponent<mainControllerCollide>();
		collide.finishEffect = Make("FinishEffect", "Untagged", 0, 0, 0, 0, true);
		collide.tailEffect = tail;

		TimerBar bar = Make("TimerBar", "Untagged", 6, 9, 0, 0).AddComponent<TimerBar>();
		bar.replayButton = Make("ReplayButton", "Untagged", 5, 7, 0, 0);
		bar.nextButton = Make("NextLevelButton", "Untagged", 7, 7, 0, 0);
		bar.healthBarSlider = bar.gameObject.AddComponent<Slider>();
		bar.timesUpText = bar.gameObject.AddComponent<Text>();
		bar.hurray = bar.gameObject.AddComponent<Text>();
	}

	static void Scene(string name, Action build) {
		Engine.AddScene(name, () => {
			// This printed line is what the tests count to see how often a scene was loaded.
			Console.WriteLine("load " + name);
			build();
		});
	}

	public static void Begin() {
		// Reset clears objects, jobs, scenes, contacts, saved settings, time and quit, so Begin
		// can run again, as every test does, from a fresh start.
		Engine.Reset();
		// Registration order fixes each scene's index for Application.LoadLevel(int) and
		// loadedLevel: SplashScreen 0, GrinBots1 1, GrinBots2 2, info 3, Settings 4.
		Scene("SplashScreen", Menu);
		Scene("GrinBots1", Level);
		Scene("GrinBots2", Level);
		Scene("info", Info);
		Scene("Settings", Settings);
		Engine.Load("SplashScreen");
	}

	public static void Do(string line) {
		// Splits at the first space only, so a name after click may hold spaces, as in click Main
		// Camera.
		string[] word = line.Trim().Split(' ', 2);
		if (word[0] == "click") {
			GameObject g = GameObject.Find(word[1]);
			if (g == null) {
				Console.WriteLine("no " + word[1]);
				return;
			}
			// Aims at the object's centre; the frame's raycast then hits the nearest box covering
			// that point, which may belong to another object in front.
			Input.mousePosition = Camera.main.WorldToScreenPoint(g.transform.position);
			Input.down = true;
			// Press and release take two frames because Frame clears both flags at its end: the
			// first frame sends OnMouseDown, and the second lets GetMouseButtonUp return true.
			Engine.Frame();
			Input.up = true;
			Engine.Frame();
		} else if (word[0] == "key") {
			// Only None and Escape parse, and any other name throws; the key counts for one frame.
			Input.key = Enum.Parse<KeyCode>(word[1]);
			Engine.Frame();
		} else if (word[0] == "wait") {
			// Runs one frame per 0.02 s, rounded, so wait 1.4 runs 70 frames. While timeScale is 0
			// the frames still run but Time.time does not move; the loop stops once something
			// quits.
			for (int i = 0; i < Math.Round(double.Parse(word[1], CultureInfo.InvariantCulture) / 0.02) && !Engine.quit; i++) Engine.Frame();
		} else if (word[0] == "show") {
			Console.WriteLine(FormattableString.Invariant($"{Engine.scene} timeScale {Time.timeScale} Music {PlayerPrefs.GetString("Music")}"));
			foreach (GameObject g in Engine.Live()) {
				Vector3 p = g.transform.position;
				Renderer r = g.GetComponent<Renderer>();
				AudioSource a = g.GetComponent<AudioSource>();
				// A dash stands for no Renderer, a disabled one or no texture; the sound word
				// appears only with an AudioSource.
				string texture = r == null || !r.enabled || r.material.mainTexture == null ? "-" : r.material.mainTexture.name;
				string sound = a == null ? "" : a.isPlaying ? " playing" : " paused";
				Console.WriteLine(FormattableString.Invariant($"  {g.name} {g.tag} ({p.x:0.##}, {p.y:0.##}, {p.z:0.##}) {texture}{sound}"));
			}
		}
	}

	/// <summary>
	/// Reads actions until input ends or Application.Quit sets Engine.quit.
	/// </summary>
	public static void Main() {
		Begin();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Do(line);
	}
}
