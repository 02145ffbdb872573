// One test a job, through the game's scripts in the example's scene.
using System;
using UnityEngine;
using Xunit;

public class JobTests : Game {

	[Fact]
	public void title_spikes_and_menu_come_in_and_the_preloader_goes()
	{
		start();
		s.wait(2.5f);
		Assert.Equal(1, count("sound title sweep"));
		Assert.Equal(4, count("sound slice"));
		// The third argument of Assert.Equal on floats is the number of decimal places compared.
		Assert.Equal(0f, GameObject.Find("title").transform.position.y, 3);
		Assert.Equal(0.43f, GameObject.Find("spike 43").transform.localScale.x, 3);
		Assert.Equal(-2.5f, s.ui._play.transform.localPosition.x, 3);
		Assert.Equal(-2.75f, s.ui._options.transform.localPosition.y, 3);
		// GameObject.Find only sees active objects, so null means no active object has this name.
		Assert.Null(GameObject.Find("preloader"));
	}

	[Fact]
	public void a_first_run_writes_the_defaults_and_a_later_run_restores_them()
	{
		start();
		Assert.Equal("yes", PlayerPrefs.GetString("New Install"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("Game Difficulty"));
		Assert.False(s.pm._parakeetCollected);

		// Entries are separated by ';' and key from value by '='; Game.start turns these into
		// newlines and tabs for the PlayerPrefs file.
		start(1, "New Install=yes;Game Difficulty=0.8;Parakeet Collected=1;show alert=1;alert text=NEW BIRD;Bird Type=1");
		Assert.Equal(0.8f, s.ui._diffScript.Value);
		Assert.True(s.pm._parakeetCollected);
		Assert.Equal(1, s.ui._currentBird);
		Assert.Contains("text alert message: NEW BIRD", printed);
	}

	[Fact]
	public void play_opens_the_door_and_launches_the_bird()
	{
		start();
		s.wait(2.5f);
		s.press("play");
		Assert.Contains("text instructions: GET READY", printed);
		// Checked right after the press, before any time passes.
		Assert.False(s.ui.gameObject.activeInHierarchy);
		s.wait(2.05f);
		Assert.Null(GameObject.Find("title"));
		Assert.Contains("sound materialize", printed);
		Assert.Contains("sound launch", printed);
		Assert.True(s.pm.playingGame);
		Assert.Equal(0f, s.bird.transform.position.x);
		// With no saved Bird Type the first child must be the cardinal copy; the parakeet test
		// below saves Bird Type=1 and expects the parakeet.
		Assert.Equal("cardinal(Clone)", s.bird.transform.GetChild(0).gameObject.name);
		Assert.True(s.bird.anim.IsPlaying("player_fly"));
		// Exactly one pipe may be active once the bird has launched.
		Assert.Single(s.pipes, p => p.isActive);
	}

	[Fact]
	public void a_cardinal_tap_lifts_the_bird_and_gravity_brings_it_down()
	{
		start();
		play();
		s.wait(0.6f);
		Assert.True(body.velocity.y < 0f);
		s.tap(240f);
		Assert.True(body.velocity.y > 5f);
		Assert.Equal(0f, body.velocity.x);
	}

	[Fact]
	public void in_mode_0_flaps_push_along_x_and_far_taps_steer()
	{
		start(0);
		play();
		s.wait(1f);
		// In mode 0 the bird drifts to negative x; a tap at 470, against 240 above, must push x
		// past 1.5 while y is about 2, to one decimal place.
		Assert.True(body.velocity.x < 0f);
		s.tap(470f);
		Assert.True(body.velocity.x > 1.5f);
		Assert.Equal(2f, body.velocity.y, 1);
	}

	[Fact]
	public void a_held_parakeet_flaps_at_most_every_006_s()
	{
		start(1, "New Install=yes;Bird Type=1");
		play();
		Assert.Equal("parakeet(Clone)", s.bird.transform.GetChild(0).gameObject.name);
		int from = printed.Length;
		// 0.5 s over the 0.06 s limit is about 8.3, so eight flaps fits it; counting from the
		// saved offset skips everything logged before the hold.
		s.hold(0.5f, 240f);
		Assert.Equal(8, count("sound parakeet flap", from));
	}

	[Fact]
	public void pieces_stream_from_the_right_edge_through_the_gate_and_are_parked()
	{
		start();
		basicPipe bamboo = find<basicPipe>("bamboo 0");
		Assert.False(bamboo._renders[0].enabled);
		play();
		Assert.True(bamboo._renders[0].enabled);
		// At x = -100 the bird is far from the pieces' path, so nothing it touches changes them.
		hold_bird(-100f, 0f);
		basicPipe first = Array.Find(s.pipes, p => p.isActive);
		s.wait(1f);
		// After 1 s the first piece must have moved left from 15 by 0.95 to 1.1 times 4.575, which
		// puts it between 15 - 5.0325 = 9.9675 and 15 - 4.34625 = 10.65375.
		Assert.InRange(first.transform.position.x, 15f - 4.575f * 1.1f, 15f - 4.575f * 0.95f);
		s.wait(1f);
		Assert.Equal(2, Array.FindAll(s.pipes, p => p.isActive).Length);
		Assert.True(bamboo.transform.position.x < 0f);
		s.wait(2f);
		Assert.True(bamboo.isActive && bamboo.transform.position.x > 0f);
		s.wait(3f);
		Assert.False(first.isActive);
		// A parked piece is inactive and sits exactly at x = 15.
		Assert.Equal(15f, first.transform.position.x);
	}

	[Fact]
	public void obstacles_move_lose_a_spike_arrive_and_spin()
	{
		start();
		PipeMover mover = s.pipes[0].GetComponent<PipeMover>();
		// Calling init directly starts the mover without a game being played.
		mover.init();
		float y = s.pipes[0].transform.position.y;
		s.wait(0.2f);
		Assert.NotEqual(y, s.pipes[0].transform.position.y);
		Assert.InRange(s.pipes[0].transform.position.y, -2.5f, 2.5f);

		// Each way is taken within a few spawns.
		PipeMover single = s.pipes[2].GetComponent<PipeMover>();
		Transform pieces = s.pipes[3].transform.Find("pieces");
		for (int i = 0; i < 10; i++) {
			single.init();
			s.pipes[2].GetComponent<PipeMoverSingle>().init();
			// Exactly one of the two spikes stays after each init.
			Assert.NotEqual(single.topSpikeActive, single.bottomSpikeActive);
			Transform gone = single.transform.Find(single.topSpikeActive ? "spike bottom" : "spike top");
			// The removed spike sits at a local y of 302 or -302.
			Assert.Equal(302f, Math.Abs(gone.localPosition.y), 3);

			s.pipes[3].GetComponent<StoneMan>().init();
			// Right after init the pieces are 20 above or below; 2.4 s later they must lie 1 to
			// 6.5 from the centre.
			Assert.Equal(20f, Math.Abs(pieces.localPosition.y));
			s.wait(2.4f);
			Assert.InRange(Math.Abs(pieces.localPosition.y), 1f, 6.5f);
			// When the pieces end at exactly -1, the diamond must share that local y.
			if (pieces.localPosition.y == -1f) {
				Assert.Equal(-1f, find<Transform>("diamond").localPosition.y);
			}
		}

		// Rotations compare by raw Euler angle, so any accumulated turn that does not land exactly
		// on 0 reads as non-zero.
		Assert.NotEqual(0f, s.pipes[4].transform.rotation.eulerAngles.z);
		Assert.NotEqual(0f, s.pipes[5].transform.Find("pillar top").rotation.eulerAngles.y);
	}

	[Fact]
	public void each_pickup_credits_only_its_own_count()
	{
		start();
		play();
		hold_bird(0f, 0f);
		// Pipe 0 at x = 5 lets its pickup be taken with the bird held at the origin.
		s.pipes[0].reset(new Vector3(5f, 0f, 0f));
		take(s.pipes[0].pickup.transform);
		Assert.Contains("sound coin", printed);
		Assert.NotNull(GameObject.Find("pick up fx(Clone)"));

		s.pipes[3].reset(new Vector3(10f, 0f, 0f));
		// Pipe 3, moved to x = 10, must show an active diamond for find to return it.
		take(find<Transform>("diamond"));

		// Each of the 49 passes deactivates every pipe and calls factory; find must see an active
		// parakeet on pass 4 and a trophy after the last pass.
		for (int i = 0; i < 49; i++) {
			if (i == 4) {
				take(find<Transform>("parakeet"));
				Assert.True(s.pm._parakeetCollected);
			}
			Array.ForEach(s.pipes, p => p.isActive = false);
			s.pm.factory();
		}
		take(find<Transform>("trophy"));
		Assert.True(s.pm._collectedTrophy);

		s.bird.spiked();
		GameOver over = find<GameOver>("game over(Clone)");
		// One ring from the coin and one diamond: the parakeet and trophy pickups must not add to
		// either total.
		Assert.Equal(1, over._ringTotal);
		Assert.Equal(1, over._diamondTotal);
	}

	[Fact]
	public void a_checkpoint_counts_once_turns_yellow_and_pops_up()
	{
		start();
		play();
		hold_bird(0f, 0f);
		for (int i = 0; i < 4; i++) {
			// After four factory calls the checkpoint card must read 1.
			s.pm.factory();
		}
		tk2dTextMesh text = find<tk2dTextMesh>("card text");
		Transform card = text.transform.parent;
		Assert.Equal("1", text.text);
		// The card is put at x = -0.5, beside the bird held at the origin, for the 0.3 s wait.
		card.position = new Vector3(-0.5f, 0f, 0f);
		s.wait(0.3f);
		Assert.Equal(1, s.pm.last_checkpoint_reached);
		// Only the green channel is compared: yellow's 0.92 tells it apart from white's 1.
		Assert.Equal(Color.yellow.g, text.color.g);
		Assert.True(card.position.y > 1f);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void a_crash_throws_the_ragdoll_and_saves_the_highscore(bool bySpikes)
	{
		start();
		play();
		hold_bird(0f, 0f);
		s.wait(2.5f);
		s.pm.updateLastCheckpointReached();
		if (bySpikes) {
			s.bird.spiked();
		}
		else {
			// Shifts pipe 3 by the offset from head to bird, so a head that moves with the pipe
			// lands exactly on the bird.
			s.pipes[3].reset(s.pipes[3].transform.position + s.bird.transform.position - find<Transform>("head").position);
		}
		// A single frame must be enough for the crash, its sounds and the saved highscore.
		step();
		Assert.Contains(bySpikes ? "sound death hit" : "sound stone laugh", printed);
		Assert.Contains("sound bird talk", printed);
		Assert.False(s.pm.playingGame);
		Assert.Equal(-1000f, s.bird.transform.position.x);
		Assert.True(find<Ragdoll>("cardinal ragdoll(Clone)").colliders[0].velocity.magnitude > 0f);
		Assert.NotNull(GameObject.Find("curse words(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("highscore"));
		s.wait(1.1f);
		Assert.Null(GameObject.Find("curse words(Clone)"));
		Assert.True(s.pm.clouds.renderer.material.GetColor("_echoRGBA").g < 0.7f);
	}

	[Fact]
	public void game_over_scores_the_round_and_shows_the_stats_in_turn()
	{
		start();
		play();
		hold_bird(0f, 0f);
		s.pipes[0].reset(new Vector3(5f, 0f, 0f));
		take(s.pipes[0].pickup.transform);
		s.pm.updateLastCheckpointReached();
		s.pm.increment_diamond_count();
		s.bird.spiked();
		s.wait(5.1f);
		string[] shown = { "text ring total: x 1", "sound ring total", "text diamond total: x 1", "sound diamond total",
			"text your score: 22", "sound your score", "text best score: 22", "sound new high score" };
		// Each line must first appear after the previous one's first appearance, as IndexOf finds
		// the earliest match.
		for (int i = 1; i < shown.Length; i++) {
			Assert.True(printed.IndexOf(shown[i - 1]) < printed.IndexOf(shown[i]), shown[i]);
		}
		Assert.Equal(22, PlayerPrefs.GetInt("best_score"));
	}

	[Fact]
	public void retry_clears_the_round_and_starts_the_next()
	{
		start();
		play();
		s.bird.spiked();
		// press returns null on success and a "no button" message when the named button is
		// missing, as right after the crash.
		Assert.Equal("no button play", s.press("play"));
		s.wait(5.6f);
		Assert.Contains("text play text: RETRY", printed);
		Assert.Null(s.press("play"));
		step();
		Assert.Null(GameObject.Find("game over(Clone)"));
		Assert.Null(GameObject.Find("cardinal ragdoll(Clone)"));
		// No pipe may be active right after the retry.
		Assert.DoesNotContain(s.pipes, p => p.isActive);
		s.wait(2.05f);
		Assert.True(s.pm.playingGame);
		Assert.Equal(0f, s.bird.transform.position.x);
		Assert.Single(s.pipes, p => p.isActive);
	}

	[Fact]
	public void options_set_the_difficulty_and_done_brings_the_menu_back()
	{
		start();
		s.wait(2.5f);
		Assert.Null(s.press("options"));
		s.wait(0.3f);
		Assert.Equal(-2.25f, s.ui._diffSlider.transform.localPosition.x, 3);
		Assert.Equal("no button bird", s.press("bird"));
		s.slide(1f);
		// Slider 1 gives a gate at 6.75 and speed -5.15, slider 0 gives 7.85 and -4: each unit of
		// difficulty shifts the gate by -1.1 and the speed by -1.15.
		Assert.Equal(6.75f, GameObject.Find("factory gate").transform.position.x, 3);
		Assert.Equal(-5.15f, s.pm.moveSpeed, 3);
		s.slide(0f);
		Assert.Equal(7.85f, GameObject.Find("factory gate").transform.position.x, 3);
		Assert.Equal(-4f, s.pm.moveSpeed, 3);
		Assert.Equal(0f, PlayerPrefs.GetFloat("Game Difficulty"));
		Assert.Null(s.press("done"));
		s.wait(0.3f);
		Assert.Equal(-2.5f, s.ui._play.transform.localPosition.x, 3);
	}

	[Fact]
	public void the_alert_flashes_once_the_parakeet_is_unlocked_until_options()
	{
		start();
		play();
		s.pm._parakeetCollected = true;
		s.bird.spiked();
		s.wait(0.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("Parakeet Collected"));
		Assert.Equal(1, PlayerPrefs.GetInt("show alert"));
		Assert.Contains("text alert mark: !", printed);
		Assert.Contains("text alert message: NEW BIRD", printed);
		s.wait(5.5f);
		s.press("options");
		s.wait(0.3f);
		s.press("done");
		int from = printed.Length;
		s.wait(1f);
		// After options and done, no alert mark may be committed during the next second.
		Assert.Equal(0, count("alert mark: !", from));

		// Passing null keeps the file the first run wrote, so this checks the alert on a relaunch;
		// the same writer keeps all output, so from still marks where to count.
		start(1, null);
		s.wait(0.5f);
		Assert.True(count("alert mark: !", from) > 0);
	}

	[Fact]
	public void quit_ends_the_game()
	{
		start();
		s.wait(2.5f);
		Assert.False(Engine.quit);
		s.press("quit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void the_scenery_moves()
	{
		start();
		Transform poop = GameObject.Find("poop").transform;
		Transform sky = GameObject.Find("sky dome").transform;
		play();
		s.wait(0.5f);
		Assert.True(s.pm.clouds.renderer.material.GetTextureOffset("_MainTex").x < 0f);
		Assert.True(sky.rotation.eulerAngles.z < 0f);
		// 5 - 2.98 * 4.5 = 5 - 13.41, so the poop must be below -8.41.
		Assert.True(poop.position.y < 5f - 2.98f * 4.5f);
		Assert.Equal(0f, GameObject.Find("black wall").GetComponent<Renderer>().material.GetColor("_Color").r);

		s.bird.transform.position = new Vector3(3f, 0f, 0f);
		step();
		// One step after the bird moves, the camera must follow it exactly in x.
		Assert.Equal(3f, GameObject.Find("camera").transform.position.x);

		// SendMessage calls init_sky_drop on every component of pipe 3 that has it.
		s.pipes[3].gameObject.SendMessage("init_sky_drop");
		s.wait(0.55f);
		Assert.Contains("sound stone land", printed);
		Assert.InRange(GameObject.Find("tk2dCamera").transform.position.y, 0.01f, 1f);
	}
}
