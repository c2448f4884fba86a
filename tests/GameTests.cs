/*
 * Drives the game scene end to end through the GameTest helpers. Game stores the mode and level in
 * PlayerPrefs and loads scene 2, and Do feeds typed commands: send a message, click a button, wait
 * or slide. The asserts then read back texts, saved PlayerPrefs, Time.timeScale and the lines
 * printed for the Android app. Modes 1, 2 and 3 are the mission, survival and endless runs named
 * in the tests, and each test starts from the fresh state the GameTest constructor leaves.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : GameTest
{
	[Fact]
	public void GameStartsAtTheSavedLevelWithTheEquippedGuns()
	{
		// Only the HasEquipeGun keys set to 1 before the load decide the guns: of the 11 slots, 0
		// and 4 come out held.
		PlayerPrefs.SetInt("HasEquipeGun0", 1);
		PlayerPrefs.SetInt("HasEquipeGun4", 1);
		Game(1, 3);
		Assert.True(Reported(Items.GameScene));
		Assert.Equal("LV3", Text("LevelText"));
		Assert.Equal("&", Text("TimerText"));
		Assert.Equal(new[] { 0, 4 }, Enumerable.Range(0, 11).Where(i => GameLogic.share.PlayerGuns[i].haveWeapon));
		Vector3 at = Shown("Player").transform.position;
		Assert.Contains(new[] { "PlayerSpawn0", "PlayerSpawn1", "PlayerSpawn2" }, p => Shown(p).transform.position.Equals(at));
		Assert.Equal(1, Count("CilverFighterColliders(Clone)"));
		Assert.Equal(1, Count("CilverFighterColliders HighAI(Clone)"));
		Assert.True(Playing("BG_MissionMod"));
		Do("send Player ApplyDamage 30");
		// 30 damage leaves the health bar at 0.7, which fits 30 lost out of 100; the third
		// argument compares to three decimals.
		Assert.Equal(0.7f, Get<Slider>("HealthSlider").value, 3);
		Assert.Equal("30/60", Text("BulletText"));
	}

	[Fact]
	public void MissionWinShowsTheResultsAndNextOpensTheNextLevel()
	{
		Game(1);
		GameLogic.share.FPSWalkerComponent.inputX = 1;
		GameLogic.share.FPSInputComponent.fireHold = true;
		// A head kill pays 100 but does not end level 1; the second kill pays another 100 and
		// brings the win.
		Do("send Head ApplyDamage 100");
		Assert.Equal(100, PlayerPrefs.GetInt("PlayerMoney"));
		Assert.Null(Shown("WinView"));
		Do("send CilverFighterColliders(Clone) ApplyDamage 100");
		Assert.Equal(200, PlayerPrefs.GetInt("PlayerMoney"));
		Assert.True(Playing("Sound_MissionComplete"));
		Assert.Null(Shown("GameHud_2"));
		Assert.Null(Shown("MobileInput"));
		Assert.Equal(new[] { "1", "2", "--", "100" }, Stats.Select(Text));
		Assert.True(Reported(Items.MissionCompleteScene));
		// In the three tests that check it, the numbers match kills, headshots and game mode in
		// that order: here 2, 1 and 1.
		Assert.Contains("SendToAndroidWithStatisticInfo(2, 1, 1)", Reports);
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.Equal(2, PlayerPrefs.GetInt("MissionModeMaxLevel"));
		Assert.Equal(0, GameLogic.share.FPSWalkerComponent.inputX);
		Assert.False(GameLogic.share.FPSInputComponent.fireHold);
		Assert.Equal(1f, Time.timeScale);
		Do("wait 0.5");
		Assert.Equal(0f, Time.timeScale);
		Do("click Next", "wait 4");
		Assert.Equal("LV2", Text("LevelText"));
		Assert.True(Reported(Items.NextBtn));
	}

	[Fact]
	public void MissionWinKeepsAHigherMaximumAndStopsTheSpawning()
	{
		PlayerPrefs.SetInt("MissionModeMaxLevel", 5);
		Game(1, 2);
		int enemies = Count("CilverFighterColliders");
		// Level 2 needs three kills: after two the enemy count is unchanged, so kills before the
		// win are replaced, while the winning kill leaves one fewer.
		Do("send CilverFighterColliders(Clone) ApplyDamage 100", "send CilverFighterColliders(Clone) ApplyDamage 100");
		Assert.Equal(enemies, Count("CilverFighterColliders"));
		Do("send CilverFighterColliders(Clone) ApplyDamage 100");
		Assert.NotNull(Shown("WinView"));
		Assert.Equal(enemies - 1, Count("CilverFighterColliders"));
		Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.Equal(5, PlayerPrefs.GetInt("MissionModeMaxLevel"));
	}

	[Fact]
	public void SurvivalCountsDownAndWinsAtZero()
	{
		Game(2, 2);
		// Level 2 counts down from 70: 69 after one second, and zero is reached between 69.8 and
		// 70.1 s.
		Do("wait 1");
		Assert.Equal("69", Text("TimerText"));
		Do("wait 68.8");
		Assert.Null(Shown("WinView"));
		Do("wait 0.3");
		Assert.NotNull(Shown("WinView"));
		Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.Equal(3, PlayerPrefs.GetInt("SurvivalModeMaxLevel"));
		Assert.Equal(1f, Time.timeScale);
		Do("wait 0.8");
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void SurvivalTimerStandsStillWhilePaused()
	{
		Game(2);
		Do("wait 0.5", "click Pause", "wait 5", "click Resume");
		// Only the 0.5 s of play count; had the 5 paused seconds counted, the text would be well
		// below 59.
		Assert.Equal("59", Text("TimerText"));
	}

	[Fact]
	public void EndlessWaveOpensTheShopAndNextResumes()
	{
		PlayerPrefs.SetInt("HasEquipeGun0", 1);
		Game(3, 5);
		Assert.Equal("LV1", Text("LevelText"));
		Assert.Equal("&", Text("TimerText"));
		Do("send Head ApplyDamage 100", "send Head ApplyDamage 100");
		Assert.Equal("200", Text("Money"));
		Assert.NotNull(Shown("Buy0"));
		Assert.Null(Shown("Buy1"));
		Assert.Contains("SendToAndroidWithStatisticInfo(2, 2, 3)", Reports);
		Do("wait 0.5");
		Assert.Equal(0f, Time.timeScale);
		Do("click Buy0");
		Assert.Equal("100", Text("Money"));
		Assert.Equal(120, GameLogic.share.PlayerGuns[0].ammo);
		Do("click Next");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("LV2", Text("LevelText"));
		Assert.Equal(0, GameLogic.share.CurKills);
		Assert.Null(Shown("BuyItemView"));
		Do("send Head ApplyDamage 100", "send Player ApplyDamage 100");
		// The stats screen counts all three kills of the run, though CurKills was reset to 0 at
		// the new wave.
		Assert.Equal("3", Text("Kills"));
	}

	[Fact]
	public void EndlessWavesGoOnPastTheKillTable()
	{
		Game(3);
		int[] table = GameLogic.share.KillEnemies;
		foreach (int kills in table)
		{
			for (int k = 0; k < kills; k++) Do("send Head ApplyDamage 100");
			Do("wait 0.5", "click Next");
		}
		Assert.Equal("LV" + (table.Length + 1), Text("LevelText"));
		// The wave after the table asks for the table's last count: one kill short keeps the shop
		// closed, the last kill opens it.
		for (int k = 1; k < table[table.Length - 1]; k++) Do("send Head ApplyDamage 100");
		Assert.Null(Shown("BuyItemView"));
		Do("send Head ApplyDamage 100");
		Assert.NotNull(Shown("BuyItemView"));
	}

	[Fact]
	public void ShopSellsOnlyWithTheMoneyAndRoomForAmmo()
	{
		PlayerPrefs.SetInt("HasEquipeGun0", 1);
		PlayerPrefs.SetInt("HasEquipeGun2", 1);
		Game(3);
		GameLogic.share.PlayerGuns[0].ammo = 120;
		// Gun 0 already has 120 rounds, gun 2 stays at 60 and the money stays at 200, so neither
		// Buy click takes effect.
		Do("send Head ApplyDamage 100", "send Head ApplyDamage 100", "click Buy0", "click Buy2");
		Assert.Equal("200", Text("Money"));
		Assert.Equal(60, GameLogic.share.PlayerGuns[2].ammo);
		Do("wait 0.5", "click Menu");
		Assert.NotNull(Shown("MenuView"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void DeathShowsTheLoseViewAndRetryReloadsTheLevel()
	{
		Game(1, 2);
		Do("send Head ApplyDamage 100", "send Player ApplyDamage 100");
		Assert.True(Playing("Sound_MissionFail"));
		Assert.Null(Shown("GameHud_2"));
		Assert.Equal(new[] { "1", "1", "--", "0" }, Stats.Select(Text));
		Assert.True(Reported(Items.MissionFailScene));
		Assert.Contains("SendToAndroidWithStatisticInfo(1, 1, 1)", Reports);
		// After a death time stops between 2.9 and 3.1 s, later than the half second after a win.
		Do("wait 2.9");
		Assert.Equal(1f, Time.timeScale);
		Do("wait 0.2");
		Assert.Equal(0f, Time.timeScale);
		Do("click Retry", "wait 4");
		Assert.Equal("LV2", Text("LevelText"));
		Assert.True(Reported(Items.RestartBtn));
	}

	[Fact]
	public void HeadshotPopsUpAndHidesAlsoWhileTimeIsStopped()
	{
		Game(1);
		Do("send Head ApplyDamage 10");
		GameObject shot = Shown("HeadShot");
		Assert.Equal(1, GameLogic.share.HeadShoots);
		Assert.True(Playing("Sound_HeadShoot"));
		// The popup keeps animating while Pause holds time at 0: 1.1 at 0.1 s, back to 1 and
		// fading by 2.3 s, hidden and reset to 0.5 by 3.3 s, full alpha again by 3.5 s.
		Do("click Pause", "wait 0.1");
		Assert.Equal(1.1f, shot.transform.localScale.x, 3);
		Do("wait 2.2");
		Assert.Equal(1f, shot.transform.localScale.x, 3);
		Assert.True(shot.GetComponent<Image>().color.a < 1);
		Do("wait 1");
		Assert.False(shot.activeSelf);
		Assert.Equal(0.5f, shot.transform.localScale.x);
		Do("wait 0.2");
		Assert.Equal(1f, shot.GetComponent<Image>().color.a);
	}

	[Fact]
	public void PauseStopsTimeAndResumeOrMenuLeaves()
	{
		Game(1);
		Do("click Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.Null(Shown("GameHud_2"));
		Assert.Null(Shown("MobileInput"));
		Do("click Rate", "click Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.NotNull(Shown("GameHud_2"));
		Assert.NotNull(Shown("MobileInput"));
		Assert.True(Reported(Items.PauseBtn, Items.PauseScene, Items.RateBtn, Items.ResumeBtn));
		Do("click Pause", "click Menu");
		Assert.NotNull(Shown("MenuView"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void EveryTenSecondsTheBirdSingsAndTheHidePointFlips()
	{
		Game(1);
		Assert.Same(Shown("HidePointR").transform, GameLogic.share.HidePointTrans);
		// Ten seconds in, the bird sings and the hide point flips from R to L; another ten flip it
		// back.
		Do("wait 9.8");
		Assert.False(Playing("Sound_Bird"));
		Do("wait 0.3");
		Assert.True(Playing("Sound_Bird"));
		Assert.Same(Shown("HidePointL").transform, GameLogic.share.HidePointTrans);
		Do("wait 10");
		Assert.Same(Shown("HidePointR").transform, GameLogic.share.HidePointTrans);
		Shown("Main Camera").transform.rotation = Quaternion.Euler(0, 90, 0);
		Do("wait 0.03");
		Assert.Equal(Quaternion.Euler(0, 90, 0), Shown("NameBoard").transform.rotation);
		AudioManager.share.PlayAudio(AudioType.BGEndlessMod);
		Assert.False(Playing("BG_MissionMod"));
		Assert.True(Playing("BG_EndlessMod"));
	}
}
