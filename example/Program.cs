// The example: it does the host's part that Unity plays for the game. It builds the scenes that the
// scripts expect (art is blank placeholders), turns typed lines into touches, button presses and keys,
// runs the frames on the engine stand-in and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Example {
	/// <summary>
	/// Ten blank sprites named 0 to 9 are shared by every digit display, so Screen reads each digit
	/// back from its sprite's name.
	/// </summary>
	static readonly Sprite[] digits = Enumerable.Range(0, 10).Select(i => new Sprite { name = i.ToString() }).ToArray();
	/// <summary>
	/// Order matters: MainMenu makes one stat object per key in this order, each named by its key.
	/// Screen prints them in the same order and finds each one by that name.
	/// </summary>
	static readonly string[] statKeys = { "High_Score", "Longest_Streak", "Total_Hits", "Hit_p", "Chillin_Streaks", "Rippin_Streaks", "Ripsesh_Streaks", "Bounce_House", "Sick_Snipe" };
	/// <summary>
	/// Every object met by Frames is kept here and the set is never cleared, so a clone is reported
	/// once however many frames it lives.
	/// </summary>
	static readonly HashSet<GameObject> seen = new HashSet<GameObject>();
	/// <summary>
	/// Names of clones that appeared since the last Screen call, which empties this list.
	/// </summary>
	static readonly List<string> appeared = new List<string>();

	public static void Main() {
		// Saved stats and settings are loaded before the first level, so the scripts' Start
		// already sees them.
		PlayerPrefs.Open("playerprefs.txt");
		Console.WriteLine(Load("Main Menu"));
		// One printed screen line per typed line, until input ends.
		for (string line; (line = Console.ReadLine()) != null; ) Console.WriteLine(Do(line));
		// Prefs reach the file only here, once input has ended.
		PlayerPrefs.Save();
	}

	// loads a level as the engine does when it starts
	public static string Load(string level) {
		// Float parsing in Do and the numbers Screen prints then use a dot whatever the machine's
		// locale, e.g. 0.5 and not 0,5.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// The builders are registered on every load, so a test can call Load without Main. A
		// script's own LoadLevel, such as a button going to the tutorial, finds them here too.
		Application.levels["Main Menu"] = MainMenu;
		Application.levels["TargetShoot"] = () => Play(false);
		Application.levels["tutorial"] = () => Play(true);
		Application.objects.Clear();
		Application.LoadLevel(level);
		// Frame one runs no scripts and builds the level at its end. Frame two calls each new
		// script's Start and then its first Update, so the screen returned already shows the
		// starting digits.
		Frames(2);
		return Screen();
	}

	// one typed line: runs its frames and returns what the screen shows
	public static string Do(string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// The case key is the verb plus its argument count, e.g. "swipe 0 800" gives "swipe 2". A
		// line that fits no case, or whose numbers don't parse, falls to default.
		switch (w.Length == 0 ? "" : w[0] + " " + (w.Length - 1)) {
			case "swipe 2" when float.TryParse(w[1], out float dx) && float.TryParse(w[2], out float dy):
				// A swipe is a Began touch for one frame, then an Ended touch at the end point.
				// The start position is left at zero, so dx and dy are the swipe's offset. The
				// Ended touch is handled in the closing frame below.
				Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
				Frames(1);
				Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(dx, dy) } };
				break;
			case "wait 1" when float.TryParse(w[1], out float seconds):
				// The closing frame counts toward the wait. At 0.02 seconds a frame, wait 1.5 runs
				// 74 frames here plus one below, 75 in all; wait 0.02 runs none here.
				Frames((int)Math.Round(seconds / Time.deltaTime) - 1);
				break;
			// Takes the first active, enabled script, in hierarchy order, that has a public
			// parameterless method of that name, and calls it as a button press would, e.g. click
			// start_game.
			case "click 1" when Scripts().Any(s => s.GetType().GetMethod(w[1], Type.EmptyTypes) != null): // a button
				MonoBehaviour button = Scripts().First(s => s.GetType().GetMethod(w[1], Type.EmptyTypes) != null);
				button.GetType().GetMethod(w[1], Type.EmptyTypes).Invoke(button, null);
				Frames(1);
				break;
			// Searches every object, hidden ones included, because GameObject.Find skips inactive
			// ones. No frame runs here beyond the closing one.
			case "open 1" when Application.objects.Any(o => o.name == w[1]): // a main menu button that shows a panel
				Application.objects.First(o => o.name == w[1]).SetActive(true);
				break;
			// GameObject.Find sees the slider only while its Settings panel is open.
			case "slide 2" when GameObject.Find(w[1])?.GetComponent<Slider>() != null && float.TryParse(w[2], out float value):
				Slider slider = GameObject.Find(w[1]).GetComponent<Slider>();
				slider.value = value;
				Scripts().OfType<settings_canvas>().First().settings_slider(slider); // the slider's event
				break;
			case "key 1" when w[1] == "escape":
				// The key is held for this frame only; Frames clears it afterward.
				Input.keys.Add(KeyCode.Escape);
				Frames(1);
				break;
			default:
				// Nothing runs for an unknown line, so time does not advance.
				return "unknown: " + line;
		}
		// Every command ends with one frame, so the screen shows its effects.
		Frames(1);
		return Screen();
	}

	static void Frames(int count) {
		for (int i = 0; i < count; i++) {
			Application.Frame();
			Input.touches = new Touch[0];
			Input.keys.Clear();
			// seen.Add comes first, so every object is marked seen whether it is a clone or not. A
			// clone is recorded under its template's name, e.g. Ball(Clone) as Ball.
			foreach (GameObject o in Application.objects.Where(o => seen.Add(o) && o.name.EndsWith("(Clone)"))) appeared.Add(o.name.Replace("(Clone)", ""));
		}
	}

	static IEnumerable<MonoBehaviour> Scripts() { // the scene's active scripts
		// Starts from root objects and walks down, so each script comes once and in hierarchy
		// order. A script counts only when its object and all its parents are active and it is
		// enabled.
		return Application.objects.Where(o => o.transform.parent == null).SelectMany(o => o.GetComponentsInChildren<MonoBehaviour>()).Where(s => s.gameObject.activeInHierarchy && s.enabled);
	}

	// the level, then what it shows: digits, panels, and what appeared since the last line
	public static string Screen() {
		// The level name always comes first. Each part below is added only when its object is
		// found, and inactive objects are never found.
		List<string> shown = new List<string> { Application.loadedLevelName };
		Score score = GameObject.Find("Score")?.GetComponent<Score>();
		if (score != null) {
			shown.Add("score " + Digits(score.current_score));
			// A BallCount is assumed whenever a Score exists, as Play builds both.
			shown.Add("balls " + Digits(GameObject.Find("BallCount").GetComponent<BallCount>().digits));
			// The final score shows only while the End Panel is active.
			if (GameObject.Find("End Panel") != null) shown.Add("end panel: final score " + Digits(score.final_score));
		}
		if (GameObject.Find("Bounce Sticker") != null) shown.Add("bounce sticker");
		GameObject settings = GameObject.Find("Settings");
		if (settings != null) {
			shown.AddRange(settings.GetComponentsInChildren<Slider>().Select(s => s.name + " " + s.value));
			shown.Add("music " + GameObject.Find("music").GetComponent<AudioSource>().volume);
		}
		// Each stat's images include its comma, which Digits drops while that image has no sprite
		// or is disabled.
		if (GameObject.Find("Stats") != null) shown.AddRange(statKeys.Select(k => k + " " + Digits(GameObject.Find(k).GetComponentsInChildren<Image>())));
		// Repeated names are counted, e.g. two center_none clones give "center_none x2".
		if (appeared.Count > 0) shown.Add("appeared: " + string.Join(", ", appeared.GroupBy(n => n).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key)));
		appeared.Clear();
		return string.Join(" | ", shown);
	}

	static string Digits(IEnumerable<Image> images) { // slot 0 is the rightmost digit
		// Keeps enabled images that have a sprite, then reverses them. For example, BallCount's
		// slots showing 9 then 0 read "09".
		return string.Concat(images.Where(i => i.enabled && i.sprite != null).Reverse().Select(i => i.sprite.name));
	}

	static void MainMenu() {
		// Screen reads this volume once Settings is open.
		Make("music", null).AddComponent<AudioSource>();
		Make("Menu", null).AddComponent<start_target>();
		// Hidden until "open Settings". Its sliders are its children, so Screen lists them from
		// it.
		GameObject settings = Hidden("Settings");
		settings_canvas canvas = settings.AddComponent<settings_canvas>();
		canvas.sensitivity = Make("sensitivity", settings).AddComponent<Slider>();
		canvas.volume_music = Make("volume_music", settings).AddComponent<Slider>();
		canvas.volume_game = Make("volume_game", settings).AddComponent<Slider>();
		GameObject panel = Hidden("Stats");
		stats stats = panel.AddComponent<stats>();
		stats.regNumbers = digits;
		stats.scores = statKeys.Select(k => Make(k, panel)).ToArray();
		foreach (GameObject stat in stats.scores) {
			// Walking the stat's children puts this comma right after the fourth digit in
			// GetComponentsInChildren order.
			Make("comma", Images(stat, 6)[3].gameObject).AddComponent<Image>(); // shown with the thousands digit
			// Everything starts hidden, comma included, so a stat shows only the digits the stats
			// script turns on.
			foreach (Image image in stat.GetComponentsInChildren<Image>()) image.enabled = false;
		}
	}

	// "TargetShoot" and "tutorial": the player at the origin shoots along z at the target 20 away
	static void Play(bool tutorial) {
		// Templates live under this inactive object, so their scripts never run and Find can't see
		// them. A clone is made at the root, which is where Frames reports it.
		GameObject prefabs = Hidden("Prefabs");
		Score score = Make("Score", null).AddComponent<Score>();
		score.is_tutorial = tutorial;
		score.regNumbers = digits;
		score.current_score = Images(score.gameObject, 6);
		// The centre and each ring get four effect templates, indexed by streak level in this
		// order.
		string[] streaks = { "none", "chillin", "rippin", "ripSesh" };
		score.ring3 = streaks.Select(s => Effect(prefabs, "ring3_" + s)).ToArray();
		score.ring2 = streaks.Select(s => Effect(prefabs, "ring2_" + s)).ToArray();
		score.ring1 = streaks.Select(s => Effect(prefabs, "ring1_" + s)).ToArray();
		score.center = streaks.Select(s => Effect(prefabs, "center_" + s)).ToArray();
		score.targetColor1 = new Material { name = "target1" };
		score.targetColor2 = new Material { name = "target2" };
		score.goalPostsColor = new Material { name = "goal posts" };
		score.ground_reg = new Material { name = "ground" };
		RenderSettings.skybox = score.sky_reg = new Material { name = "sky" };
		// The ground is a box 1 high centred at y -0.5, so its top face is y 0. It spans 100 by
		// 100 around z 20.
		score.the_ground = Solid("Ground", null, score.ground_reg, 0, -0.5f, 20, 100, 1, 100);
		score.the_ground.tag = "Ground";
		score.stadium = Make("Stadium", null);
		score.stadium.AddComponent<SpriteRenderer>();
		score.stadium.AddComponent<testSprite>().zero = score.stadium_reg = new Sprite { name = "stadium" };
		score.chillin = Make("chillin icon", prefabs);
		score.rippin = Make("rippin icon", prefabs);
		score.ripSesh = Make("ripSesh icon", prefabs);
		score.chillinText = Effect(prefabs, "chillin text");
		score.rippingText = Effect(prefabs, "rippin text");
		score.ripSeshText = Effect(prefabs, "ripSesh text");
		score.endStreak = Effect(prefabs, "streak over");
		score.bonusPlayer = Make("Bonus Player", null);
		score.bonusPlayer.AddComponent<Playlist>();

		BallCount balls = Make("BallCount", null).AddComponent<BallCount>();
		// Ten balls to start; the two digit images show up to 99.
		balls.nCount = 10;
		balls.regNumbers = digits;
		balls.digits = Images(balls.gameObject, 2);
		// Hidden until BallCount shows it once no balls are left. The final score digits are its
		// children, so Screen sees them only then.
		balls.endPanel = Hidden("End Panel");
		balls.endPanel.AddComponent<start_target>(); // play again
		score.final_score = Images(balls.endPanel, 6);

		// Goal reference points. The corners span x -4 to 4 and y 1 to 4.5 in the target's plane z
		// 20, and GoalRef sits 1 behind it.
		Make("GoalRef", null, 0, 0, 21);
		Make("Top Right", null, 4, 4.5f, 20);
		Make("Top Left", null, -4, 4.5f, 20);
		Make("Bottom Left", null, -4, 1, 20);
		Make("Bottom Right", null, 4, 1, 20);
		// Two posts at x -7 and 7, each 8 high from y 0 to 8. They have no Rigidbody, so a ball
		// bounces off them.
		foreach (float x in new[] { -7f, 7f }) Solid("Post", null, score.goalPostsColor, x, 4, 21, 1, 8, 1).tag = "Posts";

		GameObject target = Make("Target", prefabs, 0, 2.5f, 20);
		target.AddComponent<Target>();
		string[] rings = { "Center", "1-Ring", "2-Ring", "3-Ring" };
		for (int i = 0; i < 4; i++) {
			// Concentric boxes at the target's centre, 1 to 4 wide. A ball inside several touches
			// the smallest, so the innermost ring it enters is the one hit. Colours alternate
			// between the two target materials.
			GameObject ring = Solid(rings[i], target, i % 2 == 0 ? score.targetColor1 : score.targetColor2, 0, 2.5f, 20, i + 1, i + 1, 1);
			ring.tag = "Target";
			// Because a ring has a Rigidbody, the ball passes through it instead of bouncing, and
			// the collision is still sent.
			ring.AddComponent<Rigidbody>();
		}
		// Later targets are copied from the template, not from the live clone.
		Make("Game Controller", null).AddComponent<GameController>().target = target;

		GameObject ball = Make("Ball", prefabs, 0, 1, 0);
		ball.AddComponent<testBall>();
		TimeDestroy flight = ball.AddComponent<TimeDestroy>();
		flight.regExplode = Effect(prefabs, "ring burst");
		flight.centExplode = Effect(prefabs, "centre burst");
		flight.groundBounce = Effect(prefabs, "ground bounce");
		flight.postHit = Effect(prefabs, "post burst");
		flight.extraBall = Effect(prefabs, "extra ball");
		flight.bHouse = Effect(prefabs, "bounce house");
		flight.sickSnipe = Make("sick snipe", prefabs);
		flight.sickSnipe.AddComponent<SickSnipe>();
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<TrailRenderer>().enabled = false;

		GameObject player = Make("Player", null);
		PlayerControl control = player.AddComponent<PlayerControl>();
		control.is_tutorial = tutorial;
		control.ball = ball;
		player.AddComponent<Renderer>().materials = new[] { "jersey", "skin", "stick_mesh" }.Select(n => new Material { name = n }).ToArray();
		player.AddComponent<set_uniform>();
		Make("Shot Reference", player, 0, 1, -8); // more than 7.2 from the held ball: no swing here
		// The first held ball is made at the root as Ball(Clone), then moved under the player. It
		// keeps its world position (0, 1, 0).
		UnityEngine.Object.Instantiate(ball).transform.parent = player.transform;
		// The first live target is Target(Clone) at the root; its children keep their plain ring
		// names.
		UnityEngine.Object.Instantiate(target);

		if (tutorial) {
			tutorial_manager manager = Make("Canvas", null).AddComponent<tutorial_manager>();
			// Screen reports the sticker once the manager activates it.
			manager.bounceSticker = Hidden("Bounce Sticker");
		}
	}

	static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, float z = 0) {
		GameObject o = new GameObject(name);
		// The parent is set before the position, so x, y and z are world coordinates wherever the
		// parent is.
		o.transform.parent = parent?.transform;
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	static GameObject Hidden(string name) {
		// Made at the root and inactive, so nothing under it runs or can be found until it is
		// activated.
		GameObject o = new GameObject(name);
		o.SetActive(false);
		return o;
	}

	static GameObject Solid(string name, GameObject parent, Material look, float x, float y, float z, float width, float height, float depth) {
		GameObject o = Make(name, parent, x, y, z);
		// The box is centred on the object's position, so a solid spans half its size each way.
		o.AddComponent<BoxCollider>().size = new Vector3(width, height, depth);
		o.AddComponent<Renderer>().material = look;
		return o;
	}

	static GameObject Effect(GameObject prefabs, string name) { // removes itself, with a sound at the game volume
		GameObject o = Make(name, prefabs);
		o.AddComponent<SelfDestruct>();
		o.AddComponent<AudioSource>();
		o.AddComponent<set_game_volume>();
		return o;
	}

	static Image[] Images(GameObject parent, int count) { // digit images, slot 0 showing 0
		// Made as children in slot order, so GetComponentsInChildren later returns them in that
		// same order.
		Image[] images = Enumerable.Range(0, count).Select(i => Make("digit", parent).AddComponent<Image>()).ToArray();
		images[0].sprite = digits[0];
		return images;
	}
}
