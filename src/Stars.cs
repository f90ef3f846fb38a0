using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SynapseGaming.LightingSystem.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dodge2
{
    // Class to manage the drawing of space sky stars in the background.
    public class Stars
    {
        public InstancedModel starModel;
        public InstancedModel meteorModel;

        public bool drawRequired;
        public int totalStars = 70;
        public int totalMeteors = 20;

        public List<Vector3> starPositions;
        public List<Vector3> meteorPositions;
        public List<Vector3> meteorRotations;
        public List<Vector3> meteorRotationChanges;

        // List of random numbers
        public Random randomNo = new Random();

        // stores the transforms of all boxes to be drawn for transparency calculations.
        Matrix[] starModelTransforms = new Matrix[0];
        Matrix[] meteorModelTransforms = new Matrix[0];

        // Creation of the stars and meteors.
        public void Load()
        {
            randomNo = new Random();

            // Create the star locations.
            starPositions = new List<Vector3>();

            for (int i = 0; i < totalStars; i++)
            {
                // Next(3600) / 10 gives angles in tenth-degree steps from 0 to 359.9, placing each
                // star on a circle of radius 400 around the Z axis.
                float angle = MathHelper.ToRadians(randomNo.Next(3600) / 10.0f);
                float starX = 400.0f * (float)Math.Sin(angle);
                float starY = 400.0f * (float)Math.Cos(angle);

                // Stars are spaced 71.5 units apart in Z starting at -2500, so 70 stars span about
                // 5000 units.
                starPositions.Add(new Vector3(starX, starY, i * 71.5f - 2500));
            }

            // Create the meteor locations.
            meteorPositions = new List<Vector3>();
            meteorRotations = new List<Vector3>();
            meteorRotationChanges = new List<Vector3>();

            for (int i = 0; i < totalMeteors; i++)
            {
                float angle = MathHelper.ToRadians(randomNo.Next(3600) / 10.0f);
                float meteorX = 250.0f * (float)Math.Sin(angle);
                float meteorY = 250.0f * (float)Math.Cos(angle);

                // Meteors are spaced 250 units apart from -2500 on a radius-250 circle, inside the
                // star ring.
                meteorPositions.Add(new Vector3(meteorX, meteorY, i * 250 - 2500));
                meteorRotations.Add(Vector3.Zero);
                // Spin rates per axis are 0 to 0.033 radians per update, drawn independently.
                meteorRotationChanges.Add(new Vector3(randomNo.Next(100) / 3000.0f, randomNo.Next(100) / 3000.0f, randomNo.Next(100) / 3000.0f));
            }

            starModel.lastDrawRequired = false;
            meteorModel.lastDrawRequired = false;
        }

        // Method to draw stars in the sky.
        public void Draw(GraphicsDevice device, SceneInterface sceneInterface, Camera camera, float totalTime)
        {
            // Every frame for background stars, calculate the position of the star based on its position in the world and plot it onto a sphere around the 
            // camera's position.
            if (drawRequired)
            {
                // Randomize each frame.
                randomNo = new Random();

                for (int i = 0; i < starPositions.Count; i++)
                {
                    // Move star closer to the camera.
                    if (starPositions[i].Z - camera.Position.Z < -2500)
                    {
                        // Choose a random new position around a circle.
                        float angle = MathHelper.ToRadians(randomNo.Next(3600) / 10.0f);
                        float starX = 400.0f * (float)Math.Sin(angle);
                        float starY = 400.0f * (float)Math.Cos(angle);

                        starPositions[i] = new Vector3(starX, starY, camera.Position.Z + 2500);
                    }

                    // Stars drift 15 units per frame toward -Z and meteors 5, so meteors appear
                    // slower and farther away.
                    starPositions[i] += new Vector3(0, 0, -15f);
                }

                int transformCount = 0;
                // The transform array is only resized when the count changes, so the same array is
                // reused each frame and handed to the model by reference.
                if (starModelTransforms.Length != starPositions.Count)
                    Array.Resize(ref starModelTransforms, starPositions.Count);

                for (int i = 0; i < starPositions.Count; i++)
                {
                    // Create transform from angle position.
                    starModelTransforms[transformCount] = Matrix.CreateScale(0.5f) * Matrix.CreateTranslation(starPositions[i]);

                    transformCount++;
                }

                starModel.drawRequired = true;
                starModel.transformsRequested = starModelTransforms;

                starModel.Update(device, sceneInterface, camera);

                // Update meteors.
                transformCount = 0;

                for (int i = 0; i < meteorPositions.Count; i++)
                {
                    // Move star closer to the camera.
                    if (meteorPositions[i].Z - camera.Position.Z < -2500)
                    {
                        // Choose a random new position around a circle.
                        float angle = MathHelper.ToRadians(randomNo.Next(3600) / 10.0f);
                        float meteorX = 250.0f * (float)Math.Sin(angle);
                        float meteorY = 250.0f * (float)Math.Cos(angle);

                        meteorPositions[i] = new Vector3(meteorX, meteorY, camera.Position.Z + 2500);

                        meteorRotationChanges[i] = new Vector3(randomNo.Next(100) / 3000.0f, randomNo.Next(100) / 3000.0f, randomNo.Next(100) / 3000.0f);
                    }

                    meteorPositions[i] += new Vector3(0, 0, -5f);
                    meteorRotations[i] += meteorRotationChanges[i];
                }

                if (meteorModelTransforms.Length != meteorPositions.Count)
                    Array.Resize(ref meteorModelTransforms, meteorPositions.Count);

                for (int i = 0; i < meteorPositions.Count; i++)
                {
                    // Create transform from angle position.
                    meteorModelTransforms[transformCount] = Matrix.CreateScale(5) * Matrix.CreateFromYawPitchRoll(meteorRotations[i].Y, meteorRotations[i].X, meteorRotations[i].Z) * Matrix.CreateTranslation(meteorPositions[i]);

                    transformCount++;
                }

                meteorModel.drawRequired = true;
                meteorModel.transformsRequested = meteorModelTransforms;

                meteorModel.Update(device, sceneInterface, camera);
            }
        }
    }
}
