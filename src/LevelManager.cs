using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Effects;

namespace Dodge2
{
    /// <summary>
    /// Runs the level being played: its settings from the level table, the distance covered, the
    /// camera change points, the health cans, and whether the level is completed or failed.
    /// </summary>
    public class LevelManager
    {
        public int levelNumber = 1;
        public LevelData levelData;
        public LevelData.TerrainType terrainType;
        public int bgMusicNo;
        public Texture2D objectMap;
        public List<int> wallTypes = new List<int>();
        public Vector3 startLinePosition;
        /// <summary>
        /// Z of the object map's last row, where the level ends.
        /// </summary>
        public float finishLine;
        // Distances are shown in feet, two world units to the foot.
        public int distanceTotal;
        public int distanceCovered;
        public int distancePercentage;
        public bool completed, lastCompleted;
        public bool failed, lastFailed;
        // Position of a can picked up this frame, Vector3.Zero for none.
        public Vector3 lifeUpSoundEvent;
        public List<Vector3> canPositions = new List<Vector3>();
        public InstancedModel canModel;

        // Object map colours, read once per level.
        Color[] objectMapColors = new Color[0];

        /// <summary>
        /// Takes the level's settings and reads its object map. The map's rows run along Z, 48
        /// units apart, and its columns across X, 24 units apart around the middle column.
        /// </summary>
        public void Load(GraphicsDevice device, SceneInterface sceneInterface, LevelData level, Model objectModel)
        {
            levelData = level;
            terrainType = level.terrainType;
            bgMusicNo = level.bgMusicNo;
            objectMap = level.objectMap;
            wallTypes = level.wallTypes;

            objectMapColors = new Color[objectMap.Width * objectMap.Height];
            objectMap.GetData(objectMapColors);

            startLinePosition = Vector3.Zero;
            finishLine = (objectMap.Height - 1) * 48;
            distanceTotal = (int)(finishLine / 2);
            Reset();

            canPositions = ObjectPositions(new Color(255, 255, 0));
            canModel = new InstancedModel();
            canModel.sourceModel = objectModel;
            canModel.material = new LightingEffect { DiffuseColor = new Vector3(1, 0.1f, 0.1f) };
            canModel.LoadModel(device, sceneInterface, ObjectVisibility.RenderedWithShadows, canPositions.Count);
        }

        /// <summary>
        /// Every place on the object map that holds the colour, as a position on the ground.
        /// </summary>
        public List<Vector3> ObjectPositions(Color colour)
        {
            List<Vector3> positions = new List<Vector3>();
            int w = objectMap.Width;
            for (int i = 0; i < objectMapColors.Length; i++)
            {
                if (objectMapColors[i] == colour)
                    positions.Add(new Vector3((i % w - (w - 1) / 2) * 24, 0, (i / w) * 48));
            }
            return positions;
        }

        // Start the level again.
        public void Reset()
        {
            distanceCovered = 0;
            distancePercentage = 0;
            completed = false;
            lastCompleted = false;
            failed = false;
            lastFailed = false;
            lifeUpSoundEvent = Vector3.Zero;
        }

        public void Update(Game1 game)
        {
            lastCompleted = completed;
            lastFailed = failed;
            Avatar avatar = game.avatar;

            float covered = MathHelper.Clamp(avatar.Position.Z - startLinePosition.Z, 0, finishLine);
            int lastCovered = distanceCovered;
            distanceCovered = (int)(covered / 2);
            distancePercentage = (int)(100 * covered / finishLine);
            if (!completed && !failed)
                game.player.score += (distanceCovered - lastCovered) * 10;

            // Camera change points passed this frame.
            for (int i = 0; i < levelData.cameraChangePositionList.Count; i++)
            {
                if (avatar.lastPosition.Z < levelData.cameraChangePositionList[i] && avatar.Position.Z >= levelData.cameraChangePositionList[i])
                {
                    game.camera.cameraAngleRequest = levelData.cameraAngleList[i];
                    game.camera.cameraDistanceRequest = levelData.cameraDistanceList[i];
                    game.camera.cameraRelativeHeightRequest = levelData.cameraHeightList[i];
                }
            }

            // Cans give back a quarter of the health.
            for (int i = canPositions.Count - 1; i >= 0; i--)
            {
                if (Math.Abs(canPositions[i].X - avatar.Position.X) < 30 && Math.Abs(canPositions[i].Z - avatar.Position.Z) < 30)
                {
                    game.player.health = Math.Min(100, game.player.health + 25);
                    lifeUpSoundEvent = canPositions[i];
                    canPositions.RemoveAt(i);
                }
            }

            if (avatar.animationDrawSelect == Avatar.AnimationDrawSelect.Faint)
                failed = true;
            else if (avatar.Position.Z >= finishLine)
                completed = true;
        }

        public void Draw(GraphicsDevice device, SceneInterface sceneInterface, Camera camera)
        {
            Matrix[] transforms = new Matrix[canPositions.Count];
            for (int i = 0; i < canPositions.Count; i++)
                transforms[i] = Matrix.CreateScale(12) * Matrix.CreateTranslation(canPositions[i]);
            canModel.drawRequired = true;
            canModel.transformsRequested = transforms;
            canModel.Update(device, sceneInterface, camera);
        }
    }
}
