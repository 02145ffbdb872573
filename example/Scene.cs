// Stand-in for the engine's scene loading: builds in code the objects that the game's scripts find
// by name or tag, wires their fields as the scene would, and runs frames for the typed commands.
// No art: models, effects and sounds are named placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Builds the object tree that the game's scripts expect and keeps the handles the commands need:
/// the bird for report, the UI controller for slide, the obstacle pieces for report's lookahead and
/// the buttons for press.
/// </summary>
public class Scene {

	/// <summary>
	/// Length of one frame in seconds; wait turns seconds into a whole count of these steps, so 0.5
	/// s gives Math.Round(30) = 30 frames.
	/// </summary>
	public const float FRAME = 1f / 60f;

	public PipeMaker pm;
	public BirdControlller bird;
	public UI_Controller ui;
	public basicPipe[] pipes;
	/// <summary>
	/// Filled by button under each button's object name, where a second button of the same name
	/// would replace the first; press finds buttons only here.
	/// </summary>
	public Dictionary<string, tk2dUIItem> buttons = new Dictionary<string, tk2dUIItem>();

	/// <summary>
	/// Sets the parent first and then localPosition, so x, y and z are relative to the parent, or
	/// world coordinates when there is none.
	/// </summary>
	static GameObject make(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Engine.Prefab takes the object and all its children out of the engine's lists, so none of
	/// their scripts wake, start or update; only the copies that PipeMaker instantiates run.
	/// </summary>
	static GameObject prefab(GameObject go)
	{
		Engine.Prefab(go);
		return go;
	}

	static AudioClip sound(string name)
	{
		return new AudioClip(name);
	}

	static GameObject box(GameObject go, float w, float h)
	{
		go.AddComponent<BoxCollider>().size = new Vector3(w, h, 2f);
		return go;
	}

	/// <summary>
	/// The item sends message to target on release; it is also stored in buttons so that build and
	/// press can find it by name.
	/// </summary>
	GameObject button(string name, GameObject parent, GameObject target, string message)
	{
		GameObject go = make(name, parent);
		tk2dUIItem item = go.AddComponent<tk2dUIItem>();
		item.sendMessageTarget = target;
		item.SendMessageOnReleaseMethodName = message;
		buttons[name] = item;
		return go;
	}

	/// <summary>
	/// The pickup object: a Ring with a model child and the coin sound, placed y above its parent's
	/// origin.
	/// </summary>
	static Ring ring(GameObject parent, string name, float y = 0f)
	{
		GameObject go = make(name, parent, 0f, y);
		Ring r = go.AddComponent<Ring>();
		r._model = make(name + " model", go).transform;
		r._coin = sound("coin");
		return r;
	}

	/// <summary>
	/// Obstacle pieces start at x 15, the spot where PipeMaker.factory places them and park leaves
	/// them; stone man passes withRing false and sets its own pickup.
	/// </summary>
	static basicPipe piece(string name, bool withRing = true)
	{
		GameObject go = make(name, null, 15f);
		basicPipe p = go.AddComponent<basicPipe>();
		p._usesFactoryGate = true;
		if (withRing) {
			p.pickup = ring(go, "ring").gameObject;
		}
		return p;
	}

	/// <summary>
	/// PipeMaker.factory calls init on a PipeMover whenever the piece it picks has one.
	/// </summary>
	static PipeMover spikes(basicPipe p)
	{
		PipeMover m = p.gameObject.AddComponent<PipeMover>();
		m.slice = sound("slice");
		return m;
	}

	/// <summary>
	/// Parakeet and trophy pieces stay out of pipes, so factory never picks them; spawn_checkpoint
	/// instantiates the prefab at x 18, the parakeet at checkpoint 1 while it is not yet collected
	/// and the trophy at checkpoint 10. The pipe and its ring get the same flags, and isParakeet
	/// and isTrophy are always opposite.
	/// </summary>
	static basicPipe one_off(string name, bool parakeet)
	{
		GameObject go = make(name, null, 15f);
		basicPipe p = go.AddComponent<basicPipe>();
		Ring r = ring(go, parakeet ? "parakeet" : "trophy");
		r.isParakeet = p.isParakeet = parakeet;
		r.isTrophy = p.isTrophy = !parakeet;
		p.pickup = r.gameObject;
		prefab(go);
		return p;
	}

	/// <summary>
	/// Two rigidbodies, a body 0.2 above and a wing 0.2 to the right of the root, are listed in
	/// colliders; the whole ragdoll becomes a prefab.
	/// </summary>
	static Ragdoll ragdoll(string name)
	{
		Ragdoll r = make(name).AddComponent<Ragdoll>();
		r.colliders = new Rigidbody[] { make("body", r.gameObject, 0f, 0.2f).AddComponent<Rigidbody>(), make("wing", r.gameObject, 0.2f, 0f).AddComponent<Rigidbody>() };
		prefab(r.gameObject);
		return r;
	}

	/// <summary>
	/// Makes an object called name with a child called text that holds the text mesh; game_over
	/// takes that parent as the matching Stat_ object.
	/// </summary>
	static tk2dTextMesh stat(GameObject parent, string name, string text)
	{
		return make(text, make(name, parent)).AddComponent<tk2dTextMesh>();
	}

	/// <summary>
	/// Nothing wakes while the tree is built: build ends with a zero-length Engine.Step that runs
	/// every Awake and Start and leaves Time.time at 0.
	/// </summary>
	public static Scene build(int mode)
	{
		Scene s = new Scene();

		GameObject pmObject = make("PipeMaker");
		s.pm = pmObject.AddComponent<PipeMaker>();
		s.pm.GAME_MODE = mode;

		GameObject cam = make("tk2dCamera");
		cam.AddComponent<CamAI>();
		cam.AddComponent<AudioSource>();

		GameObject gate = make("factory gate");
		// Tagged so that scripts can find the gate by tag; the title and the UI controller also
		// get its transform directly.
		gate.tag = "factoryGate";
		gate.AddComponent<FactoryGate>();

		// title and bird
		GameObject title = make("title", null, 0f, 12f, 13f);
		TapTapTitle tt = title.AddComponent<TapTapTitle>();
		// The title object doubles as a basicPipe marked as the start rock.
		title.AddComponent<basicPipe>().isStartRock = true;
		title.AddComponent<AudioSource>();
		tt._front = make("front", title, -3f).transform;
		tt._back = make("back", title, 3f).transform;
		tt._super = make("super", title, 0f, 2f).transform;
		tt.cliff = make("cliff", title, 0f, -3f);
		tt.spike_33 = make("spike 33", title, -2f, -2f);
		tt.spike_37 = make("spike 37", title, -1f, -2f);
		tt.spike_41 = make("spike 41", title, 1f, -2f);
		tt.spike_43 = make("spike 43", title, 2f, -2f);
		tt.slice = sound("slice");
		tt.titleSweepSound = sound("title sweep");
		tt.factoryGate = gate.transform;

		// Child of the title at local (0, -0.4, -13); with the title at (0, 12, 13) and unrotated,
		// the bird starts at world (0, 11.6, 0).
		GameObject birdObject = make("bird", title, 0f, -0.4f, -13f);
		birdObject.tag = "bird";
		tt.bird = birdObject.transform;
		s.bird = birdObject.AddComponent<BirdControlller>();
		// Kinematic and without gravity, so only scripts move the bird; the trigger sphere of
		// radius 0.3 below reports its overlaps.
		Rigidbody rb = birdObject.AddComponent<Rigidbody>();
		rb.useGravity = false;
		rb.isKinematic = true;
		SphereCollider sc = birdObject.AddComponent<SphereCollider>();
		sc.isTrigger = true;
		sc.radius = 0.3f;
		birdObject.AddComponent<AudioSource>();
		// A separate camera at z -10 that is given the bird's transform as its target.
		make("camera", null, 0f, 0f, -10f).AddComponent<BirdCam>().target = birdObject.transform;

		BirdControlller b = s.bird;
		b.TapTitleSpinner = title;
		b.instructions = make("instructions", null, 0f, 2f).AddComponent<tk2dTextMesh>();
		b.birdHitFX = prefab(make("hit fx"));
		b.curseWords = prefab(make("curse words"));
		b.deathHitSoundFX = sound("death hit");
		b.birdTalk1 = sound("bird talk 1");
		b.birdTalk2 = sound("bird talk 2");
		b.birdTalk3 = sound("bird talk 3");
		b.birdTalk4 = sound("bird talk 4");
		b.stoneLaughSound = sound("stone laugh");
		b.birdLaunchSound = sound("launch");
		b.coinSound = sound("coin");
		b.GetReadySound = sound("get ready");
		b.CardinalFlapSound = sound("cardinal flap");
		b.ParakeetFlapSound = sound("parakeet flap");
		b.Cardinal_model = prefab(make("cardinal"));
		b.Cardinal_model.AddComponent<Animation>();
		b.Parakeet_model = prefab(make("parakeet"));
		b.Parakeet_model.AddComponent<Animation>();
		b.Ragdoll_Cardinal = ragdoll("cardinal ragdoll").gameObject;
		b.Ragdoll_Parakeet = ragdoll("parakeet ragdoll").gameObject;

		// magic door
		GameObject doorObject = make("magic door", null, -1000f, -1000f, -1000f);
		MagicDoor door = doorObject.AddComponent<MagicDoor>();
		door._door = make("door", doorObject).transform;
		door._enterFX = prefab(make("door fx"));
		door._poof = prefab(make("poof fx"));
		door.materialize = sound("materialize");
		door.doorOpen = sound("door open");
		door.doorClose = sound("door close");

		// menu: the alert's components come before UI_Controller, whose Start may show them
		GameObject uiObject = s.ui_menu(birdObject);
		s.ui = uiObject.AddComponent<UI_Controller>();
		UI_Controller ui = s.ui;
		ui._play = s.buttons["play"].gameObject;
		ui._playUIITEM = s.buttons["play"];
		ui._playText = make("play text", ui._play).AddComponent<tk2dTextMesh>();
		ui._options = s.buttons["options"].gameObject;
		ui._quit = s.buttons["quit"].gameObject;
		ui._diffDone = s.buttons["done"].gameObject;
		ui._changeBird = s.buttons["bird"].gameObject;
		// Found by the child names that ui_menu gives, so renaming those children there breaks
		// these lookups.
		ui._diffSlider = uiObject.transform.Find("slider").gameObject;
		ui._diffScript = ui._diffSlider.GetComponent<tk2dUIScrollbar>();
		ui._alert = uiObject.transform.Find("alert").gameObject;
		ui._alertText = uiObject.transform.Find("alert text").gameObject;
		ui._cardinal = make("menu cardinal", uiObject);
		ui._parakeet = make("menu parakeet", uiObject);
		ui._cardinalModel = make("menu cardinal model", ui._cardinal);
		ui._parakettModel = make("menu parakeet model", ui._parakeet);
		ui.factoryGate = gate.transform;
		ui._magicDoor = doorObject;

		// scenery
		GameObject clouds = make("clouds", null, 0f, 0f, 30f);
		// PipeMaker.gameOver turns these clouds red and retry resets their color, both through
		// pm.clouds.
		s.pm.clouds = clouds.AddComponent<CloudsBG>();
		clouds.AddComponent<MeshRenderer>();
		make("sky dome", null, 0f, 0f, 40f).AddComponent<skyDome>();
		make("preloader").AddComponent<PreloaderScript>();
		GameObject wall = make("black wall", null, 0f, 0f, 50f);
		wall.AddComponent<BlackWallReplay>();
		wall.AddComponent<MeshRenderer>();
		make("keep me").AddComponent<KeepMe>();
		make("poop", null, -4f, 5f).AddComponent<Poop>();
		// The ground and the ceiling are 400-wide slabs at y -6 and y 6 that bound the bird
		// vertically.
		make("ground", null, 0f, -6f).AddComponent<BoxCollider>().size = new Vector3(400f, 1f, 400f);
		make("ceiling", null, 0f, 6f).AddComponent<BoxCollider>().size = new Vector3(400f, 1f, 400f);
		if (mode == 0) {
			// gravity pulls along -x there
			make("ground x", null, -6f).AddComponent<BoxCollider>().size = new Vector3(1f, 400f, 400f);
		}

		// obstacle pieces
		basicPipe spikedA = piece("spikes A");
		spikes(spikedA);
		basicPipe spikedB = piece("spikes B");
		spikes(spikedB);

		basicPipe single = piece("single spike");
		spikes(single);
		// This piece carries both PipeMover and PipeMoverSingle, and factory inits each one it
		// finds.
		PipeMoverSingle pms = single.gameObject.AddComponent<PipeMoverSingle>();
		pms.spikeTop = make("spike top", single.gameObject, 0f, 2f);
		pms.spikeBottom = make("spike bottom", single.gameObject, 0f, -2f);

		// This piece has no ring: its pickup is the diamond one unit below its origin, which
		// StoneMan also holds.
		basicPipe stone = piece("stone man", false);
		GameObject pieces = make("pieces", stone.gameObject);
		// The head and the jaw get 1.5 by 2 boxes and the stoneman tag.
		box(make("head", pieces, 0f, 1f), 1.5f, 2f).tag = "stoneman";
		box(make("jaw", pieces, 0f, -1f), 1.5f, 2f).tag = "stoneman";
		Ring diamond = ring(stone.gameObject, "diamond", -1f);
		diamond.isDiamond = true;
		stone.pickup = diamond.gameObject;
		StoneMan sm = stone.gameObject.AddComponent<StoneMan>();
		sm.diamond = diamond.gameObject;
		sm.stoneOpenSound = sound("stone open");
		sm.stoneLand = sound("stone land");

		basicPipe axes = piece("axes");
		BattleAxeSpinner bas = axes.gameObject.AddComponent<BattleAxeSpinner>();
		bas.topAxe = box(make("top axe", axes.gameObject, 0f, 3.5f), 1f, 3f);
		bas.bottomAxe = box(make("bottom axe", axes.gameObject, 0f, -3.5f), 1f, 3f);

		basicPipe pillars = piece("pillars");
		Pillars pl = pillars.gameObject.AddComponent<Pillars>();
		pl.pillarTop = box(make("pillar top", pillars.gameObject, 0f, 4f), 1f, 4f).transform;
		pl.pillarBottom = box(make("pillar bottom", pillars.gameObject, 0f, -4f), 1f, 4f).transform;

		// The six pieces that factory draws from, picking only inactive ones; report scans the
		// same array, so cards and one-off pieces never show as ahead.
		s.pipes = new basicPipe[] { spikedA, spikedB, single, stone, axes, pillars };
		s.pm.pipes = s.pipes;

		basicPipe[] bamboo = new basicPipe[2];
		for (int i = 0; i < 2; i++) {
			// Foreground bamboo at x 0 and x 15, z -5; spawnForeGround resets each one where it
			// stands.
			GameObject go = make("bamboo " + i, null, i * 15f, 0f, -5f);
			bamboo[i] = go.AddComponent<basicPipe>();
			bamboo[i].isForegroundElement = bamboo[i].isBamboo = true;
			bamboo[i]._renders = new MeshRenderer[] { go.AddComponent<MeshRenderer>() };
		}
		s.pm.foregroundPipes = bamboo;

		// prefabs that PipeMaker makes
		s.pm.pickUpFXPrefab = prefab(make("pick up fx"));
		// The checkpoint card becomes a prefab below; PipeMaker makes one copy at the first
		// checkpoint, which is the fifth piece, and reuses that copy after that.
		GameObject card = make("checkpoint", null, 15f);
		card.AddComponent<basicPipe>().notScoreCard = false;
		card.AddComponent<ScoreCardAI>();
		make("card text", card).AddComponent<tk2dTextMesh>();
		s.pm.scoreCard = prefab(card);
		s.pm.parakeetPipe = one_off("parakeet piece", true).gameObject;
		s.pm.trophyPipe = one_off("trophy piece", false).gameObject;
		s.pm.gameOverScreen = game_over();
		// The scene loads, its Awake and Start, before any input reaches it.
		Engine.Step(0f);
		return s;
	}

	/// <summary>
	/// Play sends hit_play to the bird; the other buttons send their messages to this _UI object,
	/// which gets UI_Controller after this returns.
	/// </summary>
	GameObject ui_menu(GameObject birdObject)
	{
		GameObject ui = make("_UI");
		button("play", ui, birdObject, "hit_play");
		button("options", ui, ui, "show_options");
		button("quit", ui, ui, "quit_game");
		button("done", ui, ui, "hide_options");
		button("bird", ui, ui, "change_bird_toggle");
		make("slider", ui).AddComponent<tk2dUIScrollbar>();
		make("alert", ui, -4f, 2f).AddComponent<AlertIcon>();
		// Find works here because the alert child was made on the line above, and the same holds
		// for alert text two lines down.
		make("alert mark", ui.transform.Find("alert").gameObject).AddComponent<tk2dTextMesh>();
		make("alert text", ui, -4f, 1f).AddComponent<AlertMessage>();
		make("alert message", ui.transform.Find("alert text").gameObject).AddComponent<tk2dTextMesh>();
		return ui;
	}

	/// <summary>
	/// Each stat is a text child under its own parent object, which GameOver gets as its Stat_
	/// field; the whole screen is a prefab that PipeMaker instantiates at game over.
	/// </summary>
	static GameObject game_over()
	{
		GameObject go = make("game over");
		GameOver g = go.AddComponent<GameOver>();
		g._game = make("game", go, -15f, 2f);
		g._over = make("over", go, 15f, 2f);
		g._ringTotalText = stat(go, "rings stat", "ring total");
		g.Stat_total_rings = g._ringTotalText.transform.parent.gameObject;
		g._diamondTotalText = stat(go, "diamonds stat", "diamond total");
		g.Stat_total_diamonds = g._diamondTotalText.transform.parent.gameObject;
		g.yourScoreText = stat(go, "score stat", "your score");
		g.Stat_yourScore = g.yourScoreText.transform.parent.gameObject;
		g.bestScoreText = stat(go, "best stat", "best score");
		g.Stat_bestScore = g.bestScoreText.transform.parent.gameObject;
		g._ringTotalSound = sound("ring total");
		g._diamondTotalSound = sound("diamond total");
		g._yourScoreSound = sound("your score");
		g._bestScoreSound = sound("best score");
		g._newHighScoreSound = sound("new high score");
		g._nothingSound = sound("nothing");
		return prefab(go);
	}

	// commands

	public void wait(float seconds)
	{
		// Rounds to whole frames, so 1 s gives 60 steps and 0.008 s gives 0; the loop also stops
		// as soon as the game quits.
		for (int i = (int)Math.Round(seconds / FRAME); i > 0 && !Engine.quit; i--) {
			Engine.Step(FRAME);
		}
	}

	/// <summary>
	/// y is in pixels. The button stays held for round(seconds × 60) frames, then one more step
	/// runs with it released so that scripts see the release; a hold that rounds to 0 frames is
	/// never seen at all.
	/// </summary>
	public void hold(float seconds, float y)
	{
		Input.mousePosition = new Vector3(Screen.width * 0.5f, y, 0f);
		Input.Set(KeyCode.Mouse0, true);
		wait(seconds);
		Input.Set(KeyCode.Mouse0, false);
		Engine.Step(FRAME);
	}

	public void tap(float y)
	{
		// One held frame and then one released frame, so a tap takes 2 frames, about 0.033 s of
		// game time.
		hold(FRAME, y);
	}

	// A button is hidden when its object is off or slid off the screen.
	public string press(string name)
	{
		tk2dUIItem item;
		// A button counts as hidden when it is missing, inactive in the hierarchy, or 10 or more
		// units from the origin on x or y, so a button slid to x 12 answers no button.
		if (!buttons.TryGetValue(name, out item) || !item.gameObject.activeInHierarchy || Math.Abs(item.transform.position.x) >= 10f || Math.Abs(item.transform.position.y) >= 10f) {
			return "no button " + name;
		}
		item.release();
		return null;
	}

	public void slide(float value)
	{
		// Sets the scrollbar value, then sends update_diff_value to the UI object so that its
		// controller applies it.
		ui._diffScript.Value = value;
		ui.gameObject.SendMessage("update_diff_value");
	}

	static string f(float v)
	{
		// The invariant culture keeps the decimal point a dot whatever the machine's locale.
		return v.ToString("0.00", CultureInfo.InvariantCulture);
	}

	public string report()
	{
		Vector3 b = bird.transform.position;
		string ahead = "none";
		float nearest = float.MaxValue;
		foreach (basicPipe p in pipes) {
			Vector3 at = p.transform.position;
			// Keeps the active piece with the smallest x beyond the bird: with the bird at x 0 and
			// pieces at 3 and 8, it reports the one at 3; when no such piece exists, it reports
			// none.
			if (p.isActive && at.x > b.x && at.x < nearest) {
				nearest = at.x;
				ahead = p.gameObject.name + " (" + f(at.x) + ", " + f(at.y) + ")";
			}
		}
		return "t " + f(Time.time) + " bird (" + f(b.x) + ", " + f(b.y) + ") ahead " + ahead;
	}

	public string run(string line)
	{
		// Tabs and runs of spaces both separate words; a blank line gives null, so the host prints
		// nothing.
		string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) {
			return null;
		}
		// tap's optional y is its first argument, and hold's is its second, after the seconds;
		// when y is missing it is the screen's middle, 240 at a height of 480.
		int yAt = w[0] == "tap" ? 1 : 2;
		float y = w.Length > yAt ? float.Parse(w[yAt], CultureInfo.InvariantCulture) : Screen.height * 0.5f;
		switch (w[0]) {
		case "wait":
			wait(float.Parse(w[1], CultureInfo.InvariantCulture));
			// Only wait prints the state; tap, hold and slide print nothing, and press prints only
			// when it fails.
			return report();
		case "tap":
			tap(y);
			return null;
		case "hold":
			hold(float.Parse(w[1], CultureInfo.InvariantCulture), y);
			return null;
		case "press":
			return press(w[1]);
		case "slide":
			slide(float.Parse(w[1], CultureInfo.InvariantCulture));
			return null;
		}
		return "unknown command " + line;
	}
}
