// Stand-in for the licensed lighting renderer's material (SynapseGaming.LightingSystem.Effects.LightingEffect).
// A material is a small content asset (XML through the content pipeline) holding the colour that the
// stand-in renderer draws a model with.
using Microsoft.Xna.Framework;

namespace SynapseGaming.LightingSystem.Effects
{
    public class LightingEffect
    {
        public Vector3 DiffuseColor = Vector3.One;
    }
}
