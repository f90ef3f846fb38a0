using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Effects;

namespace Dodge2
{
    /// <summary>
    /// The objects of a level that start moving as the avatar nears them. All the lists run in
    /// parallel, one entry per object, as the sound manager reads them. Types: cows (1) cross the
    /// track, missiles (2, 7) fly at the avatar and explode when they hit, the chopper (3), rolling
    /// boulders (4, 5, 9), cars coming (10, 13, 15) and the giant wall (20) come towards the avatar,
    /// falling boulders (8) drop from the sky, cars going (11, 14, 16) drive away, the helicopter
    /// (21) flies ahead of the avatar, and hay (17), giant hay (18), giant cola (19) and giant rocks
    /// (12, 22) bounce towards it.
    /// </summary>
    public class EnemyMoving
    {
        public List<int> objectType = new List<int>();
        public List<int> objectSlot = new List<int>();
        public List<Vector3> Positions = new List<Vector3>();
        public List<Vector3> Velocities = new List<Vector3>();
        public List<bool> objectMoving = new List<bool>();
        public List<bool> lastObjectMoving = new List<bool>();
        public List<bool> objectHit = new List<bool>();
        public List<bool> soundLatches = new List<bool>();
        public List<InstancedModel> models = new List<InstancedModel>();

        // Sound events: bounce positions this frame; Vector3.Zero for none.
        public List<Vector3> haySoundEvents = new List<Vector3>();
        public Vector3 giantRockSoundEvent;
        public Vector3 giantHaySoundEvent;
        public Vector3 giantColaSoundEvent;

        public float damage = 10;
        public float missileDamage = 20;
        public float startDistance = 1500;
        public float gravity = 900;

        /// <summary>
        /// Reads the moving objects from the object map: slot k of movingObjectTypes is the colour
        /// (0, 128, 255 - 10 * k).
        /// </summary>
        public void LoadData(GraphicsDevice device, SceneInterface sceneInterface, LevelManager levelManager, Model sourceModel)
        {
            objectType = new List<int>();
            objectSlot = new List<int>();
            Positions = new List<Vector3>();
            Velocities = new List<Vector3>();
            objectMoving = new List<bool>();
            lastObjectMoving = new List<bool>();
            objectHit = new List<bool>();
            soundLatches = new List<bool>();
            models = new List<InstancedModel>();
            haySoundEvents.Clear();
            List<int> types = levelManager.levelData.movingObjectTypes;
            for (int k = 0; k < types.Count; k++)
            {
                foreach (Vector3 position in levelManager.ObjectPositions(new Color(0, 128, 255 - 10 * k)))
                {
                    objectType.Add(types[k]);
                    objectSlot.Add(k);
                    // Falling boulders wait high above, the choppers fly low and the helicopter high.
                    float height = (types[k] == 8) ? 500 : (types[k] == 3) ? 40 : (types[k] == 21) ? 250 : 0;
                    Positions.Add(position + new Vector3(0, height, 0));
                    Velocities.Add(Vector3.Zero);
                    objectMoving.Add(false);
                    lastObjectMoving.Add(false);
                    objectHit.Add(false);
                    soundLatches.Add(false);
                }
                InstancedModel model = new InstancedModel();
                model.sourceModel = sourceModel;
                model.material = new LightingEffect { DiffuseColor = new Vector3(0.2f, 0.3f + 0.1f * k, 0.8f) };
                model.LoadModel(device, sceneInterface, ObjectVisibility.RenderedAndCastShadows, 10);
                models.Add(model);
            }
        }

        // The speed each type starts with.
        Vector3 StartVelocity(int type, Vector3 position)
        {
            switch (type)
            {
                case 1: return new Vector3(position.X > 0 ? -120 : 120, 0, 0);
                case 2:
                case 7: return new Vector3(0, 0, -1500);
                case 3: return new Vector3(0, 0, -600);
                case 4:
                case 5:
                case 9: return new Vector3(0, 0, -500);
                case 10:
                case 13:
                case 15: return new Vector3(0, 0, -800);
                case 11:
                case 14:
                case 16: return new Vector3(0, 0, 400);
                case 20: return new Vector3(0, 0, -300);
                case 8:
                case 21: return Vector3.Zero;
                default: return new Vector3(0, 400, -400);
            }
        }

        // Giant objects are bigger.
        public float Size(int type)
        {
            return (type == 12 || type == 18 || type == 19 || type == 20 || type == 22) ? 70 : (type == 21) ? 60 : 30;
        }

        public void Update(Game1 game, float elapsed)
        {
            Avatar avatar = game.avatar;
            float ground = game.terrainHeightCalc.GetHeight(avatar.Position);
            for (int d = 0; d < objectType.Count; d++)
            {
                lastObjectMoving[d] = objectMoving[d];
                int type = objectType[d];
                if (!objectMoving[d] && !objectHit[d] && Positions[d].Z - avatar.Position.Z < startDistance && Positions[d].Z > avatar.Position.Z)
                {
                    objectMoving[d] = true;
                    Velocities[d] = StartVelocity(type, Positions[d]);
                }
                if (!objectMoving[d])
                    continue;

                if (type == 21)
                {
                    // Flies ahead of the avatar.
                    Positions[d] = new Vector3(Positions[d].X, Positions[d].Y, avatar.Position.Z + 800);
                    continue;
                }
                Vector3 velocity = Velocities[d];
                bool bounces = !(type <= 11 || (type >= 13 && type <= 16) || type == 20);
                if (bounces || type == 8)
                    velocity.Y -= gravity * elapsed;
                Vector3 position = Positions[d] + velocity * elapsed;
                if (position.Y <= ground && velocity.Y < 0)
                {
                    position.Y = ground;
                    velocity.Y = bounces ? 400 : 0;
                    if (type == 17)
                        haySoundEvents.Add(position);
                    if (type == 18)
                        giantHaySoundEvent = position;
                    if (type == 19)
                        giantColaSoundEvent = position;
                    if (type == 12 || type == 22)
                        giantRockSoundEvent = position;
                }
                Positions[d] = position;
                Velocities[d] = velocity;

                // Left far behind.
                if (position.Z < avatar.Position.Z - startDistance)
                    objectMoving[d] = false;

                float reach = Size(type) / 2 + 15;
                if (!objectHit[d] && avatar.CanBeHit && Math.Abs(position.X - avatar.Position.X) < reach &&
                    Math.Abs(position.Z - avatar.Position.Z) < reach && position.Y - avatar.Position.Y < 70)
                {
                    objectHit[d] = true;
                    if (type == 2 || type == 7)
                    {
                        // The missile is gone in its explosion.
                        game.particleManager.AddEffect(54, position);
                        objectMoving[d] = false;
                        avatar.Hit(game.player, missileDamage);
                    }
                    else
                    {
                        avatar.Hit(game.player, damage);
                    }
                }
            }
        }

        public void Draw(GraphicsDevice device, SceneInterface sceneInterface, Camera camera)
        {
            for (int k = 0; k < models.Count; k++)
            {
                List<Matrix> transforms = new List<Matrix>();
                for (int d = 0; d < objectType.Count; d++)
                {
                    // An exploded missile is not drawn.
                    bool exploded = objectHit[d] && (objectType[d] == 2 || objectType[d] == 7);
                    if (objectSlot[d] == k && !exploded)
                        transforms.Add(Matrix.CreateScale(Size(objectType[d])) * Matrix.CreateTranslation(Positions[d]));
                }
                models[k].drawRequired = transforms.Count > 0;
                models[k].transformsRequested = transforms.ToArray();
                models[k].Update(device, sceneInterface, camera);
            }
        }
    }
}
