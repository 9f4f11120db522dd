/*
 * Runs the leaderboard against a local LeaderboardServer. The stub WWW sends the game's requests
 * through the proxy named in WWW_PROXY, while other devices' scores are uploaded straight to the
 * same server over HTTP. The tests check the own-rank and top tables, the upload of the device's
 * best score and of a new best after losing, and the blank tables offline.
 */
using System;
using System.Net.Http;
using System.Text;
using UnityEngine;
using Xunit;

public class LeaderboardTests : Play
{
	readonly LeaderboardServer server = new LeaderboardServer(0);

	public LeaderboardTests()
	{
		// Set for each test instance, so every request the game makes reaches this instance's
		// server; the offline test clears it.
		Environment.SetEnvironmentVariable("WWW_PROXY", "http://127.0.0.1:" + server.Port);
	}

	/// <summary>Another device's upload, as the game sends it.</summary>
	void Upload(string device, string name, int score, int level)
	{
		using HttpClient client = new HttpClient();
		// The name goes as Base64 of its UTF-8 bytes, in the game's path shape: device, name,
		// score, a fixed 0 and level.
		client.GetStringAsync("http://127.0.0.1:" + server.Port + "/leaderboardudid/savedata/monsters_hunter/" + device + "/"
			+ Convert.ToBase64String(Encoding.UTF8.GetBytes(name)) + "/" + score + "/0/" + level).Wait();
	}

	/// <summary>
	/// The name, best score and wave are stored before the menu loads; after one frame the click at
	/// 480,255 opens the leaderboard.
	/// </summary>
	static void OpenLeaderboard(string name, int best, int wave)
	{
		PlayerPrefs.SetString("username", name);
		PlayerPrefs.SetInt("top_score", best);
		PlayerPrefs.SetInt("top_level", wave);
		Engine.Load("menu");
		Do("frames 1", "click 480 255", "frames 1");
	}

	[Fact]
	public void OwnRankAndTopTablesSwitchAndGoBack()
	{
		// Nine players score 100 to 900, so Ann's 450 falls between 400 and 500; rows are 20
		// apart, with rank 3 at 215, rank 6 at 275 and rank 9 at 335.
		for (int i = 1; i <= 9; i++) Upload("device" + i, "Player" + i, i * 100, i);
		OpenLeaderboard("Ann", 450, 4);
		// Ann is sixth: her row comes fourth, with three rows above and three below.
		string own = Screen;
		Assert.Contains("box \"leaderboard_item_bg\" 180,268", own);
		Assert.Contains("label \"3\" 300,215", own);
		Assert.Contains("label \"6\" 300,275", own);
		Assert.Contains("label \"Ann\" 370,275", own);
		Assert.Contains("label \"450\" 520,275", own);
		Assert.Contains("label \"4\" 620,275", own);
		Assert.Contains("label \"9\" 300,335", own);
		// The button at 745,275 shows the top table, 745,175 returns to the own rank, and 745,375
		// leaves the leaderboard.
		Do("click 745 275", "frames 1");
		string top = Screen;
		Assert.Contains("box \"leaderboard_item_bg\" 180,209", top);
		Assert.Contains("label \"Player9\" 370,215", top);
		Assert.Contains("label \"900\" 520,215", top);
		Assert.Contains("label \"Ann\" 370,315", top);
		Assert.Contains("label \"Player4\" 370,335", top);
		Do("click 745 175", "frames 1");
		Assert.Contains("label \"Ann\" 370,275", Screen);
		Do("click 745 375", "frames 1");
		Assert.DoesNotContain("RANK", Screen);
		Assert.Contains("button \"race_btn\"", Screen);
	}

	[Fact]
	public void BestScoreOnTheDeviceIsUploadedWhenTheMenuStarts()
	{
		OpenLeaderboard("Ann", 2300, 3);
		// The logged request ends with the status the server returned.
		Assert.Contains("/savedata/monsters_hunter/" + SystemInfo.deviceUniqueIdentifier + "/QW5u/2300/0/3 -> 200", Events);
		Do("click 745 275", "frames 1");
		Assert.Contains("label \"Ann\" 370,215", Screen);
		Assert.Contains("label \"2300\" 520,215", Screen);
		Assert.Contains("label \"3\" 620,215", Screen);
	}

	[Fact]
	public void NameWhoseBase64HoldsASlashIsKeptWhole()
	{
		OpenLeaderboard("Zoë?", 100, 1);
		// This name's Base64 holds / and =, which travel as %2F and %3D, so the server gets the
		// name as one path segment.
		Assert.Contains("/" + SystemInfo.deviceUniqueIdentifier + "/Wm%2FDqz8%3D/100/0/1 -> 200", Events);
		Assert.Contains("label \"Zoë?\" 370,215", Screen);
	}

	[Fact]
	public void OfflineTheTablesKeepTheirBlanks()
	{
		// With no proxy every request fails at once.
		Environment.SetEnvironmentVariable("WWW_PROXY", null);
		OpenLeaderboard("Ann", 900, 2);
		Assert.Contains("-> no internet connection", Events);
		// Both tables keep 28 blank labels, seven rows of four columns, and no highlight.
		Assert.Equal(28, Count(Screen, "label \"_\""));
		Assert.DoesNotContain("leaderboard_item_bg", Screen);
		Do("click 745 275", "frames 1");
		Assert.Equal(28, Count(Screen, "label \"_\""));
	}

	[Fact]
	public void NewBestScoreIsSavedAndUploadedOnLosing()
	{
		// 700 beats the unset best, so 700 and wave 1 are saved and uploaded, and Ann then tops
		// the table back in the menu.
		PlayerPrefs.SetString("username", "Ann");
		Engine.Load("zombie_city");
		Do("frames 1");
		Main_Control.scores = 700;
		LoseTheGame();
		Do("frames 60");
		Assert.Contains("NEW RECORD in LEADERBOARD !!!", Screen);
		Assert.Contains("MAX \\n SCORE: 700, MAX WAVE:1", Screen);
		Assert.Equal(700, PlayerPrefs.GetInt("top_score"));
		Assert.Equal(1, PlayerPrefs.GetInt("top_level"));
		Assert.Contains("/QW5u/700/0/1 -> 200", Events);
		Do("click 300 460", "frames 1", "click 480 255", "click 745 275", "frames 1");
		Assert.Contains("label \"Ann\" 370,215", Screen);
		Assert.Contains("label \"700\" 520,215", Screen);
	}

	[Fact]
	public void LowerScoreAsksToTryMoreAndKeepsTheBest()
	{
		// A stored best of 5000 stays, and a score of 300 shows the try-more text with no upload.
		PlayerPrefs.SetInt("top_score", 5000);
		Engine.Load("zombie_city");
		Do("frames 1");
		Main_Control.scores = 300;
		LoseTheGame();
		Do("frames 1");
		Assert.Contains("YOU MUST TRY MORE !!!", Screen);
		Assert.Equal(5000, PlayerPrefs.GetInt("top_score"));
		Assert.DoesNotContain("savedata", Events);
	}
}
