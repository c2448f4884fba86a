/*
 * Drives the menu, settings, level select, weapon and loading screens through the GameTest
 * helpers, opening scene 0 or scene 1 and then moving only by typed commands. The asserts read
 * back which views are shown, button states, texts, saved PlayerPrefs and the items printed for
 * the Android app.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Theory]
	[InlineData(null)]
	[InlineData("send ConfirmTool OnReceiveConfirmMSG WRONG_TOKEN")]
	public void StartQuitsTwoSecondsLaterUnlessConfirmed(string answer)
	{
		Program.Start();
		Assert.True(Reported(Items.ConfirmMSG));
		if (answer != null) Do(answer);
		Do("wait 1.9");
		Assert.False(EngineHost.QuitRequested);
		Do("wait 0.2");
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void MenuPlaysMusicOpensScreensAndReports()
	{
		EngineHost.Load(0);
		Assert.True(Playing("BG_Menu"));
		double angle = AngleZ("Setting");
		Do("wait 1");
		// The Setting button turns 20 degrees a second about z.
		Assert.Equal(angle + 20, AngleZ("Setting"), 1);
		Do("click Rank", "key Escape");
		Assert.True(Reported(Items.MenuScene, Items.RankBtn, Items.EscapeBtn));
		Do("click Setting");
		Assert.NotNull(Shown("OptionView"));
		Assert.Null(Shown("MenuView"));
		Do("click Back", "click Play");
		Assert.NotNull(Shown("LevelSelectView"));
		Assert.True(Reported(Items.SettingBtn, Items.OptionScene, Items.BackBtn, Items.StartBtn));
	}

	[Fact]
	public void SettingsShowStepAndSaveTheValues()
	{
		EngineHost.Load(0);
		Do("click Setting");
		Assert.Equal(new[] { "50", "50", "100", "100" }, new[] { "MoveValue", "LookValue", "MusicValue", "SoundValue" }.Select(Text));
		// Each minus or plus click steps by 0.1: music 1 to 0.9, look 0.5 to 0.6; the slider sets
		// sound directly.
		Do("click MusicMinus", "click LookPlus", "slide SoundSlider 0.299");
		Assert.Equal(0.9f, PlayerPrefs.GetFloat("MusicVolume"), 3);
		Assert.Equal(0.9f, Get<AudioSource>("BG_Menu").volume, 3);
		Assert.Equal(0.6f, PlayerPrefs.GetFloat("LookSensitivity"), 3);
		Assert.Equal(0.299f, Get<AudioSource>("Sound_Button").volume);
		// 0.299 shows as 29, so the percentage drops its fraction.
		Assert.Equal("29", Text("SoundValue"));
		Do("click Back");
		Assert.NotNull(Shown("MenuView"));
		Game(1);
		Assert.Equal(0.299f, Get<AudioSource>("Voice").volume);
	}

	[Fact]
	public void SettingStepsStopAtZeroAndOne()
	{
		PlayerPrefs.SetFloat("MoveSensitivity", 0.05f);
		PlayerPrefs.SetFloat("MusicVolume", 0.95f);
		EngineHost.Load(0);
		Do("click Setting", "click MoveMinus", "click MusicPlus");
		// The -1 default tells a missing key from a stored 0; the step from 0.05 stops at 0 and
		// the one from 0.95 at 1.
		Assert.Equal(0f, PlayerPrefs.GetFloat("MoveSensitivity", -1));
		Assert.Equal(1f, PlayerPrefs.GetFloat("MusicVolume", -1));
		Assert.Equal("0", Text("MoveValue"));
		Assert.Equal("100", Text("MusicValue"));
	}

	[Fact]
	public void LevelSelectSavesTheModeAndOpensItsLevels()
	{
		PlayerPrefs.SetInt("MissionModeMaxLevel", 3);
		EngineHost.Load(0);
		Do("click Play", "click Back");
		Assert.NotNull(Shown("MenuView"));
		Do("click Play", "click Mission");
		Assert.Equal(1, PlayerPrefs.GetInt("GameMode"));
		Assert.NotNull(Shown("MissionCrosshair"));
		Assert.Null(Shown("LevelPanel"));
		Do("wait 1");
		Assert.NotNull(Shown("LevelPanel"));
		Assert.Equal(0f, Get<Image>("BlueLine").color.a);
		Assert.Equal(Shown("MissionAnchor").transform.position, Shown("Mission").transform.position);
		Assert.Equal(0.65f, Shown("Mission").transform.localScale.x, 3);
		// Levels up to the saved maximum of 3 can be pressed, 4 cannot; with no survival maximum
		// saved, survival opens only level 1.
		Assert.True(Get<Button>("Level3").interactable);
		Assert.False(Get<Button>("Level4").interactable);
		Do("click Survival");
		Assert.Null(Shown("MissionCrosshair"));
		Assert.False(Get<Button>("Level2").interactable);
		Do("click Level1");
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.NotNull(Shown("WeaponView"));
		Assert.True(Reported(Items.LevelSelectScene, Items.WeaponScene));
	}

	[Fact]
	public void LockedLevelsCantBePressedAndEndlessOpensOnlyLevelOne()
	{
		PlayerPrefs.SetInt("MissionModeMaxLevel", 5);
		EngineHost.Load(0);
		Do("click Play", "click Endless", "wait 1");
		Assert.Equal(3, PlayerPrefs.GetInt("GameMode"));
		// Commands.Run returns this text instead of pressing a button that can't be pressed, which
		// Do would reject, as it expects an empty answer.
		Assert.Equal("Level2 can't be pressed", Commands.Run("click Level2"));
		Assert.Null(Shown("WeaponView"));
		Do("click Level1");
		Assert.NotNull(Shown("WeaponView"));
	}

	static void OpenWeaponScreen()
	{
		EngineHost.Load(0);
		Do("click Play", "click Mission", "wait 1", "click Level1");
	}

	[Fact]
	public void WeaponScreenShowsOneGunAtATimeAndGoesToLoading()
	{
		OpenWeaponScreen();
		Assert.Equal(1, PlayerPrefs.GetInt("HasEquipeGun0"));
		Assert.NotNull(Shown("GunModel0"));
		Do("click Gun3");
		// Of the 11 guns only the chosen one shows its model and panel.
		Assert.Equal(new[] { "GunModel3", "GunPanel3" }, Enumerable.Range(0, 11).SelectMany(i => new[] { "GunModel" + i, "GunPanel" + i }).Where(n => Shown(n) != null));
		double angle = AngleZ("GunModel3");
		Do("wait 1");
		// The model turns 30 degrees a second.
		Assert.Equal(angle + 30, AngleZ("GunModel3"), 1);
		Do("click Back");
		Assert.NotNull(Shown("LevelSelectView"));
		Assert.Null(Shown("GunModel3"));
		Do("click Level1", "click Go");
		Assert.NotNull(Shown("Loading"));
	}

	static string Offered()
	{
		// Gives the names of the shown buttons, space-separated, or an empty text when none is
		// shown.
		return string.Join(" ", new[] { "Equip", "UnEquip", "Locked" }.Where(n => Shown(n) != null));
	}

	[Fact]
	public void WeaponButtonsFollowTheUnlockAndEquipRecords()
	{
		PlayerPrefs.SetInt("HasUnlockGun0", 1);
		PlayerPrefs.SetInt("HasUnlockGun2", 1);
		OpenWeaponScreen();
		Do("click Gun1");
		Assert.Equal("Locked", Offered());
		Do("click Gun2");
		Assert.Equal("Equip", Offered());
		Do("click Equip");
		Assert.Equal("UnEquip", Offered());
		Assert.Equal(1, PlayerPrefs.GetInt("HasEquipeGun2"));
		Do("click UnEquip");
		Assert.Equal("Equip", Offered());
		Assert.Equal(0, PlayerPrefs.GetInt("HasEquipeGun2"));
		Do("click Gun0");
		// Gun 0, unlocked and equipped on entry, shows none of the three buttons.
		Assert.Equal("", Offered());
	}

	[Fact]
	public void LoadingStepsOnePercentAFrameThenOpensTheGame()
	{
		EngineHost.Load(1);
		Slider bar = Get<Slider>("LoadingSlider");
		var seen = new System.Collections.Generic.List<int>();
		for (int frame = 0; frame < 200 && Shown("Loading") != null; frame++)
		{
			Do("wait 0.03");
			// Each 0.03 s step reads the bar as a whole percent; the 200-step cap ends the loop if
			// the game never opens.
			seen.Add((int)System.Math.Round(bar.value * 100));
		}
		// The frame after the bar is full opens the game scene.
		Assert.Equal(Enumerable.Range(1, 100).Append(100), seen.SkipWhile(p => p == 0));
		Assert.Equal("LV1", Text("LevelText"));
	}

	[Fact]
	public void EachReportedItemHasItsOwnNumber()
	{
		// Every public field of SendToAndroid is read as an int; 19 distinct values are expected,
		// so two items sharing a number would fail.
		int[] items = typeof(SendToAndroid).GetFields().Select(f => (int)f.GetValue(Items)).ToArray();
		Assert.Equal(19, items.Distinct().Count());
	}
}
