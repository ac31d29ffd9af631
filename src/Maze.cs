using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The grid that MazeLoader fills: one node per map pixel, indexed y * MazeWidth + x.
/// </summary>
public class Maze : MonoBehaviour
{
    /// <summary>
    /// Chooses the wall and floor prefabs MazeLoader builds with.
    /// </summary>
    public enum MazeStyle
    {
        RUN_FOR_MONEY,
        FOREST,
        JP,
        CONCRETE
    }

    public class Node
    {
        public Vector3 Position;
        public bool IsBlocked;

        public Node(Vector3 position, bool isBlocked)
        {
            Position = position;
            IsBlocked = isBlocked;
        }
    }

    private static System.Random sRandom = new System.Random();

    public MazeStyle Style = MazeStyle.RUN_FOR_MONEY;

    public Dictionary<int, Node> Nodes = new Dictionary<int, Node>();
    public List<SpawnSpot> SpawnSpots = new List<SpawnSpot>();

    public int StageId { get; set; }
    public int MazeWidth { get; set; }
    public int MazeHeight { get; set; }
    public int StartNodeIndex { get; set; }

    public Node StartNode
    {
        get { return Nodes[StartNodeIndex]; }
    }

    // Indices of the unblocked nodes, filled by InitMazeData.
    private List<int> mMovableNodes = new List<int>();

    public void Clear()
    {
        Nodes.Clear();
        SpawnSpots.Clear();
        mMovableNodes.Clear();
    }

    public void AddNode(int nodeIndex, Vector3 position, bool isBlocked)
    {
        Nodes.Add(nodeIndex, new Node(position, isBlocked));
    }

    /// <summary>
    /// Called once every node's blocked state is final.
    /// </summary>
    public void InitMazeData()
    {
        mMovableNodes.Clear();
        foreach( KeyValuePair<int, Node> pair in Nodes )
        {
            if( !pair.Value.IsBlocked )
            {
                mMovableNodes.Add(pair.Key);
            }
        }
    }

    /// <summary>
    /// True when the neighbour of nodeIndex in that direction is inside the map and not blocked;
    /// stepping off a row's end does not wrap onto the next row.
    /// </summary>
    public bool IsWalkable(MovableDirection direction, int nodeIndex, out int nextNodeIndex)
    {
        int x = nodeIndex % MazeWidth;
        int y = nodeIndex / MazeWidth;
        switch( direction )
        {
            case MovableDirection.NORTH:
                y--;
                break;
            case MovableDirection.EAST:
                x++;
                break;
            case MovableDirection.SOUTH:
                y++;
                break;
            case MovableDirection.WEST:
                x--;
                break;
            default:
                nextNodeIndex = -1;
                return false;
        }

        if( x < 0 || x >= MazeWidth || y < 0 || y >= MazeHeight )
        {
            nextNodeIndex = -1;
            return false;
        }
        nextNodeIndex = y * MazeWidth + x;
        return !Nodes[nextNodeIndex].IsBlocked;
    }

    /// <summary>
    /// Any unblocked node, chosen at random.
    /// </summary>
    public int GetRandomMovableNode()
    {
        return mMovableNodes[sRandom.Next(mMovableNodes.Count)];
    }
}
