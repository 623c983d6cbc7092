/*
 * Drives the player-controlled Bounce body. Update turns the touch-button flags and the arrow and
 * space keys into Rigidbody2D velocity. It uses short linecasts around the circle collider to find
 * walls, ground, water and finish doors. Speed, Gravity and JumpSupport cannot run together, and
 * each hands its restore step to the shared TimerBar countdown. Pumper and Deflater switch a
 * larger form that changes scale, jump height and the water effectors' masks, and ResetJumpPop
 * recomputes jumpHeight from the current flags. Death spends a life through GameManager and
 * returns the body to the last checkpoint.
 */
using UnityEngine;
using Rooster;
using System;
using System.Collections.Generic;

public class Bounce : SingletonGame<Bounce> {
	public Rotate rotate;
	public LayerMask groundMask;
    public LayerMask finishMask;
	public LayerMask waterMask;
    public Action OnJumpAction;
    public Action OnJumpUpAction;
    public GameObject trail;

    private Transform trans;
	private CircleCollider2D DAOcircleCollider;
	private Rigidbody2D DAOrigid;
	/// <summary>
	/// Respawn position: Start sets it to the spawn position, and ToCheckPoint moves the body back
	/// to it.
	/// </summary>
	private Vector3 checkPoint;
	/// <summary>
	/// Guards Death so that traps entered before the flag clears, 0.1 s after the respawn move,
	/// cost no extra life.
	/// </summary>
	private bool isDeath = false;
	/// <summary>
	/// Inspector values captured in Awake and used to undo Speed and the jump changes.
	/// </summary>
	private float beginMoveSpeed;
    private float beginJumpHeight;
    private bool isPumper = false;

    /// <summary>
    /// Reusable probe endpoints. The finish probes overwrite vWallLeft and vWallRight, but each
    /// probe sets both coordinates before it casts, so no value carries over between probes.
    /// </summary>
    Vector2 vWallRight;
    Vector2 vWallLeft;
    Vector2 vGround;
    Vector2 vGround1;
    Vector2 vGround2;

    /// <summary>
    /// Buoyancy effectors of the Water-tagged objects, cached by the first DeactiveWater call that
    /// finds any.
    /// </summary>
    List<BuoyancyEffector2D> waterList;
    ETCButton buttonLeft;
    ETCButton buttonRight;
    ETCButton buttonJump;

    /// <summary>
    /// Held state of the on-screen buttons. The button listeners set these flags, and Update reads
    /// them each frame alongside the keyboard.
    /// </summary>
    private bool left = false;
    private bool right = false;
    private bool up = false;

    /// <summary>
    /// Power-up flags. Speed, Gravity and JumpSupport each refuse to start while any of the three
    /// is set, so TimerBar serves only one effect at a time.
    /// </summary>
    private bool isSpeed = false;
    private bool isJumpSupport = false;
    private bool isGravity = false;
    private bool isWater = false;

    public ParticleSystem bubble;

    private tk2dSprite btnLeft;
    private tk2dSprite btnRight;
    private tk2dSprite btnJump;

    public float moveSpeed = 3f;
    public float jumpHeight = 7.7f;

	/// <summary>
	/// The list must be created before DeactiveWater runs, because DeactiveWater fills it. The six
	/// GameObject.Find names must exist in the scene, or the GetComponent calls on the null results
	/// throw.
	/// </summary>
	void Awake () {
        trans = transform;
        waterList = new List<BuoyancyEffector2D>();
     	DAOcircleCollider = GetComponent<CircleCollider2D>();
     	DAOrigid = GetComponent<Rigidbody2D>();

     	beginMoveSpeed = moveSpeed;
        beginJumpHeight = jumpHeight;

        // The body starts with the water effectors masked off, and Pumper turns them back on.
        DeactiveWater();

        buttonLeft = GameObject.Find("ButtonLeft").GetComponent<ETCButton>();
        buttonRight = GameObject.Find("ButtonRight").GetComponent<ETCButton>();
        buttonJump = GameObject.Find("ButtonJump").GetComponent<ETCButton>();

        btnLeft = GameObject.Find("_ButtonLeft").GetComponent<tk2dSprite>();
        btnRight = GameObject.Find("_ButtonRight").GetComponent<tk2dSprite>();
        btnJump = GameObject.Find("_ButtonJump").GetComponent<tk2dSprite>();

        ActiveController();
	}

	void Start () {
		// The spawn position is the first checkpoint.
		SetCheckPoint(trans.position);
	}

    /// <summary>
    /// Restores only the two direction buttons; the jump button is restored in OnJumpUp.
    /// </summary>
    void Reset () {
        btnLeft.transform.localScale = Vector3.one;
        btnRight.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// A pressed button is drawn at 1.1 times its size.
    /// </summary>
    void OnMoveLeft () {
        btnLeft.transform.localScale = Vector3.one*1.1f;
        btnRight.transform.localScale = Vector3.one;
        left = true;
    }

    void OnMoveLeftUp () {
        Reset();
        left = false;
    }

    void OnMoveRight () {
        btnLeft.transform.localScale = Vector3.one;
        btnRight.transform.localScale = Vector3.one*1.1f;
        right = true;
    }

    void OnMoveRightUp () {
        Reset();
        right = false;
    }

    /// <summary>
    /// With Gravity active, pressing jump switches gravity back to 1 and releasing it in OnJumpUp
    /// returns it to -1. The normal jump in Update is skipped while isGravity is set.
    /// </summary>
    void OnJump () {
        btnJump.transform.localScale = Vector3.one*1.1f;
        SoundManager.Instance.PlaySound("jump");
        GravityDown();
        up = true;
    }

    void OnJumpUp () {
        btnJump.transform.localScale = Vector3.one;
        GravityUp();
        // Releasing the button drops any JumpPop bonus.
        ResetJumpPop();
        up = false;
    }
	
	// Update is called once per frame
	void Update () {
		// Left is checked first, so holding both directions moves left. Only the x velocity is
		// replaced, which keeps any fall or jump speed. A wall probe stops the body from pushing
		// into a wall.
		if ((Input.GetKey(KeyCode.LeftArrow) || left) && !IsWallLeft()) {
            DAOrigid.velocity = new Vector2(-moveSpeed, DAOrigid.velocity.y);
			rotate.Play(DirectionBounce.Left);
		} else if ((Input.GetKey(KeyCode.RightArrow) || right) && !IsWallRight()) {
            DAOrigid.velocity = new Vector2(moveSpeed, DAOrigid.velocity.y);
			rotate.Play(DirectionBounce.Right);
		} else {
            // No input, or a blocked side, stops horizontal motion at once.
            DAOrigid.velocity = new Vector2(0, DAOrigid.velocity.y);
			rotate.Stop();
		}

        // Sets the vertical velocity to jumpHeight on every frame the key is held and a ground
        // probe still hits.
        if ((Input.GetKey(KeyCode.Space) || up) && IsGround() && !isGravity) {
			DAOrigid.velocity = new Vector2(DAOrigid.velocity.x, jumpHeight);

			// The centre ground probe is repeated to look for a JumpPop-tagged surface. JumpPop
			// adds 1.5 to the jump (7.7 becomes 9.2), and the bonus lasts until ResetJumpPop runs.
			RaycastHit2D hit = Physics2D.Linecast(trans.position, 
				new Vector2(trans.position.x, trans.position.y -  DAOcircleCollider.radius * trans.localScale.y - 0.25f), groundMask);

            if (hit && hit.collider != null && hit.collider.CompareTag("JumpPop")) {
                JumpPop();
            }
		}

        // The jump key drops the JumpPop bonus on release, as OnJumpUp does for the button.
        if (Input.GetKeyUp(KeyCode.Space)) {
            ResetJumpPop();
        }

		// The water probe reaches 0.1 past the collider's scaled bottom, shorter than the 0.25
		// ground probe. For a radius of 0.5 at scale 1.5, the bottom is 0.75 below centre and the
		// probe ends 0.85 below.
		RaycastHit2D hitWater = Physics2D.Linecast(trans.position, 
			new Vector2(trans.position.x, trans.position.y -  DAOcircleCollider.radius * trans.localScale.y - 0.1f), waterMask);

		// Trong nuoc
		if (hitWater && hitWater.collider != null) {
			// The entry effects run once per entry, because isWater blocks repeats. Entry is not
			// recorded while the body is in the big form.
			if (hitWater.collider.CompareTag("Water") && !isPumper && !isWater) {
                bubble.gameObject.SetActive(true);
                bubble.Play();
				isWater = true;
                // Lower jump while in water unless jump support is active; restored to the value for
                // the current state only after the probe stops hitting water.
                ResetJumpPop();

                SoundManager.Instance.PlaySound("water");

                // The bubbles are hidden 1.2 s after entry.
                Run.After(1.2f, () => {
                    bubble.gameObject.SetActive(false);
                });
			}
		} else if (isWater) {
            // isWater is cleared before ResetJumpPop, so the water height of 6.5 is not chosen
            // again.
            isWater = false;
            ResetJumpPop();
        }

        // Each of the four finish probes calls Finish on the hit collider's ItemDoor, so colliders
        // on finishMask are expected to carry that component.
        RaycastHit2D isFinishLeft = IsFinishLeft();
        if (isFinishLeft.collider != null) {
            isFinishLeft.collider.GetComponent<ItemDoor>().Finish();
        }

        RaycastHit2D isFinishRight = IsFinishRight();
        if (isFinishRight.collider != null) {
            isFinishRight.collider.GetComponent<ItemDoor>().Finish();
        }

        RaycastHit2D isFinishUp = IsFinishUp();
        if (isFinishUp.collider != null) {
            isFinishUp.collider.GetComponent<ItemDoor>().Finish();
        }

        RaycastHit2D isFinishDown = IsFinishDown();
        if (isFinishDown.collider != null) {
            isFinishDown.collider.GetComponent<ItemDoor>().Finish();
        }
	}

	public void SetCheckPoint (Vector3 position) {
		checkPoint = position;
	}

	/// <summary>
	/// GameManager decides when the respawn callback runs. isDeath stays set until 0.1 s after
	/// ToCheckPoint.
	/// </summary>
	public void Death () {
		if (!isDeath) {
            isDeath = true;

            SoundManager.Instance.PlaySound("die");

            GameManager.Instance.UpdateLife(-1, () => {
                ToCheckPoint();
            });
        }
	}

	/// <summary>
	/// Moves only the position; velocity and power-up state are left as they are.
	/// </summary>
	public void ToCheckPoint () {
		trans.position = checkPoint;

		Run.After(0.1f, () => {
			isDeath = false;
		});
	}

	/// <summary>
	/// The probe reaches 0.015 past the collider's scaled edge, so a wall is seen just before
	/// contact. Any hit on groundMask counts as a wall.
	/// </summary>
	private bool IsWallRight () {
		vWallRight.x = trans.position.x + DAOcircleCollider.radius * trans.localScale.y + 0.015f;
		vWallRight.y = trans.position.y;

		return Physics2D.Linecast(trans.position, vWallRight, groundMask);
	}

	private bool IsWallLeft () {
		vWallLeft.x = trans.position.x - DAOcircleCollider.radius * trans.localScale.y - 0.015f;
		vWallLeft.y = trans.position.y;

		return Physics2D.Linecast(trans.position, vWallLeft, groundMask);
	}

    /// <summary>
    /// Casts three downward probes from the centre: one straight down and one a radius to each
    /// side, each ending 0.25 below the scaled bottom. A hit on any of them counts as grounded.
    /// </summary>
    private bool IsGround () {
        vGround.x = trans.position.x;
        vGround.y = trans.position.y -  DAOcircleCollider.radius * trans.localScale.y - 0.25f;
        vGround1.x = trans.position.x + DAOcircleCollider.radius;
        vGround1.y = trans.position.y -  DAOcircleCollider.radius * trans.localScale.y - 0.25f;
        vGround2.x = trans.position.x - DAOcircleCollider.radius;
        vGround2.y = trans.position.y -  DAOcircleCollider.radius * trans.localScale.y - 0.25f;

        return Physics2D.Linecast(trans.position, vGround, groundMask) || 
                Physics2D.Linecast(trans.position, vGround1, groundMask) || 
                Physics2D.Linecast(trans.position, vGround2, groundMask);
    }
		
	/// <summary>
	/// The finish probes reach 0.06 past the edge, further than the wall probes. They return the
	/// hit so Update can reach the door.
	/// </summary>
	private RaycastHit2D IsFinishLeft () {
        vWallLeft.x = trans.position.x - DAOcircleCollider.radius * trans.localScale.y - 0.06f;
        vWallLeft.y = trans.position.y;

        return Physics2D.Linecast(trans.position, vWallLeft, finishMask);
    }

    private RaycastHit2D IsFinishRight () {
        vWallRight.x = trans.position.x + DAOcircleCollider.radius * trans.localScale.y + 0.06f;
        vWallRight.y = trans.position.y;

        return Physics2D.Linecast(trans.position, vWallRight, finishMask);
    }

    private RaycastHit2D IsFinishUp () {
        vWallRight.x = trans.position.x;
        vWallRight.y = trans.position.y + DAOcircleCollider.radius * trans.localScale.y + 0.06f;

        return Physics2D.Linecast(trans.position, vWallRight, finishMask);
    }

    private RaycastHit2D IsFinishDown () {
        vWallRight.x = trans.position.x;
        vWallRight.y = trans.position.y - DAOcircleCollider.radius * trans.localScale.y - 0.06f;
        
        return Physics2D.Linecast(trans.position, vWallRight, finishMask);
    }

    /// <summary>
    /// Raises moveSpeed to 7 and shows the trail for one TimerBar countdown. The end callback
    /// restores the speed saved in Awake and clears the trail's ghost sprites.
    /// </summary>
    public void Speed () {
        if (isSpeed || isGravity || isJumpSupport) {
            return;
        }

        trail.SetActive(true);
        moveSpeed = 7f;
        isSpeed = true;

        TimerBar.Instance.StartTimer(() => {
            isSpeed = false;
            moveSpeed = beginMoveSpeed;

            trail.GetComponent<GhostSprites>().DestroyGostList();
            trail.SetActive(false);
        });
    }

    /// <summary>
    /// A negative gravityScale makes the body fall upward for one countdown, and the scale returns
    /// to 1 at the end.
    /// </summary>
    public void Gravity () {
        if (isGravity || isSpeed || isJumpSupport) {
            return;
        }

        DAOrigid.gravityScale = -1;
        isGravity = true;

        TimerBar.Instance.StartTimer(() => {
            isGravity = false;
            DAOrigid.gravityScale = 1;
        });
    }

    /// <summary>
    /// Does nothing unless Gravity is active.
    /// </summary>
    void GravityDown () {
        if (!isGravity) {
            return;
        }

        DAOrigid.gravityScale = 1;
    }

    void GravityUp () {
        if (!isGravity) {
            return;
        }
        
        DAOrigid.gravityScale = -1;
    }

    /// <summary>
    /// Sets the jump to 20.7 directly. The end callback clears the flag first, so ResetJumpPop
    /// falls through to the big-form, water or starting height.
    /// </summary>
    public void JumpSupport () {
        if (isJumpSupport || isSpeed || isGravity) {
            return;
        }

        jumpHeight = 20.7f;
        isJumpSupport = true;

        TimerBar.Instance.StartTimer(() => {
            isJumpSupport = false;
            ResetJumpPop();
        });
    }

    public void JumpPop () {
        jumpHeight += 1.5f;
    }

    /// <summary>
    /// Priority order: jump support 20.7, big form 8.7, water 6.5, otherwise the value saved in
    /// Awake. For example, the big form during jump support gives 20.7.
    /// </summary>
    public void ResetJumpPop () {
        if (isJumpSupport) {
            jumpHeight = 20.7f;
        } else if (isPumper) {
            jumpHeight = 8.7f;
        } else if (isWater) {
            jumpHeight = 6.5f;
        } else {
            jumpHeight = beginJumpHeight;
        }
    }

    /// <summary>
    /// Big form: ActiveWater sets the effectors' collider mask, the jump becomes 8.7 and the scale
    /// 1.5. The larger scale also lengthens every probe, because each one multiplies the radius by
    /// localScale.y.
    /// </summary>
    public void Pumper () {
        if (isPumper) {
            return;
        }

        ActiveWater();

        isPumper = true;
        jumpHeight = 8.7f;
        trans.localScale = Vector3.one*1.5f;
    }

    public bool IsPumper () {
        return isPumper;
    }

    public void Deflater () {
        if (!isPumper) {
            return;
        }

        DeactiveWater();

        isPumper = false;
        jumpHeight = beginJumpHeight;
        trans.localScale = Vector3.one;
    }

    /// <summary>
    /// Touches only effectors already cached by DeactiveWater; with an empty list it does nothing.
    /// </summary>
    void ActiveWater () {
        if (waterList != null && waterList.Count > 0) {
            for (int i = 0; i < waterList.Count; i++) {
                waterList[i].colliderMask = 256;
            }
        }
    }

    /// <summary>
    /// If effectors are cached, it masks them off. Otherwise it searches the Water-tagged objects,
    /// masks each one and caches it, so the search repeats on each call until one is found.
    /// </summary>
    void DeactiveWater () {
        if (waterList != null && waterList.Count > 0) {
            for (int i = 0; i < waterList.Count; i++) {
                waterList[i].colliderMask = int.MinValue;
            }
        } else {
            GameObject[] arrGO = GameObject.FindGameObjectsWithTag("Water");

            if (arrGO.Length > 0) {
                for (int i = 0; i < arrGO.Length; i++) {
                    BuoyancyEffector2D buoyancyEffector2D = arrGO[i].GetComponent<BuoyancyEffector2D>();
                    buoyancyEffector2D.colliderMask = int.MinValue;
                    waterList.Add(buoyancyEffector2D);
                }
            }
        }
    }

    /// <summary>
    /// Only Trap-tagged triggers are handled here.
    /// </summary>
    public override void OnTriggerEnter2D (Collider2D col) {
        if (col.CompareTag("Trap")) {
            Death();
        } 
    }

    /// <summary>
    /// Removes every listener on the three buttons, not only those added by ActiveController.
    /// PopupSettings calls this when it shows and calls ActiveController when it hides.
    /// </summary>
    public void DeActiveController () {
        buttonLeft.onDown.RemoveAllListeners();
        buttonLeft.onUp.RemoveAllListeners();
        buttonRight.onDown.RemoveAllListeners();
        buttonRight.onUp.RemoveAllListeners();
        buttonJump.onDown.RemoveAllListeners();
        buttonJump.onUp.RemoveAllListeners();
    }

    public void ActiveController () {
        buttonLeft.onDown.AddListener(OnMoveLeft);
        buttonLeft.onUp.AddListener(OnMoveLeftUp);
        buttonRight.onDown.AddListener(OnMoveRight);
        buttonRight.onUp.AddListener(OnMoveRightUp);
        buttonJump.onDown.AddListener(OnJump);
        buttonJump.onUp.AddListener(OnJumpUp);
    }

    /// <summary>
    /// Unlike ToCheckPoint, this leaves isDeath and the checkpoint untouched.
    /// </summary>
    public void SetPosition (Vector3 pos) {
        trans.position = pos;
    }
}
