/*
 * Runs the game loop. Update reads the pad, turns button and stick changes into menu inputs, and
 * then, by gameState, runs a menu, loads a level or plays one frame. It ends with the fade, save,
 * network and audio updates. The menus write gameState and levelManager.levelNumber, which
 * LoadLevel reads. LoadLevel and UpdateReset both clear and refill the shared scene interface.
 * Draw picks level objects or the menu runner with InLevel, renders the scene, then draws the HUD
 * and each menu whose displayMenu flag is set, with the fade overlay last.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Effects;
using SynapseGaming.LightingSystem.Rendering;
using CustomAvatarAnimation;

namespace Dodge2
{
    /// <summary>
    /// The game's hub: owns every part, reads the controller, runs the screen that the game state
    /// names and draws the scene, the HUD and the menus.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Each value has a case in Update's switch. LoadLevel lasts a single update, because
        /// LoadLevel() switches to GameActive.
        /// </summary>
        public enum GameState
        {
            MainMenu,
            GameActive,
            GamePaused,
            PausedOptions,
            MenuOptions,
            Highscores,
            StageSelect,
            LoadLevel,
            OtherGames,
            ExitMenu
        }

        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        public GameState gameState = GameState.MainMenu;
        /// <summary>
        /// Copied at the start of every Update before any screen runs, so comparing it with
        /// gameState shows whether the state changed this frame.
        /// </summary>
        public GameState lastGameState = GameState.MainMenu;
        /// <summary>
        /// Refreshed from Guide.IsTrialMode on every Update.
        /// </summary>
        public bool trialMode = true;
        public bool practiceMode;
        /// <summary>
        /// While set, the purchase menu takes input in the main menu and pause states instead of
        /// their own menus, and Draw hides the pause menu.
        /// </summary>
        public bool showBuyGame;
        public float totalTime;
        // Alpha of the black screen that fades out after fadeInDelay seconds.
        public int fadeIn = 255;
        /// <summary>
        /// Counts down in seconds. After it, fadeIn drops by 10 per update, so 255 reaches 0 after
        /// 26 updates, about 0.43 s at 60 updates a second.
        /// </summary>
        public float fadeInDelay = 0.5f;

        public Player player = new Player();
        public Camera camera = new Camera();
        /// <summary>
        /// Built in LoadContent together with npc, since both need the run animation data.
        /// </summary>
        public Avatar avatar;
        public NPC npc;
        public LevelManager levelManager = new LevelManager();
        public LevelList levelList;
        public EnemyWall enemyWall = new EnemyWall();
        /// <summary>
        /// UpdateReset replaces enemyStatic and enemyMoving with new instances, so read them
        /// through these fields each time rather than holding a reference.
        /// </summary>
        public EnemyStatic enemyStatic = new EnemyStatic();
        public EnemyMoving enemyMoving = new EnemyMoving();
        public Stars stars = new Stars();
        /// <summary>
        /// Shared ground height source for the avatar, moving objects, camera and menu runner.
        /// </summary>
        public SunburnTerrainHeightCalc terrainHeightCalc = new SunburnTerrainHeightCalc();
        public ParticleSystemList particleSystemList;
        public ParticleManager particleManager;
        public SceneInterface sceneInterface;
        public StatusBars statusBars = new StatusBars();
        public Codes codes = new Codes();
        public SoundManager soundManager = new SoundManager();
        public Networking networking = new Networking();
        public SaveManager saveManager = new SaveManager();
        public HighScores highScoresOnline = new HighScores();
        public HighScores highScoresOffline = new HighScores();

        public AudioEngine audioEngine;
        public WaveBank waveBank;
        public SoundBank soundBank;

        public SpriteFont fontSmall, fontRegular, fontLarge, fontVeryLarge;
        public Texture2D buttonImage;
        Texture2D blank;
        Model objectModel;
        Model starModel;

        public MenuMain menuMain = new MenuMain();
        public MenuStageSelect menuStageSelect = new MenuStageSelect();
        public MenuOptions menuOptions = new MenuOptions();
        public MenuPurchase menuPurchase = new MenuPurchase();
        public MenuHighscores menuHighscores = new MenuHighscores();
        public MenuOtherGames menuOtherGames = new MenuOtherGames();
        public MenuExit menuExit = new MenuExit();
        public MenuPaused menuPaused = new MenuPaused();
        public MenuStageCancel menuStageCancel = new MenuStageCancel();
        public MenuStageFinish menuStageFinish = new MenuStageFinish();
        public MenuStageFail menuStageFail = new MenuStageFail();

        /// <summary>
        /// The two profilers bracket the bodies of Update and Draw.
        /// </summary>
        Profiler updateProfiler = new Profiler("Update");
        Profiler drawProfiler = new Profiler("Draw");

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            // The fade rectangle in Draw is hard-coded to this 1280 x 720 size.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            Content.RootDirectory = "Content";
            // 166666 ticks of 100 ns is about 1/60 s, which gives 60 updates a second.
            TargetElapsedTime = TimeSpan.FromTicks(166666);

            levelList = new LevelList(this);
            // Added to Components so base.Update and base.Draw run them with the game.
            Components.Add(levelList);
            particleSystemList = new ParticleSystemList(this, Content);
            Components.Add(particleSystemList);
            Components.Add(new ProfilerComponent(this));
            Components.Add(new GamerServicesComponent(this));
            // Wraps the particle system list created just above.
            particleManager = new ParticleManager(particleSystemList);
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            fontSmall = Content.Load<SpriteFont>(@"Fonts\Small");
            fontRegular = Content.Load<SpriteFont>(@"Fonts\Regular");
            fontLarge = Content.Load<SpriteFont>(@"Fonts\Large");
            fontVeryLarge = Content.Load<SpriteFont>(@"Fonts\VeryLarge");
            buttonImage = Content.Load<Texture2D>(@"Menus\button");
            blank = Content.Load<Texture2D>(@"Misc\blank");

            menuHighscores.highscoreBox = Content.Load<Texture2D>(@"Menus\highscoreBox");
            menuHighscores.scrollUpImage = Content.Load<Texture2D>(@"Menus\scrollUp");
            menuHighscores.scrollDownImage = Content.Load<Texture2D>(@"Menus\scrollDown");
            menuOtherGames.gameDescriptionBox = Content.Load<Texture2D>(@"Menus\gameDescriptionBox");
            menuOtherGames.pictureFrame = Content.Load<Texture2D>(@"Menus\pictureFrame");
            menuOtherGames.pictureShadow = Content.Load<Texture2D>(@"Menus\pictureShadow");
            menuOtherGames.selector = Content.Load<Texture2D>(@"Menus\selector");
            // Loads game1 to gameN for N choices, so picture i - 1 belongs to choice i.
            for (int i = 1; i <= menuOtherGames.choices.Count; i++)
                menuOtherGames.boxArtPictures.Add(Content.Load<Texture2D>(@"Menus\BoxArt\game" + i));

            statusBars.healthBar = Content.Load<Texture2D>(@"HUD\healthBar");
            statusBars.healthBar25 = Content.Load<Texture2D>(@"HUD\healthBar25");
            statusBars.healthBar50 = Content.Load<Texture2D>(@"HUD\healthBar50");
            statusBars.healthBar75 = Content.Load<Texture2D>(@"HUD\healthBar75");
            statusBars.healthBar100 = Content.Load<Texture2D>(@"HUD\healthBar100");
            statusBars.distanceBar25 = Content.Load<Texture2D>(@"HUD\distanceBar25");
            statusBars.distanceBar50 = Content.Load<Texture2D>(@"HUD\distanceBar50");
            statusBars.distanceBar75 = Content.Load<Texture2D>(@"HUD\distanceBar75");
            statusBars.distanceBar100 = Content.Load<Texture2D>(@"HUD\distanceBar100");
            statusBars.crawlBar = Content.Load<Texture2D>(@"HUD\crawlBar");
            statusBars.barBlock = Content.Load<Texture2D>(@"HUD\barBlock");
            statusBars.barBlockFirst = Content.Load<Texture2D>(@"HUD\barBlockFirst");
            statusBars.barBigBlock = Content.Load<Texture2D>(@"HUD\barBigBlock");
            statusBars.barBigBlockFirst = Content.Load<Texture2D>(@"HUD\barBigBlockFirst");

            // The model art is a placeholder box: walls 176 x 120 units once EnemyWall scales them.
            sceneInterface = new SceneInterface(GraphicsDevice);
            // One unit box shared by static objects, moving objects and meteors, each scaled at
            // draw time.
            objectModel = PlaceholderModel.Create(GraphicsDevice, Vector3.One);
            starModel = PlaceholderModel.Create(GraphicsDevice, new Vector3(6));
            enemyWall.WallSourceModel = PlaceholderModel.Create(GraphicsDevice, new Vector3(28, 19, 0.8f));

            // The run animation art is a placeholder with no keyframes.
            CustomAvatarAnimationData run = new CustomAvatarAnimationData("Run", TimeSpan.FromSeconds(1), new List<Keyframe>());
            // The avatar and the menu runner share the same run animation data.
            avatar = new Avatar(run);
            npc = new NPC(run);
            // Submitted now so the menu scene shows the runner from the first frame.
            sceneInterface.Submit(npc.sunburnAvatar);

            // The XACT audio engine has to exist before the wave and sound banks that are built on
            // it.
            audioEngine = new AudioEngine("Content/Audio/Sounds.xgs");
            waveBank = new WaveBank(audioEngine, "Content/Audio/Sounds.xwb");
            soundBank = new SoundBank(audioEngine, "Content/Audio/Sounds.xsb");
            soundManager.Load(soundBank);

            saveManager.Load(this);
        }

        // A level is being played, paused or its options shown.
        bool InLevel
        {
            get { return gameState == GameState.GameActive || gameState == GameState.GamePaused || gameState == GameState.PausedOptions; }
        }

        // True on the frame a button goes down.
        bool Pressed(Buttons button)
        {
            // True only on the frame the button changes from up to down, so a held button counts
            // once. It relies on player.Update having set both pad states.
            return player.gamePadState.IsButtonDown(button) && player.lastGamePadState.IsButtonUp(button);
        }

        protected override void Update(GameTime gameTime)
        {
            updateProfiler.Start();
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            totalTime += elapsed;
            trialMode = Guide.IsTrialMode;
            // Taken before any screen can change gameState this frame.
            lastGameState = gameState;

            // Runs first, so Pressed and the stick edges below compare this frame's pad with the
            // last.
            player.Update();
            // Runs every frame but only rebuilds the avatar when the signed-in gamer changes.
            avatar.LoadDescription(player);
            codes.Update(this);
            MessageBoxLib.MessageBox.ShowNextMessage();

            Vector2 stick = player.gamePadState.ThumbSticks.Left;
            Vector2 lastStick = player.lastGamePadState.ThumbSticks.Left;
            bool menuConfirm = Pressed(Buttons.A) || Pressed(Buttons.Start);
            bool menuCancel = Pressed(Buttons.B) || Pressed(Buttons.Back);
            // Stick edges at 0.5: going from 0.3 to 0.6 gives one menuUp, and staying at 0.8 gives
            // no more until the stick drops below 0.5 again.
            bool menuUp = Pressed(Buttons.DPadUp) || (stick.Y >= 0.5f && lastStick.Y < 0.5f);
            bool menuDown = Pressed(Buttons.DPadDown) || (stick.Y <= -0.5f && lastStick.Y > -0.5f);
            bool menuLeft = Pressed(Buttons.DPadLeft) || (stick.X <= -0.5f && lastStick.X > -0.5f);
            bool menuRight = Pressed(Buttons.DPadRight) || (stick.X >= 0.5f && lastStick.X < 0.5f);

            // Outside a level, and not on the loading frame, the fly-by camera and menu runner
            // move behind the menus.
            if (!InLevel && gameState != GameState.LoadLevel)
            {
                // The menus have the runner and a fly-by camera behind them.
                camera.UpdateFlyBy(totalTime);
                npc.Update(gameTime, totalTime, terrainHeightCalc, player, avatar);
            }

            switch (gameState)
            {
                case GameState.MainMenu:
                    // The purchase prompt replaces the main menu while showBuyGame is set.
                    if (showBuyGame)
                        menuPurchase.Update(this, menuConfirm, menuCancel, menuUp, menuDown);
                    else
                        menuMain.Update(this, menuConfirm, menuCancel, menuUp, menuDown);
                    break;
                case GameState.StageSelect:
                    menuStageSelect.Update(this, menuConfirm, menuCancel, menuUp, menuDown);
                    break;
                case GameState.MenuOptions:
                case GameState.PausedOptions:
                    menuOptions.Update(this, menuConfirm, menuCancel, menuUp, menuDown, menuLeft, menuRight);
                    break;
                case GameState.Highscores:
                    menuHighscores.Update(this, menuConfirm, menuCancel, menuUp, menuDown, menuLeft, menuRight);
                    break;
                case GameState.OtherGames:
                    menuOtherGames.Update(this, menuConfirm, menuCancel, menuLeft, menuRight);
                    break;
                case GameState.ExitMenu:
                    menuExit.Update(this, menuConfirm, menuCancel, menuUp, menuDown);
                    break;
                case GameState.LoadLevel:
                    // Runs for one update only; LoadLevel() ends by setting GameActive.
                    LoadLevel();
                    break;
                case GameState.GamePaused:
                    if (showBuyGame)
                        menuPurchase.Update(this, menuConfirm, menuCancel, menuUp, menuDown);
                    else if (menuPaused.confirmExit)
                        menuStageCancel.Update(this, menuConfirm, menuCancel, menuUp, menuDown);
                    else
                        menuPaused.Update(this, menuConfirm, menuCancel, menuUp, menuDown);
                    break;
                case GameState.GameActive:
                    UpdateLevel(elapsed, menuConfirm, menuCancel, menuUp, menuDown);
                    break;
            }

            // The black screen fades out once its delay has passed.
            if (fadeInDelay > 0)
                fadeInDelay -= elapsed;
            else
                fadeIn = Math.Max(0, fadeIn - 10);

            // These run after the screens, so they see any state change made this frame.
            saveManager.Update(this);
            networking.Update(this);
            soundManager.Update(soundBank, this);
            // Called after soundManager has played or stopped this frame's cues.
            audioEngine.Update();

            // Runs the registered components: level list, particle systems, profiler and gamer
            // services.
            base.Update(gameTime);
            updateProfiler.Stop();
        }

        // One frame of play, then the stage end menus once the level is over.
        void UpdateLevel(float elapsed, bool menuConfirm, bool menuCancel, bool menuUp, bool menuDown)
        {
            // Start or a lost controller pauses play, but not once the level is completed or
            // failed, when the stage end menus read Start. Returning here leaves the avatar and
            // objects unmoved on the pausing frame.
            if (!levelManager.completed && !levelManager.failed &&
                (Pressed(Buttons.Start) || !player.gamePadState.IsConnected))
            {
                // Pausing drops to 60 updates a second for the menu; resuming sets the level's rate.
                gameState = GameState.GamePaused;
                TargetElapsedTime = TimeSpan.FromTicks(166666);
                soundManager.StopSoundEffects();
                return;
            }

            // The avatar moves and checks walls first, the static and moving objects then test
            // against its new position, the level manager sees the result, and the camera follows
            // last.
            avatar.Update(this, elapsed);
            enemyStatic.Update(this);
            enemyMoving.Update(this, elapsed);
            levelManager.Update(this);
            camera.Update(totalTime, avatar, levelManager, terrainHeightCalc);
            particleManager.Update(particleSystemList);

            // Sound effects stop once, on the frame completed or failed first becomes true.
            if ((levelManager.completed && !levelManager.lastCompleted) || (levelManager.failed && !levelManager.lastFailed))
                soundManager.StopSoundEffects();
            // Completion is checked before failure, so the finish menu wins if both are set.
            if (levelManager.completed)
                menuStageFinish.Update(this, menuConfirm, menuCancel, menuUp, menuDown);
            else if (levelManager.failed)
                menuStageFail.Update(this, menuConfirm, menuCancel, menuUp, menuDown);
        }

        /// <summary>
        /// Loads levelManager.levelNumber's level from the level table into the level manager, the
        /// renderer, the walls and objects, places the avatar and camera and starts play.
        /// </summary>
        public void LoadLevel()
        {
            // levelNumber starts at 1: level 1 is levels[0].
            LevelData level = levelList.levels[levelManager.levelNumber - 1];

            // Clearing the scene drops the menu runner and the previous level's objects; the
            // avatar is submitted again below.
            sceneInterface.Objects.Clear();
            sceneInterface.AmbientLightIntensity = level.ambientLightIntensity;
            sceneInterface.SunLightIntensity = level.sunLightIntensity;
            sceneInterface.SpotLight = level.spotLight;
            // Sunny skies are cornflower blue, night skies midnight blue, and any other sky type
            // black.
            sceneInterface.SkyColor = (level.skyType == LevelData.SkyType.sunny) ? Color.CornflowerBlue :
                (level.skyType == LevelData.SkyType.night) ? Color.MidnightBlue : Color.Black;
            sceneInterface.WaterRequired = level.waterRequired;
            sceneInterface.WaterHeight = level.waterHeight;

            // Loaded first, because the wall and object loaders below read their level data and
            // object positions from the level manager.
            levelManager.Load(GraphicsDevice, sceneInterface, level, objectModel);
            enemyWall.LoadData(GraphicsDevice, sceneInterface, Content, levelManager, terrainHeightCalc);
            enemyStatic.LoadData(GraphicsDevice, sceneInterface, levelManager, objectModel);
            enemyMoving.LoadData(GraphicsDevice, sceneInterface, levelManager, objectModel);

            avatar.Reset(level.avatarStartPosition);
            // Reset chose Run; lakes switch the avatar to Swim.
            avatar.animationDrawSelect = avatar.RunningDraw(levelManager);
            sceneInterface.Submit(avatar.sunburnAvatar);
            camera.UpdateReset();
            // The camera is reset before it is placed behind the freshly reset avatar.
            camera.Load(avatar, terrainHeightCalc);
            // Space levels spin the camera.
            camera.cameraSpinLevel = level.starsRequired;
            // The spin is timed from the moment the level loads.
            camera.cameraSpinTime = totalTime;

            stars.drawRequired = level.starsRequired;
            // Star and meteor models are built only for levels that need stars.
            if (stars.drawRequired)
            {
                stars.starModel = new InstancedModel();
                stars.starModel.sourceModel = starModel;
                stars.starModel.material = new LightingEffect();
                stars.starModel.LoadModel(GraphicsDevice, sceneInterface, ObjectVisibility.Rendered, stars.totalStars);
                stars.meteorModel = new InstancedModel();
                stars.meteorModel.sourceModel = objectModel;
                stars.meteorModel.material = new LightingEffect { DiffuseColor = new Vector3(0.5f, 0.4f, 0.3f) };
                stars.meteorModel.LoadModel(GraphicsDevice, sceneInterface, ObjectVisibility.Rendered, stars.totalMeteors);
                stars.Load();
            }

            gameState = GameState.GameActive;
            // Lakes run at 333333 ticks, 30 updates a second; all other terrain runs at 60.
            TargetElapsedTime = TimeSpan.FromTicks(level.terrainType == LevelData.TerrainType.lake ? 333333 : 166666);
        }

        /// <summary>
        /// Ends a run: the player, avatar, level manager, camera, objects and stage menus start
        /// afresh and the scene holds only the menu runner again.
        /// </summary>
        public void UpdateReset()
        {
            player.Reset();
            avatar.Reset(0);
            levelManager.Reset();
            camera.UpdateReset();
            // The wall object stays and only its positions are emptied, while the static and
            // moving object sets are replaced whole.
            enemyWall.Positions = new List<Vector3>();
            enemyStatic = new EnemyStatic();
            enemyMoving = new EnemyMoving();
            stars.drawRequired = false;
            menuPaused.Reset();
            menuStageCancel.Reset();
            soundManager.StopSoundEffects();
            TargetElapsedTime = TimeSpan.FromTicks(166666);

            // The level's objects leave the scene and the menu lighting comes back.
            sceneInterface.Objects.Clear();
            // The menu scene's lighting, as the renderer starts.
            sceneInterface.AmbientLightIntensity = 0.4f;
            sceneInterface.SunLightIntensity = 1f;
            sceneInterface.SpotLight = false;
            sceneInterface.SkyColor = Color.CornflowerBlue;
            sceneInterface.WaterRequired = false;
            // Submitted again because Objects.Clear removed the runner, then placed at Z = -250.
            sceneInterface.Submit(npc.sunburnAvatar);
            npc.Position = new Vector3(0, 0, -250);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // MonoGame on SDL deletes a disposed game's GL context in the next game's run loop, after
            // SDL has been shut down and started again, which would crash the crash screen; the old
            // context went with SDL already.
            ((System.Collections.IList)typeof(GraphicsDevice).GetField("_disposeContexts",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
        }

        protected override void Draw(GameTime gameTime)
        {
            drawProfiler.Start();
            // Both the scene and the particles use this view and a 45-degree projection with depth
            // from 1 to 20000.
            Matrix view = Matrix.CreateLookAt(camera.Position, camera.Target, camera.upDirection);
            Matrix projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, GraphicsDevice.Viewport.AspectRatio, 1, 20000);

            // Level objects hand their transforms to the scene before Render, so they appear in
            // this frame's image.
            if (InLevel)
            {
                enemyWall.Draw(GraphicsDevice, sceneInterface, view, projection, camera, levelManager);
                enemyStatic.Draw(GraphicsDevice, sceneInterface, camera);
                enemyMoving.Draw(GraphicsDevice, sceneInterface, camera);
                levelManager.Draw(GraphicsDevice, sceneInterface, camera);
                avatar.Draw(true);
                stars.Draw(GraphicsDevice, sceneInterface, camera, totalTime);
            }
            else
            {
                npc.Draw(GraphicsDevice, view, projection, totalTime);
            }
            sceneInterface.Render(view, projection, camera.cameraWireFrame);
            if (InLevel)
                particleManager.Draw(gameTime, GraphicsDevice, particleSystemList, view, projection);

            spriteBatch.Begin();
            // The HUD is drawn only while in a level, under any menus drawn after it.
            if (InLevel)
                statusBars.Draw(GraphicsDevice, spriteBatch, totalTime, fontSmall, fontRegular, fontLarge, view, projection, player, avatar,
                    levelManager, highScoresOnline, highScoresOffline, practiceMode, trialMode, codes, menuStageFinish, menuStageFail);
            // A screen is drawn once its Update has run (displayMenu), not on the frame it is chosen.
            if (menuMain.displayMenu)
                menuMain.Draw(spriteBatch, fontLarge, fontVeryLarge, buttonImage);
            if (menuStageSelect.displayMenu)
                menuStageSelect.Draw(spriteBatch, fontLarge, fontVeryLarge, buttonImage, levelList);
            if (menuOptions.displayMenu)
                menuOptions.Draw(spriteBatch, fontLarge, fontVeryLarge, buttonImage);
            if (menuHighscores.displayMenu)
                menuHighscores.Draw(spriteBatch, fontLarge, fontVeryLarge, buttonImage, levelList, player, trialMode);
            if (menuOtherGames.displayMenu)
                menuOtherGames.Draw(spriteBatch, fontRegular, fontLarge, fontVeryLarge, buttonImage);
            if (menuExit.displayMenu)
                menuExit.Draw(spriteBatch, fontLarge, fontVeryLarge, buttonImage);
            // The pause menu is hidden while its exit confirmation or the purchase prompt is
            // showing, since those draw themselves.
            if (menuPaused.displayMenu && !menuPaused.confirmExit && !showBuyGame)
                menuPaused.Draw(spriteBatch, fontLarge, fontVeryLarge, buttonImage);
            if (menuStageCancel.displayMenu)
                menuStageCancel.Draw(spriteBatch, fontLarge, fontVeryLarge, buttonImage);
            if (menuPurchase.displayMenu)
                menuPurchase.Draw(spriteBatch, fontLarge, fontVeryLarge, buttonImage);
            if (menuStageFinish.displayMenu)
                menuStageFinish.Draw(spriteBatch, fontLarge, fontVeryLarge, buttonImage);
            if (menuStageFail.displayMenu)
                menuStageFail.Draw(spriteBatch, fontLarge, fontVeryLarge, buttonImage);
            codes.Draw(gameTime, GraphicsDevice, spriteBatch, this);
            sceneInterface.DrawStatistics(spriteBatch, fontRegular, gameTime);
            // Drawn last, over everything; at fadeIn 0 it is fully transparent.
            spriteBatch.Draw(blank, new Rectangle(0, 0, 1280, 720), new Color(0, 0, 0, fadeIn));
            spriteBatch.End();

            base.Draw(gameTime);
            drawProfiler.Stop();
        }
    }
}
