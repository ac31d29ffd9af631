using System.Collections.Generic;

namespace PathFinder
{
    /// <summary>
    /// A* search over the maze grid. Each step between unblocked neighbours costs 1, and the
    /// estimate is the Manhattan distance, so the first path found is a shortest one.
    /// </summary>
    public static class AStar
    {
        /// <summary>
        /// The direction of the first step from one node towards another, or DIRECTION_COUNT when
        /// there is no path or both are the same node.
        /// </summary>
        public static MovableDirection FindNextStepNode(Maze maze, int fromNodeIndex, int toNodeIndex)
        {
            if (fromNodeIndex == toNodeIndex)
            {
                return MovableDirection.DIRECTION_COUNT;
            }

            int nodeCount = maze.MazeWidth * maze.MazeHeight;
            int[] cost = new int[nodeCount];
            bool[] closed = new bool[nodeCount];
            // For every node reached, the first step of the path that reached it.
            MovableDirection[] firstStep = new MovableDirection[nodeCount];
            for (int i = 0; i < nodeCount; i++)
            {
                cost[i] = int.MaxValue;
            }

            List<int> open = new List<int>();
            cost[fromNodeIndex] = 0;
            open.Add(fromNodeIndex);
            while (open.Count > 0)
            {
                int best = 0;
                for (int i = 1; i < open.Count; i++)
                {
                    if (cost[open[i]] + Estimate(maze, open[i], toNodeIndex) < cost[open[best]] + Estimate(maze, open[best], toNodeIndex))
                    {
                        best = i;
                    }
                }
                int current = open[best];
                if (current == toNodeIndex)
                {
                    return firstStep[current];
                }
                open.RemoveAt(best);
                closed[current] = true;

                for (MovableDirection direction = MovableDirection.NORTH; direction < MovableDirection.DIRECTION_COUNT; direction++)
                {
                    int next;
                    if (!maze.IsWalkable(direction, current, out next) || closed[next])
                    {
                        continue;
                    }
                    if (cost[current] + 1 < cost[next])
                    {
                        if (cost[next] == int.MaxValue)
                        {
                            open.Add(next);
                        }
                        cost[next] = cost[current] + 1;
                        firstStep[next] = current == fromNodeIndex ? direction : firstStep[current];
                    }
                }
            }
            return MovableDirection.DIRECTION_COUNT;
        }

        private static int Estimate(Maze maze, int fromNodeIndex, int toNodeIndex)
        {
            int dx = fromNodeIndex % maze.MazeWidth - toNodeIndex % maze.MazeWidth;
            int dy = fromNodeIndex / maze.MazeWidth - toNodeIndex / maze.MazeWidth;
            return (dx < 0 ? -dx : dx) + (dy < 0 ? -dy : dy);
        }
    }
}
