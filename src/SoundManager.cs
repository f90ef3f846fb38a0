/*
 * Plays the game's sound effects and background music from an XACT sound bank, placing each effect
 * in 3D relative to a listener that follows the camera. Game code raises flags, positions or list
 * entries on the menus, avatar, enemy and level objects. Update, called once per frame after Load,
 * reads those events, plays the matching cue and clears the event so it sounds once. Effects go
 * through PlayCue, which keeps a list of cue slots per sound so that several copies can overlap,
 * with a counter choosing the slot. Music picks one of five tracks each frame, fades it in and
 * stops the rest; the stop and pause helpers act only after Load has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;

namespace Dodge2
{
    /// <summary>
    /// Holds every cue and cue slot list as public fields. Load must run before Update, because
    /// Update reads the cues without checking the loaded flag.
    /// </summary>
    public class SoundManager
    {
        #region Private/Public Methods and Properties

        // Properties
        public bool loaded = false;
        /// <summary>
        /// Update moves this to the camera's position and facing on every frame; PlayCue uses its
        /// position both for distance culling and for 3D placement.
        /// </summary>
        public AudioListener audioListener;
        /// <summary>
        /// Replaced with a fresh emitter on every PlayCue call that reaches the playing stage, so
        /// only its most recent position means anything.
        /// </summary>
        public AudioEmitter audioEmitter;
        /// <summary>
        /// Multiplies the 0 to 1 distance falloff before it goes to a cue's Volume variable; at 0,
        /// Update plays no effects at all. Example: with 50 and a falloff of 0.4, Volume is 20.
        /// </summary>
        public int soundLevel = 50;
        /// <summary>
        /// Scales the music fade in the same way; at 0, Update pauses all music instead of choosing
        /// a track.
        /// </summary>
        public int musicLevel = 50;

        // Sounds
        public Cue selectCue;
        /// <summary>
        /// Each list holds the cue slots for one sound and is grown one slot at a time by PlayCue;
        /// a slot's cue is replaced with a fresh copy from the bank each time it plays.
        /// </summary>
        public List<Cue> selectCueList;
        /// <summary>
        /// Slot index for the next play of this sound. Update advances it after each play and wraps
        /// it after 9 here, so up to ten copies can be heard at once.
        /// </summary>
        public int selectCueCounter = 0;
        public Cue confirmCue;
        public List<Cue> confirmCueList;
        public int confirmCueCounter = 0;
        public Cue cancelCue;
        public List<Cue> cancelCueList;
        public int cancelCueCounter = 0;
        /// <summary>
        /// Sounds without a counter always play through slot 0, so a new play cuts off the previous
        /// one.
        /// </summary>
        public Cue walkLeftCue;
        public List<Cue> walkLeftCueList;
        public Cue walkRightCue;
        public List<Cue> walkRightCueList;
        public Cue swimLeftCue;
        public List<Cue> swimLeftCueList;
        public Cue swimRightCue;
        public List<Cue> swimRightCueList;
        public Cue hitCue;
        public List<Cue> hitCueList;
        public Cue fallCue;
        public List<Cue> fallCueList;
        public Cue bovineCue;
        public List<Cue> bovineCueList;
        public int bovineCueCounter = 0;
        public Cue missileCue;
        public List<Cue> missileCueList;
        public int missileCueCounter = 0;
        public Cue chopperCue;
        public List<Cue> chopperCueList;
        public int chopperCueCounter = 0;
        public Cue rollingCue;
        public List<Cue> rollingCueList;
        public int rollingCueCounter = 0;
        public Cue droppingCue;
        public List<Cue> droppingCueList;
        public int droppingCueCounter = 0;
        public Cue carCue;
        public List<Cue> carCueList;
        public int carCueCounter = 0;
        public Cue smallHayCue;
        public List<Cue> smallHayCueList;
        public int smallHayCueCounter = 0;
        public Cue giantRockCue;
        public List<Cue> giantRockCueList;
        public int giantRockCueCounter = 0;
        public Cue giantHayCue;
        public List<Cue> giantHayCueList;
        public int giantHayCueCounter = 0;
        public Cue giantColaCue;
        public List<Cue> giantColaCueList;
        public int giantColaCueCounter = 0;
        /// <summary>
        /// These looping cues are driven directly by Update, with a volume recomputed each frame,
        /// rather than through PlayCue slots; each restart replaces the field with a new cue of the
        /// same name.
        /// </summary>
        public Cue giantWallCue;
        public Cue giantHelicopterCue;
        public Cue staticHitCue;
        public List<Cue> staticHitCueList;
        public int staticHitCueCounter = 0;
        public Cue explodeCue;
        public List<Cue> explodeCueList;
        public int explodeCueCounter = 0;
        public Cue lifeUpCue;
        public List<Cue> lifeUpCueList;
        public Cue victoryCue;
        public List<Cue> victoryCueList;
        public Cue failCue;
        public List<Cue> failCueList;
        /// <summary>
        /// One field per music track. Playing or restarting a track replaces its field with a fresh
        /// cue from the bank, and the field's Name is what the replacement is looked up by.
        /// </summary>
        public Cue BGMusic01Cue;
        public Cue BGMusic02Cue;
        public Cue BGMusic03Cue;
        public Cue BGMusic04Cue;
        public Cue BGMusic05Cue;
        /// <summary>
        /// Track wanted this frame: 1 to 5 select a cue and 0 stops all music. It is compared with
        /// lastBGMusicNumber to detect a change.
        /// </summary>
        public int BGMusicNumber;
        public int lastBGMusicNumber;
        /// <summary>
        /// Fade factor clamped to 0 to 1; once the delay has passed, the music volume is musicLevel
        /// times this value.
        /// </summary>
        public float musicFadeIn;
        /// <summary>
        /// Game time after which the fade may advance; until then the music volume is held at 0.
        /// </summary>
        public float musicFadeDelayTime;
        /// <summary>
        /// Volume sent to the music cues; it is pushed to playing cues only when it differs from
        /// the previous frame's value.
        /// </summary>
        public float musicVolume;

        // Sound State
        public float lastMusicVolume;
        /// <summary>
        /// Copies of the levels and track as they stood at the end of the previous Update call,
        /// kept for change detection.
        /// </summary>
        public int lastSoundLevel;
        public int lastMusicLevel;

        /// <summary>
        /// Only creates the listener, the emitter and the empty slot lists; the cues stay null
        /// until Load.
        /// </summary>
        public SoundManager()
        {
            // Create audio listener and emitter.
            audioListener = new AudioListener();
            audioEmitter = new AudioEmitter();

            // Lists of sounds for multiple instances
            selectCueList = new List<Cue>();
            confirmCueList = new List<Cue>();
            cancelCueList = new List<Cue>();
            walkLeftCueList = new List<Cue>();
            walkRightCueList = new List<Cue>();
            swimLeftCueList = new List<Cue>();
            swimRightCueList = new List<Cue>();
            hitCueList = new List<Cue>();
            fallCueList = new List<Cue>();
            bovineCueList = new List<Cue>();
            missileCueList = new List<Cue>();
            chopperCueList = new List<Cue>();
            rollingCueList = new List<Cue>();
            droppingCueList = new List<Cue>();
            carCueList = new List<Cue>();
            smallHayCueList = new List<Cue>();
            giantRockCueList = new List<Cue>();
            giantHayCueList = new List<Cue>();
            giantColaCueList = new List<Cue>();
            staticHitCueList = new List<Cue>();
            explodeCueList = new List<Cue>();
            lifeUpCueList = new List<Cue>();
            victoryCueList = new List<Cue>();
            failCueList = new List<Cue>();
        }

        /// <summary>
        /// Looks up each effect and music cue by name in the bank. The three giant bounce sounds
        /// use one cue name but keep separate cues and slot lists, so each of them has its own set
        /// of overlapping copies.
        /// </summary>
        public void Load(SoundBank soundBank)
        {
            // Load sound effects.
            selectCue = soundBank.GetCue("select");
            confirmCue = soundBank.GetCue("confirm");
            cancelCue = soundBank.GetCue("cancel");
            walkLeftCue = soundBank.GetCue("walkLeft");
            walkRightCue = soundBank.GetCue("walkRight");
            swimLeftCue = soundBank.GetCue("swim1");
            swimRightCue = soundBank.GetCue("swim2");
            hitCue = soundBank.GetCue("hit");
            fallCue = soundBank.GetCue("fall");
            bovineCue = soundBank.GetCue("moo");
            missileCue = soundBank.GetCue("rocket");
            chopperCue = soundBank.GetCue("rotor");
            rollingCue = soundBank.GetCue("rolling");
            droppingCue = soundBank.GetCue("dropping");
            carCue = soundBank.GetCue("car");
            smallHayCue = soundBank.GetCue("bounceLight");
            giantRockCue = soundBank.GetCue("bounceHeavy");
            giantHayCue = soundBank.GetCue("bounceHeavy");
            giantColaCue = soundBank.GetCue("bounceHeavy");
            giantWallCue = soundBank.GetCue("wall");
            giantHelicopterCue = soundBank.GetCue("rotorLong");
            staticHitCue = soundBank.GetCue("contact");
            explodeCue = soundBank.GetCue("flame");
            lifeUpCue = soundBank.GetCue("can");
            victoryCue = soundBank.GetCue("victory");
            failCue = soundBank.GetCue("fail");

            // Load music.
            // Load BG music - variable needed for fade in loops
            BGMusic01Cue = soundBank.GetCue("bgMusicD2");
            BGMusic01Cue.SetVariable("Volume", 0f);
            BGMusic02Cue = soundBank.GetCue("bgMusicRC");
            BGMusic02Cue.SetVariable("Volume", 0f);
            BGMusic03Cue = soundBank.GetCue("bgMusicAAB");
            BGMusic03Cue.SetVariable("Volume", 0f);
            BGMusic04Cue = soundBank.GetCue("bgMusicID");
            BGMusic04Cue.SetVariable("Volume", 0f);
            BGMusic05Cue = soundBank.GetCue("bgMusicAAO");
            BGMusic05Cue.SetVariable("Volume", 0f);

            // Set only after every cue field is assigned; StopSoundEffects, PauseMusic and
            // StopMusic check it before touching any cue.
            loaded = true;
        }

        /// <summary>
        /// Runs once per frame. It moves the listener, turns raised sound events into played cues,
        /// then picks, fades and switches the music track, and finally stores this frame's values
        /// for the next call. Events are cleared only when their branch runs: with soundLevel at 0,
        /// menu and game events are neither played nor cleared, and in the two paused states the
        /// game events are left in place.
        /// </summary>
        public void Update(SoundBank soundBank, Game1 game)
        {
            // Update listener.
            audioListener.Position = game.camera.Position;
            // The listener's up direction follows the camera.
            audioListener.Up = game.camera.upDirection;
            // Rotates the default forward vector (0,0,-1) about Y by the camera angle plus 180
            // degrees. Example: an angle of 0 gives a 180 degree turn and a forward of (0,0,1); an
            // angle of 90 gives 270 degrees and a forward along the X axis.
            audioListener.Forward = Vector3.TransformNormal(Vector3.Forward,
                Matrix.CreateRotationY(MathHelper.ToRadians(game.camera.cameraAngle + 180)));
            // With zero listener velocity, and the zero emitter velocity set in PlayCue, no
            // Doppler shift is applied.
            audioListener.Velocity = Vector3.Zero;

            // Play Menu Sounds
            if (soundLevel > 0)
            {
                // Menu events with cycled sound cues
                if (game.menuMain.confirmSoundEvent || game.menuStageSelect.confirmSoundEvent ||
                    game.menuHighscores.confirmSoundEvent || game.menuOptions.confirmSoundEvent ||
                    game.menuPurchase.confirmSoundEvent || game.menuOtherGames.confirmSoundEvent ||
                    game.menuExit.confirmSoundEvent || game.menuPaused.confirmSoundEvent ||
                    game.menuStageCancel.confirmSoundEvent || game.menuStageFinish.confirmSoundEvent ||
                    game.menuStageFail.confirmSoundEvent || (game.gameState != Game1.GameState.MainMenu && 
                    game.lastGameState == Game1.GameState.MainMenu))
                {
                    // Fires for any menu's confirm flag, and also on the first frame after leaving
                    // the main menu, when gameState has changed but lastGameState still reads
                    // MainMenu. Only one confirm plays per frame however many flags are set, and
                    // all of them are cleared below. Menu sounds are placed at the camera, so
                    // their distance is 0 and they play at full soundLevel.
                    PlayCue(soundBank, confirmCue, confirmCueList, confirmCueCounter, game.camera.Position);
                    confirmCueCounter++;
                    // Confirm and cancel cycle through five slots, 0 to 4; select below cycles
                    // through ten.
                    if (confirmCueCounter > 4) confirmCueCounter = 0;

                    // Cancel all events
                    game.menuMain.confirmSoundEvent = false;
                    game.menuStageSelect.confirmSoundEvent = false;
                    game.menuHighscores.confirmSoundEvent = false;
                    game.menuOptions.confirmSoundEvent = false;
                    game.menuPurchase.confirmSoundEvent = false;
                    game.menuOtherGames.confirmSoundEvent = false;
                    game.menuExit.confirmSoundEvent = false;
                    game.menuPaused.confirmSoundEvent = false;
                    game.menuStageCancel.confirmSoundEvent = false;
                    game.menuStageFinish.confirmSoundEvent = false;
                    game.menuStageFail.confirmSoundEvent = false;
                }
                if (game.menuMain.cancelSoundEvent || game.menuStageSelect.cancelSoundEvent ||
                   game.menuHighscores.cancelSoundEvent || game.menuOptions.cancelSoundEvent ||
                   game.menuPurchase.cancelSoundEvent || game.menuOtherGames.cancelSoundEvent ||
                   game.menuExit.cancelSoundEvent || game.menuPaused.cancelSoundEvent ||
                   game.menuStageCancel.cancelSoundEvent || game.menuStageFinish.cancelSoundEvent ||
                   game.menuStageFail.cancelSoundEvent)
                {
                    PlayCue(soundBank, cancelCue, cancelCueList, cancelCueCounter, game.camera.Position);
                    cancelCueCounter++;
                    if (cancelCueCounter > 4) cancelCueCounter = 0;

                    // Cancel all events
                    game.menuMain.cancelSoundEvent = false;
                    game.menuStageSelect.cancelSoundEvent = false;
                    game.menuHighscores.cancelSoundEvent = false;
                    game.menuOptions.cancelSoundEvent = false;
                    game.menuPurchase.cancelSoundEvent = false;
                    game.menuOtherGames.cancelSoundEvent = false;
                    game.menuExit.cancelSoundEvent = false;
                    game.menuPaused.cancelSoundEvent = false;
                    game.menuStageCancel.cancelSoundEvent = false;
                    game.menuStageFinish.cancelSoundEvent = false;
                    game.menuStageFail.cancelSoundEvent = false;
                }
                if (game.menuMain.selectSoundEvent || game.menuStageSelect.selectSoundEvent ||
                    game.menuHighscores.selectSoundEvent || game.menuOptions.selectSoundEvent ||
                    game.menuPurchase.selectSoundEvent || game.menuOtherGames.selectSoundEvent ||
                    game.menuExit.selectSoundEvent || game.menuPaused.selectSoundEvent ||
                    game.menuStageCancel.selectSoundEvent || game.menuStageFinish.selectSoundEvent ||
                    game.menuStageFail.selectSoundEvent)
                {
                    PlayCue(soundBank, selectCue, selectCueList, selectCueCounter, game.camera.Position);
                    selectCueCounter++;
                    if (selectCueCounter > 9) selectCueCounter = 0;

                    // Cancel all events
                    game.menuMain.selectSoundEvent = false;
                    game.menuStageSelect.selectSoundEvent = false;
                    game.menuHighscores.selectSoundEvent = false;
                    game.menuOptions.selectSoundEvent = false;
                    game.menuPurchase.selectSoundEvent = false;
                    game.menuOtherGames.selectSoundEvent = false;
                    game.menuExit.selectSoundEvent = false;
                    game.menuPaused.selectSoundEvent = false;
                    game.menuStageCancel.selectSoundEvent = false;
                    game.menuStageFinish.selectSoundEvent = false;
                    game.menuStageFail.selectSoundEvent = false;
                }

                // Play Game Output Sounds
                if (game.gameState != Game1.GameState.GamePaused && game.gameState != Game1.GameState.PausedOptions)
                {
                    // Avatar
                    if (game.avatar.walkLeftSoundEvent)
                    {
                        // Avatar sounds always use slot 0 and are placed at the avatar. The
                        // avatar's flags are not cleared here, so on each frame a flag is set, the
                        // sound in that slot restarts.
                        PlayCue(soundBank, walkLeftCue, walkLeftCueList, 0, game.avatar.Position);
                    }
                    if (game.avatar.walkRightSoundEvent)
                    {
                        PlayCue(soundBank, walkRightCue, walkRightCueList, 0, game.avatar.Position);
                    }
                    if (game.avatar.swimLeftSoundEvent)
                    {
                        PlayCue(soundBank, swimLeftCue, swimLeftCueList, 0, game.avatar.Position);
                    }
                    if (game.avatar.swimRightSoundEvent)
                    {
                        PlayCue(soundBank, swimRightCue, swimRightCueList, 0, game.avatar.Position);
                    }
                    if (game.avatar.hitSoundEvent)
                    {
                        PlayCue(soundBank, hitCue, hitCueList, 0, game.avatar.Position);
                    }
                    if (game.avatar.fallSoundEvent)
                    {
                        PlayCue(soundBank, fallCue, fallCueList, 0, game.avatar.Position);
                    }

                    // Moving objects
                    if (game.enemyMoving.objectMoving != null)
                    {
                        // Walks every moving enemy by index. objectMoving, soundLatches,
                        // objectType, Positions and lastObjectMoving are all read with the same
                        // index, so each must be at least as long as objectMoving. A start sound
                        // plays only while an object is moving and its latch is unset. Setting the
                        // latch after the play stops the sound from repeating. When the distance
                        // test fails, the latch stays unset and the test is retried on the next
                        // frame.
                        for (int d = 0; d < game.enemyMoving.objectMoving.Count; d++)
                        {
                            // Sound for start of movement
                            if (game.enemyMoving.objectMoving[d] && !game.enemyMoving.soundLatches[d])
                            {
                                // Cow
                                if (game.enemyMoving.objectType[d] == 1)
                                {
                                    // The Z gap, object minus avatar, must be under 800; an object
                                    // behind the avatar gives a negative gap and passes. Example:
                                    // an object at Z 1500 and the avatar at 600 give 900, so the
                                    // sound waits; with the avatar at 800 the gap is 700 and it
                                    // plays. This sound is placed at the avatar, not at the
                                    // object.
                                    if ((game.enemyMoving.Positions[d].Z - game.avatar.Position.Z) < 800f)
                                    {
                                        PlayCue(soundBank, bovineCue, bovineCueList, bovineCueCounter, game.avatar.Position);
                                        bovineCueCounter++;
                                        if (bovineCueCounter > 4) bovineCueCounter = 0;
                                        game.enemyMoving.soundLatches[d] = true;
                                    }
                                }
                                // Chopper
                                if (game.enemyMoving.objectType[d] == 3)
                                {
                                    // The rotor plays only on the frame the object starts moving,
                                    // while lastObjectMoving is still false. On any later frame
                                    // this test fails, so if the sound did not play then, no rotor
                                    // plays for that object and its latch stays unset.
                                    if (!game.enemyMoving.lastObjectMoving[d])
                                    {
                                        PlayCue(soundBank, chopperCue, chopperCueList, chopperCueCounter,
                                            game.enemyMoving.Positions[d]);
                                        chopperCueCounter++;
                                        if (chopperCueCounter > 4) chopperCueCounter = 0;
                                        game.enemyMoving.soundLatches[d] = true;
                                    }
                                    
                                }
                                // Missile
                                if (game.enemyMoving.objectType[d] == 2 || game.enemyMoving.objectType[d] == 7)
                                {
                                    // Types 2 and 7 share the rocket sound and trigger once the
                                    // object is less than 400 ahead in Z.
                                    if ((game.enemyMoving.Positions[d].Z - game.avatar.Position.Z) < 400f)
                                    {
                                        PlayCue(soundBank, missileCue, missileCueList, missileCueCounter,
                                            game.enemyMoving.Positions[d]);
                                        missileCueCounter++;
                                        if (missileCueCounter > 9) missileCueCounter = 0;
                                        game.enemyMoving.soundLatches[d] = true;
                                    }
                                }
                                // Rolling boulders
                                if (game.enemyMoving.objectType[d] == 4 || game.enemyMoving.objectType[d] == 5 || game.enemyMoving.objectType[d] == 9)
                                {
                                    // Three types share the rolling sound, with a wider trigger
                                    // gap of 1200, and cycle through ten slots.
                                    if ((game.enemyMoving.Positions[d].Z - game.avatar.Position.Z) < 1200f)
                                    {
                                        PlayCue(soundBank, rollingCue, rollingCueList, rollingCueCounter, 
                                            game.enemyMoving.Positions[d]);
                                        rollingCueCounter++;
                                        if (rollingCueCounter > 9) rollingCueCounter = 0;
                                        game.enemyMoving.soundLatches[d] = true;
                                    }
                                }
                                // Falling boulders
                                if (game.enemyMoving.objectType[d] == 8)
                                {
                                    if ((game.enemyMoving.Positions[d].Z - game.avatar.Position.Z) < 650f)
                                    {
                                        // The emitter takes the avatar's height with the object's
                                        // X and Z, so the object's height changes neither distance
                                        // nor culling. Example: a boulder at (100, 900, 2000) with
                                        // the avatar at Y 50 is placed at (100, 50, 2000).
                                        PlayCue(soundBank, droppingCue, droppingCueList, droppingCueCounter,
                                            new Vector3(game.enemyMoving.Positions[d].X,
                                                        game.avatar.Position.Y,
                                                        game.enemyMoving.Positions[d].Z));
                                        droppingCueCounter++;
                                        if (droppingCueCounter > 9) droppingCueCounter = 0;
                                        game.enemyMoving.soundLatches[d] = true;
                                    }
                                }
                                // Car toward avatar
                                if (game.enemyMoving.objectType[d] == 10 || 
                                    game.enemyMoving.objectType[d] == 13 ||
                                    game.enemyMoving.objectType[d] == 15)
                                {
                                    if ((game.enemyMoving.Positions[d].Z - game.avatar.Position.Z) < 1200f)
                                    {
                                        // The emitter sits 600 units lower in Z than the car
                                        // itself.
                                        PlayCue(soundBank, carCue, carCueList, carCueCounter,
                                            game.enemyMoving.Positions[d]+new Vector3(0,0,-600));
                                        carCueCounter++;
                                        if (carCueCounter > 9) carCueCounter = 0;
                                        game.enemyMoving.soundLatches[d] = true;
                                    }
                                }
                                // Car away from avatar
                                if (game.enemyMoving.objectType[d] == 11 ||
                                    game.enemyMoving.objectType[d] == 14 ||
                                    game.enemyMoving.objectType[d] == 16)
                                {
                                    // For these types the gap is measured the other way, avatar Z
                                    // minus object Z, so they trigger once the avatar is less than
                                    // 1200 past the car in Z.
                                    if ((game.avatar.Position.Z - game.enemyMoving.Positions[d].Z) < 1200f)
                                    {
                                        PlayCue(soundBank, carCue, carCueList, carCueCounter,
                                            game.enemyMoving.Positions[d]);
                                        carCueCounter++;
                                        if (carCueCounter > 9) carCueCounter = 0;
                                        game.enemyMoving.soundLatches[d] = true;
                                    }
                                }
                                // Giant wall
                                if (game.enemyMoving.objectType[d] == 20)
                                {
                                    // Linear falloff over 1500 units, clamped to 0 to 1, then
                                    // scaled by soundLevel. Example: a distance of 600 gives 1 -
                                    // 0.4 = 0.6, and with soundLevel 50 the Volume is 30. Type 20
                                    // never sets its latch, so this runs on every frame the wall
                                    // is moving.
                                    float volume = Math.Min(1f, Math.Max(0f, 1f - (Vector3.Distance(game.avatar.Position,
                                        game.enemyMoving.Positions[d]) / 1500f)));
                                    volume *= soundLevel;
                                    // A playing loop is paused so its Volume can change, then
                                    // resumed by the next test in the same frame, which keeps the
                                    // loop going without a restart.
                                    if (giantWallCue.IsPlaying)
                                    {
                                        giantWallCue.Pause();
                                        giantWallCue.SetVariable("Volume", volume);
                                    }
                                    if (giantWallCue.IsPaused)
                                    {
                                        giantWallCue.Resume();
                                    }
                                    // A loop that is not playing, on its first frame or after a
                                    // Stop, is replaced by a new cue of the same name from the
                                    // bank, and its volume is set before Play.
                                    if (!giantWallCue.IsPlaying)
                                    {
                                        giantWallCue = soundBank.GetCue(giantWallCue.Name);
                                        giantWallCue.SetVariable("Volume", volume);
                                        giantWallCue.Play();
                                    }
                                }
                                else if (!game.enemyMoving.objectType.Where((type, i) => type == 20 && game.enemyMoving.objectMoving[i]).Any())
                                {
                                    // Any other unlatched moving object stops the wall loop once
                                    // no giant wall is moving any more.
                                    if (giantWallCue.IsPlaying)
                                    {
                                        giantWallCue.Stop(AudioStopOptions.Immediate);
                                    }
                                }    
                            }
                            // Checked for every slot whether or not the object is moving or
                            // latched, so the helicopter loop is driven only by the avatar's Z
                            // position and its distance.
                            if (game.enemyMoving.objectType[d] == 21)
                            {
                                // Outside the open interval from 6900 to 17200, the else branch
                                // stops the loop.
                                if (game.avatar.Position.Z > 6900f && game.avatar.Position.Z < 17200f)
                                {
                                    // Linear falloff over 2500 units, clamped to 0 to 1.
                                    float volume = Math.Min(1f, Math.Max(0f, 1f - (Vector3.Distance(game.avatar.Position,
                                        game.enemyMoving.Positions[d]) / 2500f)));
                                    // Fades the sound in over the first 200 units of the window:
                                    // at avatar Z 6900 this term is 0, at 7000 it is 0.5, and from
                                    // 7100 it is at least 1, so the other terms take over.
                                    volume = Math.Min(volume, 1f-((7100f - game.avatar.Position.Z) / 200f));
                                    // Fades the sound out over the last 200 units: at Z 17100 this
                                    // term is 0.5, and it reaches 0 at 17200. Example: at Z 7000
                                    // with a distance of 1250, the falloff and the fade-in both
                                    // give 0.5, so the volume is 0.5 before soundLevel scaling.
                                    volume = Math.Min(volume, (17200f - game.avatar.Position.Z) / 200f);
                                    volume *= soundLevel;
                                    if (giantHelicopterCue.IsPlaying)
                                    {
                                        giantHelicopterCue.Pause();
                                        giantHelicopterCue.SetVariable("Volume", volume);
                                    }
                                    if (giantHelicopterCue.IsPaused)
                                    {
                                        giantHelicopterCue.Resume();
                                    }
                                    if (!giantHelicopterCue.IsPlaying)
                                    {
                                        giantHelicopterCue = soundBank.GetCue(giantHelicopterCue.Name);
                                        giantHelicopterCue.SetVariable("Volume", volume);
                                        giantHelicopterCue.Play();
                                    }
                                }
                                else
                                {
                                    if (giantHelicopterCue.IsPlaying)
                                    {
                                        giantHelicopterCue.Stop(AudioStopOptions.Immediate);
                                    }
                                }
                            }
                        }
                    }

                    // Hay bale events
                    if (game.enemyMoving.haySoundEvents.Count > 0)
                    {
                        // Each queued hay position plays once through the ten small-hay slots. The
                        // whole list is cleared after the loop so that nothing is replayed next
                        // frame.
                        for (int d = 0; d < game.enemyMoving.haySoundEvents.Count; d++)
                        {
                            PlayCue(soundBank, smallHayCue, smallHayCueList, smallHayCueCounter, game.enemyMoving.haySoundEvents[d]);
                            smallHayCueCounter++;
                            if (smallHayCueCounter > 9) smallHayCueCounter = 0;
                        }
                        game.enemyMoving.haySoundEvents.Clear();
                    }

                    // For these single-position events, Vector3.Zero means no event, so the origin
                    // itself cannot carry one; each event is reset to Zero once played. The three
                    // giant impacts each cycle through five slots of their own.
                    if (game.enemyMoving.giantRockSoundEvent != Vector3.Zero)
                    {
                        PlayCue(soundBank, giantRockCue, giantRockCueList, giantRockCueCounter, game.enemyMoving.giantRockSoundEvent);
                        giantRockCueCounter++;
                        if (giantRockCueCounter > 4) giantRockCueCounter = 0;
                        game.enemyMoving.giantRockSoundEvent = Vector3.Zero;
                    }
                    if (game.enemyMoving.giantHaySoundEvent != Vector3.Zero)
                    {
                        PlayCue(soundBank, giantHayCue, giantHayCueList, giantHayCueCounter, game.enemyMoving.giantHaySoundEvent);
                        giantHayCueCounter++;
                        if (giantHayCueCounter > 4) giantHayCueCounter = 0;
                        game.enemyMoving.giantHaySoundEvent = Vector3.Zero;
                    }
                    if (game.enemyMoving.giantColaSoundEvent != Vector3.Zero)
                    {
                        PlayCue(soundBank, giantColaCue, giantColaCueList, giantColaCueCounter, game.enemyMoving.giantColaSoundEvent);
                        giantColaCueCounter++;
                        if (giantColaCueCounter > 4) giantColaCueCounter = 0;
                        game.enemyMoving.giantColaSoundEvent = Vector3.Zero;
                    }


                    // Static enemies
                    for (int s = 0; s < game.enemyStatic.hitSoundEvents.Count; s++)
                    {
                        PlayCue(soundBank, staticHitCue, staticHitCueList, staticHitCueCounter, 
                            game.enemyStatic.hitSoundEvents[s]);
                        staticHitCueCounter++;
                        if (staticHitCueCounter > 9) staticHitCueCounter = 0;
                    }
                    // Clearing happens after all queued hits have played; with an empty list, both
                    // the loop and the clear are skipped.
                    if (game.enemyStatic.hitSoundEvents.Count > 0)
                    {
                        game.enemyStatic.hitSoundEvents.Clear();
                    }

                    // Can collision
                    if (game.levelManager.lifeUpSoundEvent != Vector3.Zero)
                    {
                        // The life-up sound has a single slot, so a second pickup before the first
                        // sound ends restarts it.
                        PlayCue(soundBank, lifeUpCue, lifeUpCueList, 0, game.levelManager.lifeUpSoundEvent);
                        game.levelManager.lifeUpSoundEvent = Vector3.Zero;
                    }

                    // Victory/fail sound and music fade
                    if (game.levelManager.completed && !game.levelManager.lastCompleted)
                    {
                        // On the frame the level first reads completed, the victory cue plays, the
                        // music volume and fade drop to 0, and the delay is set to now. The music
                        // section then holds the volume at 0 for this frame and fades the track
                        // back in from 0 rather than from 0.5.
                        PlayCue(soundBank, victoryCue, victoryCueList, 0, game.camera.Position);
                        musicVolume = 0f;
                        musicFadeIn = 0f;
                        musicFadeDelayTime = game.totalTime;
                    }
                    if (game.levelManager.failed && !game.levelManager.lastFailed)
                    {
                        // The fail cue plays once, on the transition. The music section below sets
                        // track 0 on every frame that failed is set, which stops all music.
                        PlayCue(soundBank, failCue, failCueList, 0, game.camera.Position);
                    }

                    // Explode
                    if (game.particleManager.explodeSoundEvent != Vector3.Zero)
                    {
                        // Explosions follow the same rule that the origin means no event, and they
                        // cycle through five slots.
                        PlayCue(soundBank, explodeCue, explodeCueList, explodeCueCounter, game.particleManager.explodeSoundEvent);
                        explodeCueCounter++;
                        if (explodeCueCounter > 4) explodeCueCounter = 0;
                        game.particleManager.explodeSoundEvent = Vector3.Zero;
                    }
                }
            }

            // Play Background Music
            if (musicLevel > 0)
            {
                // During LoadLevel the previous track number is kept, so the current music carries
                // on through loading.
                if (game.gameState != Game1.GameState.LoadLevel)
                {
                    if (game.gameState == Game1.GameState.GameActive || game.gameState == Game1.GameState.GamePaused || 
                        game.gameState == Game1.GameState.PausedOptions)
                    {
                        // In play and in its paused states the level chooses the track; every
                        // other state uses track 1.
                        BGMusicNumber = game.levelManager.bgMusicNo;
                    }
                    else
                    {
                        BGMusicNumber = 1;
                    }
                }
                // Checked after the state choice, so a failed level overrides it, even during
                // loading.
                if (game.levelManager.failed)
                {
                    BGMusicNumber = 0;
                }

                // Check for music track change and set delay and fade
                if (BGMusicNumber != lastBGMusicNumber)
                {
                    // A track change starts the fade from halfway rather than from silence. The
                    // added delays are all 0, so on this frame totalTime equals the delay, the
                    // test below fails and the volume is 0; the fade advances from the next frame.
                    musicFadeIn = 0.5f;
                    musicFadeDelayTime = game.totalTime;
                    if (BGMusicNumber == 1)
                    {
                        musicFadeDelayTime += 0f;
                    }
                    if (BGMusicNumber == 2)
                    {
                        musicFadeDelayTime += 0f;
                    }
                    if (BGMusicNumber == 3)
                    {
                        musicFadeDelayTime += 0f;
                    }
                    if (BGMusicNumber == 4)
                    {
                        musicFadeDelayTime += 0f;
                    }
                    if (BGMusicNumber == 5)
                    {
                        musicFadeDelayTime += 0f;
                    }
                }

                // Fade in
                if (game.totalTime > musicFadeDelayTime)
                {
                    // Each call adds 1/240 of full volume. Going from the 0.5 set on a track
                    // change to 1 takes 120 calls; from 0 it takes 240.
                    musicFadeIn += 0.004166667f; // 4 secs
                    musicFadeIn = Math.Min(1f, Math.Max(0f, musicFadeIn));
                    musicVolume = musicLevel * musicFadeIn;

                    // Music up to max on options screens
                    if (game.gameState == Game1.GameState.MenuOptions || game.gameState == Game1.GameState.PausedOptions)
                    {
                        // On the options screens the fade is bypassed, so level changes made there
                        // apply at full level at once; the fade stays at 1 afterwards.
                        musicVolume = musicLevel;
                        musicFadeIn = 1f;
                    }
                }
                // Set to zero volume if delayed
                else
                {
                    musicVolume = 0f;
                }

                // Volume update
                if (musicVolume != lastMusicVolume)
                {
                    // When the volume has changed, each playing track is paused and given the new
                    // Volume. The selected track's block below resumes it in the same call, so the
                    // change takes effect without restarting the music.
                    if (BGMusic01Cue.IsPlaying)
                    {
                        BGMusic01Cue.Pause();
                        BGMusic01Cue.SetVariable("Volume", musicVolume);
                    }
                    if (BGMusic02Cue.IsPlaying)
                    {
                        BGMusic02Cue.Pause();
                        BGMusic02Cue.SetVariable("Volume", musicVolume);
                    }
                    if (BGMusic03Cue.IsPlaying)
                    {
                        BGMusic03Cue.Pause();
                        BGMusic03Cue.SetVariable("Volume", musicVolume);
                    }
                    if (BGMusic04Cue.IsPlaying)
                    {
                        BGMusic04Cue.Pause();
                        BGMusic04Cue.SetVariable("Volume", musicVolume);
                    }
                    if (BGMusic05Cue.IsPlaying)
                    {
                        BGMusic05Cue.Pause();
                        BGMusic05Cue.SetVariable("Volume", musicVolume);
                    }
                }

                // Music 1
                if (BGMusicNumber == 1)
                {
                    // The selected track is resumed if paused, and started as a fresh cue at the
                    // current volume if it is not playing, as after StopMusic or the first time it
                    // is chosen. The other four track blocks follow the same pattern.
                    if (BGMusic01Cue.IsPaused)
                    {
                        BGMusic01Cue.Resume();
                    }
                    if (!BGMusic01Cue.IsPlaying)
                    {
                        BGMusic01Cue = soundBank.GetCue(BGMusic01Cue.Name);
                        BGMusic01Cue.SetVariable("Volume", musicVolume);
                        BGMusic01Cue.Play();
                    }
                }
                else
                {
                    // Any track other than the selected one is stopped at once, so changing
                    // BGMusicNumber cuts the old track and starts the new one in the same frame.
                    if (BGMusic01Cue.IsPlaying)
                    {
                        BGMusic01Cue.Stop(AudioStopOptions.Immediate);
                    }
                }
                // Music 2
                if (BGMusicNumber == 2)
                {
                    if (BGMusic02Cue.IsPaused)
                    {
                        BGMusic02Cue.Resume();
                    }
                    if (!BGMusic02Cue.IsPlaying)
                    {
                        BGMusic02Cue = soundBank.GetCue(BGMusic02Cue.Name);
                        BGMusic02Cue.SetVariable("Volume", musicVolume);
                        BGMusic02Cue.Play();
                    }
                }
                else
                {
                    if (BGMusic02Cue.IsPlaying)
                    {
                        BGMusic02Cue.Stop(AudioStopOptions.Immediate);
                    }
                }
                // Music 3
                if (BGMusicNumber == 3)
                {
                    if (BGMusic03Cue.IsPaused)
                    {
                        BGMusic03Cue.Resume();
                    }
                    if (!BGMusic03Cue.IsPlaying)
                    {
                        BGMusic03Cue = soundBank.GetCue(BGMusic03Cue.Name);
                        BGMusic03Cue.SetVariable("Volume", musicVolume);
                        BGMusic03Cue.Play();
                    }
                }
                else
                {
                    if (BGMusic03Cue.IsPlaying)
                    {
                        BGMusic03Cue.Stop(AudioStopOptions.Immediate);
                    }
                }
                // Music 4
                if (BGMusicNumber == 4)
                {
                    if (BGMusic04Cue.IsPaused)
                    {
                        BGMusic04Cue.Resume();
                    }
                    if (!BGMusic04Cue.IsPlaying)
                    {
                        BGMusic04Cue = soundBank.GetCue(BGMusic04Cue.Name);
                        BGMusic04Cue.SetVariable("Volume", musicVolume);
                        BGMusic04Cue.Play();
                    }
                }
                else
                {
                    if (BGMusic04Cue.IsPlaying)
                    {
                        BGMusic04Cue.Stop(AudioStopOptions.Immediate);
                    }
                }
                // Music 5
                if (BGMusicNumber == 5)
                {
                    if (BGMusic05Cue.IsPaused)
                    {
                        BGMusic05Cue.Resume();
                    }
                    if (!BGMusic05Cue.IsPlaying)
                    {
                        BGMusic05Cue = soundBank.GetCue(BGMusic05Cue.Name);
                        BGMusic05Cue.SetVariable("Volume", musicVolume);
                        BGMusic05Cue.Play();
                    }
                }
                else
                {
                    if (BGMusic05Cue.IsPlaying)
                    {
                        BGMusic05Cue.Stop(AudioStopOptions.Immediate);
                    }
                }

                // Stop music
                if (BGMusicNumber == 0)
                {
                    // Track 0, set while the level is failed, stops every track and resets the
                    // fade.
                    StopMusic();
                }
            }

            // Pause music if level is turned down to 0
            else
            {
                // With music turned down to 0, all tracks are paused rather than stopped and the
                // fade is reset, so raising the level later resumes the same track and fades it in
                // from 0.
                PauseMusic();
            }

            // Set last sound values
            lastSoundLevel = soundLevel;
            // These values are saved last, so the next call compares against this frame's final
            // state.
            lastMusicLevel = musicLevel;
            lastBGMusicNumber = BGMusicNumber;
            lastMusicVolume = musicVolume;
        }

        /// <summary>
        /// Plays one copy of a sound in the given slot, placed at emitterPosition relative to the
        /// listener. A slot is added with the given cue when instanceNo equals the list's count, so
        /// lists grow 0, 1, 2 in order; for a slot number past the next free one, neither branch
        /// runs and nothing plays. A sound 1800 or more from the listener is skipped entirely, and
        /// its slot is not created.
        /// </summary>
        public void PlayCue(SoundBank soundBank, Cue cue, List<Cue> cueList, int instanceNo, Vector3 emitterPosition)
        {
            // Distance from the listener as Update last placed it; both the culling and the volume
            // derive from it.
            float dist = Vector3.Distance(audioListener.Position, emitterPosition);

            // Sound culling at distance 1800f
            if (dist < 1800)
            {
                // Add new instance to list
                if (cueList.Count == instanceNo)
                {
                    // The added cue serves as the name source for the slot; it is swapped below
                    // for a fresh cue from the bank before anything plays.
                    cueList.Add(cue);
                }

                // Update emitter
                if (cueList.Count > instanceNo)
                {
                    if (cueList[instanceNo] != null)
                    {
                        // Creating new emitter
                        audioEmitter = new AudioEmitter();
                        // A new emitter on each call carries this sound's position into Apply3D.
                        audioEmitter.Position = emitterPosition;
                        audioEmitter.Up = Vector3.Zero;
                        audioEmitter.Forward = Vector3.Zero;
                        audioEmitter.Velocity = Vector3.Zero;

                        // Cue play
                        if (cueList[instanceNo].IsPaused)
                        {
                            // A paused copy is resumed and then, since it is playing, stopped at
                            // once, so whatever was in the slot is cut off before the new copy
                            // starts.
                            cueList[instanceNo].Resume();
                        }
                        if (cueList[instanceNo].IsPlaying)
                        {
                            cueList[instanceNo].Stop(AudioStopOptions.Immediate);
                        }
                        if (!cueList[instanceNo].IsPlaying)
                        {
                            // The slot takes a new cue of the same name, and 3D placement is
                            // applied to it before Play.
                            cueList[instanceNo] = soundBank.GetCue(cueList[instanceNo].Name);
                            cueList[instanceNo].Apply3D(audioListener, audioEmitter);
                            // Linear falloff that reaches 0 at the culling distance, then scaled
                            // by soundLevel. Example: at distance 450 the factor is 0.75, and with
                            // soundLevel 50 the Volume is 37.5; menu sounds at the camera have
                            // distance 0 and get the full 50.
                            float volume = Math.Min(1f, Math.Max(0f, 1f - dist / 1800f));
                            volume *= soundLevel;
                            cueList[instanceNo].SetVariable("Volume", volume);
                            // With soundLevel at 0 the volume is 0, so the fresh cue is prepared
                            // but not played.
                            if (volume > 0)
                            {
                                cueList[instanceNo].Play();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Immediately stops every playing copy of the enemy, impact, explosion and life-up sounds,
        /// plus the two loops. Menu, avatar, victory and fail slots are left alone. Does nothing
        /// before Load.
        /// </summary>
        public void StopSoundEffects()
        {
            if (loaded)
            {
                // Stop cycled cues
                for (int i = 0; i < bovineCueList.Count; i++)
                {
                    if (bovineCueList[i].IsPlaying)
                    {
                        bovineCueList[i].Stop(AudioStopOptions.Immediate);
                    }
                }
                for (int i = 0; i < missileCueList.Count; i++)
                {
                    if (missileCueList[i].IsPlaying)
                    {
                        missileCueList[i].Stop(AudioStopOptions.Immediate);
                    }
                }
                for (int i = 0; i < chopperCueList.Count; i++)
                {
                    if (chopperCueList[i].IsPlaying)
                    {
                        chopperCueList[i].Stop(AudioStopOptions.Immediate);
                    }
                }
                for (int i = 0; i < rollingCueList.Count; i++)
                {
                    if (rollingCueList[i].IsPlaying)
                    {
                        rollingCueList[i].Stop(AudioStopOptions.Immediate);
                    }
                }
                for (int i = 0; i < droppingCueList.Count; i++)
                {
                    if (droppingCueList[i].IsPlaying)
                    {
                        droppingCueList[i].Stop(AudioStopOptions.Immediate);
                    }
                }
                for (int i = 0; i < carCueList.Count; i++)
                {
                    if (carCueList[i].IsPlaying)
                    {
                        carCueList[i].Stop(AudioStopOptions.Immediate);
                    }
                }
                for (int i = 0; i < smallHayCueList.Count; i++)
                {
                    if (smallHayCueList[i].IsPlaying)
                    {
                        smallHayCueList[i].Stop(AudioStopOptions.Immediate);
                    }
                }
                for (int i = 0; i < giantRockCueList.Count; i++)
                {
                    if (giantRockCueList[i].IsPlaying)
                    {
                        giantRockCueList[i].Stop(AudioStopOptions.Immediate);
                    }
                }
                for (int i = 0; i < giantHayCueList.Count; i++)
                {
                    if (giantHayCueList[i].IsPlaying)
                    {
                        giantHayCueList[i].Stop(AudioStopOptions.Immediate);
                    }
                }
                for (int i = 0; i < giantColaCueList.Count; i++)
                {
                    if (giantColaCueList[i].IsPlaying)
                    {
                        giantColaCueList[i].Stop(AudioStopOptions.Immediate);
                    }
                }
                for (int i = 0; i < staticHitCueList.Count; i++)
                {
                    if (staticHitCueList[i].IsPlaying)
                    {
                        staticHitCueList[i].Stop(AudioStopOptions.Immediate);
                    }
                }
                for (int i = 0; i < explodeCueList.Count; i++)
                {
                    if (explodeCueList[i].IsPlaying)
                    {
                        explodeCueList[i].Stop(AudioStopOptions.Immediate);
                    }
                }
                // Life up
                for (int i = 0; i < lifeUpCueList.Count; i++)
                {
                    if (lifeUpCueList[i].IsPlaying)
                    {
                        lifeUpCueList[i].Stop(AudioStopOptions.Immediate);
                    }
                }
                // Stop looping sounds
                if (giantWallCue.IsPlaying)
                {
                    // The loops are stopped rather than paused, so Update starts them as new cues
                    // the next time their conditions hold.
                    giantWallCue.Stop(AudioStopOptions.Immediate);
                }
                if (giantHelicopterCue.IsPlaying)
                {
                    giantHelicopterCue.Stop(AudioStopOptions.Immediate);
                }
            }
        }

        // Pause the music.
        public void PauseMusic()
        {
            // Pausing keeps each track's position, so the selection block in Update can resume the
            // same track.
            if (loaded)
            {
                if (BGMusic01Cue.IsPlaying)
                {
                    BGMusic01Cue.Pause();
                }
                if (BGMusic02Cue.IsPlaying)
                {
                    BGMusic02Cue.Pause();
                }
                if (BGMusic03Cue.IsPlaying)
                {
                    BGMusic03Cue.Pause();
                }
                if (BGMusic04Cue.IsPlaying)
                {
                    BGMusic04Cue.Pause();
                }
                if (BGMusic05Cue.IsPlaying)
                {
                    BGMusic05Cue.Pause();
                }
                // Resetting the fade makes a resumed track rise from silence.
                musicFadeIn = 0f;
            }
        }

        // Stop the music.
        public void StopMusic()
        {
            // Stops all five tracks unconditionally. Update later replaces the selected track with
            // a fresh cue, because a stopped cue no longer reports playing.
            if (loaded)
            {
                BGMusic01Cue.Stop(AudioStopOptions.Immediate);
                BGMusic02Cue.Stop(AudioStopOptions.Immediate);
                BGMusic03Cue.Stop(AudioStopOptions.Immediate);
                BGMusic04Cue.Stop(AudioStopOptions.Immediate);
                BGMusic05Cue.Stop(AudioStopOptions.Immediate);
                musicFadeIn = 0f;
            }
        }

        #endregion
    }
}
