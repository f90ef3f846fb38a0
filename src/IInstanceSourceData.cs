/*
 * Exposes a mesh source's vertex array and short index array through two get-only properties.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SynapseGaming.LightingSystem.Core;

namespace Dodge2
{
    public interface IInstanceSourceData
    {
        VertexPositionNormalTextureBump[] Vertices { get; }
        short[] Indices { get; }
    }
}
