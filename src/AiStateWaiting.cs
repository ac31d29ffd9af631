/*
 * Holds the enemy in this state until it stands still after more than five seconds have passed
 * since OnEnter, then returns IDLE.
 */
using UnityEngine;


public class AiStateWaiting : AiState
{
    private const float WAITING_TIME = 5.0f;

    private float mEnterTime;

    public AiStateWaiting(AiStateEnum stateName) : base(stateName) { }


    /* Public */
    public override void OnEnter(Enemy enemy, AiStateEnum previousState)
    {
        base.OnEnter(enemy, previousState);
        mEnterTime = Time.time;
    }

    public override AiStateEnum OnUpdate(Enemy enemy)
    {
        // A step or turn in progress keeps the state, even if the timer has already run out.
        if (enemy.IsMoving)
        {
            return StateName;
        }

        if (Time.time - mEnterTime > WAITING_TIME)
        {
            return AiStateEnum.IDLE;
        }

        return StateName;
    }

}
