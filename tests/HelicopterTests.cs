/*
 * Drives the helicopter scenes through Play's text commands (touch, frames, hit, key, call, tilt)
 * and checks positions, hit points, time scale, and which objects and GUI texts are live
 * afterwards. Each test starts a scene with Begin and then feeds commands in order. Hold and
 * TakeOff wrap the common touch sequences. Player looks up the tagged player again on every read,
 * so reading it after the craft is destroyed throws a NullReferenceException instead of returning
 * a stale transform.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The helicopter game: flight, damage, the pause panel, the follow camera and the turntable.
/// </summary>
public class HelicopterTests : Play {

	// Screen points (origin bottom left) of the start, climb, descend and water buttons.
	const string StartButton = "1096 108", Climb = "113 113", Descend = "315 108", Water = "1111 108";

	static Transform Player { get { return GameObject.FindGameObjectWithTag("Player").transform; } }

	/// <summary>
	/// Sends one Began, then the given number of Stationary touches, then one Ended. Hold(Climb,
	/// 60) therefore sends 62 touch commands in all.
	/// </summary>
	void Hold (string point, int frames) {
		Do("touch " + point + " Began");
		for (int i = 0; i < frames; i++)
			Do("touch " + point + " Stationary");
		Do("touch " + point + " Ended");
	}

	/// <summary>
	/// Touches the start button and lets 200 frames pass. The first test shows that the craft holds
	/// its starting height until the start button is touched, so the flying tests call this first.
	/// </summary>
	void TakeOff () {
		Begin("gunshipbattlescene1");
		Do("touch " + StartButton + " Began", "frames 200");
	}

	[Fact]
	public void HelicopterSpinsUpClimbsDescendsFliesOnTiltAndSprays () {
		Begin("gunshipbattlescene1");
		// Before the start button is touched, a held climb touch must leave the craft at its
		// starting height of 2.
		Do("touch " + Climb + " Began", "touch " + Climb + " Stationary", "frames 5");
		Assert.Equal(2f, Player.position.y);
		Do("touch " + StartButton + " Began", "frames 200");
		Hold(Climb, 60);
		float high = Player.position.y;
		Assert.True(high > 20f);
		Hold(Descend, 120);
		Assert.True(Player.position.y < high);
		// On the Android platform, a 0.3 tilt held for 30 frames must carry the craft past z 5 and
		// give it a non-zero local yaw.
		Do("platform Android", "tilt 0.3 0", "frames 30");
		Assert.True(Player.position.z > 5f);
		Assert.NotEqual(0f, Player.localEulerAngles.y);
		Do("touch " + Water + " Began");
		Assert.True(Find<ParticleEmitter>().emit);
		Do("frames 30", "hit Building");
		Assert.Null(GameObject.FindGameObjectWithTag("Player"));
	}

	// The bounds are enforced before the frame's climb or descent, so a frame can end one step past them.
	[Fact]
	public void AltitudeStaysWithinLowerAndUpperY () {
		TakeOff();
		Hold(Climb, 150);
		Assert.InRange(Player.position.y, 59f, 61f);
		Hold(Descend, 300);
		Assert.InRange(Player.position.y, 0f, 2f);
	}

	[Fact]
	public void HardTerrainContactCosts300AndAGentleOneLands () {
		TakeOff();
		Hold(Climb, 30);
		Hold(Descend, 60);
		// After 30 frames of climbing and 60 of descending, the craft meets terrain hard enough to
		// cost 300, leaving 700 hit points.
		Do("hit Terrain");
		Assert.Equal(700, Find<DamageManager>().hitPoints);
		Assert.True(Shows("waterT"));
		// Ninety frames later, the second contact must count as a landing and bring back the start
		// button. After that, holding climb must leave the height unchanged to one decimal place.
		Do("frames 90", "hit Terrain", "frames 1");
		Assert.True(Shows("startT"));
		float parked = Player.position.y;
		Hold(Climb, 30);
		Assert.Equal(parked, Player.position.y, 1);
	}

	[Fact]
	public void ObstaclesCost200AndABarrierShowsTheBlockageSign () {
		Begin("gunshipbattlescene1");
		Do("hit Barrier");
		Assert.True(Shows("Blockage"));
		Do("part Barrier");
		Assert.False(Shows("Blockage"));
		Do("hit Building");
		Assert.Equal(800, Find<DamageManager>().hitPoints);
	}

	[Fact]
	public void DamageToZeroDestroysTheCraftAndShowsGameOver () {
		Begin("gunshipbattlescene1");
		// Starting from 200, one 200-point building hit reaches zero. The extra frame lets the
		// end-of-frame Destroy run before the lookups.
		Find<DamageManager>().hitPoints = 200;
		Do("hit Building", "frames 1");
		Assert.Null(GameObject.FindGameObjectWithTag("Player"));
		Assert.True(Pause.Gameover && Active("GameOverDialog"));
		Assert.Null(Camera.main);
		// After game over, Escape must neither stop time nor open the pause menu.
		Do("key Escape");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Active("PauseMenu"));
	}

	[Fact]
	public void EscapePausesAndThePanelResumesAndGoesToTheMenu () {
		Begin("gunshipbattlescene1");
		Do("key Escape");
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Find<RadarSystem>().enabled);
		Assert.True(AudioListener.pause && Active("PauseMenu") && !Active("TopBar"));
		Assert.Equal(1, Said("sound: click"));
		// The Sound pref is turned off before Resume, which is why only one click sound is counted
		// at the end, after Resume and Menu have also run.
		PlayerPrefs.SetString("Sound", "FALSE");
		Do("call Pause.Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Find<RadarSystem>().enabled);
		Assert.True(!AudioListener.pause && !Active("PauseMenu") && Active("TopBar"));
		// Two Escape presses pause and unpause, leaving the time scale back at 1.
		Do("key Escape", "key Escape");
		Assert.Equal(1f, Time.timeScale);
		Do("call Pause.Menu");
		Assert.Equal("mainmenu", Application.loadedLevelName);
		Assert.Equal(1, Said("sound: click"));
	}

	[Fact]
	public void PanelLoadsTheNextOrSameSceneAndMissionCompleteBlocksPause () {
		Begin("gunshipbattlescene3");
		Do("call Pause.next");
		Assert.Equal("gunshipbattlescene4", Application.loadedLevelName);
		Do("call Pause.next", "call Pause.Restart");
		Assert.Equal(2, Said("scene: gunshipbattlescene4"));
		// With the mission-complete dialog shown, Escape must not open the pause menu or stop
		// time.
		Do("call Pause.Missioncomplete", "key Escape");
		Assert.True(Active("MissionCompleteDialog") && !Active("PauseMenu"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void FollowCameraSitsBehindAndCyclesThreeViews () {
		Begin("gunshipbattlescene1");
		Transform view = Camera.main.transform;
		Do("frames 60");
		// Offsets are compared to one decimal place. After 60 frames the first view sits 15 behind
		// and 1 above the player.
		Assert.Equal(-15f, view.position.z - Player.position.z, 1);
		Assert.Equal(1f, view.position.y - Player.position.y, 1);
		// One C press followed by 150 frames of settling gives the second view, 10 behind and 4
		// above. The touch at 1088 584 then reaches a view 10 above, and one more C press returns
		// to the first view's 15 behind.
		Do("key C", "frames 150");
		Assert.Equal(-10f, view.position.z - Player.position.z, 1);
		Assert.Equal(4f, view.position.y - Player.position.y, 1);
		Do("touch 1088 584 Began", "touch 1088 584 Ended", "frames 150");
		Assert.Equal(10f, view.position.y - Player.position.y, 1);
		Do("key C", "frames 150");
		Assert.Equal(-15f, view.position.z - Player.position.z, 1);
	}

	[Fact]
	public void TurntableTurnsAFixedStepEachFrame () {
		Begin("mainmenu");
		// After 29 frames the showroom helicopter's yaw must read 3 degrees, to two decimal
		// places, which holds only if every frame adds the same step.
		Do("frames 29");
		Assert.Equal(3f, GameObject.Find("ShowroomHelicopter").transform.localEulerAngles.y, 2);
	}
}
