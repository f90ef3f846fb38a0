// Stand-in for the licensed lighting renderer's scene interface (SynapseGaming.LightingSystem.Core):
// it keeps the submitted objects and the level's light, sky and water settings, and draws every
// visible object plainly with BasicEffect so that a screenshot shows where things are.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SynapseGaming.LightingSystem.Rendering;

namespace SynapseGaming.LightingSystem.Core
{
    public class SceneInterface
    {
        public bool ShowStatistics;
        public SystemStatisticCategory StatisticCategories;

        // Level settings handed on by the game.
        public float AmbientLightIntensity = 0.4f;
        public float SunLightIntensity = 1f;
        // A spot light stands in for the sun where the level has one.
        public bool SpotLight;
        public Color SkyColor = Color.CornflowerBlue;
        public bool WaterRequired;
        public float WaterHeight;

        public List<SceneObject> Objects = new List<SceneObject>();

        GraphicsDevice device;
        BasicEffect effect;
        Model placeholder;
        Model water;
        int lastObjectsDrawn;
        int framesDrawn;
        double framesPerSecond;
        System.Diagnostics.Stopwatch fpsClock = System.Diagnostics.Stopwatch.StartNew();
        RasterizerState solid = new RasterizerState { CullMode = CullMode.None };
        RasterizerState wire = new RasterizerState { CullMode = CullMode.None, FillMode = FillMode.WireFrame };

        public SceneInterface(GraphicsDevice device)
        {
            this.device = device;
            effect = new BasicEffect(device);
            effect.EnableDefaultLighting();
            placeholder = PlaceholderModel.Create(device, new Vector3(1, 3, 1));
            water = PlaceholderModel.Create(device, new Vector3(4000, 0.1f, 40000));
        }

        public void Submit(SceneObject sceneObject)
        {
            if (!Objects.Contains(sceneObject))
                Objects.Add(sceneObject);
        }

        public void Remove(SceneObject sceneObject)
        {
            Objects.Remove(sceneObject);
        }

        /// <summary>
        /// Clears to the sky colour and draws the water plane and every visible object.
        /// </summary>
        public void Render(Matrix view, Matrix projection, bool wireFrame)
        {
            device.Clear(SkyColor);
            device.DepthStencilState = DepthStencilState.Default;
            device.BlendState = BlendState.Opaque;
            device.RasterizerState = wireFrame ? wire : solid;
            effect.View = view;
            effect.Projection = projection;
            effect.AmbientLightColor = new Vector3(AmbientLightIntensity);
            effect.DirectionalLight0.DiffuseColor = new Vector3(SpotLight ? 0.8f : SunLightIntensity);
            lastObjectsDrawn = 0;
            if (WaterRequired)
                DrawModel(water, Matrix.CreateTranslation(0, WaterHeight, 15000), new Vector3(0.2f, 0.4f, 0.8f));
            foreach (SceneObject sceneObject in Objects)
            {
                if (sceneObject.Visibility == ObjectVisibility.None)
                    continue;
                Model model = sceneObject.Model ?? placeholder;
                Vector3 colour = sceneObject.Material != null ? sceneObject.Material.DiffuseColor : new Vector3(0.9f, 0.6f, 0.3f);
                foreach (Matrix world in sceneObject.Instances)
                    DrawModel(model, world, colour);
            }
            device.RasterizerState = RasterizerState.CullCounterClockwise;
        }

        void DrawModel(Model model, Matrix world, Vector3 colour)
        {
            effect.DiffuseColor = colour;
            foreach (ModelMesh mesh in model.Meshes)
            {
                effect.World = mesh.ParentBone.Transform * world;
                foreach (ModelMeshPart part in mesh.MeshParts)
                {
                    device.SetVertexBuffer(part.VertexBuffer);
                    device.Indices = part.IndexBuffer;
                    effect.CurrentTechnique.Passes[0].Apply();
                    device.DrawIndexedPrimitives(PrimitiveType.TriangleList, part.VertexOffset, part.StartIndex, part.PrimitiveCount);
                }
            }
            lastObjectsDrawn++;
        }

        /// <summary>
        /// Draws the statistics overlay inside a begun SpriteBatch while ShowStatistics is on: the
        /// frame rate, and with all categories the scene's object counts.
        /// </summary>
        public void DrawStatistics(SpriteBatch spriteBatch, SpriteFont font, GameTime gameTime)
        {
            // Frames drawn per second of real time, counted over each second.
            framesDrawn++;
            if (fpsClock.Elapsed.TotalSeconds >= 1)
            {
                framesPerSecond = framesDrawn / fpsClock.Elapsed.TotalSeconds;
                framesDrawn = 0;
                fpsClock.Restart();
            }
            if (!ShowStatistics)
                return;
            string text = "FPS " + framesPerSecond.ToString("0");
            if (StatisticCategories == SystemStatisticCategory.All)
                text += "\nScene objects " + Objects.Count + "\nObjects drawn " + lastObjectsDrawn;
            spriteBatch.DrawString(font, text, new Vector2(40, 15), Color.Red);
        }
    }
}
