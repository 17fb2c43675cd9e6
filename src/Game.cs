/*
 * Holds run-wide settings in static fields that other classes read, and switches between the logo,
 * title, difficulty, gameplay and game-over scenes. startGame empties any previous gameplay scene
 * and resets speed, floor height and the stop flag. It then applies a difficulty speed multiplier,
 * builds a fresh scene of layers, map, player, enemy controller and UI, and passes it to
 * ReplaceScene, which cross-fades to it and marks it for disposal on exit. A separate UI scene
 * carries the pause panel, which pauseOrResume adds or removes while pausing or resuming the
 * Director. FrameUpdate runs collision only while the state is Gaming.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core.Imaging;
using UtilDebug = Sce.PlayStation.Core.Debug;
using Vector2 = Sce.PlayStation.Core.Vector2;
using Vector3 = Sce.PlayStation.Core.Vector3;
using Vector4 = Sce.PlayStation.Core.Vector4;
using Matrix4 = Sce.PlayStation.Core.Matrix4;

using Sce.PlayStation.HighLevel.UI;
using UI2D = Sce.PlayStation.HighLevel.UI;

using static IRunner.Support;

namespace IRunner
{
    public partial class Game
    {
        /// <summary>
        /// OriFloorHeight is the normal floor height and FloorHeight the current one. Map sets
        /// FloorHeight to 0 over a gap and restores it from OriFloorHeight afterwards.
        /// </summary>
        static public float OriFloorHeight = 132.0f;
        static public float FloorHeight = OriFloorHeight;
        
        /// <summary>
        /// Scroll distance per tick, which Map subtracts from every road tile. startGame resets it
        /// before applying the difficulty multiplier, so multipliers do not compound across runs.
        /// </summary>
        static public float MOVE_SPEED = GameConfig.INITIAL_MOVE_SPEED;
		
		/// <summary>
		/// While true, Map.Tick returns at once and the road stops scrolling; it is changed through
		/// stopMove and startMove.
		/// </summary>
		static public bool STOP_MOVE = false;

        static public float PLAYER_POSITION_X = 200f;

        public enum GameState
        {
            Logo, Title, Difficulty, Gaming, Pause ,  GameOver
        }
        
        public enum SpriteBatchType
        {
            Power, EnemyWall
        };

        /// <summary>
        /// Shared instance through which other classes reach the game, as Map does for the enemy
        /// controller.
        /// </summary>
        static public Game Instance;
        /// <summary>
        /// Difficulty kept across runs. startGame overwrites it only when given a non-negative
        /// value, so a negative argument restarts at the previous difficulty.
        /// </summary>
        static public int difficulty = 0;
        //游戏状态
        private GameState _gameState;
        public GameState gameState
        {
            get { return _gameState; }
            set { _gameState = value;}
        }

        //UI字体
        private FontMap _fontMap;
        public FontMap FontMap
        {
            get { return _fontMap; }
            set { _fontMap = value; }
        }

        private Sce.PlayStation.HighLevel.GameEngine2D.Scene _scene;
        public Sce.PlayStation.HighLevel.GameEngine2D.Scene Scene
        {
            get { return _scene; }
            set { _scene = value; }
        }

        private GameOverScene _gameOverScene;
        public GameOverScene GameOverScene
        {
            get { return _gameOverScene; }
            set { _gameOverScene = value; }
        }


        private DifficultyScene _difficultyScene;
        public DifficultyScene difficultyScene
        {
            get { return _difficultyScene; }
            set { _difficultyScene = value; }
        }


        private TitleScene _titleScene;
        public TitleScene titleScene
        {
            get { return _titleScene; }
            set { _titleScene = value; }
        }

        private LogoScene _logoScene;
        public LogoScene logoScene
        {
            get { return _logoScene; }
            set { _logoScene = value; }
        }


        private Layer _background;
        public Layer Background
        {
            get { return _background; }
            set { _background = value; }
        }

        private Layer _foreground;
        public Layer Foreground
        {
            get { return _foreground; }
            set { _foreground = value; }
        }
        
        private Layer _world;
        public Layer World
        {
            get { return _world; }
            set { _world = value; }
        }

        private Layer _effectsLayer;
        public Layer EffectsLayer
        {
            get { return _effectsLayer; }
            set { _effectsLayer = value; }
        }

        private UI _ui;
        public UI ui
        {
            get { return _ui; }
            set { _ui = value; }
        }

        private System.Random _random;
        public System.Random Random
        {
            get { return _random; }
            set { _random = value; }
        }

        private TextureTileMapManager _textureTileMaps;
        public TextureTileMapManager TextureTileMaps
        {
            get { return _textureTileMaps; }
            set { _textureTileMaps = value; }
        }

        private EntityCollider _collider;
        public EntityCollider Collider
        {
            get { return _collider; }
            set { _collider = value; }
        }

        private ParticleEffectsManager _particleEffects;
        public ParticleEffectsManager ParticleEffects
        {
            get { return _particleEffects; }
            set { _particleEffects = value; }
        }

        private Player _player;
        public Player Player
        {
            get { return _player; }
            set { _player = value; }
        }

        private EnemyController _enemyController;
        public EnemyController enemyController
        {
            get { return _enemyController; }
            set { _enemyController = value; }
        }

        /// <summary>
        /// Logical view size; each scene camera is given this height and centered on half of it, at
        /// (480, 272).
        /// </summary>
        private Vector2 ideal_screen_size;

        // UI
        public UI2D.Scene uiScene; // UI
        public UI2D.Panel uiScenePanel;
        public UI2D.Panel pausePanel;
        public Map map;

        /// <summary>
        /// Builds the UI scene and pause panel once and installs the UI scene; gameplay scenes are
        /// created later by startGame.
        /// </summary>
        public Game()
        {
            uiScene = new UI2D.Scene();
            Random = new System.Random();
            
            ideal_screen_size = new Vector2( 960.0f, 544.0f );
            FontMap = new FontMap(new UIFont( "/Application/assets/fonts/hemihead.ttf", 52, FontStyle.Bold).GetFont(),512);
            initPausePanel();
            UI2D.UISystem.SetScene(uiScene, null);
        }

        /// <summary>
        /// Builds the pause overlay but does not attach it; only pauseOrResume adds it to the UI
        /// root.
        /// </summary>
        private void initPausePanel()
        {
            pausePanel = new UI2D.Panel();
            pausePanel.SetSize(960,544);

            UI2D.ImageBox imageBox = new UI2D.ImageBox();
            Texture2D tex = new Texture2D("/Application/assets/UI/exit_table.png",false);
            UI2D.ImageAsset image = new UI2D.ImageAsset(tex);
            imageBox.Image = image;
            imageBox.SetSize(tex.Width,tex.Height);
            imageBox.SetPosition(205,135);
            pausePanel.AddChildLast(imageBox);

            UI2D.UIFont font = new UI2D.UIFont("/Application/assets/fonts/fangzheng.ttf",25,FontStyle.Regular);

            UI2D.Button button = new UI2D.Button();
            button.TextFont = font;
            button.Text = "回主菜单";
            button.SetSize(400,80);
            button.SetPosition(230,220);
            button.BackgroundFilterColor = new UI2D.UIColor(0.6f,0.6f,0.6f,85.0f/255.0f);
            // The Director is paused while the panel is showing, so it is resumed and the panel
            // removed before switching to difficulty selection, which also sets the state to
            // Difficulty.
            button.ButtonAction += delegate
            {
                Sce.PlayStation.HighLevel.GameEngine2D.Director.Instance.Resume();
                uiScene.RootWidget.RemoveChild(pausePanel);
                selectDifficulty();
            };
            pausePanel.AddChildLast(button);

            UI2D.Button button1 = new UI2D.Button();
            button1.TextFont = font;
            button1.Text = "返回游戏";
            button1.SetSize(400,80);
            button1.SetPosition(230,320);
            button1.BackgroundFilterColor = new UI2D.UIColor(0.6f,0.6f,0.6f,85.0f/255.0f);
            // Goes through pauseOrResume, which in the Pause state resumes the Director, restores
            // Gaming and removes the panel.
            button1.ButtonAction += delegate
            {
                pauseOrResume();
            };
            pausePanel.AddChildLast(button1);
        }

        /// <summary>
        /// Toggles only between Gaming and Pause; in any other state the call does nothing.
        /// </summary>
        public void pauseOrResume()
        {
            if(gameState == GameState.Gaming)
            {
                gameState = GameState.Pause;
                Director.Instance.Pause();
                uiScene.RootWidget.AddChildLast(pausePanel);
            }else if(gameState == GameState.Pause)
            {
                gameState = GameState.Gaming;
                Director.Instance.Resume();
                uiScene.RootWidget.RemoveChild(pausePanel);
            }

        }


        /// <summary>
        /// A negative difficulty keeps the stored one, which allows a restart at the same level.
        /// </summary>
        public void startGame(int difficulty)
        {
            MOVE_SPEED = GameConfig.INITIAL_MOVE_SPEED;
            
            // A non-null Scene means a previous run exists, so its layers and nodes are emptied
            // with cleanup before new ones replace them.
            if(Scene != null)
            {
                Console.WriteLine("StartGame removeAllChildren");
                Background.RemoveAllChildren(true);
                Foreground.RemoveAllChildren(true);
                Player.RemoveAllChildren(true);
                map.RemoveAllChildren(true);
                ui.RemoveAllChildren(true);
                // Pickups still out go back to Power's pool before the old world is emptied.
                foreach (Node node in World.Children.ToArray())
                {
                    if (node is Power) ((Power)node).Die();
                }
                World.RemoveAllChildren(true);
                Scene.RemoveAllChildren(true);
            }
            // Restores the floor in case the last run ended while Map had set it to 0 over a gap.
            FloorHeight = OriFloorHeight;
            // A knock or fall that ended the last run left movement stopped.
            startMove();
            MusicSystem.Instance.Play("title_bg.mp3");
            gameState = GameState.Gaming;
            
            //0 简单 1普通 2 困难
            if(difficulty >= 0)
            {
                Game.difficulty = difficulty;    
            }
            // Hell scales the reset speed by 1.2 and Hard by 1.1, so a base of 10 becomes 12 or
            // 11. Easy and any unlisted value keep the base.
            switch(Game.difficulty)
            {
                case (int)HardMode.Hell:
                    MOVE_SPEED *= 1.2f;
                break;
                case (int)HardMode.Hard:
                    MOVE_SPEED *= 1.1f;
                break;
                case (int)HardMode.Easy:
                break;
            }
            
            // Every run gets a new scene and new managers, so the new Collider starts with no
            // entries from the old run.
            Scene = new Sce.PlayStation.HighLevel.GameEngine2D.Scene();
            
            Background = new Layer();

            // gameplay elements etc..
            Foreground = new Layer();
            
            World = new Layer();
            EffectsLayer = new Layer();

            TextureTileMaps = new TextureTileMapManager();
            Collider = new EntityCollider();
            ParticleEffects = new ParticleEffectsManager();

            map = new Map();
            this.Player = new Player();
            enemyController = new EnemyController();
            ui = new UI();       

            // Children are added back to front: background and road first, then world objects,
            // enemies, player, effects and finally the UI.
            Scene.AddChild(Background);
            Scene.AddChild(map);
            Scene.AddChild(Foreground);
            Scene.AddChild(World);
            Scene.AddChild(enemyController);
            Scene.AddChild(this.Player);
            Scene.AddChild(EffectsLayer);
            Scene.AddChild(ui);
            
            // Runs only after Background and Foreground have been created and attached.
            initBackAndForeground();
            
            Camera2D camera2d = (Camera2D)Scene.Camera;
            camera2d.SetViewFromHeightAndCenter( ideal_screen_size.Y, ideal_screen_size/2);

            ReplaceScene( Scene );
        }


        /// <summary>
        /// count is handed to the game-over scene. Music is stopped first so the game-over sound
        /// plays alone, and the state leaves Gaming, so FrameUpdate stops colliding.
        /// </summary>
        public void gameOver(int count)
        {
            MusicSystem.Instance.StopAll();
            SoundSystem.Instance.Play("game_over.wav");
            gameState = GameState.GameOver;
            
            GameOverScene = new GameOverScene(count);
            
            Camera2D camera2d = (Camera2D)GameOverScene.Camera;
            camera2d.SetViewFromHeightAndCenter( ideal_screen_size.Y, ideal_screen_size/2);

            ReplaceScene( GameOverScene );
        }

        public void jumpLogoScene()
        {
            gameState = GameState.Logo;
            
            logoScene = new LogoScene();
            
            Camera2D camera2d = (Camera2D)logoScene.Camera;
            camera2d.SetViewFromHeightAndCenter( ideal_screen_size.Y, ideal_screen_size/2);

            ReplaceScene( logoScene );
        }

        public void selectDifficulty()
        {
            MusicSystem.Instance.Play("title_bg.mp3");
            gameState = GameState.Difficulty;
            
            difficultyScene = new DifficultyScene();
            
            Camera2D camera2d =(Camera2D)difficultyScene.Camera;
            camera2d.SetViewFromHeightAndCenter( ideal_screen_size.Y, ideal_screen_size/2);
            
            ReplaceScene( difficultyScene );
        }

        public void jumpTitleScene()
        {
            MusicSystem.Instance.Play("title_bg.mp3");
            gameState = GameState.Title;
            
            titleScene = new TitleScene();
            
            Camera2D camera2d = (Camera2D)titleScene.Camera;
            camera2d.SetViewFromHeightAndCenter( ideal_screen_size.Y, ideal_screen_size/2);
            
            // The title is the first scene run, so it starts the director instead of replacing a
            // scene; its nodes are disposed when it exits, as ReplaceScene does for the others.
            titleScene.RegisterDisposeOnExitRecursive();
            Director.Instance.RunWithScene( titleScene, true );
        }

        /// <summary>
        /// The pause panel is removed first so an overlay left over from pausing does not cover the
        /// next scene. The next scene is registered to dispose its nodes when it later exits. The
        /// cross-fade lasts one second and eases with PowEaseOut of exponent 3, so it changes
        /// quickly at first and settles slowly.
        /// </summary>
        public void ReplaceScene( Sce.PlayStation.HighLevel.GameEngine2D.Scene next_scene )
        {
            if(null != uiScene)
            {
                uiScene.RootWidget.RemoveChild(pausePanel);
            }

            next_scene.RegisterDisposeOnExitRecursive();
            
            var transition = new TransitionCrossFade( next_scene );
            transition.Duration = 1.0f;
            transition.Tween = new DTween( (x) => Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.PowEaseOut(x, 3) ); 
            
            Director.Instance.ReplaceScene( transition );
        }

        public void stopMove()
        {
            STOP_MOVE = true;
        }

        public void startMove()
        {
            STOP_MOVE = false;
        }
        
        /// <summary>
        /// Collision runs only during Gaming, so paused, title and game-over frames never call
        /// CollideTo or CollideFrom. A null Collider is skipped before the first run has created
        /// one.
        /// </summary>
        public void FrameUpdate()
        {
            if( null != Collider && gameState == GameState.Gaming)
            {
                Collider.Collide();
            }

        }

    }//class Game
}
