/*
 * An enemy that moves on the same maze grid as the player. It is placed from a spawn spot by Init.
 * IsTargetVisible sees the player only when the player is not hiding, lies inside a triangular
 * view area, and is not behind an obstacle. IsTargetCaught compares collider bounds. Warning
 * drives a lock-on indicator, sound and animation, whose warning flag Update clears once that
 * state is reached. Unlike the player, the base Update runs every unpaused frame.
 */
using UnityEngine;
using RunForMoney;

public class Enemy : BaseCharacter
{
    public int MovingTarget { get; set; }

    public GameObject WarningObj;

    public float DistanceToPlayer;

    public void Init(SpawnSpot spawnSpot)
    {
        Direction = spawnSpot.Direction;
        transform.localPosition = spawnSpot.SpawnPosition;
        transform.localEulerAngles = new Vector3(0, 90 * (int)Direction, 0);
        CurrentNodeIndex = spawnSpot.NodeIndex;
    }

    private float CrossProduct(Vector2 v1, Vector2 v2)
    {
        return v1.x * v2.y - v1.y * v2.x;
    }

    public bool IsTargetVisible()
    {
        if (GameManager.Instance.Character.IsHiding)
        {
            return false;
        }

        Vector3 rTargetPos = GameManager.Instance.Character.transform.position;
        Vector3 rLookAheadPos = transform.position + transform.forward * 6.1f;
        // Forward crossed with up points to the enemy's left. So rLookAsidePos1 lies 3.1 units to
        // the right and rLookAsidePos2 to the left, both half a unit behind.
        Vector3 rNormal = Vector3.Cross(transform.forward, transform.up);
        Vector3 rLookAsidePos1 = transform.position - transform.forward*0.5f + rNormal * -3.1f;
        Vector3 rLookAsidePos2 = transform.position - transform.forward*0.5f + rNormal * 3.1f;

        // These are vectors on the XZ plane from the apex ahead and from the two side corners to
        // the target.
        Vector2 v1 = new Vector2(rTargetPos.x - rLookAheadPos.x, rTargetPos.z - rLookAheadPos.z);
        Vector2 v2 = new Vector2(rTargetPos.x - rLookAsidePos1.x, rTargetPos.z - rLookAsidePos1.z);
        Vector2 v3 = new Vector2(rTargetPos.x - rLookAsidePos2.x, rTargetPos.z - rLookAsidePos2.z);

        float cross12 = CrossProduct(v1, v2);
        float cross23 = CrossProduct(v2, v3);
        float cross31 = CrossProduct(v3, v1);

        // All three cross products are non-positive only inside the triangle. For example, an
        // enemy at the origin facing +z with the target 1 unit ahead gives -15.81, -9.3 and
        // -15.81.
        if (cross12 <= 0 && cross23 <= 0 && cross31 <= 0)
        {
            Ray ray = new Ray(transform.position, rTargetPos - transform.position);
            int mask = 1 << LayerMask.NameToLayer("Obstacle");
            // Casts only as far as the DistanceToPlayer field and only against Obstacle-layer
            // colliders; any hit blocks sight.
            RaycastHit[] hits = Physics.RaycastAll(ray, DistanceToPlayer, mask);
            return hits.Length == 0;
        }
        else
        {
            return false;
        }
    }

    public bool IsTargetCaught()
    {
        // Compares axis-aligned bounding boxes, so corners near each other can count as a catch.
        return collider.bounds.Intersects(GameManager.Instance.Character.collider.bounds);
    }

    private void CheckMinAndMax(Vector3 point, ref float minX, ref float maxX, ref float minZ, ref float maxZ)
    {
        if (point.x < minX)
        {
            minX = point.x;
        }
        if (point.x > maxX)
        {
            maxX = point.x;
        }
        if (point.z < minZ)
        {
            minZ = point.z;
        }
        if (point.z > maxZ)
        {
            maxZ = point.z;
        }
    }

    public void Warning(bool isWarning)
    {
        // Plays the lock_on sound only when the warning turns on. Turning it off only sets
        // warning_off.
        WarningObj.SetActive(isWarning);

        if (isWarning)
        {
            AudioPlayer.Instance.PlayAudio("lock_on");
            CharacterAnimator.SetBool("warning", true);
            CharacterAnimator.SetBool("warning_off", false);
        }
        else
        {
            CharacterAnimator.SetBool("warning_off", true);
        }
    }

    protected override void Update()
    {
        CharacterAnimator.enabled = GameManager.Instance.State != GameManager.GameState.PAUSE;
        if (GameManager.Instance.State == GameManager.GameState.PAUSE)
        {
            return;
        }

        if (CharacterAnimator.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base Layer.warning"))
        {
            // Clearing the flag once the warning state is entered makes it act like a one-shot
            // trigger.
            CharacterAnimator.SetBool("warning", false);
        }

        base.Update();
    }
}
