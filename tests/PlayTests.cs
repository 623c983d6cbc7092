/*
 * Tests for play in MainGameScene: rings and the door, the big ball, winning and losing with their
 * popups, checkpoints, lives, teleports, switches, traps, pause and the effect pool. Each test
 * starts with Host.Play and places or changes pieces before or after the first frame. The ball
 * moves either by held keys or by Touch, which sets its position and runs one frame so its
 * contacts start there.
 */
using System.Linq;
using Rooster;
using UnityEngine;
using Xunit;
using static Host;

public class PlayTests {
	static GameUIManager UI => GameUIManager.Instance;
	static string Lives => GameManager.Instance.txtLife.text;
	/// <summary>
	/// Counts how many of the first two icons under the ring grid are still shown; the tests expect
	/// one fewer for each ring taken, from 2 down to 0.
	/// </summary>
	static int Rings => Enumerable.Range (0, 2).Count (i => GameManager.Instance.coinGrid.transform.GetChild (i).gameObject.activeSelf);

	static void Touch (float x, float y)
	{
		Ball.SetPosition (new Vector3 (x, y));
		Run (0.01f);
	}

	[Fact]
	public void RingsOpenTheDoorThatThenWins ()
	{
		Play ();
		Run (0.01f);
		ItemCoin ring = Object.FindObjectOfType<ItemCoin> ();
		ItemDoor door = Object.FindObjectOfType<ItemDoor> ();
		// Touching x 8, where the last touch later wins, and rolling on while a ring is still
		// untaken shows no win popup.
		Touch (8, 0.5f);
		Input.held.Add (KeyCode.RightArrow);
		Run (0.5f);
		Assert.False (UI.popupWin.activeSelf);
		// The ring is touched at its own x; its top sprite turns to the disabled name, and the
		// door effect stays off until the second ring, at x 4, is taken.
		Touch (ring.transform.position.x, 0.5f);
		Assert.Equal (1, Rings);
		Assert.Equal ("ring_big_top_disable", ring.childSprite.spriteName);
		Assert.False (door.eff.activeSelf);
		Touch (4, 0.5f);
		Assert.Equal (0, Rings);
		Assert.True (door.eff.activeSelf);
		Touch (8, 0.5f);
		Assert.True (Until (() => UI.popupWin.activeSelf));
	}

	[Fact]
	public void BigBeginPointSpawnsThePumpedBallThatTakesOnlyBigRings ()
	{
		Play ();
		// Both changes come before the first frame, so the ball is spawned big and the second ring
		// is big when the level first runs.
		Object.FindObjectOfType<BounceBeginPoint> ().bounceBeginType = BounceBeginType.Big;
		ItemCoin[] rings = Object.FindObjectsOfType<ItemCoin> ();
		rings [1].coinType = CoinType.Big;
		Run (0.01f);
		Assert.Equal (1.5f, Ball.transform.localScale.x);
		// The normal ring at x 2 is not taken by the big ball: the count stays 2 and that ring
		// keeps layer 0.
		Touch (2, 0.75f);
		Assert.Equal (2, Rings);
		Assert.Equal (0, rings [0].gameObject.layer);
		Touch (4, 0.75f);
		Assert.Equal (1, Rings);
		Assert.Equal ("ring_big_top_disable_max", rings [1].childSprite.spriteName);
	}

	/// <summary>
	/// Classic level 1 goes on to 2 and adventure level 6 to 7, while classic level 11, the last,
	/// stays at 11 and no loading scene comes.
	/// </summary>
	[Theory]
	[InlineData (0, 1, 2)]
	[InlineData (1, 6, 7)]
	[InlineData (0, 11, 11)]
	public void WinShowsTheTimeUnlocksAndNextGoesOnUpToTheLast (int mode, int level, int next)
	{
		Play (mode, level);
		Input.held.Add (KeyCode.RightArrow);
		Assert.True (Until (() => UI.popupWin.activeSelf, 5));
		Assert.Equal ("Timer 00:02S", PopupWin.Instance.txtTimer.text);
		Assert.False (Ball.gameObject.activeSelf);
		// The track's maximum becomes level + 1 even on the last level, 12 for the third row.
		Assert.Equal (level + 1, mode == 0 ? GameSharedPref.GetMaxLevel () : GameSharedPref.GetMaxAdvLevel ());
		PopupWin.Instance.OnClickNext ();
		// Until gives false when no loading scene arrives within its one second, which is what the
		// last row expects.
		Assert.Equal (next > level, Until (In<LoadingManager>));
		Assert.Equal (next, mode == 0 ? GameSharedPref.GetCurrentLevel () : GameSharedPref.GetCurrentAdvLevel ());
	}

	[Fact]
	public void PopupButtonsLeadToTheirScenes ()
	{
		(System.Action click, System.Func<bool> arrived)[] buttons = {
			(() => { LevelManager.Instance.Win (); PopupWin.Instance.OnClickReplay (); }, In<LoadingManager>),
			(() => { LevelManager.Instance.Win (); PopupWin.Instance.OnClickMenu (); }, In<MenuManager>),
			(() => { LevelManager.Instance.Lose (); PopupLose.Instance.OnClickMap (); }, In<MapManager>),
			(() => { LevelManager.Instance.Lose (); PopupLose.Instance.OnClickReplay (); }, In<LoadingManager>),
			(() => { LevelManager.Instance.Lose (); PopupLose.Instance.OnClickMenu (); }, In<MenuManager>),
			(() => { UI.buttonPause.Press (); PopupSettings.Instance.OnClickReplay (); }, In<LoadingManager>),
			(() => { UI.buttonPause.Press (); PopupSettings.Instance.OnClickExit (); }, In<MenuManager>),
		};
		// Each entry starts from a fresh Play, so a popup left by one entry cannot affect the
		// next.
		foreach ((System.Action click, System.Func<bool> arrived) in buttons) {
			Play ();
			Run (0.01f);
			click ();
			Assert.True (Until (arrived));
		}
	}

	[Fact]
	public void CheckpointLifeAndTeleport ()
	{
		Play ();
		// Triggers at x -3, -5 and -7 are met in that order when rolling left; the teleporter's
		// exit is a mark at (5, 3).
		ItemCheckPoint check = Piece<ItemCheckPoint> (-3, 0.5f, trigger: true);
		ItemLife life = Piece<ItemLife> (-5, 0.5f, trigger: true);
		Piece<ItemDichChuyen> (-7, 0.5f, trigger: true).doorOut = Mark (5, 3);
		Run (0.01f);
		Input.held.Add (KeyCode.LeftArrow);
		Assert.True (Until (() => Ball.transform.position.x > 0, 4));
		// The ball arrives half a unit above the exit mark.
		Assert.Equal (new Vector3 (5, 3.5f), Ball.transform.position);
		Assert.Equal ("atlas/3", check.GetComponent<tk2dSprite> ().spriteName);
		// The life item raises the lives from 3 to 4, and its destroyed piece compares equal to
		// null.
		Assert.Equal ("4", Lives);
		Assert.True (life == null);
		Ball.Death ();
		// After the death the ball respawns at the checkpoint, not at the level's start.
		Assert.Equal (new Vector3 (-3, 0.5f), Ball.transform.position);
	}

	[Theory]
	[InlineData (2)]
	[InlineData (1)]
	public void SwitchShowsTheHiddenBricksOrFadesOutItsOwn (int id)
	{
		Play ();
		ItemSwitch button = Piece<ItemSwitch> (-2, 0.5f, trigger: true, with: g => g.AddComponent<Image2DLight> ());
		button.id = id;
		button.l = button.GetComponent<Image2DLight> ();
		// The brick sits at (-5, 2), above the ball's path, so it never blocks the roll.
		BrickID brick = Piece<BrickID> (-5, 2);
		brick.id = id;
		Run (0.01f);
		// Only an id-2 brick starts with its collider off.
		Assert.Equal (id != 2, brick.GetComponent<BoxCollider2D> ().enabled);
		Input.held.Add (KeyCode.LeftArrow);
		Run (0.5f);
		Assert.Equal ("switch_1", button.GetComponent<tk2dSprite> ().spriteName);
		Assert.Equal (new Color32 (40, 255, 0, 0), button.l.lightColor);
		Assert.True (brick.GetComponent<MeshRenderer> ().enabled);
		Run (0.5f);
		// Half a second later the id-2 brick remains, while a brick with another id is gone.
		Assert.Equal (id == 2, brick.gameObject.activeSelf);
	}

	[Fact]
	public void TrapsTakeALifeAndRespawnUntilTheFreeLifeOffer ()
	{
		Play ();
		// The spike at x -2, the thorn at -4 and a Trap-tagged trigger at -6 are met in that order
		// when rolling left.
		Component[] traps = { Piece<TrapSpike> (-2, 0.5f), Piece<TrapDyThorn> (-4, 0.5f), Piece<Transform> (-6, 0.5f, "Trap", true) };
		Input.held.Add (KeyCode.LeftArrow);
		for (int i = 0; i < 3; i++) {
			// For i = 0, 1 and 2 the lives read 2, 1 and 0; after each hit the ball is back at (0,
			// 0.5), and the trap just met is destroyed so the next one is reached.
			Assert.True (Until (() => Lives == (2 - i).ToString (), 3));
			Assert.Equal (new Vector3 (0, 0.5f), Ball.transform.position);
			Object.Destroy (traps [i].gameObject);
		}
		Assert.True (UI.popupFreeLife.activeSelf);
	}

	[Fact]
	public void DropFallsOnceCrossedKillsAndBreaksOnTheGround ()
	{
		Play ();
		// A block from x 4 to 5 stops the ball beyond the drop's line.
		Piece<Transform> (4.5f, 0.5f);
		TrapDrop drop = Piece<TrapDrop> (3, 4, with: g => g.AddComponent<Rigidbody2D> ().isKinematic = true);
		drop.mask = 1 << 8;
		drop.begin = Mark (3, 3);
		drop.end = Mark (3, 0);
		Input.held.Add (KeyCode.RightArrow);
		// After 0.5 s at speed 3 the ball is near x 1.5, short of the line at x 3, so the drop is
		// still at its height of 4.
		Run (0.5f);
		Assert.Equal (4, drop.transform.position.y);
		Assert.True (Until (() => Lives == "2", 2));
		Input.held.Clear ();
		// Once it falls, the drop is destroyed on the ground and leaves an eff_hit effect.
		Assert.True (Until (() => drop == null));
		Assert.NotNull (GameObject.Find ("eff_hit"));
	}

	[Fact]
	public void FreeLifeGivesOneLifeOnceAndExitLoses ()
	{
		foreach (bool invite in new [] { true, false }) {
			Play ();
			Run (0.01f);
			// With one life left, a death offers the free life instead of the lose popup.
			GameManager.Instance.totalLife = 1;
			Ball.Death ();
			Assert.True (UI.popupFreeLife.activeSelf);
			if (invite) {
				PopupFreeLife.Instance.OnClickFreeLife ();
				Assert.Equal ("1", Lives);
				Assert.False (UI.popupFreeLife.activeSelf);
				// A second death after the free life goes straight to the lose popup, so the offer
				// comes only once.
				Run (0.2f);
				Ball.Death ();
			} else
				PopupFreeLife.Instance.OnClickExit ();
			Assert.True (UI.popupLose.activeSelf);
			Assert.False (UI.popupFreeLife.activeSelf);
		}
	}

	[Fact]
	public void PauseStopsTheTouchButtonsUntilResume ()
	{
		Play ();
		Run (0.01f);
		UI.buttonPause.Press ();
		Assert.True (UI.popupSettings.activeSelf);
		// While paused, pressing right leaves the ball at x 0 for half a second.
		Button ("ButtonRight").onDown.Invoke ();
		Run (0.5f);
		Assert.Equal (0, Ball.transform.position.x);
		PopupSettings.Instance.OnClickResume ();
		Run (2);
		Assert.False (UI.popupSettings.activeSelf);
		Button ("ButtonRight").onDown.Invoke ();
		Run (0.5f);
		// After resuming, 0.5 s at speed 3 moves the ball about 1.5, past 1.
		Assert.True (Ball.transform.position.x > 1);
	}

	[Fact]
	public void EffectsGoBackToThePoolAndAreReused ()
	{
		Play ();
		Run (0.01f);
		Transform effect = PoolUtils.Spawn ("eff_hit", Vector3.zero, Quaternion.identity);
		Run (0.4f);
		// A spawned eff_hit is still shown at 0.4 s and has gone back to the pool by 0.6 s.
		Assert.True (effect.gameObject.activeSelf);
		Run (0.2f);
		Assert.False (effect.gameObject.activeSelf);
		// Spawning again returns the same instance, which restarts its lifetime and hides it once
		// more after 0.6 s.
		Assert.Same (effect, PoolUtils.Spawn ("eff_hit", Vector3.one, Quaternion.identity));
		Run (0.6f);
		Assert.False (effect.gameObject.activeSelf);
	}
}
