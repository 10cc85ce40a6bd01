/*
 * Loads each screen outside the levels through Host and checks its timing, its buttons and what it
 * reads from or writes to GameDataController and the prefs file. Tests that must set game data
 * before a screen starts call Game.Fresh, set the fields, then Host.Start, since Game.Start would
 * reset fields set before it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The screens around the levels, each started as the game loads it.
/// </summary>
public class ScreenTests
{
	[Fact]
	public void LogoThenSplashThenMenuTwoSecondsEach ()
	{
		Game.Start ("Logo");
		// Each switch falls between 1.9 s and 2 s on its screen.
		Game.Run ("wait 1.9");
		Assert.Equal ("Logo", Game.Scene);
		Game.Run ("wait 0.1");
		Assert.Equal ("Splash", Game.Scene);
		Game.Run ("wait 2");
		Assert.Equal ("Menu", Game.Scene);
	}

	[Fact]
	public void SplashRestoresProgressOnlyWhenSaved ()
	{
		// Without IsSaved=1 Splash keeps the fresh values; with it, every listed value is read
		// into GameDataController.
		Game.Start ("Splash", "MaxLevel=3 BananaCount=50");
		Assert.Equal (1, GameDataController.MaxLevel);
		Assert.Equal (0, GameDataController.BananaCount);

		Game.Start ("Splash", "IsSaved=1 CurrentSubLevel=2 MaxLevel=3 FirstLevelPassed=1 FirstGamePassed=1 GamePassedCounter=4 BananaCount=1200 TotalScore=12000");
		Assert.Equal (new object[] { 2, 3, true, true, 4, 1200, 12000 }, new object[] { GameDataController.CurrentSubLevel, GameDataController.MaxLevel,
			GameDataController.FirstLevelPassed, GameDataController.FirstGamePassed, GameDataController.GamePassedCounter,
			GameDataController.BananaCount, GameDataController.TotalScore });
	}

	[Fact]
	public void MenuButtonsOpenTheirScreensAndCloseQuits ()
	{
		// Each pair is a menu button and the scene it loads; Menu is started again per pair
		// because each click leaves it.
		foreach (string[] pair in new[] { new[] { "ButtonPlay", "Cinematica" }, new[] { "ButtonAchieve", "Achieve" }, new[] { "ButtonHelp", "Help" }, new[] { "ButtonInfo", "Info" } })
		{
			Game.Start ("Menu");
			Game.Run ("click " + pair[0]);
			Assert.Equal (pair[1], Game.Scene);
		}
		Game.Start ("Menu");
		Assert.False (EngineLoop.HasQuit);
		Game.Run ("click ButtonClose");
		// ButtonClose loads no scene and sets EngineLoop.HasQuit.
		Assert.True (EngineLoop.HasQuit);
	}

	[Fact]
	public void SoundButtonsTurnSoundOffAndOnInMenuAndLevel ()
	{
		Game.Start ("Menu");
		Assert.Equal ("SOUND ON", Game.Get<tk2dTextMesh> ("ButtonSound").text);
		Game.Run ("click ButtonSound");
		Assert.Equal ("SOUND OFF", Game.Get<tk2dTextMesh> ("ButtonSound").text);
		// Sound off shows as volume 0 on the camera's AudioSource.
		Assert.Equal (0f, Game.Get<AudioSource> ("tk2dCamera").volume);

		// Host.Start keeps the static sound setting, so Level1 opens with sound off and its own
		// button turns it back on.
		Host.Start ("Level1");
		Assert.Equal ("SOUND OFF", Game.Get<tk2dTextMesh> ("ButtonSound").text);
		Assert.Equal (0f, Game.Get<AudioSource> ("tk2dCamera").volume);
		Game.Run ("click ButtonSound");
		Assert.Equal ("SOUND ON", Game.Get<tk2dTextMesh> ("ButtonSound").text);
		Assert.Equal (1f, Game.Get<AudioSource> ("tk2dCamera").volume);
	}

	[Fact]
	public void EraseYesClearsProgressAndNoOnlyHidesTheDialog ()
	{
		// The statics are set by hand as well as the prefs file, so the erase can be checked on
		// both.
		Game.Start ("Menu", "IsSaved=1 MaxLevel=4");
		GameDataController.MaxLevel = 4;
		GameDataController.BananaCount = 500;
		GameDataController.FirstLevelPassed = true;
		Game.Run ("click ButtonErase");
		// The dialog is shown at z -2 and hidden at z 10, x and y kept; No changes no data.
		Assert.Equal ("(14, 21, -2)", Game.At ("MenuErase"));
		Game.Run ("click ButtonNo");
		Assert.Equal ("(14, 21, 10)", Game.At ("MenuErase"));
		Assert.Equal (4, GameDataController.MaxLevel);

		Game.Run ("click ButtonErase", "click ButtonYes");
		Assert.Equal ("(14, 21, 10)", Game.At ("MenuErase"));
		// Yes empties the prefs file and puts MaxLevel, BananaCount and FirstLevelPassed back to
		// 1, 0 and false.
		Assert.Equal ("", Game.Prefs);
		Assert.Equal (new object[] { 1, 0, false }, new object[] { GameDataController.MaxLevel, GameDataController.BananaCount, GameDataController.FirstLevelPassed });
	}

	[Fact]
	public void IntroPanelsSlideInOneAfterAnotherThenCharacter ()
	{
		Game.Start ("Cinematica");
		Game.Run ("wait 2");
		// Panels slide in one after another while those yet to come wait at (0, 50, -1): top in
		// place at 2 s, right by 8 s.
		Assert.Equal ("(0, 17.36, -1)", Game.At ("HistoryTop"));
		Assert.Equal ("(0, 50, -1)", Game.At ("HistoryLeft"));
		Game.Run ("wait 6");
		Assert.Equal ("(6.4, 2.4, -1)", Game.At ("HistoryRight"));
		Assert.Equal ("(0, 50, -1)", Game.At ("HistoryBottom"));
		// Character loads between 9.9 s and 10 s, or at once on ButtonSkip.
		Game.Run ("wait 1.9");
		Assert.Equal ("Cinematica", Game.Scene);
		Game.Run ("wait 0.1");
		Assert.Equal ("Character", Game.Scene);

		Game.Start ("Cinematica");
		Game.Run ("click ButtonSkip");
		Assert.Equal ("Character", Game.Scene);
	}

	[Fact]
	public void CharacterArrowsStopAtTheEndsAndOnlyTheCharacterButtonStores ()
	{
		Game.Fresh ();
		GameDataController.CharacterIndex = 2;
		Host.Start ("Character");
		// Index 2 shows Family02; two lefts stop at Family01 and five rights at Family05, so the
		// arrows clamp to 1 through 5.
		Assert.Equal ("Family02", Game.Get<tk2dSlicedSprite> ("ButtonCharacter").spriteName);
		Game.Run ("click ArrowLeft", "click ArrowLeft");
		Assert.Equal ("Family01", Game.Get<tk2dSlicedSprite> ("ButtonCharacter").spriteName);
		Game.Run ("click ArrowRight", "click ArrowRight", "click ArrowRight", "click ArrowRight", "click ArrowRight");
		Assert.Equal ("Family05", Game.Get<tk2dSlicedSprite> ("ButtonCharacter").spriteName);
		// Back leaves CharacterIndex at 2 despite the arrows; only ButtonCharacter stores the
		// shown index, here 2 + 1 = 3, and opens the Map.
		Game.Run ("click ButtonBack");
		Assert.Equal ("Menu", Game.Scene);
		Assert.Equal (2, GameDataController.CharacterIndex);

		Host.Start ("Character");
		Game.Run ("click ArrowRight", "click ButtonCharacter");
		Assert.Equal ("Map", Game.Scene);
		Assert.Equal (3, GameDataController.CharacterIndex);
	}

	[Fact]
	public void MapUnlocksLevelsUpToMaxLevelAndDragsWithinBounds ()
	{
		Game.Fresh ();
		GameDataController.MaxLevel = 2;
		Host.Start ("Map");
		// With MaxLevel 2, levels 1 and 2 get icon art and lose their padlock, level 3 keeps no
		// sprite and its padlock, and clicking it stays on the Map.
		Assert.Equal ("LevelIcon101", Game.Get<tk2dSlicedSprite> ("Level1").spriteName);
		Assert.Equal ("LevelIcon202", Game.Get<tk2dSlicedSprite> ("Level2").spriteName);
		Assert.Null (Game.Get<tk2dSlicedSprite> ("Level3").spriteName);
		Assert.Null (GameObject.Find ("PadLock2"));
		Assert.NotNull (GameObject.Find ("PadLock3"));
		Game.Run ("click Level3");
		Assert.Equal ("Map", Game.Scene);

		// Dragging is bounded to x from -5 to 5: +10 stops at 5, another +10 stays there, and -20
		// reaches -5.
		Game.Run ("swipe 10");
		Assert.Equal ("(5, 0, 0)", Game.At ("Map"));
		Game.Run ("swipe 10");
		Assert.Equal ("(5, 0, 0)", Game.At ("Map"));
		Game.Run ("swipe -20");
		Assert.Equal ("(-5, 0, 0)", Game.At ("Map"));

		GameDataController.CurrentSubLevel = 3;
		// Opening a level sets CurrentLevel to it and resets CurrentSubLevel from 3 to 1.
		Game.Run ("click Level2");
		Assert.Equal ("SubLevel", Game.Scene);
		Assert.Equal (new[] { 2, 1 }, new[] { GameDataController.CurrentLevel, GameDataController.CurrentSubLevel });

		Host.Start ("Map");
		Game.Run ("click ButtonBack");
		Assert.Equal ("Character", Game.Scene);
	}

	[Fact]
	public void SubLevelShowsLevelAndSubLevelThenOpensTheLevel ()
	{
		Game.Fresh ();
		GameDataController.CurrentLevel = 2;
		GameDataController.CurrentSubLevel = 3;
		Host.Start ("SubLevel");
		// Level 2, sub-level 3 shows icon LevelIcon202, title "Level 2-3" and plays Level2Sound,
		// then loads Level2 between 1.9 s and 2 s.
		Assert.Equal ("LevelIcon202", Game.Get<tk2dSprite> ("IconLevel").spriteName);
		Assert.Equal ("Level 2-3", Game.Get<tk2dTextMesh> ("Title").text);
		Assert.Equal ("Level2Sound", Game.Get<AudioSource> ("SubLevelControl").lastClip.name);
		Game.Run ("wait 1.9");
		Assert.Equal ("SubLevel", Game.Scene);
		Game.Run ("wait 0.1");
		Assert.Equal ("Level2", Game.Scene);
	}

	[Fact]
	public void LevelCompleteCountsAndSavesTheSubLevelAndShowsTheResult ()
	{
		Game.Fresh ();
		GameDataController.LevelTime = "01:12";
		GameDataController.TotalScore = 70;
		GameDataController.LevelBananas = 7;
		GameDataController.BananaCount = 7;
		GameDataController.CharacterIndex = 4;
		Host.Start ("LevelComplete");
		// From sub-level 1 the screen steps to sub-level 2 and saves exactly these four lines in
		// this order; the shown points come from LevelBananas.
		Assert.Equal (2, GameDataController.CurrentSubLevel);
		Assert.Equal ("IsSaved=1\nCurrentSubLevel=2\nBananaCount=7\nTotalScore=70\n", Game.Prefs);
		Assert.Equal (new[] { "01:12", "70", "7" }, new[] { Game.Get<tk2dTextMesh> ("TimeValue").text, Game.Get<tk2dTextMesh> ("ScoreValue").text, Game.Get<tk2dTextMesh> ("PointsValue").text });
		Assert.Equal ("Family04", Game.Get<tk2dSprite> ("Character").spriteName);
		Game.Run ("click ButtonNext");
		Assert.Equal ("SubLevel", Game.Scene);
	}

	[Fact]
	public void LevelCompleteAfterSubLevelThreeUnlocksTheNextLevelOrEndsTheGame ()
	{
		Game.Fresh ();
		GameDataController.CurrentSubLevel = 3;
		Host.Start ("LevelComplete");
		// After sub-level 3 the next level is unlocked and the sub-level goes back to 1.
		Assert.Equal (2, GameDataController.MaxLevel);
		Assert.Contains ("CurrentSubLevel=1\nMaxLevel=2\n", Game.Prefs);
		Game.Run ("click ButtonTryAgain");
		// TryAgain returns the sub-level to 3 but keeps MaxLevel 2; loading the screen again from
		// there still leaves MaxLevel at 2, and Next opens the Map and sets FirstLevelPassed.
		Assert.Equal (new[] { 3, 2 }, new[] { GameDataController.CurrentSubLevel, GameDataController.MaxLevel });
		Assert.Equal ("SubLevel", Game.Scene);

		Host.Start ("LevelComplete");
		Assert.Equal (2, GameDataController.MaxLevel);
		Game.Run ("click ButtonNext");
		Assert.Equal ("Map", Game.Scene);
		Assert.True (GameDataController.FirstLevelPassed);

		Game.Fresh ("GamePassedCounter=7");
		GameDataController.CurrentSubLevel = 3;
		// Finishing level 5's third sub-level with a counter of 7 opens CinematicaEnd and saves a
		// counter of 10, MaxLevel 5 and FirstGamePassed 1.
		GameDataController.CurrentLevel = GameDataController.MaxLevel = 5;
		GameDataController.GamePassedCounter = 7;
		GameDataController.CharacterIndex = 3;
		Host.Start ("LevelComplete");
		Game.Run ("click ButtonNext");
		Assert.Equal ("CinematicaEnd", Game.Scene);
		Assert.True (GameDataController.FirstGamePassed);
		Assert.Equal (new[] { 10, 5, 1 }, new[] { PlayerPrefs.GetInt ("GamePassedCounter"), PlayerPrefs.GetInt ("MaxLevel"), PlayerPrefs.GetInt ("FirstGamePassed") });
	}

	[Fact]
	public void GameOverPlaysTheCharactersDeathAndOffersTryAgainAndMenu ()
	{
		Game.Fresh ();
		GameDataController.CharacterIndex = 3;
		GameDataController.IsSoundOn = false;
		Host.Start ("GameOver");
		// Character 3 plays Death3, and with sound off the camera's AudioListener is disabled.
		Assert.Equal ("Death3", Game.Get<tk2dSpriteAnimator> ("IconDeath").clipName);
		Assert.False (Game.Get<AudioListener> ("tk2dCamera").enabled);
		Game.Run ("click ButtonTryAgain");
		Assert.Equal ("SubLevel", Game.Scene);
		Host.Start ("GameOver");
		Game.Run ("click ButtonMenu");
		Assert.Equal ("Menu", Game.Scene);
	}

	[Fact]
	public void AchievementsLightEachTrophyByItsOwnRule ()
	{
		Game.Fresh ();
		GameDataController.FirstLevelPassed = true;
		GameDataController.BananaCount = 10000;
		GameDataController.GamePassedCounter = 15;
		Host.Start ("Achieve");
		// First set: trophies 1 and 2 bronze, 4 silver, 5 gold. The second set lies on the other
		// side of every input, 999 bananas, 14 games and the passed flags swapped, and lights only
		// trophy 3; trophy 6 is lit by neither.
		Assert.Equal (new[] { "BronzeTrophy", "BronzeTrophy", null, "SilverTrophy", "GoldTrophy", null },
			new[] { 1, 2, 3, 4, 5, 6 }.Select (i => Game.Get<tk2dSprite> ("Trophy" + i).spriteName));

		Game.Fresh ();
		GameDataController.FirstGamePassed = true;
		GameDataController.BananaCount = 999;
		GameDataController.GamePassedCounter = 14;
		Host.Start ("Achieve");
		Assert.Equal (new[] { null, null, "SilverTrophy", null, null, null },
			new[] { 1, 2, 3, 4, 5, 6 }.Select (i => Game.Get<tk2dSprite> ("Trophy" + i).spriteName));
	}

	[Fact]
	public void HelpAndInfoGoBackToMenu ()
	{
		foreach (string scene in new[] { "Help", "Info" })
		{
			Game.Start (scene);
			Game.Run ("click ButtonBack");
			Assert.Equal ("Menu", Game.Scene);
		}
	}

	[Fact]
	public void EndStoryPanelsSlideInAndStayUntilSkipOpensLogo ()
	{
		Game.Start ("CinematicaEnd");
		Game.Run ("wait 2");
		// At 2 s the first left panel is in place while the first right still waits at y 50; by 17
		// s the later panels are in place and the scene stays until ButtonSkip loads Logo.
		Assert.Equal ("(-8.36, 17.4, -1)", Game.At ("HistoryLeft1"));
		Assert.Equal ("(0, 50, -1)", Game.At ("HistoryRight1"));
		Game.Run ("wait 15");
		Assert.Equal ("(8.27, 0, -1)", Game.At ("HistoryRight2"));
		Assert.Equal ("(0, -14, -1)", Game.At ("HistoryBottom"));
		Assert.Equal ("CinematicaEnd", Game.Scene);
		Game.Run ("click ButtonSkip");
		Assert.Equal ("Logo", Game.Scene);
	}
}
