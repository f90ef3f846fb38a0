// Stand-in for the licensed lighting renderer's scene object (SynapseGaming.LightingSystem.Rendering):
// a model drawn once for each of its instance transforms.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Effects;

namespace SynapseGaming.LightingSystem.Rendering
{
    public class SceneObject
    {
        public Model Model;
        public LightingEffect Material;
        public Matrix[] Instances = new Matrix[0];
        public ObjectVisibility Visibility = ObjectVisibility.Rendered;

        public SceneObject(Model model, LightingEffect material, ObjectVisibility visibility)
        {
            Model = model;
            Material = material;
            Visibility = visibility;
        }
    }
}
