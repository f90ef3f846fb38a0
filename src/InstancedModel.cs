using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Effects;
using SynapseGaming.LightingSystem.Rendering;

namespace Dodge2
{
    /// <summary>
    /// One source model drawn at many places: callers set transformsRequested and drawRequired
    /// each frame and call Update, which hands the transforms to the model's scene object.
    /// </summary>
    public class InstancedModel
    {
        public Model sourceModel;
        public LightingEffect material;
        /// <summary>
        /// How many instances the container may shrink by before it is rebuilt smaller.
        /// </summary>
        public int rebuildContainerDifference;
        public bool drawRequired;
        public bool lastDrawRequired;
        public Matrix[] transformsRequested = new Matrix[0];

        SceneObject sceneObject;
        ObjectVisibility visibility;

        /// <summary>
        /// Creates the scene object for sourceModel and material and submits it to the scene.
        /// The container starts with room for containerSize instances.
        /// </summary>
        public void LoadModel(GraphicsDevice device, SceneInterface sceneInterface, ObjectVisibility visibility, int containerSize)
        {
            this.visibility = visibility;
            sceneObject = new SceneObject(sourceModel, material, ObjectVisibility.None);
            sceneObject.Instances = new Matrix[containerSize];
            sceneInterface.Submit(sceneObject);
        }

        public void Update(GraphicsDevice device, SceneInterface sceneInterface, Camera camera)
        {
            if (drawRequired)
            {
                // The container grows at once when too small, but only shrinks when it has more
                // than rebuildContainerDifference spare slots; spare slots repeat the last instance.
                int count = transformsRequested.Length;
                if (sceneObject.Instances.Length < count || sceneObject.Instances.Length - count > rebuildContainerDifference)
                    sceneObject.Instances = new Matrix[count];
                for (int i = 0; i < sceneObject.Instances.Length && count > 0; i++)
                    sceneObject.Instances[i] = transformsRequested[System.Math.Min(i, count - 1)];
                sceneObject.Visibility = count > 0 ? visibility : ObjectVisibility.None;
            }
            else
            {
                sceneObject.Visibility = ObjectVisibility.None;
            }
            lastDrawRequired = drawRequired;
        }
    }
}
