/*
 * Plays the zombie_city level with scripted frames, drags, touches and presses. It checks monster
 * spawning and walking, gun aiming and ammo, kills and scores, grenades, gift boxes, waves,
 * health, pausing and the lose screen. A frame is 0.02 s on the stub clock, so 50 frames are one
 * second of game time, and the constructor has already run one frame. State is read from the
 * screen print, the event log, object lookups and static game fields such as scores and health.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
	public GameTests()
	{
		Engine.Load("zombie_city");
		Do("frames 1");
	}

	/// <summary>
	/// Both helpers look the object up on each use, so they follow a reloaded level.
	/// </summary>
	static GameObject Gun => Find("control_gun");
	static string Grenades => Find("text-grenades").GetComponent<GUIText>().text;

	/// <summary>
	/// Turns the forward vector (0,0,1) by the gun's rotation and returns its heading about y in
	/// degrees, with atan2(x, z): ahead is 0 and left is negative, so a forward of (-0.342, 0,
	/// 0.940) gives -20.
	/// </summary>
	static float Yaw()
	{
		Vector3 ahead = Gun.transform.rotation * new Vector3(0, 0, 1);
		return MathF.Atan2(ahead.x, ahead.z) * 180 / MathF.PI;
	}

	[Fact]
	public void MonstersSpawnAtTwoFiveAndNineSecondsAndWalkAtTheGun()
	{
		// With the constructor's frame, 99 frames reach 1.98 s, just short of the 2 s spawn; 20
		// more reach 2.38 s.
		Do("frames 98");
		Assert.Empty(GameObject.FindGameObjectsWithTag("monster"));
		Do("frames 20");
		GameObject m = Assert.Single(GameObject.FindGameObjectsWithTag("monster"));
		Assert.Equal("zombie_big", m.name);
		// Spawn points stand at x = -8, -6 ... 8 and z = 20; walking at the gun keeps x / z.
		Assert.InRange(m.transform.position.z, 18, 20);
		// Scaling x by 20 / z projects the monster back to z = 20, for example (3.6, 0, 18) gives
		// 4, which is even and inside -8..8.
		float x = m.transform.position.x / m.transform.position.z * 20;
		Assert.Equal(MathF.Round(x / 2) * 2, x, 0.01f);
		Assert.InRange(x, -8.01f, 8.01f);
		Assert.Contains("sound monster2", Events);
		// After 219 frames (4.38 s) the monster has walked from z 18-20 into 11-14.
		Do("frames 100");
		Assert.InRange(m.transform.position.z, 11, 14);
		// 239 frames is 4.78 s, still before the 5 s spawn; 20 more reach 5.18 s, when the second
		// monster appears.
		Do("frames 20");
		Assert.Single(GameObject.FindGameObjectsWithTag("monster"));
		Do("frames 20");
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("monster").Length);
		// 459 frames is 9.18 s, past the 9 s spawn, which adds a bird.
		Do("frames 200");
		Assert.Contains(GameObject.FindGameObjectsWithTag("monster"), b => b.name == "zombie_bird");
	}

	[Fact]
	public void NoMonsterSpawnsWhileFiveAreAlive()
	{
		// Five monsters at z 40 to 56 fill the cap; 120 frames pass the 2 s spawn, and the same
		// five, sorted by z, must still be the only monsters.
		GameObject[] placed = { Monster("zombie_big", 40), Monster("zombie_big", 44), Monster("zombie_bird", 48), Monster("zombie_big", 52), Monster("zombie_big", 56) };
		Do("frames 120");
		Assert.Equal(placed.OrderBy(m => m.transform.position.z), GameObject.FindGameObjectsWithTag("monster").OrderBy(m => m.transform.position.z));
	}

	[Fact]
	public void DraggingTurnsTheGunAndEachShotSpendsAnAmmoIcon()
	{
		// Dragging 100 pixels left turns the gun to -20 degrees.
		Do("down 400 240", "move 300 240");
		Assert.Equal(-20, Yaw(), 1);
		// Twelve held frames spend two to four rounds of the clip of 30, one gui_Bullet icon stays
		// per round left, and gui_Bullet29 is gone.
		Do("frames 12");
		Reload clip = Gun.GetComponent<Reload>();
		Assert.InRange(clip.num_Bullet, 26, 28);
		Assert.Equal(clip.num_Bullet, Count(Screen, "guitexture gui_Bullet"));
		Assert.DoesNotContain("gui_Bullet29", Screen);
		// After release this aim has hit metal but raised no dirt.
		Do("up", "frames 60");
		Assert.True(Find("particle_metal(Clone)"));
		Assert.Equal(clip.num_Bullet, Count(Screen, "guitexture gui_Bullet"));
		Assert.False(Find("particle_dirt(Clone)"));
		// Swinging the gun the other way with a drag from 300 to 600 puts shots where they raise
		// dirt.
		Do("down 300 240", "move 600 240", "frames 5", "up", "frames 80");
		Assert.True(Find("particle_dirt(Clone)"));
	}

	[Fact]
	public void GunTurnsNoFurtherTowardTheWallItTouched()
	{
		// Ten-pixel steps left drag the gun until it touches the left wall, which Shoot records as
		// left, with the heading stopped between -54 and -46.
		Do("down 400 240");
		for (int x = 390; x >= 100; x -= 10) Do("move " + x + " 240");
		Assert.Equal("left", Find("Main Camera").GetComponent<Shoot>().tyle);
		float stopped = Yaw();
		Assert.InRange(stopped, -54, -46);
		// Moving further left leaves the heading unchanged.
		Do("move 20 240");
		Assert.Equal(stopped, Yaw(), 3);
		// Moving 20 pixels back right turns it 4 degrees and clears the wall mark.
		Do("move 40 240");
		Assert.Equal(stopped + 4, Yaw(), 1);
		Assert.Equal("", Find("Main Camera").GetComponent<Shoot>().tyle);
	}

	[Fact]
	public void EmptyClipReloadsThirtyIcons()
	{
		Reload clip = Gun.GetComponent<Reload>();
		Do("down 400 240");
		// Fire is held for at most 300 frames and stops as soon as the clip is empty.
		for (int i = 0; i < 300 && clip.num_Bullet > 0; i++) Do("frames 1");
		Assert.Equal(0, Count(Screen, "guitexture gui_Bullet"));
		// Releasing refills the clip to 30 at once, and all 30 icons are drawn again.
		Do("up");
		Assert.Equal(30, clip.num_Bullet);
		Assert.Equal(30, Count(Screen, "guitexture gui_Bullet"));
	}

	[Theory]
	[InlineData("zombie_big", "bum", "sound monster2")]
	[InlineData("zombie_bird", "bum1(Clone)", "sound bird_die")]
	public void MonsterDiesOnItsTwelfthBulletAndScores(string name, string effect, string sound)
	{
		// A monster at z 10 dies on the twelfth bullet, leaving its kind's effect and sound, and
		// the kill scores 100, shown in the HUD label at 60,40.
		GameObject monster = Monster(name, 10);
		Fire(12);
		Assert.False(monster);
		Assert.True(Find(effect));
		Assert.Contains(sound, Events);
		Assert.Equal(100, Main_Control.scores);
		Assert.Contains("label \"100\" 60,40", Screen);
	}

	[Fact]
	public void DeadZombieSoundObjectRemovesItself()
	{
		Monster("zombie_big", 10);
		Fire(12);
		Assert.True(Find("audio_zombie(Clone)"));
		// The death sound object removes itself within 30 frames (0.6 s).
		Do("frames 30");
		Assert.False(Find("audio_zombie(Clone)"));
	}

	[Fact]
	public void MonsterLivesThroughElevenBullets()
	{
		GameObject monster = Monster("zombie_big", 10);
		Fire(11);
		Assert.True(monster);
		Assert.Equal(0, Main_Control.scores);
		// A hit that does not kill still leaves a blood splash.
		Assert.True(Find("bloodSplash(Clone)"));
	}

	[Theory]
	[InlineData(400, 4.6f)]
	[InlineData(750, 1.7f)]
	public void MonsterReachingTheGunCostsTenHealthAndLeavesAHealthDrop(int dragTo, float z)
	{
		// For 400 the drag loop runs zero times and the gun stays ahead; for 750 it moves from 450
		// to 750 in seven steps, and each row starts its monster at its own z.
		Do("down 400 240");
		for (int x = 450; x <= dragTo; x += 50) Do("move " + x + " 240");
		Do("up", "frames 30");
		GameObject monster = Monster("zombie_big", z);
		Do("frames 40");
		Assert.False(monster);
		// Reaching the gun costs 10 of the 100 health, shown at 650,337, leaves a HealthDrop and
		// scores nothing.
		Assert.Equal(90, Health._Health);
		Assert.Contains("label \"90\" 650,337", Screen);
		Assert.True(Find("HealthDrop"));
		Assert.Contains("sound hurt", Events);
		Assert.Equal(0, Main_Control.scores);
	}

	[Fact]
	public void MonsterHittingBehindWallIsRemovedAtNoCost()
	{
		// At z -4, behind the wall, the monster is gone within two frames, with health still 100
		// and no drop.
		GameObject monster = Monster("zombie_big", -4);
		Do("frames 2");
		Assert.False(monster);
		Assert.Equal(100, Health._Health);
		Assert.False(Find("HealthDrop"));
	}

	[Fact]
	public void GrenadeSpendsOneAndItsBlastKillsMonsters()
	{
		// One blast kills both monsters for 100 each, the count drops from 3 to 2, and the boom
		// object is gone within 110 frames (2.2 s).
		GameObject[] monsters = { Monster("zombie_big", 12), Monster("zombie_bird", 6) };
		Do("press grenades", "release grenades", "frames 2");
		Assert.Equal("2", Grenades);
		Assert.Contains("label \"2\" 110,344", Screen);
		Assert.All(monsters, m => Assert.False(m));
		Assert.Equal(200, Main_Control.scores);
		Assert.True(Find("boom"));
		Do("frames 110");
		Assert.False(Find("boom"));
	}

	[Fact]
	public void WithNoGrenadesLeftAPressDoesNothing()
	{
		// Three throws spend all three grenades, and 120 frames let the last boom clear, so a new
		// one would show.
		for (int i = 0; i < 3; i++) Do("press grenades", "release grenades");
		Do("frames 120");
		Assert.Equal("0", Grenades);
		GameObject monster = Monster("zombie_big", 10);
		int score = Main_Control.scores;
		Do("press grenades", "release grenades", "frames 2");
		Assert.Equal("0", Grenades);
		Assert.True(monster);
		Assert.Equal(score, Main_Control.scores);
		Assert.False(Find("boom"));
	}

	[Fact]
	public void ShootingTheWaveTwoGiftBoxGivesAGrenadeAndHidesIt()
	{
		// A score of 1000 starts wave 2, which shows giftbox1 at (0,0,12) straight ahead, where 20
		// frames of held fire hit it.
		Main_Control.scores = 1000;
		Do("frames 2");
		Assert.DoesNotContain("giftbox1 [Untagged] (0.00, 0.00, 12.00) hidden", Do("objects"));
		Do("down 400 240", "frames 20", "up");
		// The count was 3, so the box adds one.
		Assert.Equal("4", Grenades);
		Assert.Contains("giftbox1 [Untagged] (0.00, 0.00, 12.00) hidden", Do("objects"));
		Assert.Contains("sound generate_pickup", Events);
	}

	[Fact]
	public void EachGiftBoxShowsOnlyOnItsWaves()
	{
		// At the start both boxes are hidden; at 1000 only giftbox2 stays hidden, and at 2200
		// neither is.
		Do("frames 5");
		Assert.Equal(2, Count(Do("objects"), "hidden"));
		Main_Control.scores = 1000;
		Do("frames 2");
		Assert.Contains("giftbox2 [Untagged] (-4.00, 0.00, 14.00) hidden", Do("objects"));
		Assert.Equal(1, Count(Do("objects"), "hidden"));
		Main_Control.scores = 2200;
		Do("frames 2");
		Assert.Equal(0, Count(Do("objects"), "hidden"));
	}

	[Fact]
	public void ScoreAtOrPastAThresholdStartsTheNextWaveAndClearsMonsters()
	{
		// 110 frames pass the 2 s spawn, so monsters are alive in wave 1.
		Do("frames 110");
		GameObject[] monsters = GameObject.FindGameObjectsWithTag("monster");
		Assert.NotEmpty(monsters);
		Assert.Contains("guitext wave: Next Wave 1", Screen);
		// Within three frames 1000 starts wave 2, removes the monsters and leaves a particle
		// object.
		Main_Control.scores = 1000;
		Do("frames 3");
		Assert.Contains("guitext wave: Next Wave 2", Screen);
		Assert.All(monsters, m => Assert.False(m));
		Assert.True(Find("particle"));
		// 3500 passes two more thresholds, yet one frame shows wave 3 and three more show wave 4,
		// so the waves climb one at a time.
		Main_Control.scores = 3500;
		Do("frames 1");
		Assert.Contains("guitext wave: Next Wave 3", Screen);
		Do("frames 3");
		Assert.Contains("guitext wave: Next Wave 4", Screen);
	}

	[Fact]
	public void HudShowsScoreHealthAndGrenades()
	{
		// At the start the HUD shows score 0, health 100 and 3 grenades.
		string screen = Screen;
		Assert.Contains("label \"0\" 60,40", screen);
		Assert.Contains("label \"100\" 650,337", screen);
		Assert.Contains("label \"3\" 110,344", screen);
	}

	[Fact]
	public void PauseButtonAndEscapePauseAndResumeGoesOn()
	{
		// The first monster is taken after the 2 s spawn so pausing can be shown to freeze it.
		Do("frames 110");
		GameObject monster = GameObject.FindGameObjectsWithTag("monster")[0];
		// The pause button pauses, draws pause_bg, loads an interstitial and disables the camera's
		// Animator.
		Do("click 745 80");
		Assert.True(GUIManager.ispaused);
		Assert.Contains("box \"pause_bg\"", Screen);
		Assert.Contains("ad interstitial loaded", Events);
		Assert.False(Find("Main Camera").GetComponent<Animator>().enabled);
		Vector3 at = monster.transform.position;
		// Twenty paused frames leave the monster's z unchanged.
		Do("frames 20");
		Assert.Equal(at.z, monster.transform.position.z);
		Do("click 395 176", "frames 1");
		Assert.False(GUIManager.ispaused);
		Assert.DoesNotContain("pause_bg", Screen);
		Assert.Contains("button \"pause_btn\"", Screen);
		// After resuming at 395,176, Escape pauses again.
		Do("key Escape", "frames 1");
		Assert.Contains("box \"pause_bg\"", Screen);
	}

	[Theory]
	[InlineData("click 395 236", "load zombie_city")]
	[InlineData("click 395 296", "load menu")]
	public void PauseMenuRestartsOrGoesToTheMenu(string click, string load)
	{
		// No frame runs between pausing and the choice, and the load must be the latest event.
		Do("click 745 80", click);
		Assert.EndsWith(load, Events);
	}

	[Fact]
	public void LosingOfflineShowsThePanelAndSavesTheBestScoreWithNoUpload()
	{
		// A score of 300 becomes top_score, but offline no savedata request goes out.
		Main_Control.scores = 300;
		LoseTheGame();
		Do("frames 60");
		string screen = Screen;
		Assert.Contains("box \"losed_bg\" 200.5,177", screen);
		Assert.Contains("SCORE: 300, WAVE: 1", screen);
		Assert.Contains("No internet connection !!!", screen);
		Assert.Equal(300, PlayerPrefs.GetInt("top_score"));
		Assert.DoesNotContain("savedata", Events);
		Assert.Contains("ad banner hidden", Events);
		// Sixty more frames show the ad banner again, and the button at 300,400 leads to the menu.
		Do("frames 60");
		Assert.Contains("ad banner shown", Events);
		Do("click 300 400");
		Assert.EndsWith("load menu", Events);
	}

	[Fact]
	public void RestartAfterLosingIsRefusedBeforeTheRunUp()
	{
		LoseTheGame();
		// Fifty frames after the loss a click at 500,460 loads nothing, and only the last event is
		// checked so earlier loads cannot count.
		Do("frames 50", "click 500 460");
		Assert.DoesNotContain("load", Events.Split('\n').Last());
		Do("frames 80", "click 500 400");
		Assert.EndsWith("load zombie_city", Events);
	}

	[Fact]
	public void CrosshairStaysCentredAndTouchOnItAims()
	{
		// The rect 368,208 64x64 is centred: 368 + 32 = 400 and 208 + 32 = 240, the middle of the
		// 800 by 480 screen.
		Assert.Contains("guitexture crosshair: AimNot 368,208 64x64", Screen);
		// A touch on the crosshair switches it to AimTexture and posts Aiming.
		Do("touch 400 240");
		Assert.Contains("guitexture crosshair: AimTexture", Screen);
		Assert.EndsWith("notify Aiming", Events);
		// A touch away switches it back and posts nothing more, so exactly one notify is logged.
		Do("touch 100 100");
		Assert.Contains("guitexture crosshair: AimNot", Screen);
		Assert.Equal(1, Count(Events, "notify"));
	}
}
