using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using SynapseGaming.LightingSystem.Core;
using CustomAvatarAnimation;

namespace Dodge2
{
    /// <summary>
    /// The player's runner in a level: runs along +Z, steers with the left stick, holds its arms
    /// as the sticks say inside control-arm spans, and is knocked down by walls it does not fit
    /// and by objects. It wears the signed-in gamer's avatar.
    /// </summary>
    public class Avatar
    {
        public enum AnimationDrawSelect
        {
            Run,
            Swim,
            Hit,
            Fall,
            Crawl,
            Faint
        }

        public Vector3 Position;
        public Vector3 lastPosition;
        public AvatarDescription Description;
        public bool correctAvatarLoaded;
        /// <summary>
        /// Crawling back up after a fall runs this from 0 to 1; 1 when not crawling.
        /// </summary>
        public float crawlCharge = 1;
        public AnimationDrawSelect animationDrawSelect;
        // Arm heights from -1 (down) to 1 (up), set by the sticks inside control-arm spans.
        public float leftArm, rightArm;

        // Sound events, raised for one frame.
        public bool walkLeftSoundEvent, walkRightSoundEvent;
        public bool swimLeftSoundEvent, swimRightSoundEvent;
        public bool hitSoundEvent, fallSoundEvent;

        public float runSpeed = 700;
        public float steerSpeed = 300;

        public SynapseGaming.LightingSystem.Rendering.Avatar sunburnAvatar;
        AvatarRenderer renderer;
        SignedInGamer loadedGamer;
        CustomAvatarAnimationPlayer animationRun;
        float stateTime;
        float stepTime;
        bool leftStep;

        public Avatar(CustomAvatarAnimationData animationDataRun)
        {
            animationRun = new CustomAvatarAnimationPlayer(animationDataRun.Name, animationDataRun.Length, animationDataRun.Keyframes);
            Description = AvatarDescription.CreateRandom();
            renderer = new AvatarRenderer(Description);
            sunburnAvatar = new SynapseGaming.LightingSystem.Rendering.Avatar(renderer, Description);
            sunburnAvatar.Visibility = ObjectVisibility.None;
        }

        /// <summary>
        /// Puts on the signed-in gamer's avatar whenever the gamer changes.
        /// </summary>
        public void LoadDescription(Player player)
        {
            if (player.gamer == null)
            {
                correctAvatarLoaded = false;
                loadedGamer = null;
            }
            else if (player.gamer != loadedGamer)
            {
                loadedGamer = player.gamer;
                Description = player.gamer.Avatar;
                renderer.Dispose();
                renderer = new AvatarRenderer(Description);
                sunburnAvatar.SetRendererAndDescription(renderer, Description);
                correctAvatarLoaded = true;
            }
        }

        // Place the avatar at the start of a level.
        public void Reset(float startPosition)
        {
            Position = new Vector3(0, 0, startPosition);
            lastPosition = Position;
            crawlCharge = 1;
            animationDrawSelect = AnimationDrawSelect.Run;
            leftArm = 0;
            rightArm = 0;
            stateTime = 0;
        }

        public void Update(Game1 game, float elapsed)
        {
            walkLeftSoundEvent = false;
            walkRightSoundEvent = false;
            swimLeftSoundEvent = false;
            swimRightSoundEvent = false;
            hitSoundEvent = false;
            fallSoundEvent = false;
            lastPosition = Position;

            LevelData level = game.levelManager.levelData;
            if (game.levelManager.completed || animationDrawSelect == AnimationDrawSelect.Faint)
                return;

            stateTime += elapsed;
            GamePadState pad = game.player.gamePadState;
            switch (animationDrawSelect)
            {
                case AnimationDrawSelect.Run:
                case AnimationDrawSelect.Swim:
                    Position.Z += runSpeed * elapsed;
                    Position.X = MathHelper.Clamp(Position.X + pad.ThumbSticks.Left.X * steerSpeed * elapsed, -level.avatarEdgeDistance, level.avatarEdgeDistance);

                    leftArm = 0;
                    rightArm = 0;
                    for (int i = 0; i + 1 < level.controlArmPoints.Count; i += 2)
                    {
                        if (Position.Z >= level.controlArmPoints[i] && Position.Z <= level.controlArmPoints[i + 1])
                        {
                            leftArm = pad.ThumbSticks.Left.Y;
                            rightArm = pad.ThumbSticks.Right.Y;
                        }
                    }

                    // Steps alternate feet every 0.3 s.
                    stepTime += elapsed;
                    if (stepTime > 0.3f)
                    {
                        stepTime = 0;
                        leftStep = !leftStep;
                        bool swimming = animationDrawSelect == AnimationDrawSelect.Swim;
                        walkLeftSoundEvent = leftStep && !swimming;
                        walkRightSoundEvent = !leftStep && !swimming;
                        swimLeftSoundEvent = leftStep && swimming;
                        swimRightSoundEvent = !leftStep && swimming;
                    }
                    animationRun.Update(TimeSpan.FromSeconds(elapsed), true);

                    CheckWalls(game);
                    break;
                case AnimationDrawSelect.Hit:
                    if (stateTime > 0.3f)
                    {
                        animationDrawSelect = AnimationDrawSelect.Fall;
                        fallSoundEvent = true;
                        stateTime = 0;
                    }
                    break;
                case AnimationDrawSelect.Fall:
                    if (stateTime > 0.5f)
                    {
                        animationDrawSelect = AnimationDrawSelect.Crawl;
                        crawlCharge = 0;
                        stateTime = 0;
                    }
                    break;
                case AnimationDrawSelect.Crawl:
                    // Crawls back up in 1.5 s.
                    crawlCharge = Math.Min(1, crawlCharge + elapsed / 1.5f);
                    if (crawlCharge >= 1)
                        animationDrawSelect = RunningDraw(game.levelManager);
                    break;
            }

            // Stands on the ground, or swims at the water's surface.
            Position.Y = game.terrainHeightCalc.GetHeight(Position);
            if (level.waterRequired)
                Position.Y = Math.Max(Position.Y, level.waterHeight - 15);
        }

        // Running on land, swimming on lakes.
        public AnimationDrawSelect RunningDraw(LevelManager levelManager)
        {
            if (levelManager.terrainType == LevelData.TerrainType.lake)
                return AnimationDrawSelect.Swim;
            return AnimationDrawSelect.Run;
        }

        // A wall passed this frame whose arm positions the arms do not match knocks the avatar down.
        void CheckWalls(Game1 game)
        {
            EnemyWall walls = game.enemyWall;
            for (int j = 0; j < walls.Positions.Count; j++)
            {
                if (lastPosition.Z < walls.Positions[j].Z && Position.Z >= walls.Positions[j].Z)
                {
                    int type = walls.wallsType[j];
                    if (Math.Abs(leftArm - walls.leftInputsRequired[type - 1]) > 0.25f ||
                        Math.Abs(rightArm - walls.rightInputsRequired[type - 1]) > 0.25f)
                    {
                        Hit(game.player, walls.damage);
                    }
                }
            }
        }

        /// <summary>
        /// True while running or swimming, when walls and objects can knock the avatar down.
        /// </summary>
        public bool CanBeHit
        {
            get { return animationDrawSelect == AnimationDrawSelect.Run || animationDrawSelect == AnimationDrawSelect.Swim; }
        }

        // Takes the damage; at no health left the avatar faints.
        public void Hit(Player player, float damage)
        {
            player.health = Math.Max(0, player.health - damage);
            hitSoundEvent = true;
            stateTime = 0;
            animationDrawSelect = (player.health <= 0) ? AnimationDrawSelect.Faint : AnimationDrawSelect.Hit;
        }

        public void Draw(bool visible)
        {
            // Lying down after a hit, upright otherwise.
            float tilt = (animationDrawSelect == AnimationDrawSelect.Run || animationDrawSelect == AnimationDrawSelect.Swim) ? 0 : MathHelper.PiOver2;
            sunburnAvatar.World = Matrix.CreateRotationX(tilt) * Matrix.CreateScale(25) * Matrix.CreateTranslation(Position);
            sunburnAvatar.SkinBones = animationRun.BoneTransforms;
            sunburnAvatar.Visibility = visible ? ObjectVisibility.RenderedAndCastShadows : ObjectVisibility.None;
        }
    }
}
