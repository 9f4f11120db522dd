/*
 * Drives the start menu and the in-game menus through scripted clicks, presses and frame steps. It
 * then checks the printed screen and the event log for windows, labels, level loads, sounds, ads
 * and the quit flag. Each class loads its level and runs one frame in its constructor, so every
 * test starts from a drawn GUI. EndsWith checks on Events read only the latest logged line, while
 * Contains searches the whole log.
 */
using UnityEngine;
using Xunit;

public class StartMenuTests : Play
{
	public StartMenuTests()
	{
		Engine.Load("Menu");
		Do("frames 1");
	}

	[Fact]
	public void TitleIsCentredAndPlayLoadsTheGame()
	{
		// The title rect starts at x 272 and is 256 wide, so its centre is 272 + 128 = 400, the
		// middle of the stub's 800-pixel screen.
		Assert.Contains("guitexture title: title 272,330 256x128", Screen);
		Do("click 400 190");
		Assert.EndsWith("load zombie_city", Events);
	}

	[Theory]
	[InlineData("click 400 250", "Hello!!")]
	[InlineData("click 400 310", "contact: contact@samplestudio.example")]
	public void HelpAndAboutWindowsOpenAndClose(string click, string text)
	{
		// Both rows open a window at the same rect: y 250 opens Help and y 310 opens About, and
		// the second value is text only that window shows.
		Do(click, "frames 1");
		Assert.Contains("window \"\" 200,120", Screen);
		Assert.Contains(text, Screen);
		// The click at y 385 closes the window, and quit staying false shows that it did not reach
		// the Exit button at y 365.
		Do("click 400 385", "frames 1");
		Assert.DoesNotContain("window", Screen);
		Assert.False(Engine.quit);
	}

	[Fact]
	public void PlayAndHelpAreRefusedWhileTheAboutWindowIsOpen()
	{
		// About opens first, then Play (y 190) and Help (y 250) are clicked while it is up;
		// neither may act, so there is no load, no help text, and the About text stays.
		Do("click 400 310", "click 400 190", "click 400 250", "frames 1");
		Assert.DoesNotContain("load zombie_city", Events);
		Assert.DoesNotContain("Hello!!", Screen);
		Assert.Contains("Publisher: Sample Studio", Screen);
	}

	[Fact]
	public void ExitQuits()
	{
		// The quit flag is read right after the click, with no frame stepped.
		Do("click 400 365");
		Assert.True(Engine.quit);
	}
}

public class InGameButtonTests : Play
{
	public InGameButtonTests()
	{
		Engine.Load("zombie_city");
		Do("frames 1");
	}

	[Fact]
	public void InGameMenuAudioWindowSwitchesSoundAndOkClosesTheMenu()
	{
		// The listener is fetched once, so the same component can be checked after the audio
		// switch turns it off and back on.
		AudioListener listener = Find("Main Camera").GetComponent<AudioListener>();
		// The button near the top-right corner opens the in-game menu, with its RESTART button and
		// the delivery texture shown after one frame.
		Do("click 700 30", "frames 1");
		Assert.Contains("button \"RESTART\" 333.5,112", Screen);
		Assert.Contains("guitexture delivery", Screen);
		// The audio window opens from the menu, and its OFF button disables the camera's listener.
		Do("click 400 250", "frames 1");
		Assert.Contains("button \"OFF\" 425,190", Screen);
		Do("click 450 215");
		Assert.False(listener.enabled);
		// OK closes the whole menu, so the menu buttons and the delivery texture both go.
		Do("click 350 305", "frames 1");
		Assert.DoesNotContain("RESTART", Screen);
		Assert.DoesNotContain("guitexture delivery", Screen);
		// With the listener off, the pause button's click sound is logged as muted, followed by
		// the interstitial load that pausing brings.
		Do("click 745 80");
		Assert.EndsWith("sound click_btn (muted)\nad interstitial loaded", Events);
		// Resume, reopen the menu and the audio window, switch back on at x 350, press OK and
		// pause again; the same click sound is now heard.
		Do("click 395 176", "click 700 30", "click 400 250", "click 350 215", "click 350 305", "click 745 80");
		Assert.True(listener.enabled);
		Assert.EndsWith("sound click_btn\nad interstitial loaded", Events);
		// No step of the round trip may log an error.
		Assert.DoesNotContain("error", Events);
	}

	[Fact]
	public void InGameMenuResumesQuitsAndRestarts()
	{
		// RESUME closes the menu and its delivery texture.
		Do("click 700 30", "click 400 190", "frames 1");
		Assert.DoesNotContain("RESUME", Screen);
		Assert.DoesNotContain("guitexture delivery", Screen);
		// The quit button asks for confirmation; the button at x 460 cancels it and the one at x
		// 340 leaves for Menu.
		Do("click 700 30", "click 400 300", "frames 1");
		Assert.Contains("label \"Are you quit game?\"", Screen);
		Do("click 460 360", "frames 1");
		Assert.DoesNotContain("Are you quit game?", Screen);
		// Cancelling left the menu open, so the quit button can be clicked again without reopening
		// the menu.
		Do("click 400 300", "click 340 360");
		Assert.EndsWith("load Menu", Events);
		// The level is loaded again so the RESTART button at y 130 can be shown to reload it.
		Engine.Load("zombie_city");
		Do("frames 1", "click 700 30", "click 400 130");
		Assert.EndsWith("load zombie_city", Events);
	}

	[Theory]
	[InlineData("click 365 355", "load zombie_city")]
	[InlineData("click 500 355", "load Menu")]
	public void EndWindowOnALossTriesAgainOrGoesToTheMainMenu(string click, string load)
	{
		// No window exists before the loss, so the one checked afterwards belongs to the end
		// screen.
		Assert.DoesNotContain("window", Screen);
		LoseTheGame();
		Do("frames 1");
		// The failed window is 550 wide from x 125, so it is centred like the title: 125 + 275 =
		// 400.
		Assert.Contains("window \"failed\" 125,90 550x300", Screen);
		Assert.Contains("button \"TRY AGAIN\" 300,330", Screen);
		Do(click);
		Assert.EndsWith(load, Events);
	}

	[Fact]
	public void PauseObjectShowsThePauseMenuOnceAndEitherResumeRemovesIt()
	{
		// Two press-and-release pairs on Pause still give a single pause menu, and each of its
		// four objects appears exactly once in the object list.
		Do("press Pause", "release Pause", "press Pause", "release Pause");
		Assert.True(GUIManager.ispaused);
		Assert.Contains("guitexture Pause_text: Pause_text 272,340", Screen);
		foreach (string button in new[] { "Pause_text", "Resume", "Restart", "Quit" }) Assert.Single(Do("objects").Split('\n'), l => l.StartsWith(button + " "));
		Do("press Resume", "release Resume");
		Assert.False(GUIManager.ispaused);
		Assert.False(Find("Resume"));
		Assert.DoesNotContain("Pause_text", Screen);
		// Pausing through the object and resuming with the GUI button at 395,176 also removes the
		// pause objects.
		Do("press Pause", "release Pause", "click 395 176", "frames 1");
		Assert.False(GUIManager.ispaused);
		Assert.False(Find("Pause_text"));
		Do("press Pause", "release Pause");
		Assert.True(GUIManager.ispaused);
		// Only three interstitial loads are logged over the whole sequence, though Pause was
		// pressed four times.
		Assert.Equal(3, Count(Events, "ad interstitial loaded"));
	}

	[Fact]
	public void PauseMenuRestartReloadsAndQuitQuits()
	{
		// Restart acts on the press alone, with no release.
		Do("press Pause", "release Pause", "press Restart");
		Assert.EndsWith("load zombie_city", Events);
		// After the reload one frame runs before pausing again; then Quit sets the quit flag.
		Do("frames 1", "press Pause", "release Pause", "press Quit");
		Assert.True(Engine.quit);
	}
}
