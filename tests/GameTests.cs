/*
 * Drives the game only through Game.Run, as typed input would, and reads the results back from
 * components found by name. The constructor zeroes the saved high score and restarts the engine,
 * so each test begins on the menu with a fresh object list. These are process-wide statics, and
 * xUnit runs one class's tests one at a time. Play presses Fire1 for one frame, which loads level
 * 1, then runs one empty frame so the new level's Start methods have run.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test starts the game as the example does and plays it with the example's input lines.
public class GameTests {

	public GameTests () {
		PlayerPrefs.SetFloat ("HighScore", 0);
		Game.Start ();
	}

	static T Get<T> (string name) where T : Component { return Game.Find (name).GetComponent<T> (); }

	static PlayerScript Play () {
		Game.Run ("Fire1");
		Game.Run ("");
		return Get<PlayerScript> ("Player");
	}

	static void Fall () {
		// Reports a hit between player and obstacle, then runs one more frame.
		Game.Run ("hit Player Obstacle");
		Game.Run ("");
	}

	[Fact]
	public void Fire1OnTheMenuLoadsTheGameWithOneMusicCopyThroughRestarts () {
		Game.Run ("x3");
		Assert.Equal (0, Application.loadedLevel);
		var player = Play ();
		Assert.Equal (1, Application.loadedLevel);
		Fall ();
		Game.Run ("Fire1");
		Assert.NotSame (player, Get<PlayerScript> ("Player"));
		Assert.Single (Engine.objects, o => o.name.StartsWith ("Music"));
	}

	[Fact]
	public void MenuCameraSwaysWithTheSineOfTime () {
		Game.Run ("x30");
		// Thirty frames of 1/60 s make half a second, so the expected sway is 15 × sin(0.5), about
		// 7.19 degrees, to three decimals.
		Assert.Equal (15 * Math.Sin (0.5), Game.Find ("Camera").transform.rotation.eulerAngles.z, 3);
	}

	[Fact]
	public void LeaningForwardCountsMetersAndSidewaysMovesThePlayer () {
		var player = Play ();
		Assert.Equal ("0 Meters", Get<TextMesh> ("Meters").text);
		Game.Run ("Vertical=1 x30");
		Assert.True (Get<MoveTexture> ("Ground").moveSpeed < 0);
		Assert.Matches ("^[1-9][0-9]* Meters$", Get<TextMesh> ("Meters").text);
		Game.Run ("Horizontal=1 x30");
		Assert.True (player.transform.position.x > 0);
		Assert.True (player.animator.GetFloat ("speedX") < 0);
	}

	[Fact]
	public void JumpBandsFollowTheChargeAndOverchargingFalls () {
		var player = Play ();
		// Held for 5, 36 and 62 frames, about 0.08, 0.6 and 1.03 s, then released, the charge
		// gives jumps 1, 2 and 3; a ground hit resets to 0 before the next.
		foreach (var (frames, jump) in new [] { (5, 1), (36, 2), (62, 3) }) {
			Game.Run ("Jump x" + frames);
			Game.Run ("");
			Assert.Equal (jump, player.animator.GetInteger ("jump"));
			Game.Run ("hit Player Ground");
			Assert.Equal (0, player.animator.GetInteger ("jump"));
		}
		Game.Run ("Jump x62");
		Game.Run ("");
		// Run clears the sound list, so this holds only what the release frame played.
		Assert.Equal (new [] { "highJump" }, Engine.sounds);
		Game.Run ("hit Player Ground");
		Game.Run ("Jump x121");
		Assert.True (player.fall);
	}

	[Fact]
	public void LeaningTooFarFallsAsARagdollAndRestartsAfterTheDelay () {
		var player = Play ();
		// 150 frames (2.5 s) leaning forward stays up; 50 more, 3.3 s in all, falls.
		Game.Run ("Vertical=1 x150");
		Assert.False (player.fall);
		Game.Run ("Vertical=1 x50");
		Assert.True (player.fall);
		Assert.All (player.joints, j => Assert.False (j.isKinematic));
		Assert.Null (player.mesh.transform.parent);
		Assert.False (player.animator.enabled);
		Assert.False (Get<Renderer> ("Meters").enabled);
		float saved = PlayerPrefs.GetFloat ("HighScore");
		Assert.Equal (Mathf.Round (Get<MoveTexture> ("Ground").distance), saved);
		Assert.Equal ("Distance: " + saved, Get<TextMesh> ("Score").text);
		// The constructor zeroed the stored high score, so the old one shows as 0 while the new
		// rounded distance is saved.
		Assert.Equal ("HighScore: 0", Get<TextMesh> ("HighScore").text);
		Assert.True (player.SepiaStuff.enabled);
		Assert.Equal (7, player.VignStuff.intensity);
		Assert.Equal (0.3f, Time.timeScale);
		// At timeScale 0.3 a frame is 0.005 s of deltaTime: 490 frames add 2.45 s, ten more add
		// 0.05 s, and the restart comes within those last ten.
		Game.Run ("x490");
		Assert.Same (player, Get<PlayerScript> ("Player"));
		Game.Run ("x10");
		Assert.NotSame (player, Get<PlayerScript> ("Player"));
	}

	[Fact]
	public void LeaningBackFallsSooner () {
		var player = Play ();
		Game.Run ("Vertical=-1 x150");
		Assert.True (player.fall);
	}

	[Fact]
	public void HittingTheObstacleFallsAndTheNextFallShowsTheEarlierDistance () {
		var player = Play ();
		Game.Run ("Vertical=1 x30");
		Fall ();
		Assert.True (player.fall);
		var ground = Get<MoveTexture> ("Ground");
		Game.Run ("Fire1");
		Play ();
		Fall ();
		// ground is the first level's MoveTexture, no longer updated once that level was replaced,
		// so its distance is what the second fall shows as the high score.
		Assert.Equal ("HighScore: " + Mathf.Round (ground.distance), Get<TextMesh> ("HighScore").text);
	}

	[Theory]
	[InlineData ("Vertical=1 Horizontal=-1 x30", "LeftWall")]
	[InlineData ("Vertical=1 Horizontal=1 x30", "RightWall")]
	public void ASideWallTurnsTheLeanVelocityAway (string line, string wall) {
		var player = Play ();
		Game.Run (line);
		float x = player.transform.position.x, before = player.leanVectorVelocity.z;
		Assert.Equal (-Math.Sign (x), Math.Sign (before));
		float lean = player.transform.rotation.eulerAngles.x;
		Game.Run ("hit Player " + wall);
		// The wall reverses the z lean velocity and doubles it: a value of -0.1 becomes 0.2.
		Assert.Equal (2 * before, -player.leanVectorVelocity.z, 4);
		Game.Run ("");
		Assert.InRange (player.transform.rotation.eulerAngles.x, lean, lean + 1);
	}

	[Fact]
	public void GameCameraSwaysWithTheLeanAndLooksAtThePlayerAfterAFall () {
		Play ();
		Game.Run ("Horizontal=1 x29");
		var camera = Game.Find ("Camera").transform;
		Assert.True (camera.rotation.eulerAngles.z < 15 * Math.Sin (0.5) - 0.1);
		Fall ();
		Game.Run ("x10");
		// Ten frames after the fall the camera has moved forward of its rig, pitched down toward
		// the player and lost its roll.
		Assert.True (camera.localPosition.z > 0);
		Assert.True (camera.rotation.eulerAngles.x > 0);
		Assert.Equal (0, camera.rotation.eulerAngles.z);
		Assert.True (Game.Find ("Hangover").activeSelf);
	}

	[Theory]
	[InlineData ("Vertical=1 x40")]
	[InlineData ("Vertical=-1 x40")]
	public void FencesMoveWithTheGroundAndWrap (string line) {
		Play ();
		var fences = Enumerable.Range (0, 15).Select (i => Game.Find ("Fence" + i).transform).ToArray ();
		var before = fences.Select (f => f.position.z).ToArray ();
		Game.Run (line);
		Assert.All (fences, f => Assert.InRange (f.position.z, -5, 40));
		Assert.NotEqual (before, fences.Select (f => f.position.z));
	}

	[Fact]
	public void ObstacleFollowsTheGroundAndSoundsWhenHit () {
		Play ();
		Game.Run ("Vertical=1 x30");
		var obstacle = Game.Find ("Obstacle");
		// The obstacle's z velocity is pinned at ten times the ground's moveSpeed.
		Assert.Equal (Get<MoveTexture> ("Ground").moveSpeed * 10, obstacle.GetComponent<Rigidbody> ().velocity.z, 3);
		Assert.True (obstacle.transform.position.z < 20);
		Game.Run ("hit Player Obstacle");
		Assert.Equal (new [] { "Obstacle" }, Engine.sounds);
		// Silent has an Obsticle script but no AudioSource, and the hit must play nothing.
		var silent = new GameObject ("Silent") { tag = "Obsticle" };
		silent.AddComponent<Obsticle> ();
		Game.Run ("hit Player Silent");
		Assert.Empty (Engine.sounds);
	}

	[Fact]
	public void AJointSoundsOnGroundOnlyOnceTheRagdollIsLoose () {
		Play ();
		Game.Run ("hit Joint0 Ground");
		// Before the fall a joint's ground hit plays nothing; afterwards the joint's AudioSource
		// records its object's name.
		Assert.Empty (Engine.sounds);
		Fall ();
		Game.Run ("hit Joint0 Ground");
		Assert.Equal (new [] { "Joint0" }, Engine.sounds);
	}
}
