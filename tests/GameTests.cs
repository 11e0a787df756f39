/*
 * Drives the example host as a player would. Each test loads a level through Example.Load, sends
 * typed lines through Example.Do, and then checks the returned screen text, the scene's objects
 * and the saved PlayerPrefs. The scene, the prefs and the clock are statics shared by all tests,
 * so parallel runs are switched off and each test clears prefs and loads a level first. Time.time
 * is never reset and keeps running from test to test. Several later tests set script fields
 * directly to reach cases that swipes would reach only slowly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One short test a job of the game, through the example's scenes and typed lines; then the rules they rest on.
public class GameTests {
	/// <summary>
	/// DeleteAll would leave sensitivity reading 0 from GetFloat, so it is put back to 1 before the
	/// level's scripts start.
	/// </summary>
	static string Start(string level) {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetFloat("sensitivity", 1);
		return Example.Load(level);
	}
	/// <summary>
	/// ToArray makes every line run in order; Last alone on the Select can skip straight to the
	/// final element.
	/// </summary>
	static string Run(params string[] lines) { return lines.Select(Example.Do).ToArray().Last(); }
	static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	static Score Score { get { return Find<Score>("Score"); } }
	static string TwoCentreHits() { return Run("swipe 0 800", "wait 3", "swipe 0 800", "wait 1.5"); } // 10 + 10 × 2

	[Fact]
	public void MainMenuStartsAGame() {
		Start("Main Menu");
		// The click loads TargetShoot, and the closing frames show its first screen.
		Assert.StartsWith("TargetShoot | score 0 | balls 10", Run("click start_game"));
	}

	[Fact]
	public void SwipeLaunchesTheBallAndANewOneComesASecondLater() {
		Start("TargetShoot");
		PlayerPrefs.SetFloat("sensitivity", 0.5f);
		// "wait 0.02" runs just the closing frame. The launch set in the Ended frame's Update is
		// followed by one physics step, which removes one frame of gravity from the vertical
		// speed.
		Run("swipe 110 800", "wait 0.02");
		// The held ball has the player as parent, so the launched ball is the only Ball(Clone) at
		// the root.
		Vector3 v = Application.objects.Single(o => o.name == "Ball(Clone)" && o.transform.parent == null).GetComponent<Rigidbody>().velocity;
		Assert.Equal(0.5, v.x, 3);
		Assert.Equal(3.2 - 9.81 * 0.02, v.y, 3);
		Assert.Equal(20, v.z);
		Assert.Null(GameObject.Find("Player").transform.Find("Ball(Clone)"));
		Run("wait 1");
		// After 50 more frames the player holds a new ball, and the shot is counted once.
		Assert.NotNull(GameObject.Find("Player").transform.Find("Ball(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("Total_Shots"));
	}

	[Fact]
	public void RingHitScoresShattersAndANewTargetComes() {
		Start("TargetShoot");
		// A swipe of 84 enters the 1-Ring, worth 5.
		string screen = Run("swipe 84 800", "wait 1.5");
		Assert.Contains("score 5 |", screen);
		Assert.Contains("ring1_none", screen);
		Assert.Contains("ring burst", screen);
		Assert.Equal("shattered", Find<Target>("Target(Clone)").state);
		Assert.EndsWith("appeared: Target", Run("wait 2"));
	}

	[Fact]
	public void CentreHitGivesTenAnExtraBallAndRaisesTheMultiplier() {
		Start("TargetShoot");
		string screen = Run("swipe 0 800", "wait 1.2");
		// A centre hit gives 10 and one ball more than the 10 at the start.
		Assert.StartsWith("TargetShoot | score 10 | balls 11", screen);
		Assert.Contains("sick snipe", screen);
		Assert.Equal(2, Score.multiply);
		Assert.Equal(1, PlayerPrefs.GetInt("Sick_Snipe"));
	}

	[Fact]
	public void BounceHouseDoublesTheHitAndBonusesPlayOneAtATime() {
		Start("TargetShoot");
		// A downward swipe sends the ball off the ground first, and the bounced centre hit counts
		// double, 20.
		string screen = Run("swipe 0 -760", "wait 1.2");
		Assert.Contains("score 20 |", screen);
		Assert.Contains("center_none x2", screen);
		Assert.Contains("ground bounce", screen);
		Assert.DoesNotContain("bounce house", screen); // after the sick snipe
		// Playlist plays bonuses one after another, so the bounce house comes once the sick snipe
		// has removed itself.
		Assert.Contains("bounce house", Run("wait 1.5"));
		Assert.Equal(1, PlayerPrefs.GetInt("Bounce_House"));
	}

	[Fact]
	public void PostHitBursts() {
		Start("TargetShoot");
		// A swipe of 733 sends the ball wide to the post at x 7.
		Assert.Contains("post burst", Run("swipe 733 800", "wait 1.5"));
	}

	[Fact]
	public void MissCostsABallAndEndsTheStreak() {
		Start("TargetShoot");
		TwoCentreHits();
		// A swipe of 3000 overshoots the goal. Two centre hits give 12 balls and the miss takes
		// one, leaving 11.
		string screen = Run("swipe 0 3000", "wait 2.5");
		Assert.Contains("balls 11", screen);
		Assert.Contains("streak over", screen);
		Assert.Equal(1, Score.multiply);
		Assert.Equal(0, Score.pointStreak);
		Assert.Equal("none", Score.streak);
		Assert.Equal(Color.red, Score.targetColor1.color);
	}

	[Fact]
	public void StreakPastTwentyIsChillinAndMovesTheTarget() {
		Start("TargetShoot");
		// The two hits give 10 + 20 = 30, past the cut of 20, so the streak turns chillin with
		// multiplier 3.
		string screen = TwoCentreHits();
		Assert.Contains("score 30 |", screen);
		Assert.Contains("chillin icon", screen);
		Assert.Equal(3, Score.streakMult);
		Assert.Equal(1, PlayerPrefs.GetInt("Chillin_Streaks"));
		Assert.NotEqual(Color.red, Score.targetColor1.color);
		Assert.Contains("chillin text", Run("wait 3")); // after the sick snipe
		Assert.True(GameObject.Find("Target(Clone)").transform.position.x < -1);
	}

	[Fact]
	public void NoBallsLeftEndsTheGameAndSavesTheStats() {
		Start("TargetShoot");
		Run("swipe 84 800", "wait 3");
		// With one ball left, the next miss brings the count to 0, which shows the end panel.
		Find<BallCount>("BallCount").nCount = 1;
		// At zero, both slots are written, so the count reads 00.
		Assert.Contains("balls 00 | end panel: final score 5", Run("swipe 0 3000", "wait 2.5"));
		Assert.Equal(5, PlayerPrefs.GetInt("High_Score"));
		Assert.Equal(5, PlayerPrefs.GetInt("Longest_Streak"));
		Assert.Equal(1, PlayerPrefs.GetInt("Total_Hits"));
	}

	[Fact]
	public void StatsShowTheSavedStatsAndTheHitPercentage() {
		Start("Main Menu");
		PlayerPrefs.SetInt("Total_Hits", 2);
		// With Total_Shots unset the percentage reads 0.
		Assert.Contains("Hit_p 0 |", Run("open Stats")); // no shots
		PlayerPrefs.SetInt("Total_Shots", 3);
		PlayerPrefs.SetInt("High_Score", 1234);
		PlayerPrefs.SetInt("Longest_Streak", 12345); // past the comma
		// Escape closes the panel, and reopening it shows the new values.
		string screen = Run("key escape", "open Stats");
		Assert.Contains("High_Score 1234 |", screen);
		Assert.Contains("Longest_Streak 12345 |", screen);
		Assert.Contains("Total_Hits 2 |", screen);
		// 2 hits of 3 shots is 66.7 per cent, shown as 67.
		Assert.Contains("Hit_p 67 |", screen);
	}

	[Fact]
	public void SettingsSaveTheSlidersAndGoToTheMenuOrTheTutorial() {
		Start("Main Menu");
		Run("open Settings", "slide sensitivity 1.5", "slide volume_game 0.3");
		// The music source's volume follows its slider.
		Assert.Contains("music 0.5", Run("slide volume_music 0.5"));
		Assert.Equal(1.5f, PlayerPrefs.GetFloat("sensitivity"));
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("volume_game"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("volume_music"));
		// Only the level name is left, so escape closed Settings.
		Assert.Equal("Main Menu", Run("key escape"));
		Assert.Equal("Main Menu", Run("open Settings", "click goto_main"));
		Assert.StartsWith("tutorial", Run("open Settings", "click goto_tutorial"));
	}

	[Fact]
	public void TutorialSavesNothingAndShowsTheBounceSticker() {
		Start("tutorial");
		string screen = Run("swipe 0 -760", "wait 2");
		Assert.Contains("score 20 |", screen);
		Assert.Contains("bounce sticker", screen);
		// Every stat that a normal game saves stays 0 in the tutorial.
		foreach (string key in new[] { "Total_Hits", "Total_Shots", "High_Score", "Longest_Streak", "Bounce_House", "Sick_Snipe" }) {
			Assert.Equal(0, PlayerPrefs.GetInt(key));
		}
	}

	[Fact]
	public void LooksComeFromTheSavedColoursAndEffectsRemoveThemselves() {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetFloat("sensitivity", 1);
		PlayerPrefs.SetFloat("volume_game", 0.3f);
		PlayerPrefs.SetFloat("jersey_r", 1);
		PlayerPrefs.SetFloat("jersey_g", 0.5f);
		PlayerPrefs.SetFloat("stick_mesh_b", 1);
		Example.Load("TargetShoot");
		Material[] uniform = Find<Renderer>("Player").materials;
		// The colour is built from the saved parts with alpha 255, and the missing blue part reads
		// 0.
		Assert.Equal(new Color(1, 0.5f, 0, 255), uniform[0].color);
		Assert.Empty(uniform[1].colors); // skin keeps its own
		Assert.Equal(new Color(0, 0, 1, 255), uniform[2].colors["_TintColor"]);
		Assert.Equal("stadium", Find<SpriteRenderer>("Stadium").sprite.name);
		Run("swipe 0 800", "wait 1.2");
		// Effects take their volume from the saved volume_game.
		Assert.Equal(0.3f, Find<AudioSource>("centre burst(Clone)").volume);
		Assert.True(GameObject.Find("sick snipe(Clone)").transform.localScale.x > 1);
		Run("wait 1.5");
		// By now the effects have removed themselves.
		Assert.Null(GameObject.Find("centre burst(Clone)"));
		Assert.Null(GameObject.Find("sick snipe(Clone)"));
	}

	[Fact]
	public void StreakLevelsNeedMoreThanTheirCutsAndEndAtZero() {
		Start("TargetShoot");
		Score score = Score;
		// Each value sits just past a cut: 20 is still none, and 21, 101 and 201 reach the next
		// level. A return to 0 ends the streak.
		int[] streaks = { 20, 21, 101, 201, 0 };
		string[] levels = { "none", "chillin", "rippin", "ripSesh", "none" };
		int[] multipliers = { 1, 3, 5, 10, 1 };
		string screens = "";
		for (int i = 0; i < streaks.Length; i++) {
			score.pointStreak = streaks[i];
			// The miss and newScore flags make Score recompute the streak from pointStreak within
			// two frames.
			score.miss = true;
			score.newScore = true;
			screens += Run("wait 0.04");
			Assert.Equal(levels[i], score.streak);
			Assert.Equal(multipliers[i], score.streakMult);
		}
		Assert.Contains("ripSesh icon", screens);
		Assert.Contains("streak over", screens);
		// The engine's == counts a destroyed object as null; Assert.Null would test the raw
		// reference.
		Assert.True(score.tempStreak == null);
		Assert.Equal(1, PlayerPrefs.GetInt("Ripsesh_Streaks"));
	}

	[Fact]
	public void RingAfterCentreDropsTheMultiplierAndAHitTargetScoresNothing() {
		Start("TargetShoot");
		Run("swipe 0 800", "wait 3");
		Assert.Contains("score 20 |", Run("swipe 84 800", "wait 3.5")); // 10 + 5 × 2
		Assert.Equal(1, Score.multiply);
		Target target = Find<Target>("Target(Clone)");
		// A disabled target left in the hit state gives no points. Balls stay 11, so it did not
		// count as a miss either.
		target.enabled = false;
		target.state = "hit";
		Assert.Contains("score 20 | balls 11 |", Run("swipe 0 800", "wait 3")); // no points and no miss
	}

	[Fact]
	public void BallCountIsCappedAt99AndShowsEverySlot() {
		Start("TargetShoot");
		Find<BallCount>("BallCount").nCount = 99;
		Run("swipe 0 800", "wait 1.5");
		// A centre hit at 99 balls leaves the count at 99.
		Assert.Equal(99, Find<BallCount>("BallCount").nCount);
		Start("TargetShoot");
		// A fresh game at 10 misses once, and the two slots read 09.
		Assert.Contains("balls 09", Run("swipe 0 3000", "wait 2.5"));
	}

	[Fact]
	public void SwipeOfFivePixelsIsIgnored() {
		Start("TargetShoot");
		// A 3 by 4 swipe is 5 long, so no shot is taken and no ball is lost.
		Assert.Contains("balls 10", Run("swipe 3 4", "wait 2.5"));
		Assert.Equal(0, PlayerPrefs.GetInt("Total_Shots"));
	}
}
