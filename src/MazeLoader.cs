/*
 * Builds a grid maze under this object from a map texture by reading each pixel's alpha as a code:
 * 20 places a wall, 50 marks the start node, and 60 or more places an object. For those objects,
 * the tens value picks a prefab and factory, and the units digit gives its turn in 90-degree
 * steps. Start reads StageInfo, spawns the character, registers Reload for MAZE_RESTART and loads
 * the chosen stage. LoadMap clears old children, creates one Maze node per pixel, instantiates
 * floor, wall, top-view and object pieces, then lets Maze finish its data and broadcasts the start
 * events.
 */
using UnityEngine;
using System.Collections.Generic;
using RunForMoney;

/// <summary>
/// 解析地圖貼圖後生成實際地圖
/// </summary>
public class MazeLoader : MonoBehaviour
{
    /// <summary>
    /// Shared signature of the object factories. eulerAngle is the units digit of the pixel code
    /// times 90, and prefab is the name looked up in sPrefabs. LoadMap gives the returned object
    /// the Obstacle layer and a BoxCollider.
    /// </summary>
    private delegate GameObject CreateObject(Maze maze, int nodeIndex, Vector3 position, float eulerAngle, string prefab);

    // 地圖檔名
    private static Dictionary<int, string> sMapFiles;

    // 地圖物件名稱
    private static Dictionary<int, string> sPrefabs;

    // 各類地圖物件的物件工廠
    private Dictionary<int, CreateObject> mObjectFactory;

    // 故事模式地圖關卡
    private int mStage = 1;

    /// <summary>
    /// Fills both lookup tables once for the type, before any instance runs Start, so every
    /// MazeLoader shares them.
    /// </summary>
    static MazeLoader()
    {
        // Keys are stage numbers. LoadMap(int) throws KeyNotFoundException for any stage without
        // an entry, so valid stages here run from 1 to 6.
        sMapFiles = new Dictionary<int, string>{
            {1, "map1"},
            {2, "map2"},
            {3, "map3"},
            {4, "map4"},
            {5, "map5"},
            {6, "map6"}
        };

        /// <summary>
        /// 樹木 60-69
        /// 箱子 70-79
        ///
        /// 陷阱
        /// 2x2 100-109
        /// 2x3 110-119
        /// 3x3 120-129
        ///
        /// 冰柱
        /// 1x1 130-139
        /// 2x2 140-149
        /// 2x3 150-159
        /// 3x3 160-169
        ///
        /// 金銀財寶 170-179(服裝配件)
        ///
        /// 屋子
        /// 1x1 190-199
        /// 2x2 200-209
        /// 2x3 210-219
        /// 5x5 220-229
        /// </summary>
        sPrefabs = new Dictionary<int, string>{
            {60, "tree"},
            {70, "BOX"},
            {100, "2_2_space"},
            {110, "2_3_house"},
            {120, "3_3_house"},
            {130, "1_1_tree"},
            {140, "2_2_tree"},
            {150, "2_3_tree"},
            {160, "3_3_Greenhouse"},
            {170, "1_1_treasure"},
            {190, "1_1_jphouse"},
            {200, "2_2_jphouse"},
            {210, "2_3_jphouse"},
            {220, "5_5_jphouse"}
        };
    }

    void Start()
    {
        GameManager.Instance.SetFov();

        // The factory table must exist before any LoadMap call, since the scan dispatches every
        // object code through it.
        InitHouseFactory();
        // Reload rebuilds from mStage, so a restart keeps the current stage. OnDestroy removes
        // this registration.
        GameManager.Instance.RegisterEvent(GameEvent.MAZE_RESTART, this, Reload);

        GameObject obj = GameObject.Find("StageInfo");
        // Without a StageInfo object in the scene nothing is loaded: no character, no map and no
        // control panel.
        if( obj )
        {
            StageInfo stageInfo = obj.GetComponent<StageInfo>();
            mStage = stageInfo.SelectedStage;

            LoadPlayer(stageInfo);
            LoadMap(mStage);

            GameManager.Instance.ControlSetting = stageInfo.SelectedControl;
            if( stageInfo.SelectedControl == StageInfo.ControlSetting.BUTTON )
            {
                UIManager.Instance.ShowPanel("PanelMazeControlOld", "AnchorBottom");
            }
            else
            {
                UIManager.Instance.ShowPanel("PanelMazeControlNew", "AnchorBottom");
            }
        }
    }

    /// <summary>
    /// 角色
    /// </summary>
    /// <param name="info"></param>
    void LoadPlayer(StageInfo info)
    {
        // The character is instantiated with no parent, so ClearMap, which destroys only this
        // object's children, leaves it in place across map reloads.
        GameObject player = GameObject.Instantiate(Resources.Load("Prefabs/Character/" + (info.IsMaleChosen ? "Male" : "Female"))) as GameObject;
    }

    void OnDestroy()
    {
        // Pairs with the registration in Start, so a destroyed loader no longer receives restart
        // events.
        GameManager.Instance.UnRegisterEvent(GameEvent.MAZE_RESTART, this);
    }

    void Reload()
    {
        // Rebuilds the current stage; LoadMap clears what the previous build left under this
        // object first.
        LoadMap(mStage);
    }

    /// <summary>
    /// 下一關
    /// </summary>
    void NextStage()
    {
        // Wraps past the last stage back to 1: with a count of 6, stage 6 advances to 1. The
        // resulting stage must still be a key in sMapFiles.
        mStage++;
        if( mStage > GameDefine.TOTAL_STAGE_COUNT )
        {
            mStage = 1;
        }
        LoadMap(mStage);
    }

    public void LoadMapTest(int mapId)
    {
        // Loads a texture by a name built from the id, bypassing sMapFiles. mStage is left
        // unchanged, so maze.StageId and later reloads stay on the current stage.
        LoadMap("Map" + mapId);
    }

    /// <summary>
    /// 依據關卡 ID 來依序載入地圖
    /// </summary>
    /// <param name="mapId"></param>
    public void LoadMap(int mapId)
    {
        // Only the texture name comes from mapId; maze.StageId and Reload keep using mStage.
        string mapName = sMapFiles[mapId];
        LoadMap(mapName);
    }

    /// <summary>
    /// 依據地圖貼圖的顏色來建構地圖
    /// </summary>
    /// <param name="mapName"></param>
    public void LoadMap(string mapName)
    {
        // Clearing first keeps repeated builds, such as on MAZE_RESTART, from stacking pieces on
        // top of each other.
        ClearMap();

        int nodeIndex = 0;
        Maze maze = GetComponent<Maze>();
        maze.Clear();
        maze.StageId = mStage;

        GameObject wallPrefab = null;
        GameObject floorPrefab = null;
        // The Maze component's Style picks the wall and floor set; a style outside these four
        // cases leaves both prefabs null.
        switch( maze.Style )
        {
            case Maze.MazeStyle.RUN_FOR_MONEY:
                wallPrefab = Resources.Load("Prefabs/Map/Wall_Snow") as GameObject;
                floorPrefab = Resources.Load("Prefabs/Map/Floor_Snow") as GameObject;
                break;
            case Maze.MazeStyle.FOREST:
                wallPrefab = Resources.Load("Prefabs/Map/Wall_Forest") as GameObject;
                floorPrefab = Resources.Load("Prefabs/Map/Floor_Forest") as GameObject;
                break;
            case Maze.MazeStyle.JP:
                wallPrefab = Resources.Load("Prefabs/Map/Wall_Bamboo") as GameObject;
                floorPrefab = Resources.Load("Prefabs/Map/Floor_JP") as GameObject;
                break;
            case Maze.MazeStyle.CONCRETE:
                wallPrefab = Resources.Load("Prefabs/Map/Wall_Concrete") as GameObject;
                floorPrefab = Resources.Load("Prefabs/Map/Floor_Concrete") as GameObject;
                break;
        }
        // The top-view pieces are the same for every style.
        GameObject topViewWallPrefab = Resources.Load("Prefabs/Map/TopViewWall") as GameObject;
        GameObject topViewFloorPrefab = Resources.Load("Prefabs/Map/TopViewFloor") as GameObject;

        GameObject wall = null;
        GameObject floor = null;
        GameObject topViewWall = null;
        GameObject topViewFloor = null;

        Vector3 position = Vector3.zero;
        // GetPixel needs the texture imported as readable. Its width and height become the grid
        // size, so the node count is their product.
        Texture2D map = Resources.Load("Textures/Maps/" + mapName) as Texture2D;
        maze.MazeWidth = map.width;
        maze.MazeHeight = map.height;
        // All nodes must exist before the scan, because factories block nodes in rows the scan has
        // not reached yet.
        InitNodes(maze, map.width, map.height);

        Maze.Node node = null;
        // Scans in the same row-major order InitNodes used, so nodeIndex equals y * width + x; for
        // a 30-pixel-wide map, pixel (4, 2) is node 64. Texture row y is placed at z = -y.
        for( int y = 0; y < map.height; ++y )
        {
            // Alpha is a 0 to 1 float, and scaling by 255 and rounding recovers the byte code:
            // 0.443 × 255 ≈ 112.97 gives 113.
            for( int x = 0; x < map.width; ++x )
            {
                // 從貼圖中讀取該點的 Alpha 值
                // 取得 Pixel 屬性值
                int pixelProp = (int) Mathf.Round(map.GetPixel(x, y).a * 255);

                // 都要先產地板
                floor = GameObject.Instantiate(floorPrefab) as GameObject;
                // The position is set before the parent, so it acts as a world position, which
                // assigning the parent keeps. Floors sit one unit below the object layer at y = 0.
                floor.transform.localPosition = new Vector3(x, -1, -y);
                floor.transform.parent = transform;
                floor.name = "Floor";

                // 上帝視角地板
                topViewFloor = GameObject.Instantiate(topViewFloorPrefab) as GameObject;
                topViewFloor.transform.localPosition = new Vector3(x, -1, -y);
                topViewFloor.transform.parent = transform;
                topViewFloor.name = "TopViewFloor";

                // 其他就依編號區分
                position = new Vector3(x, 0, -y);
                // Read after earlier factories may already have blocked this cell as part of a
                // larger footprint.
                node = maze.Nodes[nodeIndex];

                // A cell already covered by an earlier object's footprint spawns nothing. Only the
                // footprint's first cell in scan order, its lowest x and y, carries the code that
                // places the object.
                if( pixelProp >= 60 )
                {
                    if( !node.IsBlocked )
                    {
                        // 取得物件 ID
                        int id = (pixelProp / 10) * 10;
                        // Code 113 gives id 110, prefab 2_3_house and Create23House, turned 270
                        // degrees. A tens value missing from sPrefabs, such as 80 or 250, throws
                        // KeyNotFoundException.
                        string prefab = sPrefabs[id];
                        GameObject item = mObjectFactory[id].Invoke(maze, nodeIndex, position, (pixelProp % 10) * 90, prefab);
                        // Every object, blocking or not, becomes an obstacle with a collider added
                        // on top of whatever the prefab carries.
                        item.layer = LayerMask.NameToLayer("Obstacle");
                        item.AddComponent<BoxCollider>();
                    }
                }
                else if( pixelProp == 20 )
                {
                    // This branch does not check IsBlocked, so a wall is placed even on a cell an
                    // object already covers.
                    wall = GameObject.Instantiate(wallPrefab) as GameObject;
                    wall.transform.localPosition = position;
                    wall.transform.parent = transform;
                    wall.name = "Wall";
                    wall.layer = LayerMask.NameToLayer("Obstacle");
                    wall.AddComponent<BoxCollider>();
                    node.IsBlocked = true;
                }
                else if( pixelProp == 50 )
                {
                    // With several 50 pixels, the last one in scan order wins. Codes below 60
                    // other than 20 and 50 leave only the floor.
                    maze.StartNodeIndex = nodeIndex;
                }

                // 牆或有物件的節點在上帝視角要特別呈現
                if( node.IsBlocked )
                {
                    // Any blocked cell, whether wall or object footprint, gets a top-view wall
                    // over its top-view floor. CreateItem cells stay unblocked and get none.
                    topViewWall = GameObject.Instantiate(topViewWallPrefab) as GameObject;
                    topViewWall.transform.localPosition = position;
                    topViewWall.transform.parent = transform;
                    topViewWall.name = "TopViewWall";
                }
                nodeIndex++;
            }
        }

        // Runs only after every node's blocked state and StartNodeIndex are final.
        maze.InitMazeData();

        // Shown first, so the info reset that the player's InitPosition sends reaches the panels.
        RunForMoney.UIManager.Instance.ShowPanel("PanelInGameInfo", "AnchorTop");

        GameManager.Instance.SendMessage(GameEvent.CHARACTER_INIT_POSITION);
        GameManager.Instance.SendMessage(GameEvent.PRE_GAME_SHOW);
    }

    /// <summary>
    /// Adds width × height unblocked nodes with index y * width + x at (x, 0, -y), matching the
    /// positions LoadMap uses.
    /// </summary>
    void InitNodes(Maze maze, int width, int height)
    {
        int nodeIndex = 0;
        Vector3 position = Vector3.zero;
        for( int y = 0; y < height; ++y )
        {
            for( int x = 0; x < width; ++x )
            {
                position = new Vector3(x, 0, -y);
                maze.AddNode(nodeIndex, position, false);
                nodeIndex++;
            }
        }
    }

    /// <summary>
    /// Single-cell blocker used for codes 60, 130 and 190. y = -0.5 sets its height, and Rotate
    /// turns it about its own up axis after parenting.
    /// </summary>
    GameObject CreateTree(Maze maze, int nodeIndex, Vector3 position, float eulerAngle, string prefab)
    {
        GameObject tree = GameObject.Instantiate(Resources.Load("Prefabs/Map/" + prefab)) as GameObject;
        position.y = -0.5f;
        maze.Nodes[nodeIndex].IsBlocked = true;

        tree.transform.localPosition = position;
        tree.transform.parent = transform;
        tree.transform.Rotate(Vector3.up, eulerAngle);

        return tree;
    }

    /// <summary>
    /// 建立一個陷阱對應的刷新點
    /// </summary>
    /// <param name="maze"></param>
    /// <param name="nodeIndex"></param>
    /// <param name="position"></param>
    /// <param name="eulerAngle"></param>
    /// <param name="prefab"></param>
    /// <returns></returns>
    GameObject CreateBox(Maze maze, int nodeIndex, Vector3 position, float eulerAngle, string prefab)
    {
        // Blocks its own cell and registers a SpawnSpot on the neighbour it faces, so the prefab
        // must carry a SpawnSpot component.
        GameObject spawnSpotMarker = GameObject.Instantiate(Resources.Load("Prefabs/Map/" + prefab)) as GameObject;
        position.y = -0.5f;
        maze.Nodes[nodeIndex].IsBlocked = true;

        spawnSpotMarker.transform.localPosition = position;
        spawnSpotMarker.transform.parent = transform;
        spawnSpotMarker.transform.Rotate(Vector3.up, eulerAngle);

        SpawnSpot spot = spawnSpotMarker.GetComponent<SpawnSpot>();
        // Direction is the turn count: units digit 1 gives 90 degrees and enum value 1. The
        // neighbour steps by 1 along x or by MazeWidth between rows; for width 20, node 45 facing
        // SOUTH gives 65. Other values leave NodeIndex unset.
        spot.Direction = (MovableDirection) (int) Mathf.Round(eulerAngle / 90);
        switch( spot.Direction )
        {
            case MovableDirection.EAST:
                spot.NodeIndex = nodeIndex + 1;
                break;
            case MovableDirection.WEST:
                spot.NodeIndex = nodeIndex - 1;
                break;
            case MovableDirection.SOUTH:
                spot.NodeIndex = nodeIndex + maze.MazeWidth;
                break;
            case MovableDirection.NORTH:
                spot.NodeIndex = nodeIndex - maze.MazeWidth;
                break;
            default:
                break;
        }
        // The spawn point is one unit along the marker's rotated forward axis, lowered back to the
        // object layer at y = 0.
        spot.SpawnPosition = position + spawnSpotMarker.transform.forward;
        spot.SpawnPosition.y = 0;
        maze.SpawnSpots.Add(spot);

        return spawnSpotMarker;
    }

    /// <summary>
    /// Covers a 2 × 2 block starting at its cell: i, i + 1, i + W and i + W + 1, e.g. 45, 46, 65
    /// and 66 for width 20. The half-unit shifts centre the prefab on that block. No bounds check
    /// is made, so the block must fit inside the map.
    /// </summary>
    GameObject Create22Space(Maze maze, int nodeIndex, Vector3 position, float eulerAngle, string prefab)
    {
        GameObject space = GameObject.Instantiate(Resources.Load("Prefabs/Map/" + prefab)) as GameObject;
        position.x += 0.5f;
        position.y = -0.5f;
        position.z -= 0.5f;
        maze.Nodes[nodeIndex].IsBlocked = true;
        maze.Nodes[nodeIndex + 1].IsBlocked = true;
        maze.Nodes[nodeIndex + maze.MazeWidth].IsBlocked = true;
        maze.Nodes[nodeIndex + maze.MazeWidth + 1].IsBlocked = true;

        space.transform.localPosition = position;
        space.transform.parent = transform;
        space.transform.Rotate(Vector3.up, eulerAngle);

        return space;
    }

    /// <summary>
    /// Rounded angles 0 or 180 (units digit 0 or 2) lie 3 cells along x and 2 rows deep, centred
    /// one unit over and half a row down. Any other angle, including 360 and above, uses the
    /// 2-wide, 3-row layout, centred half a unit over and one row down.
    /// </summary>
    GameObject Create23House(Maze maze, int nodeIndex, Vector3 position, float eulerAngle, string prefab)
    {
        GameObject house = GameObject.Instantiate(Resources.Load("Prefabs/Map/" + prefab)) as GameObject;
        if( Mathf.Round(eulerAngle) == 0 || Mathf.Round(eulerAngle) == 180 )
        {
            position.x += 1;
            position.y = -0.5f;
            position.z -= 0.5f;
            maze.Nodes[nodeIndex].IsBlocked = true;
            maze.Nodes[nodeIndex + 1].IsBlocked = true;
            maze.Nodes[nodeIndex + 2].IsBlocked = true;
            maze.Nodes[nodeIndex + maze.MazeWidth].IsBlocked = true;
            maze.Nodes[nodeIndex + maze.MazeWidth + 1].IsBlocked = true;
            maze.Nodes[nodeIndex + maze.MazeWidth + 2].IsBlocked = true;
        }
        else
        {
            position.x += 0.5f;
            position.y = -0.5f;
            position.z -= 1;
            maze.Nodes[nodeIndex].IsBlocked = true;
            maze.Nodes[nodeIndex + 1].IsBlocked = true;
            maze.Nodes[nodeIndex + maze.MazeWidth].IsBlocked = true;
            maze.Nodes[nodeIndex + maze.MazeWidth + 1].IsBlocked = true;
            maze.Nodes[nodeIndex + maze.MazeWidth * 2].IsBlocked = true;
            maze.Nodes[nodeIndex + maze.MazeWidth * 2 + 1].IsBlocked = true;
        }

        house.transform.localPosition = position;
        house.transform.parent = transform;
        house.transform.Rotate(Vector3.up, eulerAngle);

        return house;
    }

    /// <summary>
    /// Blocks the 3 × 3 block starting at its cell, with rows i, i + W and i + 2W each three cells
    /// wide. The prefab is centred one unit along x and one row down.
    /// </summary>
    GameObject Create33House(Maze maze, int nodeIndex, Vector3 position, float eulerAngle, string prefab)
    {
        GameObject house = GameObject.Instantiate(Resources.Load("Prefabs/Map/" + prefab)) as GameObject;
        position.x += 1;
        position.y = -0.5f;
        position.z -= 1;
        maze.Nodes[nodeIndex].IsBlocked = true;
        maze.Nodes[nodeIndex + 1].IsBlocked = true;
        maze.Nodes[nodeIndex + 2].IsBlocked = true;
        maze.Nodes[nodeIndex + maze.MazeWidth].IsBlocked = true;
        maze.Nodes[nodeIndex + maze.MazeWidth + 1].IsBlocked = true;
        maze.Nodes[nodeIndex + maze.MazeWidth + 2].IsBlocked = true;
        maze.Nodes[nodeIndex + maze.MazeWidth * 2].IsBlocked = true;
        maze.Nodes[nodeIndex + maze.MazeWidth * 2 + 1].IsBlocked = true;
        maze.Nodes[nodeIndex + maze.MazeWidth * 2 + 2].IsBlocked = true;

        house.transform.localPosition = position;
        house.transform.parent = transform;
        house.transform.Rotate(Vector3.up, eulerAngle);

        return house;
    }

    /// <summary>
    /// Same pattern at 5 × 5: 25 nodes from i to i + 4W + 4, centred two units along each axis. For
    /// width 20 and i = 0 the block ends at node 84.
    /// </summary>
    GameObject Create55House(Maze maze, int nodeIndex, Vector3 position, float eulerAngle, string prefab)
    {
        GameObject house = GameObject.Instantiate(Resources.Load("Prefabs/Map/" + prefab)) as GameObject;
        position.x += 2;
        position.y = -0.5f;
        position.z -= 2;
        maze.Nodes[nodeIndex].IsBlocked = true;
        maze.Nodes[nodeIndex + 1].IsBlocked = true;
        maze.Nodes[nodeIndex + 2].IsBlocked = true;
        maze.Nodes[nodeIndex + 3].IsBlocked = true;
        maze.Nodes[nodeIndex + 4].IsBlocked = true;
        maze.Nodes[nodeIndex + maze.MazeWidth].IsBlocked = true;
        maze.Nodes[nodeIndex + maze.MazeWidth + 1].IsBlocked = true;
        maze.Nodes[nodeIndex + maze.MazeWidth + 2].IsBlocked = true;
        maze.Nodes[nodeIndex + maze.MazeWidth + 3].IsBlocked = true;
        maze.Nodes[nodeIndex + maze.MazeWidth + 4].IsBlocked = true;
        maze.Nodes[nodeIndex + maze.MazeWidth * 2].IsBlocked = true;
        maze.Nodes[nodeIndex + maze.MazeWidth * 2 + 1].IsBlocked = true;
        maze.Nodes[nodeIndex + maze.MazeWidth * 2 + 2].IsBlocked = true;
        maze.Nodes[nodeIndex + maze.MazeWidth * 2 + 3].IsBlocked = true;
        maze.Nodes[nodeIndex + maze.MazeWidth * 2 + 4].IsBlocked = true;
        maze.Nodes[nodeIndex + maze.MazeWidth * 3].IsBlocked = true;
        maze.Nodes[nodeIndex + maze.MazeWidth * 3 + 1].IsBlocked = true;
        maze.Nodes[nodeIndex + maze.MazeWidth * 3 + 2].IsBlocked = true;
        maze.Nodes[nodeIndex + maze.MazeWidth * 3 + 3].IsBlocked = true;
        maze.Nodes[nodeIndex + maze.MazeWidth * 3 + 4].IsBlocked = true;
        maze.Nodes[nodeIndex + maze.MazeWidth * 4].IsBlocked = true;
        maze.Nodes[nodeIndex + maze.MazeWidth * 4 + 1].IsBlocked = true;
        maze.Nodes[nodeIndex + maze.MazeWidth * 4 + 2].IsBlocked = true;
        maze.Nodes[nodeIndex + maze.MazeWidth * 4 + 3].IsBlocked = true;
        maze.Nodes[nodeIndex + maze.MazeWidth * 4 + 4].IsBlocked = true;

        house.transform.localPosition = position;
        house.transform.parent = transform;
        house.transform.Rotate(Vector3.up, eulerAngle);

        return house;
    }

    /// <summary>
    /// Places a treasure without blocking its node, so the node grid treats it as open and no
    /// top-view wall is drawn; it is not rotated.
    /// </summary>
    GameObject CreateItem(Maze maze, int nodeIndex, Vector3 position, float eulerAngle, string prefab)
    {
        GameObject item = GameObject.Instantiate(Resources.Load("Prefabs/Map/" + prefab)) as GameObject;
        position.y = -0.5f;
        item.transform.localPosition = position;
        item.transform.parent = transform;

        return item;
    }


    void InitHouseFactory()
    {
        // Keys match the tens ids of sPrefabs. Several ids share one factory and differ only in
        // the prefab name passed in.
        mObjectFactory = new Dictionary<int, CreateObject>{
            {60, CreateTree},
            {70, CreateBox},
            {100, Create22Space},
            {110, Create23House},
            {120, Create33House},
            {130, CreateTree},
            {140, Create22Space},
            {150, Create23House},
            {160, Create33House},
            {170, CreateItem},
            {171, CreateItem},
            {172, CreateItem},
            {190, CreateTree},
            {200, Create22Space},
            {210, Create23House},
            {220, Create55House}
        };
    }

    void ClearMap()
    {
        // Destroys every child of this object, which holds all pieces LoadMap builds. Destroying
        // while iterating works because Destroy only takes effect at the end of the frame.
        foreach( Transform obj in this.transform )
        {
            Destroy(obj.gameObject);
        }
    }
}
