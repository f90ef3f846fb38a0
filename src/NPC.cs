/*
 * Drives one runner built on an avatar. Each Update moves it forward along Z and sets its height
 * from the terrain. Update also keeps its look in step with the player's avatar, or with a
 * built-in default when no gamer is signed in, and advances a custom run animation. Draw builds a
 * world matrix from Position, Rotation and Scale, copies it and the animation's bone transforms
 * onto a lighting-system Avatar, and turns on shadow casting once the renderer is ready and a
 * short delay has passed since the last load. Renderer is the state every method shares:
 * LoadAvatar and LoadRandomAvatar replace it, UnloadAvatar disposes and nulls it, and Update and
 * Draw skip their renderer work while it is null. The constructor builds the default description
 * before any load can run, and a caller must assign dummyModel before DrawDummyModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;

using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Rendering;

using CustomAvatarAnimation;

namespace Dodge2
{
    /// <summary>
    /// Holds one runner's transform, its chosen look and the renderer built from that look. Update
    /// should run before Draw each frame, because Draw copies the bone transforms that Update's
    /// animation step produces.
    /// </summary>
    public class NPC
    {
        /// <summary>
        /// Lighting-system scene object that draws the avatar. It is created once in the
        /// constructor and afterwards only rebound to new renderers through
        /// SetRendererAndDescription, so the same object stays in place across every load.
        /// </summary>
        public SynapseGaming.LightingSystem.Rendering.Avatar sunburnAvatar;
        /// <summary>
        /// Fixed default look built by SetNPCDescriptionArray. LoadAvatar falls back to it when
        /// playerDescription is null or not valid.
        /// </summary>
        public AvatarDescription npcDescription;
        /// <summary>
        /// Look last copied from the player's avatar in Update. Null means no player look is in
        /// use. UnloadAvatar, and through it LoadRandomAvatar, resets it to null, which makes
        /// Update treat the player's current description as new again.
        /// </summary>
        public AvatarDescription playerDescription;
        /// <summary>
        /// The description most recently passed to a renderer: the default, the player's or a
        /// random one, whichever the last load chose.
        /// </summary>
        public AvatarDescription selectedDescription;
        /// <summary>
        /// Current avatar renderer, owned by this object. Each load disposes the previous renderer
        /// before replacing it, and UnloadAvatar disposes it and sets it to null. Update and Draw
        /// test it for null before using it.
        /// </summary>
        public AvatarRenderer Renderer;

        /// <summary>
        /// World position used for the translation in Draw and as the base of the dummy model's
        /// placement. Update adds to Z and overwrites Y on every call, so only X keeps a value set
        /// from outside.
        /// </summary>
        public Vector3 Position;
        /// <summary>
        /// Angles in radians, applied in Draw as yaw from Y, pitch from X and roll from Z, with a
        /// half turn added to the yaw.
        /// </summary>
        public Vector3 Rotation;
        /// <summary>
        /// Uniform scale used in Draw. It starts at 25, the same factor the constructor bakes into
        /// the placeholder's world matrix.
        /// </summary>
        public float Scale;
        /// <summary>
        /// True once Update has loaded the look for the case with no gamer. The player path sets it
        /// back to false, so that losing the gamer later triggers one fresh default load.
        /// </summary>
        public bool npcDefaultLoaded;

        /// <summary>
        /// Terrain height sampled at Position on the most recent Update.
        /// </summary>
        float height;
        /// <summary>
        /// Scaled frame time in milliseconds that was last fed to the run animation.
        /// </summary>
        double elapsed;//timenpc

        /// <summary>
        /// Instanced model drawn by DrawDummyModel. Nothing in this class assigns it, so it must be
        /// set from outside before DrawDummyModel is called.
        /// </summary>
        public InstancedModel dummyModel;
        /// <summary>
        /// One-element transform array, created on the first DrawDummyModel call and reused on
        /// every call after that.
        /// </summary>
        public Matrix[] dummyModelTransform;

        /// <summary>
        /// Value of totalTime when Update last started a load. Draw waits until totalTime is more
        /// than this plus 1.5 before turning shadows on.
        /// </summary>
        public float loadTime;
        /// <summary>
        /// Player for the run animation. Update advances it, and Draw copies its BoneTransforms
        /// onto the avatar's skin.
        /// </summary>
        public CustomAvatarAnimationPlayer customAnimationRun;
        /// <summary>
        /// Sets the starting transform and builds the run animation player from the given data's
        /// name, length and keyframes. It then creates the default description and sets up a random
        /// placeholder, so that sunburnAvatar and Renderer both exist before the first Update or
        /// Draw.
        /// </summary>
        public NPC(CustomAvatarAnimationData animationDataRun)
        {
            // Starts 250 units back on Z. Update adds 3 to Z per call, so the runner first passes
            // Z = 0 on the 84th call (-250 + 84 × 3 = 2).
            Position = new Vector3(0, 0, -250);
            // With zero rotation Draw still turns the model 180 degrees about Y, because of the
            // half turn it adds to the yaw.
            Rotation = new Vector3(0, 0, 0);
            Scale = 25f;

            //animations
            customAnimationRun = new CustomAvatarAnimationPlayer(animationDataRun.Name, animationDataRun.Length, animationDataRun.Keyframes);

            //create temp npc
            SetNPCDescriptionArray();
            // This placeholder look is replaced by LoadAvatar. Its renderer is stored in Renderer,
            // so the load that replaces it disposes it.
            AvatarDescription temp = AvatarDescription.CreateRandom();
            // This placeholder uses the one-argument AvatarRenderer constructor. LoadAvatar and
            // LoadRandomAvatar pass a second argument, true and false respectively.
            Renderer = new AvatarRenderer(temp);
            // Binds the placeholder renderer and description to the lighting-system avatar. Later
            // loads rebind this same object instead of creating a new one.
            sunburnAvatar = new SynapseGaming.LightingSystem.Rendering.Avatar(Renderer, temp);
            // The placeholder casts shadows from the start. Draw later sets visibility from the
            // renderer's state.
            sunburnAvatar.Visibility = ObjectVisibility.RenderedAndCastShadows;
            // Identity times a scale of 25 times a zero translation is just a scale of 25 at the
            // origin. The first Draw overwrites this, since Renderer is non-null after
            // construction.
            sunburnAvatar.World = Matrix.Identity * Matrix.CreateScale(25) * Matrix.CreateTranslation(0, 0, 0);

        }
        /// <summary>
        /// Per-frame step that moves the runner, keeps it on the ground, decides whether its look
        /// must be reloaded and advances the run animation. With a signed-in gamer, a load happens
        /// whenever the avatar reports its correct look is loaded and its description differs from
        /// playerDescription. Without a gamer, the default is loaded once until a gamer appears
        /// again.
        /// </summary>
        public void Update(GameTime gameTime, float totalTime, SunburnTerrainHeightCalc terrainHeightCalc, Player player, Avatar avatar)
        {
            //get position
            Position.Z += 3f;
            // Sampled after the Z step, so the height matches the position that Draw uses this
            // frame.
            height = terrainHeightCalc.GetHeight(Position);
            // The runner stays on the terrain, rising and falling with it.
            Position.Y = height;

            //model related
            if (player.gamer != null)
            {
                // Waits until the avatar reports that its correct look is loaded, so a look still
                // loading is not copied. The inequality then limits this to once per new
                // description rather than every frame.
                if (avatar.correctAvatarLoaded && playerDescription != avatar.Description)
                {
                    // Stored before LoadAvatar runs, because LoadAvatar reads playerDescription to
                    // choose it over the default.
                    playerDescription = avatar.Description;
                    // Restarts the shadow delay that Draw measures from loadTime.
                    loadTime = totalTime;
                    LoadAvatar();
                    // Cleared so that if the gamer later goes away, the else branch loads the
                    // default again.
                    npcDefaultLoaded = false;
                }
            }
            else
            {
                // Runs once each time the gamer is lost, because npcDefaultLoaded stays true until
                // the player path clears it.
                if (!npcDefaultLoaded)
                {
                    // Restarts Draw's shadow delay for the default look as well.
                    loadTime = totalTime;
                    // UnloadAvatar disposes the renderer and sets playerDescription to null, so
                    // LoadAvatar then picks npcDescription. For example, when a gamer signs out,
                    // this branch unloads and LoadAvatar builds a renderer from the default bytes.
                    UnloadAvatar();
                    LoadAvatar();
                    // Set after the load even when LoadAvatar fell back to a random look, so this
                    // branch tries no further load until a gamer returns and leaves again.
                    npcDefaultLoaded = true;
                }
            }
            // Renderer is null after UnloadAvatar or the catch below. In that case the animation
            // is not advanced this frame.
            if (Renderer != null)
            {
                // Any exception while reading the renderer's state or advancing the animation is
                // handled in the catch by dropping the renderer.
                try
                {
                    // Advancing only when the renderer is Ready keeps the animation still while
                    // the avatar is loading.
                    if (Renderer.State == AvatarRendererState.Ready)
                    {
                        //update NPC animations...set time for animations
                        elapsed = gameTime.ElapsedGameTime.TotalMilliseconds * 1.5;
                        // elapsed is the frame's milliseconds times 1.5, so the run plays at one
                        // and a half times real speed. For example, a 16.67 ms frame advances the
                        // animation by about 25 ms.
                        customAnimationRun.Update(TimeSpan.FromMilliseconds(elapsed), true);
                    }
                }
                catch
                {
                    // Disposes and nulls Renderer and clears playerDescription. With a gamer
                    // present and the avatar's look loaded, the cleared description makes the next
                    // Update load again. Without a gamer, whether a reload happens depends on
                    // npcDefaultLoaded.
                    UnloadAvatar();
                }
            }
        }
        /// <summary>
        /// Pushes the current transform and the caller's camera matrices to the renderer and the
        /// lighting-system avatar. It copies the animation's bone transforms once the renderer is
        /// ready and sets shadow visibility from the renderer's state and the time since loadTime.
        /// Does nothing while Renderer is null.
        /// </summary>
        public void Draw(GraphicsDevice device, Matrix viewMatrix, Matrix projectionMatrix, float totalTime)
        {
            //draw NPC
            if (Renderer != null)
            {
                // Applies rotation, then uniform scale, then translation in XNA's row-vector
                // order, so the model is turned and sized about its own origin before being placed
                // at Position. The extra 180 degrees on the yaw turns it half around. For example,
                // Rotation zero, Scale 25 and Position (0, 4, -250) give a half turn about Y, a
                // scale of 25 and a move to (0, 4, -250).
                Renderer.World = Matrix.CreateFromYawPitchRoll(Rotation.Y + MathHelper.ToRadians(180), Rotation.X, Rotation.Z) *
                                    Matrix.CreateScale(Scale) *
                                    Matrix.CreateTranslation(Position);
                // View and projection are taken from the caller on every frame, so camera changes
                // reach the renderer without any other call.
                Renderer.View = viewMatrix;
                Renderer.Projection = projectionMatrix;
                // The lighting-system avatar gets the same world matrix, so both stay in step.
                sunburnAvatar.World = Renderer.World;
                // Bones and visibility depend on whether the renderer has finished loading.
                if (Renderer.State == AvatarRendererState.Ready)
                {
                    // The bone transforms are those produced by the last Update of the run
                    // animation. They are copied only while the renderer is ready.
                    sunburnAvatar.SkinBones = customAnimationRun.BoneTransforms;
                    // Shadows are turned on only once totalTime exceeds loadTime by more than 1.5.
                    // For example, with loadTime 10 they stay off until totalTime passes 11.5.
                    // Until then visibility keeps its previous value, which is Rendered whenever a
                    // frame that was not ready came after the load.
                    if (totalTime > (loadTime + 1.5f))
                    {
                    sunburnAvatar.Visibility = ObjectVisibility.RenderedAndCastShadows;
                    }
                }
                else
                {
                    // While loading, the avatar is drawn without casting shadows.
                    sunburnAvatar.Visibility = ObjectVisibility.Rendered;
                }
            }
        }
        /// <summary>
        /// Places dummyModel 10 units above Position and asks it to draw this frame through its
        /// Update. For example, Position (5, 2, -100) gives a translation to (5, 12, -100) at scale
        /// 1.
        /// </summary>
        public void DrawDummyModel(GraphicsDevice device, SceneInterface sceneInterface, Camera camera)
        {
            // Array.Resize on a null reference creates a new one-element array, so the array is
            // allocated on the first call only.
            if (dummyModelTransform == null)
                Array.Resize(ref dummyModelTransform, 1);
            // A scale of 1 leaves the model's size unchanged, so only the raised translation
            // changes its placement.
            dummyModelTransform[0] = Matrix.CreateScale(1f) * Matrix.CreateTranslation(Position + new Vector3(0, 10, 0));
            dummyModel.drawRequired = true;
            // The same array instance is handed over on each call, with its single entry
            // overwritten first.
            dummyModel.transformsRequested = dummyModelTransform;
            // drawRequired and transformsRequested are set before this Update call, which receives
            // them along with the device, scene and camera.
            dummyModel.Update(device, sceneInterface, camera);
        }

        /// <summary>
        /// Picks the player's description if it is valid, and otherwise the fixed default one. Any
        /// failure falls back to a random look, and a failure there is ignored. The old Renderer is
        /// disposed first.
        /// </summary>
        public void LoadAvatar()
        {
            //try to load current gamer ...npcDescription is to save the description of the npc
            try
            {
                // Starts from the default. With playerDescription null, as after UnloadAvatar, the
                // default is what gets loaded.
                selectedDescription = npcDescription;
                // IsValid is checked only for the player's description; npcDescription is used
                // without that check.
                if (playerDescription != null && playerDescription.IsValid)
                {
                    selectedDescription = playerDescription;
                }
                // Frees the previous renderer before a new one is created from the selected
                // description.
                if (Renderer != null) Renderer.Dispose();
                // Passes true as the second argument, where LoadRandomAvatar passes false.
                Renderer = new AvatarRenderer(selectedDescription, true);

                // Rebinds the existing lighting-system avatar instead of creating a new one, so
                // anything holding sunburnAvatar draws the new look.
                sunburnAvatar.SetRendererAndDescription(Renderer, selectedDescription);
            }
            catch
            {
                // Any exception from the random fallback is swallowed as well, so LoadAvatar does
                // not throw back into Update.
                try
                {
                    //Upon failing to load teh gamer avatar, attempt to make a random avatar.
                    LoadRandomAvatar();
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Fallback look. It unloads the current renderer, builds a renderer from a random
        /// description and rebinds sunburnAvatar. Because UnloadAvatar clears playerDescription,
        /// the next Update with a loaded player avatar sees a new description and tries the
        /// player's look again.
        /// </summary>
        private void LoadRandomAvatar()
        {
            //create random npc
            UnloadAvatar();
            // A fresh random description is made on each call, so repeated fallbacks can give
            // different looks.
            selectedDescription = AvatarDescription.CreateRandom();
            // Passes false as the second argument, where LoadAvatar passes true.
            Renderer = new AvatarRenderer(selectedDescription, false);

            // Same rebinding as in LoadAvatar, so the random look reaches the lighting-system
            // avatar.
            sunburnAvatar.SetRendererAndDescription(Renderer, selectedDescription);
        }
        /// <summary>
        /// Releases the renderer and forgets the player's look. When Renderer is already null, only
        /// playerDescription is cleared.
        /// </summary>
        public void UnloadAvatar()
        {
            if (Renderer != null)
            {
                Renderer.Dispose();
                // A null Renderer is the state that Update and Draw check before touching the
                // renderer.
                Renderer = null;
            }
            // Clearing this makes the next player-path check in Update see the avatar's
            // description as new. It also makes the next LoadAvatar fall back to npcDescription.
            playerDescription = null;
        }

        /// <summary>
        /// Builds npcDescription, the fallback look LoadAvatar uses when playerDescription is null
        /// or invalid. A fixed sequence of byte values is added to a list one at a time, and the
        /// resulting array is passed to the AvatarDescription constructor. The values are data for
        /// that constructor and carry no meaning inside this class.
        /// </summary>
        public void SetNPCDescriptionArray()
        {
            // The list grows with each Add and is turned into an array only at the end.
            List<byte> npcArray = new List<byte>();
            // Each Add appends one value, so this first one becomes index 0 of the final array.
            // The calls below map one to one, in order, onto the array's positions.
            npcArray.Add(1);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(63);
            npcArray.Add(128);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(16);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(3);
            npcArray.Add(27);
            npcArray.Add(0);
            npcArray.Add(3);
            npcArray.Add(193);
            npcArray.Add(200);
            npcArray.Add(241);
            npcArray.Add(9);
            npcArray.Add(161);
            npcArray.Add(156);
            npcArray.Add(178);
            npcArray.Add(224);
            npcArray.Add(0);
            npcArray.Add(8);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(3);
            npcArray.Add(39);
            npcArray.Add(0);
            npcArray.Add(3);
            npcArray.Add(193);
            npcArray.Add(200);
            npcArray.Add(241);
            npcArray.Add(9);
            npcArray.Add(161);
            npcArray.Add(156);
            npcArray.Add(178);
            npcArray.Add(224);
            npcArray.Add(0);
            npcArray.Add(32);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(3);
            npcArray.Add(56);
            npcArray.Add(0);
            npcArray.Add(3);
            npcArray.Add(193);
            npcArray.Add(200);
            npcArray.Add(241);
            npcArray.Add(9);
            npcArray.Add(161);
            npcArray.Add(156);
            npcArray.Add(178);
            npcArray.Add(224);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(128);
            npcArray.Add(0);
            npcArray.Add(2);
            npcArray.Add(242);
            npcArray.Add(0);
            npcArray.Add(3);
            npcArray.Add(193);
            npcArray.Add(200);
            npcArray.Add(241);
            npcArray.Add(9);
            npcArray.Add(161);
            npcArray.Add(156);
            npcArray.Add(178);
            npcArray.Add(224);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(32);
            npcArray.Add(0);
            npcArray.Add(2);
            npcArray.Add(124);
            npcArray.Add(0);
            npcArray.Add(3);
            npcArray.Add(193);
            npcArray.Add(200);
            npcArray.Add(241);
            npcArray.Add(9);
            npcArray.Add(161);
            npcArray.Add(156);
            npcArray.Add(178);
            npcArray.Add(224);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(64);
            npcArray.Add(0);
            npcArray.Add(2);
            npcArray.Add(113);
            npcArray.Add(0);
            npcArray.Add(3);
            npcArray.Add(193);
            npcArray.Add(200);
            npcArray.Add(241);
            npcArray.Add(9);
            npcArray.Add(161);
            npcArray.Add(156);
            npcArray.Add(178);
            npcArray.Add(224);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(255);
            npcArray.Add(215);
            npcArray.Add(170);
            npcArray.Add(113);
            npcArray.Add(255);
            npcArray.Add(13);
            npcArray.Add(13);
            npcArray.Add(13);
            npcArray.Add(255);
            npcArray.Add(181);
            npcArray.Add(97);
            npcArray.Add(87);
            npcArray.Add(255);
            npcArray.Add(55);
            npcArray.Add(81);
            npcArray.Add(42);
            npcArray.Add(255);
            npcArray.Add(13);
            npcArray.Add(13);
            npcArray.Add(13);
            npcArray.Add(255);
            npcArray.Add(83);
            npcArray.Add(149);
            npcArray.Add(202);
            npcArray.Add(255);
            npcArray.Add(73);
            npcArray.Add(52);
            npcArray.Add(33);
            npcArray.Add(255);
            npcArray.Add(207);
            npcArray.Add(89);
            npcArray.Add(105);
            npcArray.Add(255);
            npcArray.Add(207);
            npcArray.Add(89);
            npcArray.Add(105);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(2);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(1);
            npcArray.Add(193);
            npcArray.Add(200);
            npcArray.Add(241);
            npcArray.Add(9);
            npcArray.Add(161);
            npcArray.Add(156);
            npcArray.Add(178);
            npcArray.Add(224);
            npcArray.Add(0);
            npcArray.Add(2);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(1);
            npcArray.Add(0);
            npcArray.Add(2);
            npcArray.Add(0);
            npcArray.Add(3);
            npcArray.Add(193);
            npcArray.Add(200);
            npcArray.Add(241);
            npcArray.Add(9);
            npcArray.Add(161);
            npcArray.Add(156);
            npcArray.Add(178);
            npcArray.Add(224);
            npcArray.Add(0);
            npcArray.Add(1);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(16);
            npcArray.Add(0);
            npcArray.Add(151);
            npcArray.Add(0);
            npcArray.Add(1);
            npcArray.Add(193);
            npcArray.Add(200);
            npcArray.Add(241);
            npcArray.Add(9);
            npcArray.Add(161);
            npcArray.Add(156);
            npcArray.Add(178);
            npcArray.Add(224);
            npcArray.Add(0);
            npcArray.Add(16);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(8);
            npcArray.Add(0);
            npcArray.Add(101);
            npcArray.Add(0);
            npcArray.Add(1);
            npcArray.Add(193);
            npcArray.Add(200);
            npcArray.Add(241);
            npcArray.Add(9);
            npcArray.Add(161);
            npcArray.Add(156);
            npcArray.Add(178);
            npcArray.Add(224);
            npcArray.Add(0);
            npcArray.Add(8);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(2);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(227);
            npcArray.Add(0);
            npcArray.Add(1);
            npcArray.Add(193);
            npcArray.Add(200);
            npcArray.Add(241);
            npcArray.Add(9);
            npcArray.Add(161);
            npcArray.Add(156);
            npcArray.Add(178);
            npcArray.Add(224);
            npcArray.Add(2);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(32);
            npcArray.Add(0);
            npcArray.Add(46);
            npcArray.Add(0);
            npcArray.Add(1);
            npcArray.Add(193);
            npcArray.Add(200);
            npcArray.Add(241);
            npcArray.Add(9);
            npcArray.Add(161);
            npcArray.Add(156);
            npcArray.Add(178);
            npcArray.Add(224);
            npcArray.Add(0);
            npcArray.Add(32);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(4);
            npcArray.Add(2);
            npcArray.Add(59);
            npcArray.Add(0);
            npcArray.Add(3);
            npcArray.Add(193);
            npcArray.Add(200);
            npcArray.Add(241);
            npcArray.Add(9);
            npcArray.Add(161);
            npcArray.Add(156);
            npcArray.Add(178);
            npcArray.Add(224);
            npcArray.Add(0);
            npcArray.Add(4);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(32);
            npcArray.Add(0);
            npcArray.Add(46);
            npcArray.Add(0);
            npcArray.Add(1);
            npcArray.Add(193);
            npcArray.Add(200);
            npcArray.Add(241);
            npcArray.Add(9);
            npcArray.Add(161);
            npcArray.Add(156);
            npcArray.Add(178);
            npcArray.Add(224);
            npcArray.Add(0);
            npcArray.Add(32);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(16);
            npcArray.Add(0);
            npcArray.Add(151);
            npcArray.Add(0);
            npcArray.Add(1);
            npcArray.Add(193);
            npcArray.Add(200);
            npcArray.Add(241);
            npcArray.Add(9);
            npcArray.Add(161);
            npcArray.Add(156);
            npcArray.Add(178);
            npcArray.Add(224);
            npcArray.Add(0);
            npcArray.Add(16);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(8);
            npcArray.Add(0);
            npcArray.Add(101);
            npcArray.Add(0);
            npcArray.Add(1);
            npcArray.Add(193);
            npcArray.Add(200);
            npcArray.Add(241);
            npcArray.Add(9);
            npcArray.Add(161);
            npcArray.Add(156);
            npcArray.Add(178);
            npcArray.Add(224);
            npcArray.Add(0);
            npcArray.Add(8);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(4);
            npcArray.Add(2);
            npcArray.Add(59);
            npcArray.Add(0);
            npcArray.Add(3);
            npcArray.Add(193);
            npcArray.Add(200);
            npcArray.Add(241);
            npcArray.Add(9);
            npcArray.Add(161);
            npcArray.Add(156);
            npcArray.Add(178);
            npcArray.Add(224);
            npcArray.Add(0);
            npcArray.Add(4);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(224);
            npcArray.Add(0);
            npcArray.Add(1);
            npcArray.Add(103);
            npcArray.Add(90);
            npcArray.Add(80);
            npcArray.Add(195);
            npcArray.Add(56);
            npcArray.Add(26);
            npcArray.Add(20);
            npcArray.Add(203);
            npcArray.Add(3);
            npcArray.Add(151);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(0);
            npcArray.Add(93);
            npcArray.Add(47);
            npcArray.Add(141);
            npcArray.Add(229);
            npcArray.Add(53);
            npcArray.Add(211);
            npcArray.Add(159);
            npcArray.Add(188);
            npcArray.Add(237);
            npcArray.Add(124);
            npcArray.Add(253);
            npcArray.Add(222);
            npcArray.Add(104);
            npcArray.Add(93);
            npcArray.Add(167);
            npcArray.Add(232);
            npcArray.Add(14);
            npcArray.Add(238);
            npcArray.Add(159);
            npcArray.Add(184);

            // ToArray passes the collected bytes, in the order they were added, to
            // AvatarDescription. The list is not kept after this method returns.
            npcDescription = new AvatarDescription(npcArray.ToArray());
        }
    }
}
