// The example plays the engine's part: it builds the two levels as their scenes would hold them, runs
// a line of standard input as one or more frames, and prints what a player would see after each line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Game {

	/// <summary>
	/// Seconds of real time per frame; Engine scales it by Time.timeScale, so "x60" is one second
	/// of deltaTime while timeScale stays 1.
	/// </summary>
	public const float frameLength = 1 / 60f;
	/// <summary>
	/// Only these words count as held buttons, and only these names are accepted before '=' as
	/// axes; any other word is reported and skipped.
	/// </summary>
	static readonly string[] buttons = { "Fire1", "Jump" };
	static readonly string[] axisNames = { "Vertical", "Horizontal" };

	public static void Main () {
		Start ();
		string line;
		while ((line = Console.ReadLine ()) != null)
			Console.WriteLine (Run (line));
	}

	public static void Start () { Engine.Start (Build); }

	// A line is "hit A B", or the buttons held and axes set (Vertical=1) for a frame, or for N frames with xN.
	public static string Run (string line) {
		Engine.sounds.Clear ();
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// A hit sends OnCollisionEnter to both objects, each given the other's transform, without
		// running a frame, so no Update or movement happens.
		if (words.Length == 3 && words [0] == "hit") {
			GameObject a = Find (words [1]), b = Find (words [2]);
			if (a && b) {
				a.SendMessage ("OnCollisionEnter", new Collision { transform = b.transform });
				b.SendMessage ("OnCollisionEnter", new Collision { transform = a.transform });
			}
			return Show ();
		}
		int frames = 1;
		var held = new List<string> ();
		var axes = new Dictionary<string, float> ();
		// Words may come in any order: "Jump Vertical=1 x30" gives held [Jump], Vertical 1 and 30
		// frames; an empty line keeps the defaults, one frame with nothing held.
		foreach (var w in words) {
			var pair = w.Split ('=');
			if (buttons.Contains (w))
				held.Add (w);
			else if (w [0] == 'x' && int.TryParse (w.Substring (1), out int n))
				frames = n;
			else if (pair.Length == 2 && axisNames.Contains (pair [0]) && float.TryParse (pair [1], CultureInfo.InvariantCulture, out float v))
				axes [pair [0]] = v;
			else
				Console.Error.WriteLine ("can't read: " + w);
		}
		// The same buttons are held in every frame, so GetButtonDown is true only in the first,
		// and a button dropped on the next line gives GetButtonUp in that line's first frame; x0
		// runs no frame but still shows.
		for (int i = 0; i < frames; i++)
			Engine.Frame (frameLength, held, axes);
		return Show ();
	}

	public static GameObject Find (string name) {
		// Objects join the list's end when made, so the last living match is the newest; with
		// none, the null result reads as false.
		var o = Engine.objects.LastOrDefault (g => g && g.name == name);
		if (!o)
			Console.Error.WriteLine ("no object: " + name);
		return o;
	}

	static string Show () {
		// Counts every object whose name starts with Music, clones included, which shows whether
		// copies pile up across level loads.
		var shown = new List<string> { "level " + Application.loadedLevel, "music " + Engine.objects.Count (o => o.name.StartsWith ("Music")) };
		if (Application.loadedLevel == 1) {
			var player = Find ("Player");
			var camera = Find ("Camera").transform;
			// A text appears only if its object is active, its Renderer enabled and its text not
			// empty, so Meters starts hidden.
			shown.AddRange (new [] { "Meters", "Score", "HighScore", "Hangover" }.Select (Find)
				.Where (t => t.activeSelf && t.GetComponent<Renderer> ().enabled).Select (t => t.GetComponent<TextMesh> ().text).Where (t => t != ""));
			shown.Add ("lean " + player.transform.rotation.eulerAngles + " x " + player.transform.position.x.ToString ("F1", CultureInfo.InvariantCulture));
			shown.Add ("camera " + camera.rotation.eulerAngles + " at " + camera.position);
			shown.Add ("jump " + player.GetComponent<Animator> ().GetInteger ("jump"));
		}
		shown.Add ("sounds: " + string.Join (", ", Engine.sounds));
		return string.Join (" | ", shown);
	}

	static GameObject Make (string name, string tag, Vector3 position) {
		var o = new GameObject (name) { tag = tag };
		o.transform.position = position;
		return o;
	}

	static TextMesh Text (string name, string text) {
		var o = new GameObject (name);
		o.AddComponent<Renderer> ();
		var t = o.AddComponent<TextMesh> ();
		t.text = text;
		return t;
	}

	static AudioClip Clip (string name) { return new AudioClip { name = name }; }

	static void Build (int level) {
		if (level == 0) {
			var music = new GameObject ("Music");
			music.AddComponent<AudioSource> ();
			music.AddComponent<MusicDontDetroy> ();
			// Out of the object list, this Music object is never updated and Find can't see it; it
			// stays reachable through the menu's gameplayMusic field, and copies Instantiate makes
			// from it do join the list.
			Engine.objects.Remove (music);
			new GameObject ("Menu").AddComponent<MainMenu> ().gameplayMusic = music;
			new GameObject ("Camera").AddComponent<MenuCamera> ();
			return;
		}
		var ground = Make ("Ground", "Ground", Vector3.zero);
		ground.AddComponent<Renderer> ();
		var moveTexture = ground.AddComponent<MoveTexture> ();
		moveTexture.text = Text ("Meters", "");

		var player = Make ("Player", "Player", Vector3.zero);
		var p = player.AddComponent<PlayerScript> ();
		player.AddComponent<Rigidbody> ();
		player.AddComponent<CapsuleCollider> ();
		player.AddComponent<AudioSource> ();
		p.animator = player.AddComponent<Animator> ();
		p.mesh = new GameObject ("Mesh");
		p.mesh.transform.parent = player.transform;
		// Three joints at heights 0, 0.5 and 1 under Mesh; while kinematic, the engine's frame
		// loop doesn't move them by velocity.
		p.joints = new Rigidbody [3];
		for (int i = 0; i < p.joints.Length; i++) {
			var joint = Make ("Joint" + i, "Untagged", new Vector3 (0, 0.5f * i, 0));
			joint.transform.parent = p.mesh.transform;
			p.joints [i] = joint.AddComponent<Rigidbody> ();
			p.joints [i].isKinematic = true;
			joint.AddComponent<AudioSource> ();
			joint.AddComponent<HitSound> ();
		}
		p.lowJump = Clip ("lowJump");
		p.mediumJump = Clip ("mediumJump");
		p.highJump = Clip ("highJump");
		p.groundTextureScript = moveTexture;
		p.distanceText = moveTexture.text;
		p.scoreText = Text ("Score", "");
		p.highscoreText = Text ("HighScore", "");

		var camera = Make ("Camera", "MainCamera", new Vector3 (0, 2, -5));
		// The parent setter keeps the camera's world position, so with the rig at the same point
		// its localPosition becomes zero.
		camera.transform.parent = Make ("CameraRig", "Untagged", new Vector3 (0, 2, -5)).transform;
		p.cameraScript = camera.AddComponent<CameraScript> ();
		p.cameraScript.playerScript = p;
		p.cameraScript.playerTransform = player.transform;
		p.cameraScript.hangoverText = Text ("Hangover", "Hangover!").gameObject;
		p.cameraScript.hangoverText.SetActive (false);
		p.SepiaStuff = camera.AddComponent<SepiaToneEffect> ();
		p.SepiaStuff.enabled = false;
		p.VignStuff = camera.AddComponent<Vignetting> ();

		for (int i = 0; i < 15; i++) {
			var fence = Make ("Fence" + i, "Untagged", Vector3.zero).AddComponent<Fence> ();
			// Fifteen fences at x 2 in a row along z, spaced by the Fence's own length from its
			// zPosReset.
			fence.transform.position = new Vector3 (2, 0, fence.zPosReset + i * fence.length);
		}
		var obstacle = Make ("Obstacle", "Obsticle", new Vector3 (0, 0, 20));
		obstacle.AddComponent<Rigidbody> ();
		obstacle.AddComponent<AudioSource> ();
		obstacle.AddComponent<Obsticle> ();
		// The walls carry only a tag and a Transform; they take part only through a "hit" line.
		Make ("LeftWall", "SideWall", new Vector3 (-3, 0, 0));
		Make ("RightWall", "SideWall", new Vector3 (3, 0, 0));
	}
}
