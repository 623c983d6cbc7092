/*
 * Tests the player's ball in MainGameScene. Each test starts a level with Host.Play, which loads
 * the scene before its first frame, and may add level pieces with Host.Piece. It then runs frames
 * of 1/60 s through Run or Until and checks the ball's body, scale and jump height and the level's
 * state. Keyboard input goes through Input.held, and the touch buttons through their onDown and
 * onUp events.
 */
using Rooster;
using UnityEngine;
using Xunit;
using static Host;

public class BallTests {
	static Rigidbody2D Body => Ball.GetComponent<Rigidbody2D> ();
	static float Scale (string name) => GameObject.Find (name).transform.localScale.x;

	[Theory]
	[InlineData (0, "Level3(Clone)")]
	[InlineData (1, "Level_a3(Clone)")]
	public void LevelStartsWithTheBallLivesRingsCameraAndTimer (int mode, string level)
	{
		// The two rows' level names show mode 0 loading Level3 and mode 1 loading Level_a3.
		Play (mode, 3);
		// About 123 frames of 1/60 s run before the start state is checked.
		Run (2.05f);
		Assert.NotNull (GameObject.Find (level));
		Assert.Equal ("3", GameManager.Instance.txtLife.text);
		Assert.Equal (new Vector3 (0, 0.5f), Ball.transform.position);
		Assert.Equal (2, GameManager.Instance.coinGrid.transform.childCount);
		Assert.Equal (2, LevelManager.Instance.totalTime);
		Transform camera = APCamera.Instance.transform;
		// After a second of holding right, the camera sits exactly on the ball.
		Input.held.Add (KeyCode.RightArrow);
		Run (1);
		Assert.Equal (Ball.transform.position, camera.position);
		// After the ball is moved to (8, 3) and one frame runs, the camera is at (6, 1), held
		// short of the ball instead of following it.
		Ball.SetPosition (new Vector3 (8, 3));
		Run (0.01f);
		Assert.Equal (new Vector3 (6, 1), camera.position);
	}

	/// <summary>
	/// The rows expect the hard thorn hidden only for level 7 with set 0; the thorn without isHard
	/// stays in every row.
	/// </summary>
	[Theory]
	[InlineData (7, 0, false)]
	[InlineData (7, 1, true)]
	[InlineData (6, 0, true)]
	public void HardThornsHideOnlyOnEasyLevelSeven (int level, int set, bool shown)
	{
		Play (0, level);
		// SaveSet and isHard are both set after the scene load but before the first frame, so the
		// thorns see both when they first run.
		GameSharedPref.SaveSet (set);
		TrapDyThorn hard = Piece<TrapDyThorn> (-5, 0.5f), easy = Piece<TrapDyThorn> (-7, 0.5f);
		hard.isHard = true;
		Run (0.01f);
		Assert.Equal (shown, hard.gameObject.activeSelf);
		Assert.True (easy.gameObject.activeSelf);
	}

	[Fact]
	public void KeysAndTouchButtonsMoveAndSpinTheBallUpToAWallAndJumpFromGround ()
	{
		Play ();
		// A solid wall box from x -2.5 to -1.5 at ball height, which the ball later runs into.
		Piece<Transform> (-2, 0.5f);
		Input.held.Add (KeyCode.RightArrow);
		Run (0.5f);
		Assert.Equal (3, Body.velocity.x);
		Assert.True (Ball.rotate.transform.localEulerAngles.z < 0);
		Input.held.Clear ();
		// Left pressed after right wins, so while both are down the speed turns to -3.
		Button ("ButtonRight").onDown.Invoke ();
		Button ("ButtonLeft").onDown.Invoke ();
		Assert.Equal (1.1f, Scale ("_ButtonLeft"));
		Run (0.5f);
		Assert.Equal (-3, Body.velocity.x);
		Assert.True (Ball.rotate.transform.localEulerAngles.z > 0);
		// Releasing right while left is still down keeps the ball rolling left until it stops near
		// the wall's right face at -1.5 with no speed left.
		Button ("ButtonRight").onUp.Invoke ();
		Run (1);
		Assert.InRange (Ball.transform.position.x, -1, -0.9f);
		Assert.Equal (0, Body.velocity.x);
		Button ("ButtonJump").onDown.Invoke ();
		Run (0.01f);
		// One frame after the press, the upward speed equals the jump height of 7.7.
		Assert.Equal (7.7f, Body.velocity.y);
		Assert.Equal (1.1f, Scale ("_ButtonJump"));
		Run (0.5f);
		Assert.True (Body.velocity.y < 5);
		Button ("ButtonJump").onUp.Invoke ();
		Assert.Equal (1, Scale ("_ButtonJump"));
	}

	[Fact]
	public void WaterSplashesOnceAndLowersTheJumpUntilLeft ()
	{
		Play ();
		// Sound is switched on before the first frame, so the splash lands in the AudioSource's
		// played list.
		PlayerPrefs.SetInt ("sound", 1);
		// The water box is 2 wide, from x -4 to -2, and is a trigger; its layer is set to 4 after
		// Piece gave it 2.
		Piece<BuoyancyEffector2D> (-3, 0.5f, "Water", true, 2, g => g.layer = 4);
		Input.held.Add (KeyCode.LeftArrow);
		Run (1.2f);
		Assert.Equal (6.5f, Ball.jumpHeight);
		Assert.True (Ball.bubble.isPlaying);
		// The ball stays in the water, yet the water clip is recorded exactly once.
		Assert.Single (SoundManager.Instance.GetComponent<AudioSource> ().played, clip => clip == "water");
		Input.held.Clear ();
		Input.held.Add (KeyCode.RightArrow);
		Run (1);
		Assert.Equal (7.7f, Ball.jumpHeight);
	}

	[Fact]
	public void HeldJumpOnAJumpPopAddsEachFrameUntilRelease ()
	{
		Play ();
		// A JumpPop box spanning y 0 to 1 at x -3; the ball is later set at y 1.5 to rest on its
		// top.
		Piece<Transform> (-3, 0.5f, "JumpPop");
		Run (0.01f);
		Ball.SetPosition (new Vector3 (-3, 1.5f));
		Run (0.01f);
		Button ("ButtonJump").onDown.Invoke ();
		Run (0.01f);
		// Each frame the jump is held adds 1.5: from 7.7 to 9.2, then to 10.7. Three decimal
		// places absorb float error.
		Assert.Equal (9.2f, Ball.jumpHeight, 3);
		Run (0.01f);
		Assert.Equal (10.7f, Ball.jumpHeight, 3);
		Button ("ButtonJump").onUp.Invoke ();
		// Releasing resets the height at once, before any frame runs.
		Assert.Equal (7.7f, Ball.jumpHeight);
		Run (1);
		Ball.SetPosition (new Vector3 (-3, 1.5f));
		Run (0.01f);
		Input.held.Add (KeyCode.Space);
		// Run(0.02f) runs two frames, at t = 0 and about 0.0167, so holding Space gives the same
		// two additions, 10.7.
		Run (0.02f);
		Assert.Equal (10.7f, Ball.jumpHeight, 3);
		Input.held.Clear ();
		Run (0.01f);
		Assert.Equal (7.7f, Ball.jumpHeight);
	}

	[Fact]
	public void SpeedRunsAloneForEightSecondsOnTheBar ()
	{
		Play ();
		// The speed box from x 0.5 to 1.5 reaches the ball at x 0, so it is taken on the first
		// frame without moving.
		Piece<ItemSpeed> (1, 0.5f);
		Run (0.01f);
		Assert.Equal (7, Ball.moveSpeed);
		Assert.True (Ball.trail.activeSelf);
		// The gravity item also touches the ball, yet gravity stays 1 while the speed effect runs.
		Piece<ItemGravity> (-1, 0.5f);
		Run (4);
		Assert.Equal (1, Body.gravityScale);
		// After 4 of the 8 s, the timer bar's clip width is about 0.5, checked to one decimal.
		Assert.Equal (0.5f, TimerBar.Instance.GetComponent<tk2dClippedSprite> ().ClipRect.width, 1);
		Run (4.1f);
		Assert.Equal (3, Ball.moveSpeed);
		Assert.False (Ball.trail.activeSelf);
		Assert.False (TimerBar.Instance.GetComponent<MeshRenderer> ().enabled);
	}

	[Fact]
	public void ReversedGravityTurnsBackWhileJumpIsHeldAndNeverJumps ()
	{
		Play ();
		Piece<ItemGravity> (1, 0.5f);
		// A ceiling box spanning y 3 to 4, directly above the ball.
		Piece<Transform> (0, 3.5f);
		Run (1);
		Assert.Equal (-1, Body.gravityScale);
		// With gravity reversed, the ball rests at 2.5, half a unit below the ceiling's underside
		// at 3.
		Assert.Equal (2.5f, Ball.transform.position.y, 3);
		Button ("ButtonJump").onDown.Invoke ();
		Run (1);
		Assert.Equal (1, Body.gravityScale);
		Assert.Equal (0.5f, Ball.transform.position.y, 3);
		// Releasing jump reverses gravity again at once, without a frame.
		Button ("ButtonJump").onUp.Invoke ();
		Assert.Equal (-1, Body.gravityScale);
		// About 2 s of the effect have passed; up to 7 more are allowed for it to end and for
		// gravity to return to 1.
		Assert.True (Until (() => Body.gravityScale == 1, 7));
	}

	[Fact]
	public void JumpItemRaisesTheJumpForEightSeconds ()
	{
		Play ();
		Piece<ItemJump> (1, 0.5f);
		Run (0.01f);
		Button ("ButtonJump").onDown.Invoke ();
		Run (0.01f);
		// The jump item raises the jump to 20.7, 13 above the normal 7.7.
		Assert.Equal (20.7f, Body.velocity.y);
		Run (8.1f);
		Assert.Equal (7.7f, Ball.jumpHeight);
	}

	[Fact]
	public void JumpItemKeepsItsHeightInAndOutOfWaterAndEndsAtTheWaterValue ()
	{
		Play ();
		Piece<ItemJump> (1, 0.5f);
		Piece<BuoyancyEffector2D> (-3, 0.5f, "Water", true, 2, g => g.layer = 4);
		Input.held.Add (KeyCode.LeftArrow);
		Run (1.2f);
		Assert.Equal (20.7f, Ball.jumpHeight);
		Input.held.Clear ();
		Input.held.Add (KeyCode.RightArrow);
		Run (1);
		Assert.Equal (20.7f, Ball.jumpHeight);
		Input.held.Clear ();
		Input.held.Add (KeyCode.LeftArrow);
		Run (1);
		Input.held.Clear ();
		// About 9.2 s have passed in all, with the ball back in the water, so the item runs out
		// there and the jump ends at the water value 6.5 rather than 7.7.
		Run (6);
		Assert.Equal (6.5f, Ball.jumpHeight);
	}

	[Fact]
	public void ARestartedTimerCountsTheFullEightSeconds ()
	{
		Play ();
		Run (0.01f);
		bool done = false;
		TimerBar.Instance.StartTimer (() => { });
		Run (4);
		// The second start, at 4 s, restarts the count: 7.9 s later its callback has not run, and
		// 0.2 s after that it has, so the count is 8 s from the restart, not from the first start.
		TimerBar.Instance.StartTimer (() => done = true);
		Run (7.9f);
		Assert.False (done);
		Run (0.2f);
		Assert.True (done);
	}

	[Fact]
	public void PumperGrowsTheBallToFloatOnWaterAndDeflaterShrinksIt ()
	{
		Play ();
		Piece<ItemPumper> (1, 0.5f);
		Piece<BuoyancyEffector2D> (-3, 0.5f, "Water", true, 2, g => g.layer = 4);
		// The pumper is at x 1, the water from -4 to -2 and the deflater from -6.5 to -5.5, met in
		// that order when rolling left.
		Piece<ItemDeflater> (-6, 0.5f);
		Run (0.01f);
		Assert.Equal (1.5f, Ball.transform.localScale.x);
		Assert.Equal (8.7f, Ball.jumpHeight);
		Input.held.Add (KeyCode.LeftArrow);
		Assert.True (Until (() => Ball.transform.position.x < -3, 2));
		// Past x -3 the ball's centre stays above 0.9, higher than the 0.5 it rolls at, so the
		// pumped ball floats.
		Assert.True (Ball.transform.position.y > 0.9f);
		Assert.True (Until (() => !Ball.IsPumper (), 2));
		Assert.Equal (1, Ball.transform.localScale.x);
		Assert.Equal (7.7f, Ball.jumpHeight);
	}
}
