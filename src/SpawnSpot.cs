using UnityEngine;

/// <summary>
/// Sits on a spawn box. MazeLoader sets where a hunter comes out; EnemyManager opens the box
/// before the hunter appears.
/// </summary>
public class SpawnSpot : MonoBehaviour
{
    public MovableDirection Direction;
    public int NodeIndex;
    public Vector3 SpawnPosition;

    /// <summary>
    /// Plays the box's opening animation.
    /// </summary>
    public void Open()
    {
        animation.Play();
    }
}
