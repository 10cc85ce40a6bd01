/*
 * Plays Level1 through Host commands and checks the level's rules from outside: scrolling and its
 * end, spawning, contacts, lanes and jumps, the HUD, damage, power-ups, pause and the win totals.
 * Each test begins with Game.Start, so game data and prefs are fresh; the pause test reloads with
 * Host.Start alone, keeping the data as it stands.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A level as the game plays it: Level1 at sub-level 1, with the first character.
/// </summary>
public class LevelTests
{
	/// <summary>
	/// Current scroll speed; the tests read 25 as normal, 50 under Rocket and 15 under SlowMotion.
	/// </summary>
	static float Speed { get { return Game.Get<LevelParamaters> ("Parameters").Speed; } }

	/// <summary>
	/// The hero's GameObject, for its animator; Game.Hero gives its PlayerController instead.
	/// </summary>
	static GameObject Hero { get { return GameObject.FindWithTag ("Player"); } }

	/// <summary>
	/// Joins the positions of all objects with the tag in find order, so two snapshots match only
	/// when every such object stands where it stood.
	/// </summary>
	static string Positions (string tag)
	{
		return string.Concat (Game.Tagged (tag).Select (go => go.transform.position.ToString ()));
	}

	[Fact]
	public void TilesChainChangeArtAndTheTreeTopEndsTheLevel ()
	{
		Game.Start ("Level1");
		Assert.Equal (16, Game.Get<LevelParamaters> ("Parameters").LevelScrollSize);
		Game.Run ("wait 61");
		string[] art = Game.Tagged ("Background").SelectMany (tile => tile.GetComponentsInChildren<tk2dSprite> ()).Select (sprite => sprite.spriteName).ToArray ();
		Assert.Contains ("Background102", art);
		Assert.Contains ("Background103", art);
		Assert.InRange (GameObject.Find ("FarAway").transform.position.y, -51.3f, -51.2f);

		Game.Run ("wait 7.5");
		// Single demands exactly one tile with the Tree102 art; on it the first child's renderer
		// is shown and the second's hidden, while the generator has stopped and no object of any
		// listed tag is left.
		Transform final = Game.Tagged ("Background").Single (tile => tile.GetComponentInChildren<tk2dSprite> ().spriteName == "Tree102").transform;
		Assert.True (final.GetChild (0).GetComponent<Renderer> ().enabled);
		Assert.False (final.GetChild (1).GetComponent<Renderer> ().enabled);
		Assert.False (Game.Get<ObjectGeneratorController> ("ObjectGenerator").IsActive);
		Assert.Empty (new[] { "DangerObject", "Obstacle", "Bonus", "PowerUp", "Alert", "Net" }.SelectMany (Game.Tagged));

		// The Win clip plays 2 s later, and LevelComplete loads 3 s after that, 73.5 s after the
		// start.
		Game.Run ("wait 2");
		Assert.Equal ("Win", Hero.GetComponent<tk2dSpriteAnimator> ().clipName);
		Game.Run ("wait 3");
		Assert.Equal ("LevelComplete", Game.Scene);
	}

	[Fact]
	public void GeneratorSpawnsInLanesAfterTicksAndAlertsBeforeTraps ()
	{
		Game.Start ("Level1");
		// No bonus at 0.9 s, one by 1 s, placed in one of the three lanes at x -10, 0 or 10 and y
		// 28.
		Game.Run ("wait 0.9");
		Assert.Empty (Game.Tagged ("Bonus"));
		Game.Run ("wait 0.1");
		Assert.Contains (Assert.Single (Game.Tagged ("Bonus")).transform.position.ToString (), new[] { "(-10, 28, 0)", "(0, 28, 0)", "(10, 28, 0)" });

		Game.Run ("wait 1");
		GameObject obstacle = Assert.Single (Game.Tagged ("Obstacle"));
		float y = obstacle.transform.position.y;
		Game.Run ("wait 1");
		// Objects fall by Speed per second: an obstacle at y 20 with Speed 25 is at y -5 one
		// second later; the check allows two decimals.
		Assert.Equal (y - Speed, obstacle.transform.position.y, 2);
		Assert.Equal (obstacle.name.Replace ("(Clone)", "01"), obstacle.GetComponent<tk2dSprite> ().spriteName);
		Game.Run ("wait 2");
		// Unity's == reports a destroyed object as null, so this shows the obstacle was removed
		// within 2 s more.
		Assert.True (obstacle == null);

		Game.Run ("wait 1");
		GameObject alert = Assert.Single (Game.Tagged ("Alert"));
		float side = alert.transform.position.x;
		Assert.Empty (Game.Tagged ("Net"));
		Game.Run ("wait 2");
		Assert.True (alert == null);
		// The alert comes first and the net replaces it 2 s later on the same side, 14/13 as far
		// out: an alert at x 13 puts the net at x 14.
		Assert.Equal (side * 14f / 13f, Assert.Single (Game.Tagged ("Net")).transform.position.x, 3);
	}

	[Fact]
	public void ContactsSettleWhoStaysAndObjectsOffTheScreenGo ()
	{
		Game.Start ("Level1");
		// After each hit the test looks at which named object is left: the banana outlasts the
		// coconut, coconut and dart both go, and the rocket stays against both banana and coconut.
		Game.Run ("hit Banana Coconut");
		Assert.NotNull (GameObject.Find ("Banana(Clone)"));
		Assert.Null (GameObject.Find ("Coconut(Clone)"));
		Game.Run ("hit Coconut Dart");
		Assert.Empty (Game.Tagged ("DangerObject"));
		Game.Run ("hit Rocket Banana", "hit Rocket Coconut");
		Assert.Equal (new[] { "Banana(Clone)", "Rocket(Clone)", "Rocket(Clone)" }, Game.Tagged ("Bonus").Concat (Game.Tagged ("PowerUp")).Concat (Game.Tagged ("DangerObject")).Select (go => go.name));

		GameObject banana = GameObject.Find ("Banana(Clone)");
		// Placed above the spawn height of 28, the banana is gone within 0.03 s.
		banana.transform.position = new Vector3 (0f, 30.5f, 0f);
		Game.Run ("wait 0.03");
		Assert.True (banana == null);
	}

	[Fact]
	public void HeroChangesLaneWithinTheOuterLanesAndJumpsForOneSecond ()
	{
		Game.Start ("Level1");
		// The swipes end in the right lane at x 10, and CocoRight from there leaves x at 10; the
		// hero stands at y -13.
		Game.Run ("swipe 1", "swipe 5", "wait 0.5");
		Assert.Equal ("(10, -13, 0)", Hero.transform.position.ToString ());
		Game.Run ("click CocoRight", "wait 0.5");
		Assert.Equal ("(10, -13, 0)", Hero.transform.position.ToString ());
		// From x 10, CocoLeft, a swipe of -5 and CocoLeft again end at -10, so the last move is
		// held at the outer lane.
		Game.Run ("click CocoLeft", "wait 0.5", "swipe -5", "wait 0.5", "click CocoLeft", "wait 0.5");
		Assert.Equal ("(-10, -13, 0)", Hero.transform.position.ToString ());

		Game.Run ("click CocoJump", "click CocoRight");
		// A jump shows as z -2 and a lane change asked for in the air is not made; after 1 s z is
		// back to 0, and clicking the hero object starts a jump too.
		Assert.Equal ("(-10, -13, -2)", Hero.transform.position.ToString ());
		Game.Run ("wait 1");
		Assert.Equal ("(-10, -13, 0)", Hero.transform.position.ToString ());
		Game.Run ("click Hero1(Clone)");
		Assert.Equal ("(-10, -13, -2)", Hero.transform.position.ToString ());
	}

	[Fact]
	public void PickUpsCountOnTheHud ()
	{
		Game.Start ("Level1");
		Game.Run ("hit Banana");
		// A banana gives 1 point and 10 score; the bunch adds 10 points and 100 score, and leaves
		// ten bonus objects at (0, -12, 0) after 1 s.
		Assert.Equal (new[] { "1", "10" }, new[] { Game.Get<tk2dTextMesh> ("HudPoints").text, Game.Get<tk2dTextMesh> ("HudScore").text });
		Game.Run ("hit Bunch", "wait 1");
		Assert.Equal (new[] { "11", "110" }, new[] { Game.Get<tk2dTextMesh> ("HudPoints").text, Game.Get<tk2dTextMesh> ("HudScore").text });
		Assert.Equal (10, Game.Tagged ("Bonus").Count (go => go.transform.position.ToString () == "(0, -12, 0)"));

		Game.Run ("hit Coconut", "wait 3");
		// One coconut leaves HUD lives 1 and 2 active and 3 inactive; two Life pick-ups then reach
		// only 3, so lives are capped there. The clock reads 00:04 after the 1 s and 3 s waits.
		Assert.Equal (new[] { "Active", "Active", "Inactive" }, new[] { 1, 2, 3 }.Select (i => Game.Get<tk2dSpriteAnimator> ("HudLife" + i).clipName));
		Game.Run ("hit Life", "hit Life");
		Assert.Equal (3, Game.Hero.Lifes);
		Assert.Equal ("Active", Game.Get<tk2dSpriteAnimator> ("HudLife3").clipName);
		Assert.Equal ("00:04", Game.Get<tk2dTextMesh> ("HudTime").text);
	}

	[Fact]
	public void DamageCostsALifeAndHaltsTheLevelForThreeSeconds ()
	{
		Game.Start ("Level1");
		// A coconut hit during SlowMotion costs a life, moves the camera off (0, 0, -10), returns
		// the speed to 25, clears the power-up and stops FarAway.
		Game.Run ("wait 2.5", "hit SlowMotion", "hit Coconut");
		Assert.Equal (2, Game.Hero.Lifes);
		Assert.NotEqual ("(0, 0, -10)", Game.At ("tk2dCamera"));
		Assert.Equal (new object[] { 25f, PowerUpType.None, false }, new object[] { Speed, Game.Hero.PowerUp, Game.Get<FarAwayController> ("FarAway").enabled });
		// Snapshot of the halted scroll: a second coconut within the halt costs no life, and
		// nothing moves in 1 s.
		string halted = Positions ("Background") + Positions ("Obstacle");
		Game.Run ("hit Coconut", "wait 1");
		Assert.Equal (2, Game.Hero.Lifes);
		Assert.Equal (halted, Positions ("Background") + Positions ("Obstacle"));

		// 3 s after the hit FarAway runs again and the backgrounds have moved; spikes and a
		// coconut 3 s apart then take the last two lives, so Death plays and GameOver loads 2 s
		// later.
		Game.Run ("wait 2");
		Assert.True (Game.Get<FarAwayController> ("FarAway").enabled);
		Assert.DoesNotContain (Positions ("Background"), halted);
		Game.Run ("hit SpikesH", "wait 3", "hit Coconut", "wait 1");
		Assert.Equal ("Death", Hero.GetComponent<tk2dSpriteAnimator> ().clipName);
		Game.Run ("wait 2");
		Assert.Equal ("GameOver", Game.Scene);

		Game.Start ("Level1");
		// The net takes no life yet ends the run: Trapped plays and GameOver follows 3 s later.
		Game.Run ("hit Net", "wait 1");
		Assert.Equal (new object[] { 3, "Trapped" }, new object[] { Game.Hero.Lifes, Hero.GetComponent<tk2dSpriteAnimator> ().clipName });
		Game.Run ("wait 2");
		Assert.Equal ("GameOver", Game.Scene);
	}

	[Fact]
	public void RocketSpeedsUpPassesObstaclesAndEndsAfterItsDuration ()
	{
		Game.Start ("Level1");
		// Rocket doubles the speed to 50 and places its effect at the hero's lane, y -15, z -1;
		// the effect follows the hero to x 10.
		Game.Run ("hit Rocket");
		Assert.Equal (50f, Speed);
		Assert.Equal ("(0, -15, -1)", Game.At ("RocketEffect(Clone)"));
		Game.Run ("click CocoRight", "wait 0.5", "hit SpikesH", "hit Coconut");
		Assert.Equal ("(10, -15, -1)", Game.At ("RocketEffect(Clone)"));
		Assert.Equal (3, Game.Hero.Lifes);
		Assert.Equal ("(240, 240, 0)", Game.Get<Rigidbody> ("Coconut(Clone)").force.ToString ());
		// 4.9 s after the pick-up, counting the 0.5 s lane wait, speed, power-up and effect are
		// all back to normal.
		Game.Run ("wait 4.4");
		Assert.Equal (new object[] { 25f, PowerUpType.None }, new object[] { Speed, Game.Hero.PowerUp });
		Assert.Null (GameObject.Find ("RocketEffect(Clone)"));
	}

	[Fact]
	public void SlowMotionSlowsShieldGuardsOnlyFromHazardsMagnetPullsBonuses ()
	{
		Game.Start ("Level1");
		Game.Run ("hit SlowMotion");
		Assert.Equal (15f, Speed);

		Game.Start ("Level1");
		// Shield taken during a rocket replaces it: speed 25, no rocket effect. 4.5 s on a coconut
		// still costs nothing, while SpikesH costs a life and removes the shield and its effect.
		Game.Run ("hit Rocket", "wait 1", "hit Shield");
		Assert.Equal (25f, Speed);
		Assert.Null (GameObject.Find ("RocketEffect(Clone)"));
		Game.Run ("wait 4.5", "hit Coconut");
		Assert.Equal (3, Game.Hero.Lifes);
		Game.Run ("hit SpikesH");
		Assert.Equal (new object[] { 2, PowerUpType.None }, new object[] { Game.Hero.Lifes, Game.Hero.PowerUp });
		Assert.Null (GameObject.Find ("ShieldEffect(Clone)"));

		Game.Start ("Level1");
		Game.Run ("wait 1", "hit Magnet");
		// Magnet puts a downward force larger than 79 on the first bonus found.
		Vector3 pull = Game.Tagged ("Bonus")[0].GetComponent<Rigidbody> ().force;
		Assert.True (pull.y < 0f && pull.magnitude > 79f);
	}

	[Fact]
	public void PauseStopsTimeUntilContinueAndLeavesWithTimeRunning ()
	{
		Game.Start ("Level1");
		// Pause sets the time scale to 0 and brings MenuPause to the origin; over 2 s the clock
		// and trees stay put, and a second CocoPause click leaves the menu open.
		Game.Run ("wait 1.5", "click CocoPause");
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal ("(0, 0, 0)", Game.At ("MenuPause"));
		string clock = Game.Get<tk2dTextMesh> ("HudTime").text, trees = Game.At ("Trees(Clone)");
		Game.Run ("wait 2", "click CocoPause");
		Assert.Equal (new[] { clock, trees, "(0, 0, 0)" }, new[] { Game.Get<tk2dTextMesh> ("HudTime").text, Game.At ("Trees(Clone)"), Game.At ("MenuPause") });
		Game.Run ("click ButtonContinue");
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal ("(0, 0, 10)", Game.At ("MenuPause"));

		// Leaving through TryAgain or Menu sets the time scale back to 1; Host.Start reloads
		// Level1 without resetting game data.
		Game.Run ("click CocoPause", "click ButtonTryAgain");
		Assert.Equal (new object[] { "SubLevel", 1f }, new object[] { Game.Scene, Time.timeScale });
		Host.Start ("Level1");
		Game.Run ("click CocoPause", "click ButtonMenu");
		Assert.Equal (new object[] { "Menu", 1f }, new object[] { Game.Scene, Time.timeScale });
	}

	[Fact]
	public void WinAddsTheLevelsBananasAndScoreToTheTotals ()
	{
		Game.Start ("Level1");
		// Totals set after Game.Start so the win adds to them: 100 + 11 bananas gives 111, 1000 +
		// 110 score gives 1110.
		GameDataController.BananaCount = 100;
		GameDataController.TotalScore = 1000;
		Game.Run ("hit Banana", "hit Bunch", "click CocoJump", "wait 0.5");
		// The level end is called directly with null arguments while the hero is in a jump, and
		// the clip then is Tarzan rather than Win.
		GameObject.Find ("BackgroundControl").GetComponent<BackgroundController> ().OnEndLevel (null, null);
		Game.Run ("wait 1");
		Assert.Equal ("Tarzan", Hero.GetComponent<tk2dSpriteAnimator> ().clipName);
		Game.Run ("wait 2");
		Assert.Equal ("LevelComplete", Game.Scene);
		Assert.Equal (new[] { 11, 110, 111, 1110 }, new[] { GameDataController.LevelBananas, GameDataController.LevelScore, GameDataController.BananaCount, GameDataController.TotalScore });
		Assert.Equal ("11", Game.Get<tk2dTextMesh> ("PointsValue").text);
	}
}
