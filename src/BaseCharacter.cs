/*
 * Moves a character through a maze one node and one 90-degree turn at a time. TurnLeft, TurnRight
 * and MoveForward only start an action: they set IsMoving and the target values. Update then
 * animates that action over several frames. When it finishes, Update snaps the character to the
 * exact angle and position, runs the one-shot callback, and chains another step if AutoForward is
 * set. The animator is frozen during win and lose cut scenes through GameManager events, which
 * Awake registers and OnDestroy removes.
 */
using UnityEngine;
using RunForMoney;

public abstract class BaseCharacter : MonoBehaviour 
{
    /// <summary>
    /// The turn rate is 90 * 3 = 270 degrees per second, so a quarter turn takes about a third of a
    /// second at walk pace. Rushing multiplies this by RunSpeed.
    /// </summary>
    protected const float TURNING_SPEED = 3.0f;

    public Animator CharacterAnimator;

    public float WalkSpeed = 1.0f;
    public float RunSpeed = 2.0f;

    public float AnimatorWalkSpeed = 1.0f;
    public float AnimatorRunSpeed = 1.0f;

    protected delegate void MoveForwardCallback();
    /// <summary>
    /// MoveForward adds a lambda to this multicast delegate. Update invokes it once and sets it to
    /// null when the action ends.
    /// </summary>
    protected MoveForwardCallback mMoveForwardCallback;

    protected Vector3 mTargetPos = Vector3.zero;
    /// <summary>
    /// A value of -1 means no forward step is in progress. From 0 up to 0.95 a step is running, and
    /// once the value passes 0.95 Update snaps to mTargetPos.
    /// </summary>
    protected float mMovedDistance = -1;
    protected float mRotationAmount;
    /// <summary>
    /// Counts down from +90 or -90 toward 0 as Update applies each frame's rotation.
    /// </summary>
    protected float mRotationAmountLeft;

    protected AudioSource mAudioSource;
    protected AudioClip mFootstepSound;

    public MovableDirection Direction { get; protected set; }
    public int CurrentNodeIndex { get; protected set; }
    public bool IsMoving { get; protected set; }
    
    /* gameplay variables */
    public bool IsRushing { get; set; }
    public bool AutoForward { get; set; }


    /* Unity Callbacks */
    protected virtual void Awake()
    {
        GameManager.Instance.RegisterEvent(GameEvent.CUT_SCENE_WIN, this, Pause);
        GameManager.Instance.RegisterEvent(GameEvent.CUT_SCENE_WIN_HIDE, this, Resume);
        GameManager.Instance.RegisterEvent(GameEvent.CUT_SCENE_LOSE, this, Pause);
        GameManager.Instance.RegisterEvent(GameEvent.CUT_SCENE_LOSE_HIDE, this, Resume);
    }

    protected virtual void Start()
    {
        mAudioSource = gameObject.AddComponent<AudioSource>();
        mFootstepSound = Resources.Load("Sounds/footstep") as AudioClip;

        AutoForward = false;
    }

    protected virtual void OnDestroy()
    {
        GameManager.Instance.UnRegisterEvent(GameEvent.CUT_SCENE_WIN, this);
        GameManager.Instance.UnRegisterEvent(GameEvent.CUT_SCENE_WIN_HIDE, this);
        GameManager.Instance.UnRegisterEvent(GameEvent.CUT_SCENE_LOSE, this);
        GameManager.Instance.UnRegisterEvent(GameEvent.CUT_SCENE_LOSE_HIDE, this);
    }


    /* Private */
    private void Pause()
    {
        if (CharacterAnimator != null)
        {
            CharacterAnimator.enabled = false;
        }
    }

    private void Resume()
    {
        if (CharacterAnimator != null)
        {
            CharacterAnimator.enabled = true;
        }
    }


    /* Public */
    public virtual void TurnLeft()
    {
        if (IsMoving)
        {
            return;
        }

        IsMoving = true;

        mRotationAmount = -90.0f;
        mRotationAmountLeft = mRotationAmount;
        // Stepping below the first enum value wraps around to WEST. Update maps each value n to a
        // yaw of 90 * n degrees.
        Direction--;
        if (Direction < 0)
        {
            Direction = MovableDirection.WEST;
        }
    }

    public virtual void TurnRight()
    {
        if (IsMoving)
        {
            return;
        }

        IsMoving = true;

        mRotationAmount = 90.0f;
        mRotationAmountLeft = mRotationAmount;
        // Reaching DIRECTION_COUNT wraps back to NORTH, keeping Direction inside the valid range.
        Direction++;
        if (Direction == MovableDirection.DIRECTION_COUNT)
        {
            Direction = MovableDirection.NORTH;
        }
    }

    public virtual void MoveForward()
    {
        if (IsMoving)
        {
            return;
        }

        Maze maze = GameManager.Instance.Maze;
        int nextNodeIndex;
        // IsWalkable reports the neighbouring node through the out parameter. If the way is
        // blocked, no step starts, but AutoForward is still cleared below.
        if (maze.IsWalkable(Direction, CurrentNodeIndex, out nextNodeIndex))
        {
            IsMoving = true;
            CurrentNodeIndex = nextNodeIndex;

            mAudioSource.PlayOneShot(mFootstepSound);
            mAudioSource.pitch = IsRushing ? RunSpeed : WalkSpeed;
            // The destination is exactly one unit ahead, so the final snap removes any per-frame
            // drift.
            mTargetPos = transform.localPosition + transform.forward;
            mMovedDistance = 0;
            CharacterAnimator.SetBool(IsRushing ? "run" : "walk", true);
            mMoveForwardCallback += () => { 
                CharacterAnimator.SetBool("walk", false);
                CharacterAnimator.SetBool("run", false);
            };
        }

        // Clearing this means an auto step queued by a turn runs at most once.
        AutoForward = false;
        
    }


    /* Private */
    private bool IsMovingForward()
    {
        // Returns false both at -1 (no step) and once 0.95 is reached; the snap in Update covers
        // the remaining distance.
        return mMovedDistance < 0.95f && mMovedDistance >= 0.0f;
    }

    private bool IsTurning()
    {
        // Rounding treats less than half a degree left as finished. The leftover is removed when
        // Update sets the euler angles from Direction.
        return Mathf.Round(mRotationAmountLeft) != 0.0f; // never quite reach 0.0
    }

    /* Unity Callbacks */
    protected virtual void Update()
    {
        {
            // This runs every frame, idle or not, and picks the animator playback speed from the
            // current state of layer 0.
            int hash = CharacterAnimator.GetCurrentAnimatorStateInfo(0).nameHash;
            if (hash == Animator.StringToHash("Base Layer.walk"))
            {
                CharacterAnimator.speed = AnimatorWalkSpeed;
            }
            else if(hash == Animator.StringToHash("Base Layer.run"))
            {
                CharacterAnimator.speed = AnimatorRunSpeed;
            }
            else
            {
                CharacterAnimator.speed = 1.0f;
            }

        }

        if (!IsMoving)
        {
            return;
        }

        if (!IsTurning() && !IsMovingForward()) // finished
        {
            // check if there's callback registered, and call it
            if (mMoveForwardCallback != null)
            {
                mMoveForwardCallback();
                mMoveForwardCallback = null;
            }


            // Snaps to the exact facing, for example Direction value 2 gives 180 degrees, which
            // clears any rounding left by the turn.
            transform.localEulerAngles = new Vector3(0, 90 * (int)Direction, 0);
            // Only a forward step sets this above -1, so a turn alone leaves the position
            // untouched.
            if (mMovedDistance > -1)
            {
                transform.localPosition = mTargetPos;
                mMovedDistance = -1;
            }
            IsMoving = false;

            if (AutoForward)
            {
                // Chains the step that follows a turn started with AutoForward. MoveForward clears
                // AutoForward, so the chain ends after one step.
                MoveForward();
            }
            
            return;
        }

        if (IsMovingForward())
        {
            // move forward one square length in half a second
            float amount = Time.deltaTime / 0.5f * (IsRushing ? RunSpeed : WalkSpeed);
            mMovedDistance += amount;
            transform.localPosition += transform.forward * amount;
        }

        if (IsTurning())
        {
            // finish the turn in 1 / TURNING_SPEED seconds
            float rotateAmount = mRotationAmount * Time.deltaTime * TURNING_SPEED;
            if (IsRushing)
            {
                rotateAmount *= RunSpeed;
            }

            // prevent overflow
            rotateAmount = rotateAmount > 0 ? 
                Mathf.Min(rotateAmount, mRotationAmountLeft) : 
                Mathf.Max(rotateAmount, mRotationAmountLeft);

            mRotationAmountLeft -= rotateAmount;
            transform.Rotate(transform.up, rotateAmount);
        }
    }
}
