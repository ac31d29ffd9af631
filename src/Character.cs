/*
 * The player character, which adds event-driven controls on top of the grid movement in
 * BaseCharacter. GameManager messages registered in Awake drive turning, stepping, turn-then-step
 * moves, and hold-to-walk, which repeats steps while mKeepMoving stays set. It also manages
 * hiding, where the animator and HideBox follow IsHiding, and a rush particle effect shown during
 * rushed steps. Update skips everything while the game is paused and handles hide animation
 * states. It calls the base movement only while an action is running and starts the next step when
 * a held move finishes. Two helpers measure the angle to an enemy and whether obstacles block the
 * line to it.
 */
using UnityEngine;
using RunForMoney;

public class Character : BaseCharacter
{
    /* gameplay variables */
    private bool mKeepMoving = false;

    /* child transforms */
    private GameObject mSpeedParticle;


    /* public variables */
    public GameObject HideBox;
    public bool IsHiding
    {
        get { return mIsHiding; }
        // Sets the hide and get_up animator flags to opposite values. HideBox is hidden at once
        // when hiding ends, but is shown only later, by Update, once the hide animation state is
        // reached.
        set 
        { 
            mIsHiding = value; 
            CharacterAnimator.SetBool("hide", mIsHiding);
            CharacterAnimator.SetBool("get_up", !mIsHiding);

            if (!mIsHiding && HideBox != null)
            {
                HideBox.SetActive(false);
            }
        }
    }
    public bool IsMale = false;

    /* private variables */
    private bool mIsHiding;

    protected override void Awake()
    {
        base.Awake();
        GameManager.Instance.RegisterEvent(GameEvent.CHARACTER_INIT_POSITION, this, InitPosition);
        GameManager.Instance.RegisterEvent(GameEvent.CHARACTER_MOVE_FORWARD, this, MoveForward);
        GameManager.Instance.RegisterEvent(GameEvent.CHARACTER_TURN_LEFT, this, TurnLeft);
        GameManager.Instance.RegisterEvent(GameEvent.CHARACTER_TURN_RIGHT, this, TurnRight);
        GameManager.Instance.RegisterEvent(GameEvent.CHARACTER_LEFT_FORWARD, this, LeftForward);
        GameManager.Instance.RegisterEvent(GameEvent.CHARACTER_RIGHT_FORWARD, this, RightForward);
        GameManager.Instance.RegisterEvent(GameEvent.MAZE_CONTROL_STRAIGHT_PRESS_ON, this, KeepMoving);
        GameManager.Instance.RegisterEvent(GameEvent.MAZE_CONTROL_STRAIGHT_PRESS_OFF, this, StopMoving);
        GameManager.Instance.RegisterEvent(GameEvent.GAME_STOP, this, OnGameOver);
    }

    protected override void Start()
    {
        base.Start();

        mSpeedParticle = transform.FindChild("speed_particle").gameObject;
        // The rush particle starts hidden and is toggled only through SetRushEffectVisible.
        mSpeedParticle.SetActive(false);

        // Parenting the audio player makes it follow the character. OnDestroy unparents it so it
        // is not destroyed along with the character.
        AudioPlayer.Instance.transform.parent = transform;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        AudioPlayer.Instance.transform.parent = null;
        GameManager.Instance.UnRegisterEvent(GameEvent.CHARACTER_INIT_POSITION, this);
        GameManager.Instance.UnRegisterEvent(GameEvent.CHARACTER_MOVE_FORWARD, this);
        GameManager.Instance.UnRegisterEvent(GameEvent.CHARACTER_TURN_LEFT, this);
        GameManager.Instance.UnRegisterEvent(GameEvent.CHARACTER_TURN_RIGHT, this);
        GameManager.Instance.UnRegisterEvent(GameEvent.CHARACTER_LEFT_FORWARD, this);
        GameManager.Instance.UnRegisterEvent(GameEvent.CHARACTER_RIGHT_FORWARD, this);
        GameManager.Instance.UnRegisterEvent(GameEvent.MAZE_CONTROL_STRAIGHT_PRESS_ON, this);
        GameManager.Instance.UnRegisterEvent(GameEvent.MAZE_CONTROL_STRAIGHT_PRESS_OFF, this);
        GameManager.Instance.UnRegisterEvent(GameEvent.GAME_STOP, this);
    }

    /* Private */
    private void InitPosition()
    {
        // Resets hiding and rushing, then places the character on the maze start node facing
        // NORTH.
        IsHiding = false;
        IsRushing = false;

        Direction = MovableDirection.NORTH;
        transform.localPosition = GameManager.Instance.Maze.StartNode.Position;
        transform.localEulerAngles = new Vector3(0, 90 * (int)Direction, 0);
        CurrentNodeIndex = GameManager.Instance.Maze.StartNodeIndex;

        GameManager.Instance.SendMessage(GameEvent.GAME_INFO_RESET);

        if (HideBox != null)
        {
            HideBox.SetActive(false);
        }

        AutoForward = false;

        // set pos for female actor
        if (!IsMale)
        {
            // Only the female actor model is offset; the male model keeps its prefab position.
            transform.FindChild("Actor_female").localPosition = new Vector3(0f, -0.5f, 0f);
        }
    }

    private void OnGameOver()
    {
        mKeepMoving = false;
    }

    /* Public */
    public override void TurnLeft()
    {
        // The guard is repeated here so that the north-arrow refresh is sent only when a turn
        // actually starts.
        if (IsMoving)
        {
            return;
        }

        base.TurnLeft();
        GameManager.Instance.SendMessage(GameEvent.GAME_INFO_REFRESH_NORTH_ARROW);
    }

    public void LeftForward()
    {
        if (IsMoving)
        {
            return;
        }
        // Calls the base turn directly, so no north-arrow refresh is sent here. AutoForward makes
        // the base Update step forward once the turn ends. A second press while a step is pending
        // is ignored.
        if (!AutoForward)
        {
            base.TurnLeft();
            AutoForward = true;
        }
        
    }

    public void RightForward()
    {
        if (IsMoving)
        {
            return;
        }
        if (!AutoForward)
        {
            base.TurnRight();
            AutoForward = true;
        }
    }

    public override void TurnRight()
    {
        if (IsMoving)
        {
            return;
        }

        base.TurnRight();
        GameManager.Instance.SendMessage(GameEvent.GAME_INFO_REFRESH_NORTH_ARROW);
    }

    /// <summary>
    /// Repeats the base step logic rather than calling it, adding the end of hiding and the rush
    /// effect.
    /// </summary>
    public override void MoveForward()
    {
        if (IsMoving)
        {
            return;
        }

        Maze maze = GameManager.Instance.Maze;
        int nextNodeIndex;
        if (maze.IsWalkable(Direction, CurrentNodeIndex, out nextNodeIndex))
        {
            IsMoving = true;
            // Taking a step always ends hiding, which also hides HideBox through the setter.
            IsHiding = false;
            CurrentNodeIndex = nextNodeIndex;

            mAudioSource.PlayOneShot(mFootstepSound);
            mAudioSource.pitch = IsRushing ? RunSpeed : WalkSpeed;
            mTargetPos = transform.localPosition + transform.forward;
            mMovedDistance = 0;
            CharacterAnimator.SetBool(IsRushing ? "run" : "walk", true);
            mMoveForwardCallback += () => { 
                CharacterAnimator.SetBool("walk", false);
                CharacterAnimator.SetBool("run", false);
            };
            SetRushEffectVisible(IsRushing);
        }
        else
        {
            // prevent character keep moving while two walls close together
            mKeepMoving = false;
            SetRushEffectVisible(false);
        }

        AutoForward = false;
    }

    /// <summary>
    /// Returns the clockwise angle, seen from above, from the facing to the enemy, in the range 0
    /// to under 360. For example, an enemy 90 degrees to the left gives 360 - 90 = 270.
    /// </summary>
    public float CalculateAngleWithEnemy(Enemy enemy)
    {
        Vector3 vEnemy = enemy.transform.position - transform.position;
        float angle = Vector3.Angle(transform.forward, vEnemy);

        float angleDir = AngleDir(transform.forward, vEnemy, transform.up);
        if (angleDir < 0)
        {
            angle = 360 - angle;
        }

        // Wraps 360, which appears when the unsigned angle is 0 but the side test returned -1,
        // back to 0.
        if (angle >= 360)
        {
            angle -= 360;
        }

        return angle;
    }

    /// <summary>
    /// The ray length comes from the enemy's DistanceToPlayer field and is not computed here. Only
    /// Obstacle-layer colliders count, and any hit hides the enemy.
    /// </summary>
    public bool IsEnemyVisible(Enemy enemy)
    {
        Vector3 origin = transform.position;
        Ray ray = new Ray(origin, enemy.transform.position - origin);
        int mask = 1 << LayerMask.NameToLayer("Obstacle");
        RaycastHit[] hits = Physics.RaycastAll(ray, enemy.DistanceToPlayer, mask);
        return hits.Length == 0;
    }

    /* Private */
    private float AngleDir(Vector3 forward, Vector3 targetDir, Vector3 up)
    {
        // The cross product dotted with up is positive for a target on the right. The method
        // returns 1 for the right side or for a value of zero, and -1 for the left.
        Vector3 rVec3 = Vector3.Cross(forward, targetDir);
        float val = Vector3.Dot(rVec3, up);
        if (val >= 0)
        {
            return 1;
        }

        return -1;
    }

    protected override void Update()
    {
        // While paused, the animator is disabled and all other updates are skipped.
        CharacterAnimator.enabled = GameManager.Instance.State != GameManager.GameState.PAUSE;
        if (GameManager.Instance.State == GameManager.GameState.PAUSE)
        {
            return;
        }

        // in case of transition between animation, the hide was might cancelled
        {
            int hash = CharacterAnimator.GetCurrentAnimatorStateInfo(0).nameHash;
            // Clears the hide flag once hide_on is entered; IsHiding itself stays true.
            if (hash == Animator.StringToHash("Base Layer.hide_on"))
            {
                CharacterAnimator.SetBool("hide", false);
            }
        }

        // HideBox appears only after the animator has reached the hide state while the character
        // is still hiding.
        if (CharacterAnimator.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base Layer.hide") && IsHiding)
        {
            if (HideBox != null)
            {
                HideBox.SetActive(true);
            }
        }

        if (!IsMoving)
        {
            return;
        }

        // Base Update, including its animator speed setting, runs only while a move or turn is in
        // progress.
        base.Update();

        // The action finished this frame. If base Update already chained an AutoForward step,
        // IsMoving is true again and this branch is skipped.
        if (!IsMoving)
        {
            if (mKeepMoving)
            {
                MoveForward();
            }
            else
            {
                SetRushEffectVisible(false);
            }
            return;
        }


    }

    private void KeepMoving()
    {
        mKeepMoving = true;
        // Starts the first step at once; Update chains the following steps.
        MoveForward();
    }

    private void StopMoving()
    {
        mKeepMoving = false;
    }

    private void SetRushEffectVisible(bool isVisible)
    {
        mSpeedParticle.SetActive(isVisible);
    }
}
