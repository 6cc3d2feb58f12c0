using System;
using UnityEngine;
using Xunit;

// Picking dice up, the room's walls and moving the camera, with the dice thrown and landed.
public class HandlingTests {
	const string OnRemove = "move 400 620", OnLock = "move 240 620", OnReRoll = "move 80 620";

	static GameObject TopDie() {
		GameObject[] dice = Play.Dice();
		return dice[0].transform.position.y > dice[1].transform.position.y ? dice[0] : dice[1];
	}

	internal static void Near(Vector3 expected, Vector3 actual) {
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", was " + actual);
	}

	static float Pitch(Transform t) { return (float)(Math.Asin(-t.forward.y) * 180 / Math.PI); }

	[Fact]
	public void PressedDieFollowsTheFingerAndRemoveDestroysIt() {
		var play = Play.Game();
		play.Roll();
		GameObject die = TopDie();
		string held = play.Do("down " + Play.At(die), "gui");
		Assert.Contains("texture (320, 544, 160, 160) removeDie", held);
		Assert.Contains("texture (160, 544, 160, 160) unlockDie", held);
		Assert.Contains("texture (0, 544, 160, 160) rerollDie", held);
		Assert.Equal(20, die.transform.position.y, 1);
		// Dragged right and down the screen: it goes along.
		play.Do(OnRemove);
		Assert.True(die.transform.position.x > 3 && die.transform.position.z < -3, "die at " + die.transform.position);
		string gone = play.Do("up", "scene", "gui");
		Assert.True(die == null);
		Assert.Single(Play.Dice());
		Assert.Contains("Small Explosion(Clone)", gone);
		Assert.Matches("button \\(288, 0, 96, 96\\) \"\\d / 6\"", gone);
		Assert.DoesNotContain("Small Explosion", play.Do("wait 4.1", "scene"));
	}

	[Fact]
	public void DroppedDieGoesBackLocksReRollsAndUnlocks() {
		var play = Play.Game();
		play.Roll();
		GameObject top = TopDie(), other = Play.Dice()[0] == top ? Play.Dice()[1] : Play.Dice()[0];
		string at = Play.At(top);
		Vector3 landed = top.transform.position;
		Quaternion turned = top.transform.rotation;
		play.Do("down " + at, "move 240 300", "up");
		Near(landed, top.transform.position);
		Assert.Equal(turned, top.transform.rotation);
		Assert.False(top.rigidbody.isKinematic);

		play.Do("down " + at, OnLock, "up");
		Assert.True(top.rigidbody.isKinematic);
		Assert.Contains("  Symbol(Clone)", play.Do("scene"));
		// A re-roll leaves the locked die where it is.
		play.Do(Play.ReRoll);
		Near(landed, top.transform.position);
		Near(new Vector3(0, 15, 0), other.transform.position);

		play.Roll();
		Assert.Equal(Vector3.zero, top.rigidbody.velocity);
		Quaternion before = other.transform.rotation;
		string sparked = play.Do("down " + Play.At(other), OnReRoll, "up", "scene");
		Assert.Contains("Sparks(Clone)", sparked);
		Vector3 back = other.transform.position;
		Assert.True(Math.Abs(back.x) <= 12 && Math.Abs(back.z) <= 15 && back.y < 40, "die at " + back);
		Assert.NotEqual(before, other.transform.rotation);
		Assert.DoesNotContain("Sparks", play.Do("wait 0.6", "scene"));

		play.Do("down " + at, OnLock, "up");
		Assert.False(top.rigidbody.isKinematic);
		Assert.DoesNotContain("Symbol", play.Do("scene"));
	}

	[Fact]
	public void DieOrBombOutsideTheRoomIsThrownBackInside() {
		var play = Play.Game();
		play.Roll();
		GameObject top = TopDie(), die = Play.Dice()[0] == top ? Play.Dice()[1] : Play.Dice()[0];
		Quaternion turned = die.transform.rotation;
		die.transform.position = new Vector3(20, 1, 0);
		Host.Frame();
		Vector3 p = die.transform.position, v = die.rigidbody.velocity;
		Assert.Equal(11, p.x, 3);
		Assert.NotEqual(turned, die.transform.rotation);
		Assert.InRange(v.magnitude, 200, 400);
		// Along the line from the return point back to the room's middle.
		Near(-p.normalized, v.normalized);

		play.Do(Play.Bomb);
		GameObject bomb = GameObject.Find("Bomb(Clone)");
		bomb.transform.position = new Vector3(-30, 1, 4);
		Host.Frame();
		Assert.Equal(-11, bomb.transform.position.x, 3);
		Assert.Equal(4, bomb.transform.position.z, 3);
		Assert.Equal(0, bomb.rigidbody.velocity.y);
		Assert.InRange(bomb.rigidbody.velocity.x, -20, 20);

		// Left alone while another die is held, and while rolling.
		play.Do("down " + Play.At(top));
		die.transform.position = new Vector3(20, 1, 0);
		play.Do("wait 0.1");
		Assert.Equal(20, die.transform.position.x, 3);
		play.Do("up");
		Assert.Equal(11, die.transform.position.x, 3);
		play.Do(Play.ReRoll);
		die.transform.position = new Vector3(20, 15, 0);
		play.Do("wait 0.1");
		Assert.Equal(20, die.transform.position.x, 3);
	}

	[Fact]
	public void ReturnPointForEachWall() {
		var play = Play.Game();
		play.Roll();
		GameObject die = Play.Dice()[0];
		Vector3[,] cases = {
			{ new Vector3(-20, 5, 3), new Vector3(-11, 5, 3) },
			{ new Vector3(20, 5, 3), new Vector3(11, 5, 3) },
			{ new Vector3(3, -5, 2), new Vector3(3, 2, 2) },
			{ new Vector3(3, 50, 2), new Vector3(3, 24, 2) },
			{ new Vector3(3, 5, -20), new Vector3(3, 5, -11) },
			{ new Vector3(3, 5, 20), new Vector3(3, 5, 11) },
			// Out on x and z: the z wall is tested last and wins.
			{ new Vector3(20, 5, 20), new Vector3(20, 5, 11) },
		};
		for (int i = 0; i < cases.GetLength(0); i++) {
			// Kinematic, so that it does not drop before the room moves it.
			die.rigidbody.isKinematic = true;
			die.transform.position = cases[i, 0];
			Host.Frame();
			Near(cases[i, 1], die.transform.position);
			Assert.False(die.rigidbody.isKinematic);
		}
	}

	[Fact]
	public void DragPansPinchZoomsTiltMovesTheHand() {
		var play = Play.Game();
		Transform cam = Camera.main.transform, hand = GameObject.Find("Hand").transform;
		// Rolling: the tilt moves the hand, and the dice in it.
		play.Do("down 240 300", "tilt 0.2 0.4 0");
		Near(new Vector3(1, 0, 2), hand.position);
		Near(new Vector3(1, 15, 2), Play.Dice()[0].transform.position);
		play.Do("up", "wait 1", "tilt 0 0 0");

		play.Do("down 100 400", "move 160 340", "up");
		Near(new Vector3(-3, 40, -3), cam.position);
		play.Do("pinch 200 400 280 400", "pinch 194 400 286 400");
		Assert.Equal(36, cam.position.y, 3);
		play.Do("pinch 200 400 280 400", "up");
		Assert.Equal(40, cam.position.y, 3);

		// Looking up from low down, a press at the top hits nothing: the hand stays, no roll begins.
		play.Do(Play.ReRoll, "orbit 0 20", "down 240 30", "move 240 40", "up");
		Near(Vector3.zero, hand.position);
		Assert.True(Play.Find<InputController>("Main Camera").GetRolling());
	}

	[Fact]
	public void PanStaysAwayFromTheEdgesAndInsideTheBounds() {
		var play = Play.Game();
		play.Roll();
		Transform cam = Camera.main.transform;
		float[] rows = { 159, 160, 640, 641 }, moved = { 0, -1, -2, -2 };
		for (int i = 0; i < rows.Length; i++) {
			play.Do("down 100 " + rows[i], "move 120 " + rows[i], "up");
			Assert.Equal(moved[i], cam.position.x, 3);
		}
		// Each step would take it 4 further: it stops at -10, short of x -12.
		play.Do("down 40 400", "move 120 400", "move 200 400", "move 280 400", "move 360 400", "up");
		Assert.Equal(-10, cam.position.x, 3);
		// A zoom that would go below y 30 is refused.
		play.Do("pinch 200 400 280 400", "pinch 100 400 380 400", "up");
		Assert.Equal(40, cam.position.y, 3);
	}

	[Fact]
	public void OrbitTurnsAboutTheTableAtItsDistance() {
		var play = Play.Game();
		Transform cam = Camera.main.transform;
		// 3 x 250 / 30 = 25 degrees of yaw; the pitch of 90 is held at 80.
		play.Do("orbit 3 0");
		Assert.Equal(80, Pitch(cam), 2);
		Assert.Equal(25, cam.eulerAngles.y, 2);
		Near(-cam.forward * 40, cam.position);
	}

	[Fact]
	public void OrbitPitchWrapsOneTurnThenClamps() {
		var play = Play.Game();
		Transform cam = Camera.main.transform;
		// Each unit of Mouse Y is 120 / 30 = 4 degrees of pitch, downwards.
		// 90 - 400 = -310: held at the lower limit.
		play.Do("orbit 0 100");
		Assert.Equal(-20, Pitch(cam), 2);
		// -20 + 400 = 380 wraps to 20, and 20 - 390 = -370 to -10.
		play.Do("orbit 0 -100");
		Assert.Equal(20, Pitch(cam), 2);
		play.Do("orbit 0 97.5");
		Assert.Equal(-10, Pitch(cam), 2);
	}
}
