/*
 * Builds and draws a level's walls from its object map. LoadData must run before Draw: it scans
 * object-map pixels for up to 25 marker colours, each tied to a slot in levelManager.wallTypes.
 * For every wall pixel it records a ground-level position and a type value, creates one instanced
 * model per slot with the material matching that slot's type value, and counts walls per slot.
 * Each Draw rebuilds a transform array per slot from those parallel lists and hands it to that
 * slot's instanced model to update. The constructor fills two 25-entry tables of left and right
 * input values and sets the damage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Effects;

namespace Dodge2
{
    public class EnemyWall
    {
        public Model WallSourceModel;
        /// <summary>
        /// One entry per slot of levelManager.wallTypes, in the same order, all sharing
        /// WallSourceModel.
        /// </summary>
        public List<InstancedModel> WallModels;
        /// <summary>
        /// Scratch array reused by Draw for every slot; it starts empty and is resized to the
        /// current slot's wall count.
        /// </summary>
        public Matrix[] ModelTransforms = new Matrix[0];
        /// <summary>
        /// Positions and wallsType are parallel lists: entry k of each describes the same wall.
        /// </summary>
        public List<Vector3> Positions;
        /// <summary>
        /// Holds the type value copied from levelManager.wallTypes, not the slot index.
        /// </summary>
        public List<int> wallsType;
        /// <summary>
        /// Indexed by slot of levelManager.wallTypes; each entry counts the walls whose type value
        /// equals that slot's value.
        /// </summary>
        public List<int> noOfTypes;  // Used to hold the number of walls with each type
        public List<float> leftInputsRequired = new List<float>();
        public List<float> rightInputsRequired = new List<float>();
        public int damage;

        public EnemyWall()
        {
            // Fills 25 entries with q as the outer loop and a as the inner, so entry 5q + a holds
            // left 1 − 0.5q and right 1 − 0.5a, each taken from {1, 0.5, 0, −0.5, −1}. For
            // example, entry 7 (q = 1, a = 2) is left 0.5 and right 0.
            for(int q = 0; q <5; q++)
            {
                for(int a = 0; a<5; a++)
                {
                    leftInputsRequired.Add(1-0.5f*q);
                    rightInputsRequired.Add(1-0.5f*a);
                }
            }
            damage = 15;
        }

        /// <summary>
        /// Expects WallSourceModel to be set before it runs. It replaces Positions, wallsType,
        /// WallModels and noOfTypes, so it can be called again for a new level.
        /// </summary>
        public void LoadData(GraphicsDevice device, SceneInterface sceneInterface, ContentManager levelLoader,
            LevelManager levelManager, SunburnTerrainHeightCalc terrainHeightCalc)
        {
            // Read in the data from the level's object map
            int w = levelManager.objectMap.Width;
            int h = levelManager.objectMap.Height;
            Color[] ObjectMapColors = new Color[w * h];
            levelManager.objectMap.GetData(ObjectMapColors);

            // Each map row spans 48 world units along Z (24 × 2); row 10 gives Z = 480. The column
            // is never used, so every wall sits at X = 0.
            int magnification = 24;
            // Clear out any old data
            Positions = new List<Vector3>();
            wallsType = new List<int>();
            // Cycle through the object map, adding data about all the walls
            for (int j = 0; j < w; j++)
            {
                for (int i = 0; i < h; i++)
                {
                    // GetData fills the array row by row, so the pixel at column j and row i sits
                    // at j + i × w.
                    Color currentColor = ObjectMapColors[j + i * w];
                    
                    // If it's a wall, add a wall positions and type
                    // Type 1
                    if (currentColor.R == 224 && currentColor.G == 128 && currentColor.B == 64 &&
                        levelManager.wallTypes.Count > 0)
                    {
                        // A colour only counts if the level declares that many wall types;
                        // otherwise the pixel is ignored. The marker colours are all distinct, so
                        // one pixel adds at most one wall.
                        wallsType.Add(levelManager.wallTypes[0]); 
                        Positions.Add(new Vector3(0, 0, magnification * i * 2));
                    }
                    // Type 2
                    if (currentColor.R == 224 && currentColor.G == 128 && currentColor.B == 128 &&
                        levelManager.wallTypes.Count > 1)
                    {
                        wallsType.Add(levelManager.wallTypes[1]);
                        Positions.Add(new Vector3(0, 0, magnification * i * 2));
                    }
                    // Type 3
                    if (currentColor.R == 126 && currentColor.G == 126 && currentColor.B == 126 &&
                        levelManager.wallTypes.Count > 2)
                    {
                        wallsType.Add(levelManager.wallTypes[2]);
                        Positions.Add(new Vector3(0, 0, magnification * i * 2));
                    }
                
                    // Type 4
                    if (currentColor.R == 0 && currentColor.G == 255 && currentColor.B == 0 &&
                        levelManager.wallTypes.Count > 3)
                    {
                        wallsType.Add(levelManager.wallTypes[3]);
                        Positions.Add(new Vector3(0, 0, magnification * i * 2));
                    }
                    // Type 5
                    if (currentColor.R == 0 && currentColor.G == 64 && currentColor.B == 0 &&
                        levelManager.wallTypes.Count > 4)
                    {
                        wallsType.Add(levelManager.wallTypes[4]);
                        Positions.Add(new Vector3(0, 0, magnification * i * 2));
                    }
                    // Type 6+
                    for (int q = 0; q < 20; q++)
                    {
                        // Colours with R and G at 200 and B from 200 to 219 map to slots 5 to 24;
                        // for example, (200, 200, 203) uses wallTypes[8].
                        if (currentColor.R == 200 && currentColor.G == 200 && currentColor.B == 200 + q &&
                            levelManager.wallTypes.Count > 5 + q)
                        {
                            wallsType.Add(levelManager.wallTypes[5+q]);
                            Positions.Add(new Vector3(0, 0, magnification * i * 2));
                        }
                    }
                }
            }

            // Adjust the wall height to be level with the ground height
            for (int i = 0; i < Positions.Count; i++ )
            {
                // Y is replaced by the height the terrain calculator returns for the wall's
                // position, minus one.
                float height = terrainHeightCalc.GetHeight(Positions[i]) - 1;
                Positions[i] = new Vector3(Positions[i].X, height, Positions[i].Z);
            }

            // Create an InstancedModel for each type of wall, which will hold the relevant scales and locations
            WallModels = new List<InstancedModel>();
            // Slot i of WallModels matches slot i of levelManager.wallTypes. The material is
            // chosen by that slot's type value from 1 to 25, and a value outside that range leaves
            // material unassigned here. ContentManager.Load returns its cached instance for an
            // asset already loaded, so two slots with the same value share one material.
            for (int i = 0; i < levelManager.wallTypes.Count; i++)
            {
                WallModels.Add(new InstancedModel());
                WallModels[i].sourceModel=WallSourceModel;

                // Type 1
                if (levelManager.wallTypes[i] == 1)
                {
                    WallModels[i].material = levelLoader.Load<LightingEffect>(@"Materials\WallMaterials\Wall_Up_Up_Material");
                }
                // Type 2
                if (levelManager.wallTypes[i] == 2)
                {
                    WallModels[i].material = levelLoader.Load<LightingEffect>(@"Materials\WallMaterials\Wall_Up_45_Material");
                }
                // Type 3
                if (levelManager.wallTypes[i] == 3)
                {
                    WallModels[i].material = levelLoader.Load<LightingEffect>(@"Materials\WallMaterials\Wall_Up_Straight_Material");
                }

                // Type 4
                if (levelManager.wallTypes[i] == 4)
                {
                    WallModels[i].material = levelLoader.Load<LightingEffect>(@"Materials\WallMaterials\Wall_Up_-45_Material");
                }
                // Type 5
                if (levelManager.wallTypes[i] == 5)
                {
                    WallModels[i].material = levelLoader.Load<LightingEffect>(@"Materials\WallMaterials\Wall_Up_Down_Material");
                }

                // Type 6
                if (levelManager.wallTypes[i] == 6)
                {
                    WallModels[i].material = levelLoader.Load<LightingEffect>(@"Materials\WallMaterials\Wall_45_Up_Material");
                }
                // Type 7
                if (levelManager.wallTypes[i] == 7)
                {
                    WallModels[i].material = levelLoader.Load<LightingEffect>(@"Materials\WallMaterials\Wall_45_45_Material");
                }
                // Type 8
                if (levelManager.wallTypes[i] == 8)
                {
                    WallModels[i].material = levelLoader.Load<LightingEffect>(@"Materials\WallMaterials\Wall_45_Straight_Material");
                }
                // Type 9
                if (levelManager.wallTypes[i] == 9)
                {
                    WallModels[i].material = levelLoader.Load<LightingEffect>(@"Materials\WallMaterials\Wall_45_-45_Material");
                }
                // Type 10
                if (levelManager.wallTypes[i] == 10)
                {
                    WallModels[i].material = levelLoader.Load<LightingEffect>(@"Materials\WallMaterials\Wall_45_Down_Material");
                }
                // Type 11
                if (levelManager.wallTypes[i] == 11)
                {
                    WallModels[i].material = levelLoader.Load<LightingEffect>(@"Materials\WallMaterials\Wall_Straight_Up_Material");
                }
                // Type 12
                if (levelManager.wallTypes[i] == 12)
                {
                    WallModels[i].material = levelLoader.Load<LightingEffect>(@"Materials\WallMaterials\Wall_Straight_45_Material");
                }
                // Type 13
                if (levelManager.wallTypes[i] == 13)
                {
                    WallModels[i].material = levelLoader.Load<LightingEffect>(@"Materials\WallMaterials\Wall_Straight_Straight_Material");
                }
                // Type 14
                if (levelManager.wallTypes[i] == 14)
                {
                    WallModels[i].material = levelLoader.Load<LightingEffect>(@"Materials\WallMaterials\Wall_Straight_-45_Material");
                }
                // Type 15
                if (levelManager.wallTypes[i] == 15)
                {
                    WallModels[i].material = levelLoader.Load<LightingEffect>(@"Materials\WallMaterials\Wall_Straight_Down_Material");
                }
                // Type 16
                if (levelManager.wallTypes[i] == 16)
                {
                    WallModels[i].material = levelLoader.Load<LightingEffect>(@"Materials\WallMaterials\Wall_-45_Up_Material");
                }
                // Type 17
                if (levelManager.wallTypes[i] == 17)
                {
                    WallModels[i].material = levelLoader.Load<LightingEffect>(@"Materials\WallMaterials\Wall_-45_45_Material");
                }
                // Type 18
                if (levelManager.wallTypes[i] == 18)
                {
                    WallModels[i].material = levelLoader.Load<LightingEffect>(@"Materials\WallMaterials\Wall_-45_Straight_Material");
                }
                // Type 19
                if (levelManager.wallTypes[i] == 19)
                {
                    WallModels[i].material = levelLoader.Load<LightingEffect>(@"Materials\WallMaterials\Wall_-45_-45_Material");
                }
                // Type 20
                if (levelManager.wallTypes[i] == 20)
                {
                    WallModels[i].material = levelLoader.Load<LightingEffect>(@"Materials\WallMaterials\Wall_-45_Down_Material");
                }
                // Type 21
                if (levelManager.wallTypes[i] == 21)
                {
                    WallModels[i].material = levelLoader.Load<LightingEffect>(@"Materials\WallMaterials\Wall_Down_Up_Material");
                }
                // Type 22
                if (levelManager.wallTypes[i] == 22)
                {
                    WallModels[i].material = levelLoader.Load<LightingEffect>(@"Materials\WallMaterials\Wall_Down_45_Material");
                }
                // Type 23
                if (levelManager.wallTypes[i] == 23)
                {
                    WallModels[i].material = levelLoader.Load<LightingEffect>(@"Materials\WallMaterials\Wall_Down_Straight_Material");
                }
                // Type 24
                if (levelManager.wallTypes[i] == 24)
                {
                    WallModels[i].material = levelLoader.Load<LightingEffect>(@"Materials\WallMaterials\Wall_Down_-45_Material");
                }
                // Type 25
                if (levelManager.wallTypes[i] == 25)
                {
                    WallModels[i].material = levelLoader.Load<LightingEffect>(@"Materials\WallMaterials\Wall_Down_Down_Material");
                }

                WallModels[i].rebuildContainerDifference = 2;

                WallModels[i].LoadModel(device, sceneInterface, ObjectVisibility.RenderedWithShadows, 10);
            }

            // Calculate the number of walls with each type
            noOfTypes = new List<int>();
            // Counts by value, so if wallTypes lists a value twice, both slots count every wall of
            // that value. For example, wallTypes {3, 7} with wall types {3, 7, 3} gives {2, 1}.
            for (int i = 0; i < levelManager.wallTypes.Count; i++)
            {
                noOfTypes.Add(0);
                for (int j = 0; j < wallsType.Count; j++)
                {
                    if (wallsType[j] == levelManager.wallTypes[i])
                    {
                        noOfTypes[i]++;
                    }
                }
            }
        }

        /// <summary>
        /// Needs LoadData to have run, since it reads noOfTypes, wallsType, Positions and
        /// WallModels; the transforms are rebuilt on every call.
        /// </summary>
        public void Draw(GraphicsDevice device, SceneInterface sceneInterface, Matrix viewMatrix, Matrix projectionMatrix,
            Camera camera, LevelManager levelManager)
        {
            int number = 0; // Count through number of walls added
            // Load models into InstancedModels
            for (int i = 0; i < levelManager.wallTypes.Count; i++)
            {
                // Create another, correctly sized array if needed
                if (ModelTransforms.Length != noOfTypes[i])
                {
                    // Array.Resize allocates a new array only when the length changes. A slot
                    // whose count equals the previous slot's therefore reuses and overwrites the
                    // same array, so each model's Update must consume transformsRequested before
                    // the next slot is filled.
                    Array.Resize(ref ModelTransforms, noOfTypes[i]);
                }

                for (int j = 0; j < wallsType.Count; j++)
                {
                    if (wallsType[j] == levelManager.wallTypes[i])
                    {
                        // Scales by 6.3, turns 180° about Y, then moves to the wall position; XNA
                        // multiplies row vectors, so the leftmost factor applies first. number
                        // stays below noOfTypes[i] because both count walls with the same test.
                        ModelTransforms[number] =
                            Matrix.CreateScale(6.3f) *
                            Matrix.CreateRotationY(MathHelper.ToRadians(180)) *
                            Matrix.CreateTranslation(Positions[j]);
                        number++;
                    }
                }

                // Check that this model has walls to draw and set this up
                if (number > 0)
                {
                    // A slot with no walls gets a zero-length array and is marked as not needing
                    // drawing.
                    WallModels[i].drawRequired = true;
                }
                else
                {
                    WallModels[i].drawRequired = false;
                }

                WallModels[i].transformsRequested = ModelTransforms;
                WallModels[i].Update(device, sceneInterface, camera);
                
                // Restarts the write index for the next slot's array.
                number = 0;
            }
        }
    }
}
