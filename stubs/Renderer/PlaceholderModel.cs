// Stand-in for the game's model art: the model importer does not run here, so every model is one
// plain box put together at load time (MonoGame's Model types have public constructors).
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SynapseGaming.LightingSystem.Rendering
{
    public static class PlaceholderModel
    {
        /// <summary>
        /// A box of the given size standing on y = 0, centred on x and z.
        /// </summary>
        public static Model Create(GraphicsDevice device, Vector3 size)
        {
            Vector3 half = size / 2;
            Vector3[] normals = { Vector3.Right, Vector3.Left, Vector3.Up, Vector3.Down, Vector3.Backward, Vector3.Forward };
            List<VertexPositionNormalTexture> vertices = new List<VertexPositionNormalTexture>();
            List<short> indices = new List<short>();
            foreach (Vector3 normal in normals)
            {
                // Two axes perpendicular to the face normal span the face.
                Vector3 side1 = new Vector3(normal.Y, normal.Z, normal.X);
                Vector3 side2 = Vector3.Cross(normal, side1);
                short first = (short)vertices.Count;
                foreach (Vector2 corner in new[] { new Vector2(-1, -1), new Vector2(-1, 1), new Vector2(1, 1), new Vector2(1, -1) })
                {
                    Vector3 position = (normal + side1 * corner.X + side2 * corner.Y) * half + new Vector3(0, half.Y, 0);
                    vertices.Add(new VertexPositionNormalTexture(position, normal, corner));
                }
                indices.AddRange(new short[] { first, (short)(first + 1), (short)(first + 2), first, (short)(first + 2), (short)(first + 3) });
            }

            ModelMeshPart part = new ModelMeshPart();
            part.VertexBuffer = new VertexBuffer(device, typeof(VertexPositionNormalTexture), vertices.Count, BufferUsage.WriteOnly);
            part.VertexBuffer.SetData(vertices.ToArray());
            part.IndexBuffer = new IndexBuffer(device, IndexElementSize.SixteenBits, indices.Count, BufferUsage.WriteOnly);
            part.IndexBuffer.SetData(indices.ToArray());
            part.NumVertices = vertices.Count;
            part.PrimitiveCount = indices.Count / 3;

            ModelBone bone = new ModelBone();
            bone.Transform = Matrix.Identity;
            ModelMesh mesh = new ModelMesh(device, new List<ModelMeshPart> { part });
            mesh.ParentBone = bone;
            bone.AddMesh(mesh);
            return new Model(device, new List<ModelBone> { bone }, new List<ModelMesh> { mesh });
        }
    }
}
