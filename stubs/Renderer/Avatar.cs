// Stand-in for the licensed lighting renderer's avatar object (SynapseGaming.LightingSystem.Rendering.Avatar):
// it keeps the avatar renderer, description and bones it is given and is drawn as a plain box.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using SynapseGaming.LightingSystem.Core;

namespace SynapseGaming.LightingSystem.Rendering
{
    public class Avatar : SceneObject
    {
        public AvatarRenderer Renderer;
        public AvatarDescription Description;
        public IList<Matrix> SkinBones;

        public Avatar(AvatarRenderer renderer, AvatarDescription description)
            : base(null, null, ObjectVisibility.Rendered)
        {
            SetRendererAndDescription(renderer, description);
        }

        public Matrix World
        {
            get { return Instances.Length > 0 ? Instances[0] : Matrix.Identity; }
            set { Instances = new Matrix[] { value }; }
        }

        public void SetRendererAndDescription(AvatarRenderer renderer, AvatarDescription description)
        {
            Renderer = renderer;
            Description = description;
        }
    }
}
