/*
 * Drives a character through a tap-driven jump and flip sequence, a landing test, and a switch to
 * a ragdoll when the landing fails. The string field jumpState holds the phase. doJump moves it
 * from empty to "prepare" (or straight to "prepareRotate" on a horizontal bar), and from there to
 * "standUpToJump". LateUpdate moves it on to "jump", and a delayed setJumpFull call makes it
 * "jumpFull". successLanding ends it in "success", and ragdollOn ends it in "fall". setup must run
 * before a jump, after startDirection and flipDirection are set, because it places the body and
 * fixes the pivot, axis and resting rotation that the later phases read. setFlipState starts,
 * queues or ends flips in the air, and the counters feed levelManager.heroLanding.
 */
using UnityEngine;

public class flipController : MonoBehaviour
{
	/// <summary>
	/// Per-flip angular speed, indexed by the flip number passed to doFlip and multiplied by
	/// flipDirection and flipSpeed.
	/// </summary>
	public float[] speedFlip;

	[HideInInspector]
	public int currentFlip = 50;

	public Animator heroAnimator;

	public Rigidbody rigidbodyTaz;

	/// <summary>
	/// Body parts read and moved by index: 1 is moved and rotated as a whole, 9 and 5 are the
	/// points pinned in place, 8 and 4 give the landing tilt, 6 gates the take-off, and the
	/// colliders on 14 and 17 are toggled.
	/// </summary>
	public Transform[] transformPart = new Transform[21];

	/// <summary>
	/// Empty means idle: Update, FixedUpdate and LateUpdate all return at once while it is empty.
	/// </summary>
	private string jumpState = string.Empty;

	[HideInInspector]
	public float targetOnGroundY;

	/// <summary>
	/// World position that the pinned point is held to while the jump is being prepared, while
	/// standing up, and after landing.
	/// </summary>
	private Vector3 prevFootPosition;

	[HideInInspector]
	public byte numberTouch;

	[HideInInspector]
	public Quaternion basicQuaternion;

	public float flipSpeed;

	/// <summary>
	/// Impulse strength for the ground take-off, set in Start from stats.
	/// </summary>
	private float jumpPower;

	private float timer;

	/// <summary>
	/// Grows each frame during the ground pre-jump rotation, so the lean speeds up; resetJump sets
	/// it back to 1.
	/// </summary>
	private float prepareRotateSpeed;

	private int currentJumpTouch;

	[HideInInspector]
	public Vector3 forceVector;

	/// <summary>
	/// Pivot for the pre-jump rotation, and the origin for the distances reported on landing.
	/// </summary>
	private Vector3 rotatePoint;

	private ParticleSystem bloodEffect;

	[HideInInspector]
	public Vector3 collisionPoint;

	private ParticleSystem landingEffect;

	[HideInInspector]
	public string startDirection;

	[HideInInspector]
	public float flipDirection;

	/// <summary>
	/// Axis for RotateAround during "prepareRotate"; its z sign depends on the collider side, and
	/// it is reversed on a horizontal bar.
	/// </summary>
	private Vector3 sidDownRotateDirection;

	private string startColliderSide;

	[HideInInspector]
	public bool isHandStay;

	public bool isHorizontalbar;

	public bool dontRotate;

	/// <summary>
	/// Set by setup when the object is inactive, so the stance animation is played in Start
	/// instead.
	/// </summary>
	private bool resetStayAnim;

	private float prevFlipSpeed;

	/// <summary>
	/// A flip number pressed before take-off, kept until addForce schedules it.
	/// </summary>
	private int numberFlipAfterJumpFull;

	private bool doFlipAfterJumpFull;

	public Rigidbody[] rigidbodyPartRagdoll = new Rigidbody[11];

	public Transform[] transformPartRagdoll = new Transform[23];

	private int flipCount;

	private bool flipCalc;

	private float prepareRotateRange;

	private float prepareRotateTimer;

	public bool bloodEffectOff;

	[HideInInspector]
	public bool finalLanding;

	[HideInInspector]
	public bool groundLanding;

	public BoxCollider[] successColliders = new BoxCollider[2];

	/// <summary>
	/// Compared with "rightFoot" in successLanding to choose which foot is tested and pinned; any
	/// other value uses the left-hand parts.
	/// </summary>
	public string nameFoot;

	private bool rightFoot;

	private void Start()
	{
		// The lean speed starts from 1, not 0, so the first prepareRotate frame already turns the
		// body.
		this.prepareRotateSpeed = 1f;
		// Unparents the ragdoll root, so it does not follow the animated body while it is hidden.
		this.transformPartRagdoll[0].parent = null;
		this.bloodEffect = GameObject.Find("bloodEffect").GetComponent<ParticleSystem>();
		this.landingEffect = GameObject.Find("landingEffect").GetComponent<ParticleSystem>();
		// Caps the rigidbody spin, and with it the flip rate that doFlip asks for.
		this.rigidbodyTaz.maxAngularVelocity = 10f;
		// Plays the stance animation that a setup call on the inactive object could not play.
		if (this.resetStayAnim)
		{
			this.resetStayAnim = false;
			if (this.isHandStay)
			{
				this.heroAnimator.Play("handStay");
			}
			else
			{
				this.heroAnimator.Play("stay");
			}
		}
		if (this.isHorizontalbar)
		{
			this.heroAnimator.Play("horizontalBarStay");
		}
		// Stats only count outside jump help. For example, jumpPower stat 4 gives 55 + 4*4*0.5 =
		// 63, and flipSpeed stat 3 adds 0.165. With help, the flip bonus is fixed at one stat
		// point (0.055) and the jump power stays 55.
		if (!levelManager.currentLevelManager.inJumpHelp)
		{
			this.flipSpeed += globalManager.pkGameData.stats.flipSpeed * 0.055f;
			this.jumpPower = 55f;
			this.jumpPower += globalManager.pkGameData.stats.jumpPower * globalManager.pkGameData.stats.jumpPower * 0.5f;
		}
		else
		{
			this.flipSpeed += 0.055f;
			this.jumpPower = 55f;
		}
	}

	/// <summary>
	/// Places the body against the start point, and sets the pivot, the rotation axis and the
	/// resting rotation for the coming jump. Stance changes only take effect when handStay differs
	/// from isHandStay.
	/// </summary>
	public void setup(Vector3 startPoint, string colliderSide, bool handStay)
	{
		this.startColliderSide = colliderSide;
		if (!this.isHorizontalbar)
		{
			if (colliderSide == "leftSide")
			{
				// Stands the body 2.20075 above the start point; the x offset differs by side, and
				// a hand stance sits 1.156 lower.
				Vector3 position = new Vector3(startPoint.x - 0.1099f, startPoint.y + 2.20075f, base.transform.position.z);
				if (handStay)
				{
					position = new Vector3(position.x, position.y - 1.156f, base.transform.position.z);
				}
				base.transform.position = position;
				this.sidDownRotateDirection = new Vector3(0f, 0f, 1f);
			}
			if (colliderSide == "rightSide")
			{
				Vector3 position = new Vector3(startPoint.x - 0.1581f, startPoint.y + 2.20075f, base.transform.position.z);
				if (handStay)
				{
					position = new Vector3(position.x, position.y - 1.156f, base.transform.position.z);
				}
				base.transform.position = position;
				this.sidDownRotateDirection = new Vector3(0f, 0f, -1f);
			}
			// Faces the body by yaw, with the hand stance facing the other way, and picks a half
			// turn about X (left) or about Z (otherwise) as the resting rotation.
			if (this.startDirection == "left")
			{
				if (!handStay)
				{
					base.transform.localEulerAngles = new Vector3(base.transform.localEulerAngles.x, -90f, base.transform.localEulerAngles.z);
				}
				else
				{
					base.transform.localEulerAngles = new Vector3(base.transform.localEulerAngles.x, 90f, base.transform.localEulerAngles.z);
				}
				base.transform.position = new Vector3(base.transform.position.x + 0.268f, base.transform.position.y, base.transform.position.z);
				this.basicQuaternion = new Quaternion(1f, 0f, 0f, 0f);
			}
			else
			{
				if (!handStay)
				{
					base.transform.localEulerAngles = new Vector3(base.transform.localEulerAngles.x, 90f, base.transform.localEulerAngles.z);
				}
				else
				{
					base.transform.localEulerAngles = new Vector3(base.transform.localEulerAngles.x, -90f, base.transform.localEulerAngles.z);
					if (colliderSide == "rightSide")
					{
						base.transform.position = new Vector3(base.transform.position.x - 0.04f, base.transform.position.y, base.transform.position.z);
					}
				}
				this.basicQuaternion = new Quaternion(0f, 0f, 1f, 0f);
			}
			this.rotatePoint = startPoint;
			// Entering the hand stance makes the colliders on parts 14 and 17 triggers and rolls
			// the body 180 degrees on z. Leaving it undoes both. Either way the matching stay
			// animation plays now or is deferred through resetStayAnim.
			if (handStay)
			{
				if (!this.isHandStay)
				{
					this.transformPart[14].GetComponent<CapsuleCollider>().isTrigger = true;
					this.transformPart[17].GetComponent<CapsuleCollider>().isTrigger = true;
					base.transform.localEulerAngles = new Vector3(base.transform.localEulerAngles.x, base.transform.localEulerAngles.y, 180f);
					if (base.gameObject.activeSelf)
					{
						this.heroAnimator.Play("handStay");
					}
					else
					{
						this.resetStayAnim = true;
					}
					this.isHandStay = handStay;
				}
			}
			else if (this.isHandStay)
			{
				this.transformPart[14].GetComponent<CapsuleCollider>().isTrigger = false;
				this.transformPart[17].GetComponent<CapsuleCollider>().isTrigger = false;
				base.transform.localEulerAngles = new Vector3(base.transform.localEulerAngles.x, base.transform.localEulerAngles.y, 0f);
				if (base.gameObject.activeSelf)
				{
					this.heroAnimator.Play("stay");
				}
				else
				{
					this.resetStayAnim = true;
				}
				this.isHandStay = handStay;
			}
		}
		else
		{
			// On a horizontal bar the body hangs 1.10498 below the start point, and parts 14 and
			// 17 stay triggers until setJumpFull.
			this.transformPart[14].GetComponent<CapsuleCollider>().isTrigger = true;
			this.transformPart[17].GetComponent<CapsuleCollider>().isTrigger = true;
			base.transform.position = new Vector3(startPoint.x, startPoint.y - 1.10498f, startPoint.z);
			if (this.startDirection == "left")
			{
				base.transform.localEulerAngles = new Vector3(base.transform.localEulerAngles.x, -90f, base.transform.localEulerAngles.z);
				this.basicQuaternion = new Quaternion(1f, 0f, 0f, 0f);
			}
			else
			{
				base.transform.localEulerAngles = new Vector3(base.transform.localEulerAngles.x, 90f, base.transform.localEulerAngles.z);
				this.basicQuaternion = new Quaternion(0f, 0f, 1f, 0f);
			}
			if (colliderSide == "leftSide")
			{
				this.sidDownRotateDirection = new Vector3(0f, 0f, -1f);
			}
			if (colliderSide == "rightSide")
			{
				this.sidDownRotateDirection = new Vector3(0f, 0f, 1f);
			}
			this.rotatePoint = startPoint;
		}
	}

	/// <summary>
	/// Re-runs setup from the stored pivot and side, so the position is recomputed from the
	/// original start point rather than shifted from the current one.
	/// </summary>
	public void swapStance(bool isHand)
	{
		this.setup(this.rotatePoint, this.startColliderSide, isHand);
	}

	/// <summary>
	/// Starts flip flipNumber by replacing the spin about z. For example, speedFlip 8,
	/// flipDirection -1 and flipSpeed 1.1 give -8.8. A flip queued before take-off gets 80% of
	/// flipSpeed, and flipSpeed is then restored.
	/// </summary>
	private void doFlip(int flipNumber)
	{
		this.heroAnimator.SetInteger("flipNumber", flipNumber);
		this.rigidbodyTaz.angularVelocity = Vector3.zero;
		this.prevFlipSpeed = this.flipSpeed;
		if (this.doFlipAfterJumpFull)
		{
			this.flipSpeed *= 0.8f;
		}
		this.rigidbodyTaz.angularVelocity = new Vector3(0f, 0f, this.speedFlip[flipNumber] * this.flipDirection * this.flipSpeed);
		if (this.doFlipAfterJumpFull)
		{
			this.flipSpeed = this.prevFlipSpeed;
			this.doFlipAfterJumpFull = false;
		}
		this.heroAnimator.SetBool("out", false);
		this.heroAnimator.SetBool("outBack", false);
		this.heroAnimator.SetBool("flip", true);
	}

	/// <summary>
	/// Each accepted tap advances currentJumpTouch. The first tap starts preparation and the second
	/// starts the stand-up. Later taps only reset the timer and clear "landing". Taps are ignored
	/// once falling, landed, or finally landed.
	/// </summary>
	public void doJump()
	{
		if (this.jumpState != "fall" && !this.finalLanding && this.jumpState != "success")
		{
			this.timer = 0f;
			this.currentJumpTouch++;
			this.heroAnimator.SetBool("landing", false);
			switch (this.currentJumpTouch)
			{
			// The first tap records the pinned point so the body can be held over it, and picks
			// the crouch animation from startDirection and the sign of flipDirection.
			case 1:
				if (!this.isHorizontalbar)
				{
					this.prevFootPosition = this.transformPart[9].position;
					if (!this.isHandStay)
					{
						if (this.startDirection == "left")
						{
							if (this.flipDirection < 0f)
							{
								this.heroAnimator.SetBool("sidDown", true);
							}
							else
							{
								this.heroAnimator.SetBool("sidDownFront", true);
							}
						}
						else if (this.flipDirection < 0f)
						{
							this.heroAnimator.SetBool("sidDownFront", true);
						}
						else
						{
							this.heroAnimator.SetBool("sidDown", true);
						}
					}
					else
					{
						this.heroAnimator.SetBool("prepareJumpWithHand", true);
					}
					this.jumpState = "prepare";
				}
				else
				{
					// On a horizontal bar the rotation phase starts at once, because there is no
					// crouch.
					this.heroAnimator.SetBool("legUp", true);
					this.jumpState = "prepareRotate";
				}
				break;
			// The second tap comes from the player, or from LateUpdate when the ground lean ends.
			// Re-enabling the animator undoes the pause made when "prepare" ended.
			case 2:
				if (this.isHorizontalbar || this.dontRotate)
				{
					flipRecorder.instance.resizeFrames = false;
				}
				this.jumpState = "standUpToJump";
				this.prevFootPosition = this.transformPart[9].position;
				this.heroAnimator.enabled = true;
				this.heroAnimator.SetBool("jump", true);
				this.heroAnimator.SetBool("sidDown", false);
				this.heroAnimator.SetBool("sidDownFront", false);
				levelManager.currentLevelManager.audioSources[0].playClip(8, 0.05f);
				flipRecorder.instance.recordAudioEffect(8, 0.05f, 0);
				break;
			}
		}
	}

	/// <summary>
	/// A press in the air starts the flip at once. A press in any other live phase queues it for
	/// addForce. A release of the current flip plays the exit pose, keeps 35% of the spin and
	/// clears currentFlip. A release while a flip is queued cancels the queue and its pending call.
	/// </summary>
	public void setFlipState(bool touchUp, int numberFlip)
	{
		if (this.jumpState != "fall" && this.jumpState != "success")
		{
			if (!touchUp)
			{
				if (this.jumpState == "jump" || this.jumpState == "jumpFull")
				{
					this.currentFlip = numberFlip;
					this.doFlip(numberFlip);
				}
				else
				{
					this.numberFlipAfterJumpFull = numberFlip;
					this.doFlipAfterJumpFull = true;
				}
			}
			else if ((this.jumpState == "jump" || this.jumpState == "jumpFull") && !this.doFlipAfterJumpFull)
			{
				// Only the release of the flip that is playing ends it, so releasing a different
				// flip number has no effect.
				if (numberFlip == this.currentFlip)
				{
					this.heroAnimator.SetBool("flip", false);
					if (this.startDirection == "left")
					{
						if (this.flipDirection < 0f)
						{
							this.heroAnimator.SetBool("outBack", true);
						}
						else
						{
							this.heroAnimator.SetBool("out", true);
						}
					}
					else if (this.flipDirection < 0f)
					{
						this.heroAnimator.SetBool("out", true);
					}
					else
					{
						this.heroAnimator.SetBool("outBack", true);
					}
					this.rigidbodyTaz.angularVelocity *= 0.35f;
					this.currentFlip = 50;
				}
			}
			else if (this.doFlipAfterJumpFull)
			{
				this.doFlipAfterJumpFull = false;
				base.CancelInvoke("invokeFlipAfter");
			}
		}
	}

	public void setJump()
	{
		if (this.jumpState != "fall")
		{
			this.doJump();
		}
	}

	/// <summary>
	/// While airborne, counts rotations of part 1. A count is added when its z angle enters (0, 25)
	/// degrees. It is re-armed only after z passes 25 with part 1 above part 9, so one pass through
	/// the window adds one count.
	/// </summary>
	private void Update()
	{
		if (this.jumpState == "jump" || this.jumpState == "jumpFull")
		{
			if (this.transformPart[1].eulerAngles.z > 0f)
			{
				if (this.transformPart[1].eulerAngles.z < 25f && !this.flipCalc)
				{
					this.flipCount++;
					this.flipCalc = true;
				}
			}
			if (this.transformPart[1].eulerAngles.z > 25f)
			{
				if (this.transformPart[1].position.y > this.transformPart[9].position.y && this.flipCalc)
				{
					this.flipCalc = false;
				}
			}
		}
		if (this.jumpState == string.Empty)
		{
			return;
		}
		// Pins the held point in the grounded phases by moving part 1 by the negative of the
		// point's x/y drift. For example, a drift from (1, 0) to (1.2, 0.1) moves part 1 by (-0.2,
		// -0.1). The same pinning is repeated in FixedUpdate and LateUpdate.
		if (this.jumpState != null)
		{
			if (this.jumpState != "prepare")
			{
				if (this.jumpState != "standUpToJump")
				{
					if (this.jumpState == "success")
					{
						if (this.rightFoot)
						{
							this.transformPart[1].position = new Vector3(this.transformPart[1].position.x - (this.transformPart[9].position.x - this.prevFootPosition.x), this.transformPart[1].position.y - (this.transformPart[9].position.y - this.prevFootPosition.y), this.transformPart[1].position.z);
						}
						else
						{
							this.transformPart[1].position = new Vector3(this.transformPart[1].position.x - (this.transformPart[5].position.x - this.prevFootPosition.x), this.transformPart[1].position.y - (this.transformPart[5].position.y - this.prevFootPosition.y), this.transformPart[1].position.z);
						}
					}
				}
				else
				{
					this.transformPart[1].position = new Vector3(this.transformPart[1].position.x - (this.transformPart[9].position.x - this.prevFootPosition.x), this.transformPart[1].position.y - (this.transformPart[9].position.y - this.prevFootPosition.y), this.transformPart[1].position.z);
				}
			}
			else if (this.timer < 0.65f && !this.isHandStay)
			{
				this.transformPart[1].position = new Vector3(this.transformPart[1].position.x - (this.transformPart[9].position.x - this.prevFootPosition.x), this.transformPart[1].position.y - (this.transformPart[9].position.y - this.prevFootPosition.y), this.transformPart[1].position.z);
			}
		}
	}

	/// <summary>
	/// Repeats Update's pinning at the physics step, for the same phases and conditions.
	/// </summary>
	private void FixedUpdate()
	{
		if (this.jumpState == string.Empty)
		{
			return;
		}
		if (this.jumpState != null)
		{
			if (this.jumpState != "prepare")
			{
				if (this.jumpState != "standUpToJump")
				{
					if (this.jumpState == "success")
					{
						if (this.rightFoot)
						{
							this.transformPart[1].position = new Vector3(this.transformPart[1].position.x - (this.transformPart[9].position.x - this.prevFootPosition.x), this.transformPart[1].position.y - (this.transformPart[9].position.y - this.prevFootPosition.y), this.transformPart[1].position.z);
						}
						else
						{
							this.transformPart[1].position = new Vector3(this.transformPart[1].position.x - (this.transformPart[5].position.x - this.prevFootPosition.x), this.transformPart[1].position.y - (this.transformPart[5].position.y - this.prevFootPosition.y), this.transformPart[1].position.z);
						}
					}
				}
				else
				{
					this.transformPart[1].position = new Vector3(this.transformPart[1].position.x - (this.transformPart[9].position.x - this.prevFootPosition.x), this.transformPart[1].position.y - (this.transformPart[9].position.y - this.prevFootPosition.y), this.transformPart[1].position.z);
				}
			}
			else if (this.timer < 0.65f && !this.isHandStay)
			{
				this.transformPart[1].position = new Vector3(this.transformPart[1].position.x - (this.transformPart[9].position.x - this.prevFootPosition.x), this.transformPart[1].position.y - (this.transformPart[9].position.y - this.prevFootPosition.y), this.transformPart[1].position.z);
			}
		}
	}

	/// <summary>
	/// Advances the phases in a fixed order. "prepare" holds for 0.65 s, then pauses the animator
	/// and picks the lean length. "prepareRotate" swings the body around the pivot. "standUpToJump"
	/// waits for part 6, then launches. "success" eases the body upright. Velocity is sampled each
	/// frame for ragdollOn.
	/// </summary>
	private void LateUpdate()
	{
		if (this.jumpState == string.Empty)
		{
			return;
		}
		this.forceVector = this.rigidbodyTaz.velocity;
		if (this.jumpState != null)
		{
			if (this.jumpState != "prepare")
			{
				if (this.jumpState != "prepareRotate")
				{
					if (this.jumpState != "standUpToJump")
					{
						if (this.jumpState == "success")
						{
							// Moves 2*deltaTime of the remaining way toward the resting rotation
							// each frame, so the rotation settles gradually rather than at a fixed
							// speed.
							this.transformPart[1].rotation = Quaternion.Lerp(this.transformPart[1].rotation, this.basicQuaternion, 2f * Time.deltaTime);
							if (this.rightFoot)
							{
								this.transformPart[1].position = new Vector3(this.transformPart[1].position.x - (this.transformPart[9].position.x - this.prevFootPosition.x), this.transformPart[1].position.y - (this.transformPart[9].position.y - this.prevFootPosition.y), this.transformPart[1].position.z);
							}
							else
							{
								this.transformPart[1].position = new Vector3(this.transformPart[1].position.x - (this.transformPart[5].position.x - this.prevFootPosition.x), this.transformPart[1].position.y - (this.transformPart[5].position.y - this.prevFootPosition.y), this.transformPart[1].position.z);
							}
							this.timer += Time.deltaTime;
						}
					}
					else if (this.transformPart[6].localEulerAngles.x < 55f && !this.isHandStay && !this.isHorizontalbar)
					{
						this.transformPart[1].position = new Vector3(this.transformPart[1].position.x - (this.transformPart[9].position.x - this.prevFootPosition.x), this.transformPart[1].position.y - (this.transformPart[9].position.y - this.prevFootPosition.y), this.transformPart[1].position.z);
					}
					else
					{
						this.transformPart[1].position = new Vector3(this.transformPart[1].position.x - (this.transformPart[9].position.x - this.prevFootPosition.x), this.transformPart[1].position.y - (this.transformPart[9].position.y - this.prevFootPosition.y), this.transformPart[1].position.z);
						// The launch sets "jump" now and "jumpFull" 0.3 s later, so ragdollOn and
						// successLanding, which both need "jumpFull", stay inactive just after
						// take-off.
						this.jumpState = "jump";
						base.Invoke("setJumpFull", 0.3f);
						this.addForce();
					}
				}
				else if (!this.dontRotate)
				{
					if (!this.isHorizontalbar)
					{
						// The ground lean speed grows by 100 per second. The angle per frame is
						// speed*deltaTime*1.3, and when prepareRotateRange seconds have passed,
						// doJump is called as the second tap.
						if (this.prepareRotateTimer < this.prepareRotateRange)
						{
							this.prepareRotateTimer += Time.deltaTime;
							this.prepareRotateSpeed += 100f * Time.deltaTime;
							float rotateAngle = this.prepareRotateSpeed * Time.deltaTime * 1.3f;
							this.transformPart[1].RotateAround(this.rotatePoint, this.sidDownRotateDirection, rotateAngle);
						}
						else
						{
							this.doJump();
						}
					}
					else
					{
						// The bar swing turns at a constant 230 degrees per second until the
						// player taps. It raises the legs when z is in (130, 140) and lowers them
						// when z is in (270, 280).
						this.transformPart[1].RotateAround(this.rotatePoint, this.sidDownRotateDirection, 230f * Time.deltaTime);
						if (this.transformPart[1].localEulerAngles.z > 130f && this.transformPart[1].localEulerAngles.z < 140f && !this.heroAnimator.GetBool("legUp"))
						{
							this.heroAnimator.SetBool("legUp", true);
						}
						if (this.transformPart[1].localEulerAngles.z > 270f && this.transformPart[1].localEulerAngles.z < 280f && this.heroAnimator.GetBool("legUp"))
						{
							this.heroAnimator.SetBool("legUp", false);
						}
					}
				}
			}
			else if (this.timer < 0.65f)
			{
				if (!this.isHandStay)
				{
					this.transformPart[1].position = new Vector3(this.transformPart[1].position.x - (this.transformPart[9].position.x - this.prevFootPosition.x), this.transformPart[1].position.y - (this.transformPart[9].position.y - this.prevFootPosition.y), this.transformPart[1].position.z);
				}
				this.timer += Time.deltaTime;
			}
			else
			{
				this.timer = 0f;
				this.heroAnimator.enabled = false;
				// Lean length in seconds by facing and stance: left 1.3 (hand 1.05), otherwise 1.1
				// (hand 0.95).
				if (this.startDirection == "left")
				{
					if (!this.isHandStay)
					{
						this.prepareRotateRange = 1.3f;
					}
					else
					{
						this.prepareRotateRange = 1.05f;
					}
				}
				else if (!this.isHandStay)
				{
					this.prepareRotateRange = 1.1f;
				}
				else
				{
					this.prepareRotateRange = 0.95f;
				}
				this.jumpState = "prepareRotate";
			}
		}
	}

	/// <summary>
	/// Makes the landing colliders solid once the jump is fully under way, together with the part
	/// 14 and 17 colliders in the hand stance or on the bar.
	/// </summary>
	private void setJumpFull()
	{
		this.jumpState = "jumpFull";
		this.successColliders[0].isTrigger = false;
		this.successColliders[1].isTrigger = false;
		if (this.isHandStay)
		{
			this.transformPart[14].GetComponent<CapsuleCollider>().isTrigger = false;
			this.transformPart[17].GetComponent<CapsuleCollider>().isTrigger = false;
		}
		if (this.isHorizontalbar)
		{
			this.transformPart[14].GetComponent<CapsuleCollider>().isTrigger = false;
			this.transformPart[17].GetComponent<CapsuleCollider>().isTrigger = false;
		}
	}

	/// <summary>
	/// Clears the tap count, timer, lean speed, drag and jump animation flags for the next jump;
	/// jumpState is left unchanged.
	/// </summary>
	public void resetJump()
	{
		this.timer = 0f;
		this.currentJumpTouch = 0;
		this.prepareRotateSpeed = 1f;
		this.rigidbodyTaz.drag = 0f;
		this.rigidbodyTaz.angularDrag = 0f;
		this.heroAnimator.SetBool("sidDown", false);
		this.heroAnimator.SetBool("jump", false);
		this.heroAnimator.SetBool("out", false);
		this.heroAnimator.SetBool("flip", false);
	}

	/// <summary>
	/// Hands the body to physics and applies the take-off impulse. On the ground it pushes along
	/// -up of part 1 with jumpPower (hand stance: +up with 30) plus a torque of 5 per unit of
	/// flipDirection. On the bar it pushes 60 along ±right by side and facing, plus a torque of 10.
	/// Then it schedules any queued flip and turns off the jump button.
	/// </summary>
	private void addForce()
	{
		this.rigidbodyTaz.isKinematic = false;
		if (!this.isHorizontalbar)
		{
			if (!this.isHandStay)
			{
				this.rigidbodyTaz.AddForce(-this.transformPart[1].up * this.jumpPower, ForceMode.Impulse);
			}
			else
			{
				this.rigidbodyTaz.AddForce(this.transformPart[1].up * 30f, ForceMode.Impulse);
			}
			this.rigidbodyTaz.AddTorque(new Vector3(0f, 0f, 5f * this.flipDirection), ForceMode.Impulse);
		}
		else
		{
			// The bar push sign follows from side and facing: rightSide with left, or leftSide
			// with any other direction, pushes along +right; the other two pairs push along
			// -right.
			if (this.startColliderSide == "rightSide")
			{
				if (this.startDirection == "left")
				{
					this.rigidbodyTaz.AddForce(this.transformPart[1].right * 60f, ForceMode.Impulse);
				}
				else
				{
					this.rigidbodyTaz.AddForce(-this.transformPart[1].right * 60f, ForceMode.Impulse);
				}
			}
			else if (this.startDirection == "left")
			{
				this.rigidbodyTaz.AddForce(-this.transformPart[1].right * 60f, ForceMode.Impulse);
			}
			else
			{
				this.rigidbodyTaz.AddForce(this.transformPart[1].right * 60f, ForceMode.Impulse);
			}
			this.rigidbodyTaz.AddTorque(new Vector3(0f, 0f, 10f * this.flipDirection), ForceMode.Impulse);
		}
		// The queued flip starts 0.2 s after the impulse.
		if (this.doFlipAfterJumpFull)
		{
			base.Invoke("invokeFlipAfter", 0.2f);
		}
		levelManager.currentLevelManager.jumpButtonOff();
	}

	private void invokeFlipAfter()
	{
		this.currentFlip = this.numberFlipAfterJumpFull;
		this.doFlip(this.numberFlipAfterJumpFull);
	}

	/// <summary>
	/// Switches to the ragdoll, but only in "jumpFull" or "prepareRotate". It flips a rising
	/// sampled velocity downward, copies the first 21 part poses onto the ragdoll, gives all 11
	/// ragdoll bodies that velocity, retargets the camera and hands the ragdoll parts to the
	/// recorder.
	/// </summary>
	public void ragdollOn()
	{
		if (this.jumpState == "jumpFull" || this.jumpState == "prepareRotate")
		{
			if (this.jumpState != "success")
			{
				if (this.forceVector.y > 0f)
				{
					this.forceVector.y = -this.forceVector.y;
				}
				// Random.Range with ints excludes the top value, so the fall clip is one of 1 to
				// 4.
				int fallClip = Random.Range(1, 5);
				levelManager.currentLevelManager.audioSources[0].playClip(fallClip, 0.2f);
				levelManager.currentLevelManager.audioSources[1].playClip(5, 0.3f);
				flipRecorder.instance.recordAudioEffect(fallClip, 0.2f, 0);
				flipRecorder.instance.recordAudioEffect(5, 0.3f, 1);
				this.currentFlip = 50;
				levelManager.currentLevelManager.flipButtonsOff();
				this.jumpState = "fall";
				this.heroAnimator.gameObject.SetActive(false);
				this.transformPartRagdoll[0].gameObject.SetActive(true);
				for (int i = 0; i < 21; i++)
				{
					this.transformPartRagdoll[i].position = this.transformPart[i].position;
					this.transformPartRagdoll[i].rotation = this.transformPart[i].rotation;
				}
				for (int i = 0; i < 11; i++)
				{
					this.rigidbodyPartRagdoll[i].isKinematic = false;
					this.rigidbodyPartRagdoll[i].velocity = this.forceVector;
				}
				this.forceVector = Vector3.zero;
				cameraController.activeCamera.target = this.rigidbodyPartRagdoll[0].transform;
				if (this.bloodEffect && !this.bloodEffectOff)
				{
					this.bloodEffect.transform.position = this.collisionPoint;
					this.bloodEffect.Play();
					flipRecorder.instance.recordSmokeEffect(this.collisionPoint);
				}
				levelManager.currentLevelManager.fallOn();
				flipRecorder.instance.swapTransformPart(this.transformPartRagdoll);
			}
		}
	}

	/// <summary>
	/// Accepts a landing in "jumpFull" when the foot is nearly level and part 1's z angle lies
	/// between minLandingAngle and 215. Otherwise it falls into the ragdoll without blood.
	/// </summary>
	public void successLanding()
	{
		if (this.jumpState == "jumpFull" && this.jumpState != "fall")
		{
			Vector3 toePoint;
			Vector3 heelPoint;
			if (this.nameFoot == "rightFoot")
			{
				this.rightFoot = true;
				toePoint = this.transformPart[8].TransformPoint(new Vector3(0f, -0.3f, 0f));
				heelPoint = this.transformPart[8].TransformPoint(new Vector3(0f, 0.1f, 0f));
			}
			else
			{
				this.rightFoot = false;
				toePoint = this.transformPart[4].TransformPoint(new Vector3(0f, 0.3f, 0f));
				heelPoint = this.transformPart[4].TransformPoint(new Vector3(0f, -0.1f, 0f));
			}
			// The tilt is the gap between the absolute heights of two points along the foot's
			// local y axis. For example, toe 0.5 and heel 0.3 give 0.2, under the 0.28 limit.
			float footTilt = 0f;
			if (toePoint.y > heelPoint.y)
			{
				footTilt = Mathf.Abs(toePoint.y) - Mathf.Abs(heelPoint.y);
			}
			else
			{
				footTilt = Mathf.Abs(heelPoint.y) - Mathf.Abs(toePoint.y);
			}
			float maxFootTilt = 0.28f;
			float minLandingAngle = 130f;
			// Flips 4 and 5 widen the accepted angle window down to 110 degrees; every other case
			// keeps 130.
			switch (this.currentFlip)
			{
			case 0:
				maxFootTilt = 0.28f;
				break;
			case 4:
			case 5:
				minLandingAngle = 110f;
				break;
			}
			if (footTilt < maxFootTilt)
			{
				if (this.transformPart[1].eulerAngles.z < 215f)
				{
					if (this.transformPart[1].eulerAngles.z > minLandingAngle)
					{
						this.currentFlip = 50;
						levelManager.currentLevelManager.flipButtonsOff();
						this.jumpState = "success";
						// Infinite drag plus kinematic freezes the body, so from here only the
						// pinning code moves it.
						this.rigidbodyTaz.drag = float.PositiveInfinity;
						this.rigidbodyTaz.angularDrag = float.PositiveInfinity;
						this.rigidbodyTaz.isKinematic = true;
						this.heroAnimator.SetBool("landing", true);
						Vector3 footPosition;
						if (this.rightFoot)
						{
							// Sets the pin 0.02 above targetOnGroundY under the landing foot, and
							// moves part 1 at once so the foot starts there.
							this.prevFootPosition = new Vector3(this.transformPart[9].position.x, this.targetOnGroundY + 0.02f, this.transformPart[9].position.z);
							this.transformPart[1].position = new Vector3(this.transformPart[1].position.x - (this.transformPart[9].position.x - this.prevFootPosition.x), this.transformPart[1].position.y - (this.transformPart[9].position.y - this.prevFootPosition.y), this.transformPart[1].position.z);
							footPosition = this.transformPart[8].position;
						}
						else
						{
							this.prevFootPosition = new Vector3(this.transformPart[5].position.x, this.targetOnGroundY + 0.02f, this.transformPart[5].position.z);
							this.transformPart[1].position = new Vector3(this.transformPart[1].position.x - (this.transformPart[5].position.x - this.prevFootPosition.x), this.transformPart[1].position.y - (this.transformPart[5].position.y - this.prevFootPosition.y), this.transformPart[1].position.z);
							footPosition = this.transformPart[4].position;
						}
						this.resetJump();
						// A ground landing reports a fall and skips the landing effect and the
						// score.
						if (this.groundLanding)
						{
							levelManager.currentLevelManager.fallOn();
							return;
						}
						if (this.landingEffect)
						{
							this.landingEffect.Clear();
							this.landingEffect.transform.position = this.prevFootPosition;
							this.landingEffect.Play();
							flipRecorder.instance.recordSmokeEffect(this.prevFootPosition);
						}
						// In the hand stance one counted rotation is removed before reporting.
						if (this.isHandStay)
						{
							this.flipCount--;
						}
						// Reports the pin, the foot position, the flip count, and the horizontal
						// and vertical distances from the pivot to the landing.
						levelManager.currentLevelManager.heroLanding(this.prevFootPosition, footPosition, this.flipCount, Mathf.Abs(this.rotatePoint.x - this.transformPart[9].position.x), Mathf.Abs(this.rotatePoint.y - this.targetOnGroundY));
						return;
					}
				}
			}
			// Marks blood as off before ragdollOn, so a missed landing shows no blood effect.
			this.bloodEffectOff = true;
			this.ragdollOn();
		}
	}

	/// <summary>
	/// Sets drag and angular drag to 9, which slows both the movement and the spin of the body.
	/// </summary>
	public void rbDragIncrement()
	{
		this.rigidbodyTaz.drag = 9f;
		this.rigidbodyTaz.angularDrag = 9f;
	}

	/// <summary>
	/// Freezes the body with infinite drag and kinematic mode, the same way a successful landing
	/// does.
	/// </summary>
	public void stopRigidbodySimulation()
	{
		this.rigidbodyTaz.drag = float.PositiveInfinity;
		this.rigidbodyTaz.angularDrag = float.PositiveInfinity;
		this.rigidbodyTaz.isKinematic = true;
	}
}
