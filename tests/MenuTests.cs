/*
 * Tests drive the menu scene through the Play base class. Each test stores or skips a username,
 * loads "menu" and advances one frame. It then sends pixel-coordinate clicks, typing and keys
 * through Do. Results are checked against the drawn Screen text, the Events log, PlayerPrefs,
 * audio volume and quality level. Every coordinate depends on the menu layout, so moving a control
 * breaks these tests.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	void OpenMenu(string name = "Bob")
	{
		// A null name skips writing the username, which the first-run test uses to reach the name
		// prompt.
		if (name != null) PlayerPrefs.SetString("username", name);
		Engine.Load("menu");
		// One frame lets the menu draw before Screen or clicks are used.
		Do("frames 1");
	}

	[Fact]
	public void FirstRunAsksForANameAndStoresIt()
	{
		OpenMenu(null);
		Assert.Contains("label \"Your name ?\"", Screen);
		// The suggested name is "Player-" plus the first five characters of the device identifier.
		Assert.Contains("textfield \"Player-" + SystemInfo.deviceUniqueIdentifier.Substring(0, 5) + "\"", Screen);
		Assert.DoesNotContain("race_btn", Screen);
		Do("type 300 260 Ann", "click 450 330", "frames 1");
		Assert.Equal("Ann", PlayerPrefs.GetString("username"));
		Assert.DoesNotContain("Your name ?", Screen);
		Assert.Contains("textfield \"Ann\" 40,380", Screen);
		Assert.Contains("button \"race_btn\"", Screen);
	}

	[Fact]
	public void ChangedNameIsSavedAndPlayLoadsTheGame()
	{
		OpenMenu();
		Do("type 100 390 Carol", "click 480 187");
		Assert.Equal("Carol", PlayerPrefs.GetString("username"));
		Assert.Contains("load zombie_city", Events);
		Assert.True(Find("control_gun"));
	}

	[Fact]
	public void HelpScreenAndBack()
	{
		OpenMenu();
		Do("click 736 186", "frames 1");
		Assert.Contains("label \"HELP\"", Screen);
		Assert.Contains("Publisher:Sample Studio", Screen);
		Assert.DoesNotContain("race_btn", Screen);
		Do("click 745 375", "frames 1");
		Assert.DoesNotContain("HELP", Screen);
		Assert.Contains("button \"race_btn\"", Screen);
	}

	[Fact]
	public void OptionsSetVolumeAndQualityAndGoBack()
	{
		OpenMenu();
		Do("click 480 310", "frames 1");
		Assert.Contains("label \"OPTION\"", Screen);
		Do("click 480 240", "click 480 285");
		// Compares to three decimal places, so slider rounding still passes.
		Assert.Equal(0.5f, AudioListener.volume, 3);
		Assert.Contains("slider \"0.5\"", Screen);
		Do("click 745 325", "frames 1");
		Assert.DoesNotContain("AUDIO", Screen);
		Do("click 480 290", "frames 1");
		Assert.Contains("label \"QUALITY\"", Screen);
		Assert.Contains("button \"Fantastic\" 370,300 200x20", Screen);
		Do("click 470 270");
		// Clicking at 470,270 in the quality list selects level 3.
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		// Two back clicks are needed: quality returns to options, and options returns to the main
		// menu.
		Do("click 745 375", "click 745 375", "frames 1");
		Assert.Contains("button \"race_btn\"", Screen);
	}

	[Theory]
	[InlineData("click 736 371", "url https://play.google.com/store/apps/details?id=com.example.monsterhunter3d")]
	[InlineData("click 736 273", "url https://play.google.com/store/apps/developer?id=Sample+Studio")]
	public void RateMeAndMoreAppsOpenTheStore(string click, string url)
	{
		OpenMenu();
		Do(click);
		Assert.Contains(url, Events);
		Assert.Contains("sound click_btn", Events);
	}

	[Theory]
	[InlineData("click 480 380")]
	[InlineData("key Escape")]
	public void ExitButtonAndEscapeQuit(string command)
	{
		OpenMenu();
		Do(command);
		Assert.True(Engine.quit);
		Assert.Contains("quit", Events);
	}

	[Theory]
	[InlineData("eng", "VIDEO", "Audio")]
	[InlineData("rus", "Видео", "Аудио")]
	[InlineData("deu", "Video", "Audio")]
	public void ChangeLanguageSwitchesTheLabels(string language, string video, string audio)
	{
		OpenMenu();
		// Calls ChangeLanguage directly, then opens options so the translated labels are drawn.
		Find("Main Camera").GetComponent<MainMenu>().ChangeLanguage(language);
		Do("click 480 310", "frames 1");
		Assert.Contains("button \"" + video + "\"", Screen);
		Assert.Contains("button \"" + audio + "\"", Screen);
	}
}
