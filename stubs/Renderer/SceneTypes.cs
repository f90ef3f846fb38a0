// Stand-in for the licensed lighting renderer's core enums and vertex type
// (SynapseGaming.LightingSystem.Core): only the values the game names.
using Microsoft.Xna.Framework;

namespace SynapseGaming.LightingSystem.Core
{
    public enum ObjectVisibility
    {
        None,
        Rendered,
        RenderedWithShadows,
        RenderedAndCastShadows
    }

    public enum SystemStatisticCategory
    {
        None,
        All
    }

    public struct VertexPositionNormalTextureBump
    {
        public Vector3 Position;
        public Vector3 Normal;
        public Vector2 TextureCoordinate;
        public Vector3 Tangent;
        public Vector3 Binormal;
    }
}
