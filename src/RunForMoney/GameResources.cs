using UnityEngine;
using System;
using System.Collections.Generic;

namespace RunForMoney
{
    /// <summary>
    /// The project's resource table: what the Resources folder would hold, one recipe per path the
    /// code loads. Prefabs keep only the components and named children the code looks up or wires;
    /// art is left blank. Unknown paths give null, as Resources.Load does.
    /// </summary>
    public class GameResources
    {
        // Clip names passed to AudioPlayer, plus the footstep BaseCharacter loads itself.
        private static readonly string[] sSounds = {
            "button", "electricity", "countdown", "clock_tick", "lock_on", "bgm_chasing",
            "speed_up", "hide", "warning", "result_success", "arrested", "footstep"
        };

        // Walls, floors, top-view pieces and every model MazeLoader's sPrefabs names; the spawn box
        // is built apart because it carries a SpawnSpot.
        private static readonly string[] sMapPieces = {
            "Wall_Snow", "Floor_Snow", "Wall_Forest", "Floor_Forest", "Wall_Bamboo", "Floor_JP",
            "Wall_Concrete", "Floor_Concrete", "TopViewWall", "TopViewFloor",
            "tree", "2_2_space", "2_3_house", "3_3_house", "1_1_tree", "2_2_tree", "2_3_tree",
            "3_3_Greenhouse", "1_1_treasure", "1_1_jphouse", "2_2_jphouse", "2_3_jphouse", "5_5_jphouse"
        };

        /// <summary>
        /// Map cell letters and the pixel alpha values MazeLoader reads from them. A multi-cell object
        /// paints its whole footprint with its letter; only the top-left cell builds it.
        /// </summary>
        private static readonly Dictionary<char, int> sMapCells = new Dictionary<char, int>{
            {'.', 0},
            {'#', 20},
            {'@', 50},
            {'T', 60},      // tree
            {'^', 70},      // spawn box opening north
            {'>', 71},      // east
            {'v', 72},      // south
            {'<', 73},      // west
            {'A', 100},     // 2x2 space
            {'B', 110},     // 2x3 house, 3 wide and 2 high
            {'b', 111},     // 2x3 house turned, 2 wide and 3 high
            {'C', 120},     // 3x3 house
            {'t', 130},     // 1x1 tree
            {'D', 140},     // 2x2 tree
            {'E', 150},     // 2x3 tree, 3 wide
            {'e', 151},     // 2x3 tree, 2 wide
            {'F', 160},     // 3x3 greenhouse
            {'$', 170},     // treasure
            {'j', 190},     // 1x1 jp house
            {'G', 200},     // 2x2 jp house
            {'H', 210},     // 2x3 jp house, 3 wide
            {'h', 211},     // 2x3 jp house, 2 wide
            {'J', 220}      // 5x5 jp house
        };

        /// <summary>
        /// Stage maps, north row first; the row index is the texture's y.
        /// </summary>
        private static readonly Dictionary<string, string[]> sMaps = new Dictionary<string, string[]>{
            {"map1", new string[] {
                "###########",
                "#.....#..v#",
                "#.TT..#...#",
                "#.....#.#.#",
                "###.###.#.#",
                "#.......#.#",
                "#.AA.#$...#",
                "#.AA.#.####",
                "#....#....#",
                "#..@......#",
                "###########"}},
            {"map2", new string[] {
                "###########",
                "#>....#...#",
                "#.BBB.#.bb#",
                "#.BBB...bb#",
                "#.....#.bb#",
                "###.###...#",
                "#...t...#.#",
                "#.#####.#.#",
                "#.........#",
                "#..t..@.t.#",
                "###########"}},
            {"map3", new string[] {
                "###########",
                "#v...#...<#",
                "#....#....#",
                "#.CCC..DD.#",
                "#.CCC#.DD.#",
                "#.CCC#....#",
                "#....###.##",
                "##.#.....T#",
                "#..#.$.#..#",
                "#....@....#",
                "###########"}},
            {"map4", new string[] {
                "#############",
                "#>.....#...v#",
                "#.EEE..#....#",
                "#.EEE....ee.#",
                "#.....#.#ee.#",
                "###.###.#ee.#",
                "#.......#...#",
                "#.FFF.#.##.##",
                "#.FFF.$.....#",
                "#.FFF.#.T.T.#",
                "#...........#",
                "#.T...@..t..#",
                "#############"}},
            {"map5", new string[] {
                "#############",
                "#v....#....<#",
                "#.....#.....#",
                "#.GG..j..hh.#",
                "#.GG.....hh.#",
                "#...##.#.hh.#",
                "#.#.........#",
                "#.#.HHH.#.#.#",
                "#...HHH.#...#",
                "#.j.....$.j.#",
                "##.#.#.####.#",
                "#.....@.....#",
                "#############"}},
            {"map6", new string[] {
                "#############",
                "#v.........<#",
                "#...........#",
                "#..JJJJJ.T..#",
                "#..JJJJJ....#",
                "#..JJJJJ.GG.#",
                "#>.JJJJJ.GG.#",
                "#..JJJJJ....#",
                "#.........$.#",
                "#.T..##..#..#",
                "#.......#...#",
                "#.....@.....#",
                "#############"}}
        };

        /// <summary>
        /// The string table, one "KEY = value" a line.
        /// </summary>
        private const string ENGLISH =
            "GAME_RUSH_BUTTON = Rush\n" +
            "GAME_HIDE_BUTTON = Hide\n" +
            "GAME_COOLDOWN_INFO = Ready in {0}s\n" +
            "COPYRIGHT_TITLE = Copyright\n" +
            "COPYRIGHT_DESC = {0} uses names and characters under licence; all rights stay with their owners.\n" +
            "APP_NAME_IOS = Maze Chase\n" +
            "APP_NAME_ANDROID = Maze Chase\n";

        public static UnityEngine.Object Load(string path)
        {
            switch( path )
            {
                case "UIPrefabs/PanelInGameInfo": return InGameInfoPanel();
                case "UIPrefabs/PanelInGameInfoCenter": return Root<GameInfoPanelCenter>("PanelInGameInfoCenter").gameObject;
                case "UIPrefabs/PanelInGameInfoBottom": return InGameInfoBottomPanel();
                case "UIPrefabs/PanelInGameInfoTopRight": return InGameInfoTopRightPanel();
                case "UIPrefabs/PanelCutScene": return CutScenePanel();
                case "UIPrefabs/PanelMazeControlOld": return MazeControlPanel("PanelMazeControlOld", false);
                case "UIPrefabs/PanelMazeControlNew": return MazeControlPanel("PanelMazeControlNew", true);
                case "UIPrefabs/DepthMaskCameraOld": return DepthMaskCamera("DepthMaskCameraOld");
                case "UIPrefabs/DepthMaskCameraNew": return DepthMaskCamera("DepthMaskCameraNew");
                case "UIPrefabs/PausePanel": return PausePanel();
                case "UIPrefabs/TutorialPage": return TutorialPanel();
                case "UIPrefabs/Tutorial/Page1": return TutorialPageView("Page1");
                case "UIPrefabs/Tutorial/Page1_1": return TutorialPageView("Page1_1");
                case "UIPrefabs/Tutorial/Page2": return TutorialPageView("Page2");
                case "UIPrefabs/Tutorial/Page3": return TutorialPageView("Page3");
                case "UIPrefabs/TvPage": return TvPage();
                case "UIPrefabs/UIAdBoard": return AdBoard();
                case "UIPrefabs/LoginAdPanel": return LoginAdPanel();
                case "Prefabs/Character/Male": return Player("Male", true);
                case "Prefabs/Character/Female": return Player("Female", false);
                case "Prefabs/Character/Enemy": return Enemy();
                case "Prefabs/UI/EnemyIndicator": return EnemyIndicator();
                case "Prefabs/Map/BOX": return SpawnBox();
                case "Atlases/GameAtlasHD": return Root<UIAtlas>("GameAtlasHD").gameObject;
                case "English": return new TextAsset(ENGLISH);
            }

            string name = path.Substring(path.LastIndexOf('/') + 1);
            if( path.StartsWith("Prefabs/Map/") && Array.IndexOf(sMapPieces, name) >= 0 )
            {
                return MapPiece(name);
            }
            if( path.StartsWith("Textures/Maps/") && sMaps.ContainsKey(name) )
            {
                return MapTexture(sMaps[name]);
            }
            if( path.StartsWith("Sounds/") && Array.IndexOf(sSounds, name) >= 0 )
            {
                return AudioClip.Create(name, 1, 1, 44100, false, false);
            }
            return null;
        }

        /* Helpers, shared with GameScene */
        internal static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.parent = parent.transform;
            return child;
        }

        private static T Child<T>(GameObject parent, string name) where T : Component
        {
            return Child(parent, name).AddComponent<T>();
        }

        private static T Root<T>(string name) where T : Component
        {
            return new GameObject(name).AddComponent<T>();
        }

        /// <summary>
        /// A clickable child: the component that handles OnClick and a collider to receive it.
        /// </summary>
        internal static T Button<T>(GameObject parent, string name) where T : Component
        {
            T button = Child<T>(parent, name);
            button.gameObject.AddComponent<BoxCollider>();
            return button;
        }

        private static GameEventButton EventButton(GameObject parent, string name, GameEvent gameEvent)
        {
            GameEventButton button = Button<GameEventButton>(parent, name);
            button.Event = gameEvent;
            return button;
        }

        private static MazeControlMenu ControlButton(GameObject parent, string name, string buttonName)
        {
            MazeControlMenu button = Button<MazeControlMenu>(parent, name);
            button.ButtonName = buttonName;
            return button;
        }

        /* UI panels */
        private static GameObject InGameInfoPanel()
        {
            GameInfoPanel panel = Root<GameInfoPanel>("PanelInGameInfo");
            // Shown from the start, before the first reset reaches the panel.
            Child<UILabel>(panel.gameObject, "Reward").text = "0";
            Child<UILabel>(panel.gameObject, "Timer").text = "00:00";
            // The rate label sits in its own group, since the emphasis tween scales the label's
            // parent.
            panel.RewardPerSecondLabel = Child<UILabel>(Child(panel.gameObject, "RewardPerSecond"), "Label");
            panel.RewardPerSecondLabel.text = "0";
            panel.WarningRedFrame = Child<UISprite>(panel.gameObject, "WarningRedFrame");
            panel.WarningWord = Child<UISprite>(panel.gameObject, "WarningWord");
            return panel.gameObject;
        }

        private static GameObject InGameInfoBottomPanel()
        {
            GameInfoPanelBottom panel = Root<GameInfoPanelBottom>("PanelInGameInfoBottom");
            panel.TimeLeftAlert = Child<UISprite>(panel.gameObject, "TimeLeftAlert");
            panel.TimeLeftLabel = Child<UILabel>(panel.gameObject, "TimeLeftLabel");
            return panel.gameObject;
        }

        private static GameObject InGameInfoTopRightPanel()
        {
            GameInfoPanelTopRight panel = Root<GameInfoPanelTopRight>("PanelInGameInfoTopRight");
            panel.NorthArrow = Child<UISprite>(panel.gameObject, "NorthArrow");
            return panel.gameObject;
        }

        private static GameObject CutScenePanel()
        {
            CutScenePanel panel = Root<CutScenePanel>("PanelCutScene");
            panel.CutSceneSprite = Child<UISprite>(panel.gameObject, "CutSceneSprite");
            panel.SmallCutSceneSprite = Child<UISprite>(panel.gameObject, "SmallCutSceneSprite").gameObject;
            return panel.gameObject;
        }

        /// <summary>
        /// The button layout turns and steps by click and walks while straight is held; the stick
        /// layout reads the finger over the three named zones.
        /// </summary>
        private static GameObject MazeControlPanel(string name, bool isStick)
        {
            MazeControlPanel panel = Root<MazeControlPanel>(name);
            GameObject rush = ControlButton(panel.gameObject, "Rush Button", "rush").gameObject;
            Child<UISprite>(rush, "Background");
            panel.RushButton = rush;
            ControlButton(panel.gameObject, "Map Button", "map");
            if( isStick )
            {
                MazeControlMenu stick = ControlButton(panel.gameObject, "Stick", "stick");
                stick.CheckGesture = true;
                stick.StickSprite = Child<UISprite>(stick.gameObject, "StickSprite");
                Child<BoxCollider>(panel.gameObject, "Left Button");
                Child<BoxCollider>(panel.gameObject, "Right Button");
                Child<BoxCollider>(panel.gameObject, "Straight Button");
            }
            else
            {
                ControlButton(panel.gameObject, "Left Button", "turn_left");
                ControlButton(panel.gameObject, "Right Button", "turn_right");
                ControlButton(panel.gameObject, "Straight Button", "go_straight");
            }
            return panel.gameObject;
        }

        /// <summary>
        /// The camera that draws the rush button's label and cooldown mask over the control panel.
        /// </summary>
        private static GameObject DepthMaskCamera(string name)
        {
            GameObject root = new GameObject(name);
            root.AddComponent<Camera>().orthographic = true;
            GameObject rush = Child(Child(Child(root, "AnchorBottom"), "PanelMazeControl"), "Rush Button");
            GameObject label = Child<UILabel>(rush, "Label").gameObject;
            label.AddComponent<UILocalize>();
            label.AddComponent<TweenScale>();
            label.AddComponent<TweenColor>();
            Child<UILabel>(rush, "CooldownLabel");
            Child<UISprite>(rush, "DepthMask");
            return root;
        }

        private static GameObject PausePanel()
        {
            PausePanel panel = Root<PausePanel>("PausePanel");
            Button<PauseMenu>(panel.gameObject, "Resume");
            Button<PauseMenu>(panel.gameObject, "Restart");
            Button<PauseMenu>(panel.gameObject, "Back");
            Button<PauseMenu>(panel.gameObject, "Help");
            return panel.gameObject;
        }

        private static GameObject TutorialPanel()
        {
            TutorialPage panel = Root<TutorialPage>("TutorialPage");
            panel.NextPageButton = EventButton(panel.gameObject, "TutorialNext", GameEvent.TUTORIAL_PAGE_NEXT).gameObject.AddComponent<UIImageButton>();
            panel.PrevPageButton = EventButton(panel.gameObject, "TutorialPrev", GameEvent.TUTORIAL_PAGE_PREV).gameObject.AddComponent<UIImageButton>();
            EventButton(panel.gameObject, "TutorialClose", GameEvent.TUTORIAL_PAGE_HIDE);
            return panel.gameObject;
        }

        private static GameObject TutorialPageView(string name)
        {
            return new GameObject(name).AddComponent<UISprite>().gameObject;
        }

        private static GameObject TvPage()
        {
            TvPanel panel = Root<TvPanel>("TvPage");
            panel.TitleLabel = Child<UILabel>(panel.gameObject, "TitleLabel");
            panel.DescLabel = Child<UILabel>(panel.gameObject, "DescLabel");
            EventButton(panel.gameObject, "TvClose", GameEvent.TV_HIDE);
            EventButton(panel.gameObject, "FujiTvLink", GameEvent.LINK_TO_FUJI_TV);
            EventButton(panel.gameObject, "VideoLandLink", GameEvent.LINK_TO_VIDEOLAND);
            return panel.gameObject;
        }

        /// <summary>
        /// Framework panel: the ad slides in from the right and out again.
        /// </summary>
        private static GameObject AdBoard()
        {
            SyreVik.CrossPromotion.UIAdBoard panel = Root<SyreVik.CrossPromotion.UIAdBoard>("UIAdBoard");
            panel.AnimationTarget = Child(panel.gameObject, "AnimationTarget");
            panel.ShowAnimationType = SyreVik.Framework.UI.UIShowAnimationType.SLIDE_IN_R;
            panel.HideAnimationType = SyreVik.Framework.UI.UIHideAnimationType.SLIDE_OUT_R;
            return panel.gameObject;
        }

        /// <summary>
        /// Framework panel: the login ad grows in, stays a few seconds and shrinks away.
        /// </summary>
        private static GameObject LoginAdPanel()
        {
            SyreVik.CrossPromotion.LoginAdPanel panel = Root<SyreVik.CrossPromotion.LoginAdPanel>("LoginAdPanel");
            panel.AnimationTarget = Child(panel.gameObject, "AnimationTarget");
            panel.ShowAnimationType = SyreVik.Framework.UI.UIShowAnimationType.GROW;
            panel.HideAnimationType = SyreVik.Framework.UI.UIHideAnimationType.SHRINK;
            panel.UseAutoHide = true;
            panel.AutoHideSec = 3;
            return panel.gameObject;
        }

        /* Characters */
        private static GameObject Player(string name, bool isMale)
        {
            Character character = Root<Character>(name);
            character.IsMale = isMale;
            character.CharacterAnimator = Child<Animator>(character.gameObject, isMale ? "Actor_male" : "Actor_female");
            character.HideBox = Child(character.gameObject, "HideBox");
            character.HideBox.SetActive(false);
            Child(character.gameObject, "speed_particle");
            character.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.5f, 1, 0.5f);
            return character.gameObject;
        }

        private static GameObject Enemy()
        {
            Enemy enemy = Root<Enemy>("Enemy");
            enemy.CharacterAnimator = Child<Animator>(enemy.gameObject, "Actor_enemy");
            enemy.WarningObj = Child(enemy.gameObject, "Warning");
            enemy.WarningObj.SetActive(false);
            enemy.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.5f, 1, 0.5f);
            enemy.gameObject.AddComponent<AiStateMachine>().Holder = enemy;
            return enemy.gameObject;
        }

        /// <summary>
        /// Child 0 is the arrow that orbits the screen centre; its child 0 is the hunter's icon.
        /// </summary>
        private static GameObject EnemyIndicator()
        {
            GameObject indicator = new GameObject("EnemyIndicator");
            Child<UISprite>(Child(indicator, "Arrow"), "Icon");
            return indicator;
        }

        /* Map */
        /// <summary>
        /// A blank model. A name starting "rows_columns_" gives the model that footprint, so the
        /// collider MazeLoader adds covers all of it and hides what is behind.
        /// </summary>
        private static GameObject MapPiece(string name)
        {
            GameObject piece = new GameObject(name);
            if( char.IsDigit(name[0]) )
            {
                piece.transform.localScale = new Vector3(name[2] - '0', 1, name[0] - '0');
            }
            return piece;
        }

        /// <summary>
        /// The box a hunter comes out of; SpawnSpot plays its animation to open it.
        /// </summary>
        private static GameObject SpawnBox()
        {
            GameObject box = Root<SpawnSpot>("BOX").gameObject;
            box.AddComponent<Animation>();
            return box;
        }

        private static Texture2D MapTexture(string[] rows)
        {
            Texture2D map = new Texture2D(rows[0].Length, rows.Length);
            for( int y = 0; y < rows.Length; ++y )
            {
                for( int x = 0; x < rows[y].Length; ++x )
                {
                    map.SetPixel(x, y, new Color(0, 0, 0, sMapCells[rows[y][x]] / 255f));
                }
            }
            return map;
        }
    }
}
