using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SynapseGaming.LightingSystem.Core;
using System;

namespace Dodge2
{
    // Class to manage the camera for the game.
    public class Camera
    {
        public Vector3 Position;
        public Vector3 Target;
        public Vector3 PositionOffset;
        public Vector3 TargetOffset;
        public Matrix FacingMatrix;

        // Camera parameters.
        public float cameraAngle, cameraAngleRequest;
        public float cameraDistance, cameraDistanceRequest;
        public float cameraHeight;
        public float cameraRelativeHeight, cameraRelativeHeightRequest;
        public Vector3 upDirection;
        public bool cameraSpinLevel;
        public float cameraSpinTime;
        public bool cameraModesUnlocked;

        // Camera options.
        public bool cameraSpinOption;
        public bool cameraUpsideDownOption;
        public bool cameraWireFrame;

        // Constructor to set up the camera for initial game use.
        public Camera()
        {
            UpdateReset();
        }

        public void Load(Avatar avatar, SunburnTerrainHeightCalc terrainHeightCalc)
        {
            cameraHeight = terrainHeightCalc.GetHeight(avatar.Position) + cameraRelativeHeight;

        }

        // Call to update the camera so that it is behind and follows the avatar.
        public void Update(float totalTime, Avatar avatar, LevelManager levelManager, SunburnTerrainHeightCalc terrainHeightCalc)
        {
            // Lake levels double every smoothing rate below, so the camera catches up twice as
            // fast.
            float rateScale = 1;
            if (levelManager.terrainType == LevelData.TerrainType.lake)
                rateScale = 2;

            // Target view tilt sideways when avatar moves.
            Target = new Vector3(avatar.Position.X + TargetOffset.X, MathHelper.Lerp(Target.Y, (avatar.Position.Y + TargetOffset.Y), 0.05f * rateScale),
                avatar.Position.Z + TargetOffset.Z);

            cameraRelativeHeight = MathHelper.Lerp(cameraRelativeHeight, cameraRelativeHeightRequest, 0.015f * rateScale);
            // cameraHeight follows the terrain under the avatar plus the relative height; only the
            // height is eased, so bumps in the ground do not jolt the camera.
            cameraHeight = MathHelper.Lerp(cameraHeight, terrainHeightCalc.GetHeight(avatar.Position) + cameraRelativeHeight, 0.015f * rateScale);
            // On menu, unless desired to make camera fly by side of terrain, ignore cameraAngle updates.
            if (!levelManager.completed || levelManager.levelNumber == 2 || levelManager.levelNumber == 8)
            {
                // Each Lerp moves a fraction of the remaining gap per update; at 0.015 about 1.5%
                // of the angle difference closes each frame.
                cameraAngle = MathHelper.Lerp(cameraAngle, cameraAngleRequest, 0.015f * rateScale);

                // Level number 8 applies a second, stronger Lerp on top of the first, so the angle
                // converges faster there.
                if (levelManager.levelNumber == 8)
                    cameraAngle = MathHelper.Lerp(cameraAngle, cameraAngleRequest, 0.025f * rateScale);
            }
            else
            {
                // On completed levels other than 2 and 8 the camera orbits the avatar by one
                // degree per update, or two on lakes.
                cameraAngle += (1f * rateScale);
            }

            // The extra 180 degrees turns the offset, which points along +Z, so it lands behind
            // the target.
            FacingMatrix = Matrix.CreateRotationY(MathHelper.ToRadians(cameraAngle + 180f));
            cameraDistance = MathHelper.Lerp(cameraDistance, cameraDistanceRequest, 0.01f * rateScale);

            // For level 9, need to be faster.
            if (levelManager.levelNumber == 8)
                cameraDistance = MathHelper.Lerp(cameraDistance, cameraDistanceRequest, 0.02f * rateScale);

            PositionOffset = new Vector3(0, 0, cameraDistance);

            // Place the camera behind the target at the current height.
            Position = new Vector3(Target.X, cameraHeight, Target.Z) + Vector3.Transform(PositionOffset, FacingMatrix);

            // Spin the camera while a spin level is in play or the spin option is on.
            if (!cameraUpsideDownOption)
            {
                // && binds tighter than ||, so the spin option spins the camera even on completed
                // levels, while a spin level spins only until completed.
                if (cameraSpinLevel && !levelManager.completed || cameraSpinOption)
                {
                    // Rotating normal of the top of the camera to rotate camera.
                    upDirection = new Vector3(MathHelper.Lerp(upDirection.X, (float)Math.Sin((totalTime - cameraSpinTime) / 2.0f), 0.05f),
                        MathHelper.Lerp(upDirection.Y, (float)Math.Cos((totalTime - cameraSpinTime) / 2.0f), 0.05f),
                        MathHelper.Lerp(upDirection.Z, 1f, 0.05f));
                }
                else
                {
                    upDirection = new Vector3(MathHelper.Lerp(upDirection.X, 0, 0.01f),
                        MathHelper.Lerp(upDirection.Y, 1, 0.01f),
                        MathHelper.Lerp(upDirection.Z, 0, 0.01f));
                }
            }
            else
            {
                // Upside down.
                // Rotating normal of the top of the camera to rotate camera.
                upDirection = new Vector3(MathHelper.Lerp(upDirection.X, (float)Math.Sin(upDirection.Y * (Math.PI / 2.0f) + Math.PI / 2), 0.03f),
                    MathHelper.Lerp(upDirection.Y, -1f, 0.03f),
                    MathHelper.Lerp(upDirection.Z, 0f, 0.03f));
            }
        }

        // Call to update the camera so that it moves like a fly past camera for menu purposes.
        public void UpdateFlyBy(float totalTime)
        {
            // The fly-by moves position and target together by 3 units per update along +Z, so the
            // view direction never changes.
            Position += new Vector3(0, 0, 3);
            Target += new Vector3(0, 0, 3);

            // Spin the camera only while the spin option is on.
            if (!cameraUpsideDownOption)
            {
                if (!cameraSpinOption)
                {
                    upDirection = new Vector3(MathHelper.Lerp(upDirection.X, 0, 0.01f),
                        MathHelper.Lerp(upDirection.Y, 1, 0.01f),
                        MathHelper.Lerp(upDirection.Z, 0, 0.01f));
                }
                else
                {
                    upDirection = new Vector3(MathHelper.Lerp(upDirection.X, (float)Math.Sin((totalTime - cameraSpinTime) / 2.0f), 0.03f),
                        MathHelper.Lerp(upDirection.Y, (float)Math.Cos((totalTime - cameraSpinTime) / 2.0f), 0.03f),
                        MathHelper.Lerp(upDirection.Z, 1f, 0.03f));
                }
            }
            else
            {
                // Upside down.
                // Rotating normal of the top of the camera to rotate camera.
                upDirection = new Vector3(MathHelper.Lerp(upDirection.X, (float)Math.Sin(upDirection.Y * (Math.PI / 2.0f) + Math.PI / 2), 0.03f),
                    MathHelper.Lerp(upDirection.Y, -1f, 0.03f),
                    MathHelper.Lerp(upDirection.Z, 0f, 0.03f));
            }
        }

        // Call to reset camera positions.
        public void UpdateReset()
        {
            // Target starts 1000 units along -Z from the origin, so the initial view looks down -Z
            // before the first Update.
            Position = new Vector3(0, 0.0f, 0.0f);

            Target = new Vector3(0, 0, -1000);

            PositionOffset = new Vector3(0, 0, -220);
            TargetOffset = new Vector3(0, 10, 0);

            FacingMatrix = Matrix.Identity;

            // Camera parameter resets.
            cameraAngle = 0;
            cameraAngleRequest = 0;
            cameraDistance = 240;
            cameraDistanceRequest = 240;
            cameraHeight = 60;
            cameraRelativeHeight = 60;
            cameraRelativeHeightRequest = 60;
            cameraSpinLevel = false;
            cameraSpinTime = 0.0f;
            // Reset also clears any spin or flip progress, since upDirection is eased from its
            // current value rather than set outright.
            upDirection = Vector3.Up;
        }
    }
}
