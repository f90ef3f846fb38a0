/*
 * Stationary obstacles of a level are kept in parallel lists indexed by object: position, slot and
 * hit flag, plus one instanced model per slot. LoadData rebuilds the lists from the level's object
 * map. Update marks an object hit the first time the running avatar comes within 30 units of it on
 * both X and Z, and Draw regroups the positions by slot into each model's transform array every
 * frame.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Effects;

namespace Dodge2
{
    /// <summary>
    /// The objects that stand still in a level. Touching one costs health once.
    /// </summary>
    public class EnemyStatic
    {
        /// <summary>
        /// Positions, objectSlot and objectHit must stay the same length: index i in all three is
        /// one object, and Update and Draw read them together.
        /// </summary>
        public List<Vector3> Positions = new List<Vector3>();
        // Slot in the level's staticObjectTypes of each object.
        public List<int> objectSlot = new List<int>();
        /// <summary>
        /// Nothing here sets a flag back to false, so each object costs health at most once until
        /// LoadData builds new lists; a hit object is still drawn.
        /// </summary>
        public List<bool> objectHit = new List<bool>();
        /// <summary>
        /// Index k holds the model for slot k.
        /// </summary>
        public List<InstancedModel> models = new List<InstancedModel>();
        // Positions of this frame's hits, for the sound manager.
        public List<Vector3> hitSoundEvents = new List<Vector3>();
        public float damage = 10;

        /// <summary>
        /// Reads the static objects from the object map: slot k of staticObjectTypes is the colour
        /// (255, 0, 10 * k).
        /// </summary>
        public void LoadData(GraphicsDevice device, SceneInterface sceneInterface, LevelManager levelManager, Model sourceModel)
        {
            // New lists replace the old ones, so none of the previous level's objects carry over.
            Positions = new List<Vector3>();
            objectSlot = new List<int>();
            objectHit = new List<bool>();
            models = new List<InstancedModel>();
            hitSoundEvents.Clear();
            for (int k = 0; k < levelManager.levelData.staticObjectTypes.Count; k++)
            {
                foreach (Vector3 position in levelManager.ObjectPositions(new Color(255, 0, 10 * k)))
                {
                    Positions.Add(position);
                    objectSlot.Add(k);
                    objectHit.Add(false);
                }
                // A model is made for every slot, even one that matched no positions, so models[k]
                // always belongs to slot k.
                InstancedModel model = new InstancedModel();
                model.sourceModel = sourceModel;
                // Green rises with the slot: slot 0 gives 0.35, slot 2 gives 0.55.
                model.material = new LightingEffect { DiffuseColor = new Vector3(0.5f, 0.35f + 0.1f * k, 0.2f) };
                model.LoadModel(device, sceneInterface, ObjectVisibility.RenderedWithShadows, 10);
                models.Add(model);
            }
        }

        public void Update(Game1 game)
        {
            Avatar avatar = game.avatar;
            for (int i = 0; i < Positions.Count; i++)
            {
                // The test ignores Y. An object at X = 20 and an avatar at X = -5 are 25 apart,
                // under 30, so that counts as a touch. Avatar.Hit puts the avatar in Hit or Faint,
                // so CanBeHit turns false and a second overlapping object cannot hit in the same
                // frame. An object touched while the avatar is down stays unhit and can still
                // strike later.
                if (!objectHit[i] && avatar.CanBeHit &&
                    Math.Abs(Positions[i].X - avatar.Position.X) < 30 && Math.Abs(Positions[i].Z - avatar.Position.Z) < 30)
                {
                    objectHit[i] = true;
                    hitSoundEvents.Add(Positions[i]);
                    avatar.Hit(game.player, damage);
                }
            }
        }

        public void Draw(GraphicsDevice device, SceneInterface sceneInterface, Camera camera)
        {
            for (int k = 0; k < models.Count; k++)
            {
                List<Matrix> transforms = new List<Matrix>();
                for (int i = 0; i < Positions.Count; i++)
                {
                    // Every static object is drawn at scale 30, whatever its type.
                    if (objectSlot[i] == k)
                        transforms.Add(Matrix.CreateScale(30) * Matrix.CreateTranslation(Positions[i]));
                }
                models[k].drawRequired = transforms.Count > 0;
                models[k].transformsRequested = transforms.ToArray();
                models[k].Update(device, sceneInterface, camera);
            }
        }
    }
}
