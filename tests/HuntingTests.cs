/*
 * Plays the hunting scenes through Play's commands, clicking button labels or screen points, and
 * checks the stored prefs, the loaded scene name, the GUI texts drawn, and the lines written to
 * output for ads, sounds and billing. Several tests set the game's static flags
 * (GamePlayScript.levelClear, gameOver, Gun.allowShoot) or a component field directly to reach end
 * states without playing them out. Shoot projects a world point to the screen and touches it
 * there.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The hunting game: menus, loading screens and a level, played through the example's scenes.
/// </summary>
public class HuntingTests : Play {

	// Touches the deer's point on screen, as the player would.
	void Shoot (Vector3 at) {
		// WorldToScreenPoint gives pixel x and y plus a depth in z. Only x and y are sent,
		// truncated to whole pixels.
		Vector3 p = Camera.main.WorldToScreenPoint(at);
		Do("touch " + (int)p.x + " " + (int)p.y + " Began");
	}

	[Fact]
	public void HomeScreenUnlocksGunsTogglesSoundAndQuits () {
		Begin("MainMenu");
		Assert.True(Shows("screenBG") && Shows("主页") && Shows("开始游戏"));
		// All three guns must already be marked unlocked when the home screen first opens.
		foreach (string gun in new string[] { "UnlockedGun0", "UnlockedGun1", "UnlockedGun2" })
			Assert.Equal("TRUE", PlayerPrefs.GetString(gun));
		// Clicking 2 and then 0 turns sound off and back on. The listener volume and the Sound
		// pref must both follow each time.
		Do("click 2");
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("FALSE", PlayerPrefs.GetString("Sound"));
		Do("click 0");
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal("TRUE", PlayerPrefs.GetString("Sound"));
		Assert.Equal(1, Said("ad: GPA 0"));
		Do("key Escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void LevelListOpensUnlockedLevelsAndStoresTheObjective () {
		Begin("MainMenu");
		// With both gun prefs set and levels 4 to 7 marked unlocked, the list must show levels 1,
		// 2 and 5, and exactly three labels reading n.
		PlayerPrefs.SetInt("gunone", 1);
		PlayerPrefs.SetInt("guntwo", 1);
		foreach (string level in new string[] { "4", "5", "6", "7" })
			PlayerPrefs.SetString("UnlockedLevel" + level, "TRUE");
		Do("click 开始游戏", "frames 1");
		Assert.True(Shows("关卡") && Shows("1") && Shows("2") && Shows("5"));
		Assert.Equal(3, GUI.drawn.FindAll(d => d.kind == "label" && d.text == "n").Count);
		Assert.Equal(1, Said("ad: UIData main"));
		Do("click 返回");
		Assert.True(Shows("主页"));
		// Picking level 5 must store that level's objective string before the weapon screen
		// appears.
		Do("click 开始游戏", "click 5");
		Assert.Equal("HUNT DOWN 10 DEER WITHIN 90 SECONDS", PlayerPrefs.GetString("MissionObjective"));
		Assert.True(Shows("武器"));
	}

	[Fact]
	public void GunSelectWrapsAroundAndLoadsTheLevelWithTheChosenGun () {
		Begin("MainMenu");
		Do("click 开始游戏", "click 1");
		Assert.True(Active("gun0"));
		// Clicking the left point from gun0 wraps around to gun2. Two clicks on the right point
		// then pass gun0 and stop at gun1.
		Do("click 64 352");
		Assert.True(Active("gun2") && !Active("gun0"));
		Do("click 1216 352", "click 1216 352");
		Assert.True(Active("gun1"));
		Assert.Equal(1, Said("ad: GPA 1"));
		Do("click 选择");
		// Choosing stores gun index 1 in the Gun pref and loads the loading scene for level 1.
		Assert.Equal(1, PlayerPrefs.GetInt("Gun"));
		Assert.Equal("Loading_1", Application.loadedLevelName);
	}

	[Fact]
	public void LockedGunAsksTheStoreWhichAnswersUnpaid () {
		Begin("MainMenu");
		Do("click 开始游戏", "click 1", "click 1216 352");
		// Clearing UnlockedGun1 while gun1 is shown makes it count as locked. One frame passes
		// before the unlock button is clicked.
		PlayerPrefs.SetString("UnlockedGun1", "");
		Do("frames 1", "click 视频解锁");
		// The billing line must report gun_1 as unpaid, and the select button must stay hidden.
		Assert.Equal(1, Said("billing: gun_1 not bought (unpaid)"));
		Assert.False(Shows("选择"));
		Do("click 返回");
		Assert.True(Shows("关卡"));
	}

	[Fact]
	public void LoadingScreenSuggestsAGunThenLoadsTheLevel () {
		Begin("Loading_5");
		Assert.True(Shows("推荐的猎枪是") && Active("gun1"));
		Do("click 选择");
		Assert.Equal(1, PlayerPrefs.GetInt("Gun"));
		Assert.True(Active("loading") && !Active("gun1"));
		// After choosing, 85 frames still leave Loading_5 loaded and 10 more reach Level_5, so the
		// switch falls between frame 86 and frame 95.
		Do("frames 85");
		Assert.Equal("Loading_5", Application.loadedLevelName);
		Do("frames 10");
		Assert.Equal("Level_5", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingScreenAsksOnlyInItsRanges () {
		// Loading_8 and Loading_9 must offer a gun and Loading_4 must not. Loading_5 offers one
		// with fresh prefs (see the previous test) but goes straight to loading once Gun is
		// stored. Keeping the current gun on Loading_9 leaves Gun at 1.
		Begin("Loading_8");
		Assert.True(Active("gun1"));
		Begin("Loading_4");
		Assert.True(Active("loading") && !Shows("推荐的猎枪是"));
		PlayerPrefs.SetInt("Gun", 1);
		Begin("Loading_5");
		Assert.True(Active("loading"));
		Begin("Loading_9");
		Assert.True(Active("gun2"));
		Do("click 继续使用当前的枪");
		Assert.Equal(1, PlayerPrefs.GetInt("Gun"));
		Assert.True(Active("loading"));
	}

	[Fact]
	public void DeerRunAndShotDeerCountTowardTheKillTarget () {
		Begin("Level_6");
		// The label 119 must be drawn as soon as Level_6 begins.
		Assert.True(Shows("119"));
		GameObject deer = GameObject.Find("Deer(Clone)");
		float spawnX = deer.transform.position.x;
		// The first deer clone starts 20 units to one side on x and must move more than 5 along x
		// within 30 frames.
		Assert.Equal(20f, Mathf.Abs(spawnX));
		Do("frames 30");
		Assert.True(Mathf.Abs(deer.transform.position.x - spawnX) > 5f);
		Shoot(deer.transform.position);
		// Assert.False on the GameObject uses the stub's bool conversion, which turns false once
		// the object is destroyed.
		Assert.False(deer);
		Assert.Equal(1, GamePlayScript.targetNumber);
		Assert.False(GamePlayScript.levelClear);
		// A single kill does not clear level 6. After 90 frames another clone must exist, and
		// shooting it clears the level.
		Do("frames 90");
		Shoot(GameObject.Find("Deer(Clone)").transform.position);
		Assert.True(GamePlayScript.levelClear);
	}

	[Fact]
	public void ALevelCountsOnlyItsKindOfShot () {
		Begin("Level_4");
		Do("frames 1");
		GameObject deer = GameObject.Find("Deer(Clone)");
		// Index 1 is the second collider in GetComponentsInChildren order: the object's own
		// components first, then active children depth first. That shot must count toward the
		// target while leaving the deer alive, and the body shot that follows clears Level_4.
		Shoot(deer.transform.GetComponentsInChildren<Collider>()[1].transform.position);
		Assert.True(deer);
		Assert.Equal(1, GamePlayScript.targetNumber);
		Shoot(deer.transform.position);
		Assert.True(GamePlayScript.levelClear);
	}

	[Fact]
	public void PauseButtonPausesAndResumeGoesOn () {
		Begin("Level_1");
		// The touch at 1220 660 must pause the game: time scale and listener volume drop to 0 and
		// the pause button is hidden.
		Do("touch 1220 660 Began", "frames 1");
		Assert.True(GamePlayScript.pause);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Shows("暂停") && !Active("pauseButton"));
		Do("click 继续游戏");
		Assert.False(GamePlayScript.pause);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1f, AudioListener.volume);
		// The P key pauses as well. Across both pauses, only one GPA 0 ad line is expected.
		Do("key P");
		Assert.True(GamePlayScript.pause);
		Assert.Equal(1, Said("ad: GPA 0"));
		Do("click 重新开始");
		Assert.Equal("Loading_1", Application.loadedLevelName);
	}

	[Fact]
	public void PausedGameGoesHomeAndAMutedGameStaysMuted () {
		PlayerPrefs.SetString("Sound", "FALSE");
		Begin("Level_1");
		// With Sound stored as FALSE, resuming must keep the volume at 0.
		Do("key P", "click 继续游戏");
		Assert.Equal(0f, AudioListener.volume);
		// For one frame with Gun.allowShoot off, the pause button is not shown. The flag is
		// restored before pausing again.
		Gun.allowShoot = false;
		Do("frames 1");
		Assert.False(Active("pauseButton"));
		Gun.allowShoot = true;
		Do("key P", "click 主页");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("PauseMenu"));
	}

	[Fact]
	public void TimeRunningOutShowsTheGameOverScreen () {
		Begin("Level_1");
		// A level time of 0.05 seconds must run out within three frames. That gives one game-over
		// sound and one ad line, the fail screen, and a time scale of 0.
		Find<LevelControlScript>().levelTime = 0.05f;
		Do("frames 3");
		Assert.True(GamePlayScript.gameOver);
		Assert.Equal(1, Said("sound: gameOverFX"));
		Assert.Equal(1, Said("ad: GPA 0"));
		Assert.True(Shows("失败") && Shows("重新开始") && Shows("主页"));
		Assert.Equal(0f, Time.timeScale);
		Do("click 主页");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ClearingALevelUnlocksTheNextAndGoesOn () {
		Begin("Level_1");
		// Setting levelClear directly skips play. Two frames later, level 2 must be unlocked.
		GamePlayScript.levelClear = true;
		Do("frames 2");
		Assert.Equal("TRUE", PlayerPrefs.GetString("UnlockedLevel2"));
		Assert.Equal(1, Said("ad: GPA 1"));
		Assert.Equal(1, Said("sound: levelClearFX"));
		Assert.True(Shows("胜利") && Shows("重新") && Shows("主页") && !Active("pauseButton"));
		Do("click 下一关");
		// The next-level button must store level 2's objective and load Loading_2.
		Assert.Equal("HUNT DOWN THE RARE BROWN DEER", PlayerPrefs.GetString("MissionObjective"));
		Assert.Equal("Loading_2", Application.loadedLevelName);
	}

	[Fact]
	public void LastLevelsUnlockTheTenthAndCompleteTheGame () {
		// Clearing level 9 unlocks level 10 but leaves GameCompleted empty. Clearing level 10 sets
		// it and offers no next-level button.
		Begin("Level_9");
		GamePlayScript.levelClear = true;
		Do("frames 1");
		Assert.Equal("TRUE", PlayerPrefs.GetString("UnlockedLevel10"));
		Assert.Equal("", PlayerPrefs.GetString("GameCompleted"));
		Begin("Level_10");
		GamePlayScript.levelClear = true;
		Do("frames 1");
		Assert.Equal("TRUE", PlayerPrefs.GetString("GameCompleted"));
		Assert.True(Shows("游戏成功") && Shows("重新开始") && !Shows("下一关"));
	}

	[Fact]
	public void EndScreenAdsAlternate () {
		// With both AdsShow prefs at 1, the clear screen must show GPA 2 and reset AdsShow, and
		// the game-over screen must show GPA 1 and reset AdsShow1.
		PlayerPrefs.SetInt("AdsShow", 1);
		PlayerPrefs.SetInt("AdsShow1", 1);
		Begin("Level_1");
		GamePlayScript.levelClear = true;
		Do("frames 1");
		Assert.Equal(1, Said("ad: GPA 2"));
		Assert.Equal(0, PlayerPrefs.GetInt("AdsShow"));
		Begin("Level_1");
		GamePlayScript.gameOver = true;
		Do("frames 1");
		Assert.Equal(1, Said("ad: GPA 1"));
		Assert.Equal(0, PlayerPrefs.GetInt("AdsShow1"));
	}

	[Fact]
	public void RunButtonPlaysTheRunSoundOnce () {
		Begin("Level_1");
		// Calling ActivateRun twice must play the run sound only once.
		Do("call GamePlayScript.ActivateRun", "call GamePlayScript.ActivateRun");
		Assert.Equal(1, Said("sound: runActiveFX"));
	}
}
