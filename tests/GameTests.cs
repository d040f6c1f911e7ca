/*
 * Drives the example game through Game.Do with the same text actions the console start reads, then
 * checks engine fields, live objects, script fields and the captured console output. The
 * constructor points the console at fresh writers and calls Game.Begin, so each test starts at
 * SplashScreen after Engine.Reset. Count and Named read the printed lines and the live objects by
 * name. Assemble clicks the three stacked junk from the bottom up so the parts drop one by one
 * onto the stack.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Every test plays the start's own scenes with the player's actions; the engine's state is shared,
// so the tests stay in this one class and run one at a time.
public class GameTests {
	StringWriter output = new StringWriter();
	StringWriter errors = new StringWriter();

	public GameTests() {
		// Console.SetOut is process-wide, so every later print, including the load lines from
		// Game.Scene, goes into this test's writer.
		Console.SetOut(output);
		Console.SetError(errors);
		Game.Begin();
	}

	void Do(params string[] actions) {
		foreach (string a in actions) Game.Do(a);
	}

	GameObject Find(string name) {
		return GameObject.Find(name);
	}

	string Texture(string name) {
		return Find(name).GetComponent<Renderer>().material.mainTexture.name;
	}

	/// <summary>
	/// Lines are trimmed before the whole-line match, so the indent in show output and a trailing
	/// carriage return do not matter.
	/// </summary>
	int Count(string line) {
		int n = 0;
		foreach (string l in output.ToString().Split('\n')) {
			if (l.Trim() == line) n++;
		}
		return n;
	}

	/// <summary>
	/// Copies made by Instantiate keep their source's name, so they are counted too.
	/// </summary>
	int Named(string name) {
		int n = 0;
		foreach (GameObject g in Engine.Live()) {
			if (g.name == name) n++;
		}
		return n;
	}

	void Assemble() {
		// Removing Junk1 leaves parts2 0.5 above the factory's top; under 9.81 of gravity it lands
		// in about 0.32 s, well inside the 50 frames of wait 1.
		Do("click PlayButton", "click Junk1", "wait 1");
		Assert.True(mainControllerCollide.parts2Active);
		Do("click Junk2", "wait 1");
		Assert.True(mainControllerCollide.parts1Active);
		Do("click Junk3", "wait 1");
	}

	[Fact]
	public void PlayButtonLoadsTheFirstLevel() {
		Do("click PlayButton");
		Assert.Equal("GrinBots1", Engine.scene);
		Assert.NotNull(Find("Factory"));
	}

	[Fact]
	public void MusicLivesOnAcrossLoadsAndFollowsTheMusicSetting() {
		GameObject music = Find("BGSound");
		Do("click PlayButton");
		Assert.Same(music, Find("BGSound"));
		PlayerPrefs.SetString("Music", "Pause");
		// wait 0.02 runs exactly one frame.
		Do("wait 0.02");
		Assert.False(music.GetComponent<AudioSource>().isPlaying);
		PlayerPrefs.SetString("Music", "");
		Do("wait 0.02");
		Assert.True(music.GetComponent<AudioSource>().isPlaying);
		Do("click Menu");
		Assert.Equal(1, Named("BGSound"));
	}

	[Fact]
	public void SettingsMuteTogglesTheMusicAndBackReturnsToTheMenu() {
		Do("click PlayButton", "click Settings");
		Assert.Equal("Settings", Engine.scene);
		Assert.Equal("SoundOn", Texture("Mute"));
		Do("click Mute", "wait 0.02");
		Assert.Equal("Pause", PlayerPrefs.GetString("Music"));
		Assert.False(Find("BGSound").GetComponent<AudioSource>().isPlaying);
		Assert.Equal("SoundOff", Texture("Mute"));
		Do("click Mute", "wait 0.02");
		Assert.Equal("", PlayerPrefs.GetString("Music"));
		Assert.Equal("SoundOn", Texture("Mute"));
		Do("click BackButton");
		Assert.Equal("SplashScreen", Engine.scene);
	}

	[Fact]
	public void MenuOpensTheLinksQuitsOnEscapeAndNextLoadsTheNextScene() {
		Do("click WebLink", "click FacebookLink", "key Escape");
		// OpenURL prints open followed by the URL, which Count matches line by line.
		Assert.Equal(1, Count("open http://www.gamesite.example"));
		Assert.Equal(1, Count("open https://www.facebook.com/ExamplePage"));
		Assert.True(Engine.quit);
		Do("click NextButton");
		// Index 1 is GrinBots1 in Begin's registration order.
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void PauseStopsTimeAndTheLevelButtonsUntilItIsClickedAgain() {
		Do("click PlayButton", "click Pause");
		CountTimer timer = Find("Timer").GetComponent<CountTimer>();
		float time = timer.changeTime;
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("Play", Texture("Pause"));
		// While paused, each frame leaves Time.time unchanged, so changeTime must not move, and a
		// single load line shows that Refresh and Menu did nothing.
		Do("wait 1", "click Refresh", "click Menu");
		Assert.Equal(time, timer.changeTime);
		Assert.Equal(1, Count("load GrinBots1"));
		Assert.Equal("GrinBots1", Engine.scene);
		Do("click Pause");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("Pause", Texture("Pause"));
	}

	[Fact]
	public void LevelButtonsReloadOpenTheMenuTheInfoScreenAndTheNextLevel() {
		Do("click PlayButton", "click Refresh");
		Assert.Equal(2, Count("load GrinBots1"));
		Do("click Menu");
		Assert.Equal("SplashScreen", Engine.scene);
		Do("click PlayButton", "click info", "wait 2.9");
		Assert.Equal("info", Engine.scene);
		Do("wait 0.2");
		Assert.Equal("SplashScreen", Engine.scene);
		Assemble();
		Do("click Next");
		Assert.Equal("GrinBots2", Engine.scene);
	}

	[Fact]
	public void TheCountdownStepsEveryOneAndAHalfSecondsThenFailsTheLevel() {
		// 70 frames bring Time.time to about 1.4, short of the first step at 1.5; five more frames
		// reach it.
		Do("click PlayButton", "wait 1.4");
		Assert.Equal("Timer0", Texture("Timer"));
		Assert.Equal(0, Named("Tick"));
		Do("wait 0.1");
		Assert.Equal("Timer1", Texture("Timer"));
		Assert.Equal(1, Named("Tick"));
		// 13.9 s more reach about 15.4, past the tenth step at 15; the next 0.2 s must bring the
		// reload.
		Do("wait 13.9");
		Assert.Equal("Timer10", Texture("Timer"));
		Assert.Equal(1, Count("load GrinBots1"));
		Do("wait 0.2");
		Assert.Equal(2, Count("load GrinBots1"));
	}

	[Fact]
	public void ClickingTheJunkAwayStacksThePartsOnTheFactory() {
		Assemble();
		Assert.True(mainControllerCollide.isGameComplete);
		Assert.Equal(1, Count("parts0Active"));
	}

	[Fact]
	public void CompletionLaunchesTheRobotAndClearsTheJunk() {
		Assemble();
		GameObject bot = Find("GrinBot");
		Assert.NotNull(Find("FinishEffect"));
		Assert.Equal(0f, bot.transform.position.x);
		Assert.True(bot.transform.position.y > 2.5f);
		Assert.NotEqual("Fixtroid0", Texture("ChangeTexture"));
		Assert.True(Find("ChangeTexture").transform.position.y > 6);
		Assert.NotNull(Find("Next"));
		Assert.NotNull(Find("clearBot"));
		Assert.Null(Find("Pause"));
		Assert.Null(Find("Refresh"));
		Assert.NotNull(Find("flyBot"));
		Assert.Null(Find("Junk4"));
		Assert.Equal(2, Named("JunkDebris"));
		Assert.Equal(2, Named("Bullet"));
		Material tail = Find("TailEffect").GetComponent<Renderer>().material;
		// offset and far are read before the 0.1 s wait so the asserts after it can show the tail
		// scrolling and the bullet closing in.
		float offset = tail.offset.x;
		Vector3 debris = GameObject.FindWithTag("Destroyable").transform.position;
		float far = (Find("Bullet").transform.position - debris).magnitude;
		Do("wait 0.1");
		Assert.NotEqual(offset, tail.offset.x);
		Assert.True((Find("Bullet").transform.position - debris).magnitude < far);
		Do("wait 13");
		Assert.Equal(1, Count("load GrinBots1"));
	}

	[Fact]
	public void APartBlownOntoTheFloorOrParts2OnTheLevelFailedObjectFailsTheLevel() {
		Do("click PlayButton", "click Dynamite", "wait 2");
		Assert.Equal(2, Count("load GrinBots1"));
		Assert.Equal(0, Count("Level Failed"));
		Do("click Junk1", "wait 1", "click Dynamite", "wait 4");
		Assert.Equal(1, Count("Level Failed"));
		Assert.Equal(3, Count("load GrinBots1"));
	}

	[Fact]
	public void JunkGoesOnAClickOnABulletAndOnDie() {
		Do("click PlayButton", "click Junk4");
		Assert.Null(Find("Junk4"));
		Assert.True(Find("JunkSound").GetComponent<AudioSource>().isPlaying);
		GameObject bullet = Find("GameController").GetComponent<mainController>().clearBot.GetComponent<DestroyJunk>().BulletPrefab;
		// The copy lands on Junk5's position, so the next frame's physics finds the two boxes
		// overlapping.
		UnityEngine.Object.Instantiate(bullet, Find("Junk5").transform.position, new Quaternion());
		Do("wait 0.02");
		Assert.Null(Find("Junk5"));
		Find("Junk1").GetComponent<clickDestroy>().Die();
		Do("wait 0.02");
		Assert.Null(Find("Junk1"));
		Assert.NotNull(Find("JunkEffect"));
		Do("click Junk2", "click Junk3", "wait 0.1");
		// errors stays empty only if no message call threw, since Engine.Guard writes every caught
		// exception there.
		Assert.Equal("", errors.ToString());
	}

	[Fact]
	public void TheEyeBlinksAndTheRocketSpriteAndTimerBarButtonsStartHidden() {
		Do("click PlayButton");
		Assert.False(Find("RocketLaunch").GetComponent<Renderer>().enabled);
		Assert.Null(Find("ReplayButton"));
		Assert.Null(Find("NextLevelButton"));
		// Polls at most 500 frames, 10 s of game time, for the first change away from Eye0.
		for (int i = 0; i < 500 && Texture("GrinBot") == "Eye0"; i++) Do("wait 0.02");
		Assert.Equal("Eye1", Texture("GrinBot"));
		Do("wait 0.3");
		Assert.Equal("Eye0", Texture("GrinBot"));
	}

	[Fact]
	public void APartOnAnUncountedPartCountsOnlyOnceTheLowerOneDoes() {
		Do("click PlayButton", "click Junk2", "wait 1");
		Assert.False(mainControllerCollide.parts1Active);
		Do("click Junk1", "wait 1");
		Assert.True(mainControllerCollide.parts2Active);
		Assert.True(mainControllerCollide.parts1Active);
	}

	[Fact]
	public void AClickOnAnObjectNoBranchHandlesChangesNothing() {
		// Factory has a collider, so the click reaches it through the raycast.
		Do("click PlayButton", "click Factory", "wait 0.1");
		Assert.Equal(1, Count("load GrinBots1"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("Pause", Texture("Pause"));
	}
}
