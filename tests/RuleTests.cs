// The rules that the jobs rest on.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test begins with start, optionally passing a mode and a semicolon-separated saved-prefs
/// string, and reaches the shared game state through s.
/// </summary>
public class RuleTests : Game {

	[Fact]
	public void flap_power_grows_with_each_tap_and_eases_back()
	{
		start();
		play();
		float power = s.bird.FLAP_POWER;
		s.tap(240f);
		// A single tap at 240 must raise FLAP_POWER by 0.2 to 0.25 over the value read just before
		// it.
		Assert.InRange(s.bird.FLAP_POWER - power, 0.2f, 0.25f);
		power = s.bird.FLAP_POWER;
		// The new value is re-read after the tap, so the check is that half a second lowers it
		// again.
		s.wait(0.5f);
		Assert.True(s.bird.FLAP_POWER < power);
	}

	[Fact]
	public void mode_0_far_taps_steer_by_2_near_taps_nudge_toward_0_within_3()
	{
		start(0);
		play();
		float[] taps = { 470f, 470f, 240f, 10f, 240f };
		float[] steer = { 2f, 3f, 2.45f, 0.45f, -0.1f };
		for (int i = 0; i < taps.Length; i++) {
			s.tap(taps[i]);
			// The band allows 0.05 below but only 0.01 above, so for the second 470 tap vertical
			// velocity must land in 2.95 to 3.01.
			Assert.InRange(body.velocity.y, steer[i] - 0.05f, steer[i] + 0.01f);
		}
	}

	[Theory]
	[InlineData(0f, true)]
	[InlineData(2f, false)]
	[InlineData(-2f, false)]
	public void spikes_kill_only_above_or_below_the_gap(float y, bool alive)
	{
		start();
		play();
		hold_bird(0f, y);
		// The pipe sits at x 0.1 beside the held bird, and zero speed keeps it there for the
		// single step.
		s.pipes[0].reset(new Vector3(0.1f, 0f, 0f));
		PipeMover mover = s.pipes[0].GetComponent<PipeMover>();
		mover.init();
		mover.my_speed = 0f;
		step();
		Assert.Equal(alive, s.pm.playingGame);
	}

	[Theory]
	[InlineData("", 10, "new high score")]
	[InlineData("best_score=5", 10, "new high score")]
	[InlineData("best_score=10", 10, "new high score")]
	[InlineData("best_score=15", 15, "best score")]
	public void the_best_score_is_kept_unless_beaten(string saved, int best, string sound)
	{
		start(1, saved);
		play();
		// A tie with the saved best (10 against 10) still plays the new-high-score sound; only 15
		// keeps best score.
		s.pm.updateLastCheckpointReached();
		s.bird.spiked();
		s.wait(5.1f);
		Assert.Equal(10, find<GameOver>("game over(Clone)")._yourScore);
		Assert.Contains("text best score: " + best, printed);
		Assert.Contains("sound " + sound, printed);
		Assert.Equal(best, PlayerPrefs.GetInt("best_score"));
	}

	[Fact]
	public void the_bird_switch_shows_after_the_unlock_wraps_and_done_saves_only_a_change()
	{
		start(1, "New Install=yes;Parakeet Collected=1;Bird Type=0");
		s.wait(2.5f);
		s.press("options");
		s.wait(0.3f);
		// This press returns null yet moves the saved 0 to 1.
		Assert.Null(s.press("bird"));
		Assert.Equal(1, s.ui._currentBird);
		Assert.True(s.ui._parakeet.activeInHierarchy);
		Assert.False(s.ui._cardinal.activeInHierarchy);
		s.press("bird");
		Assert.Equal(0, s.ui._currentBird);
		s.press("bird");
		s.press("done");
		Assert.Equal(1, PlayerPrefs.GetInt("Bird Type"));
		Assert.Equal(1, s.bird.MYBIRDTYPE);

		// Writing 7 behind the menu shows that done without a change leaves the stored value
		// alone.
		PlayerPrefs.SetInt("Bird Type", 7);
		s.wait(0.3f);
		s.press("options");
		s.wait(0.3f);
		s.press("done");
		Assert.Equal(7, PlayerPrefs.GetInt("Bird Type"));
	}

	[Fact]
	public void parked_pieces_are_reused_and_one_off_pieces_destroyed()
	{
		start();
		play();
		// With the bird held at x -100, fifteen seconds pass before checking the card count and
		// that no parakeet piece clone remains.
		hold_bird(-100f, 0f);
		s.wait(15f);
		Assert.Equal("2", find<tk2dTextMesh>("card text").text);
		Assert.Null(GameObject.Find("parakeet piece(Clone)"));
	}
}
