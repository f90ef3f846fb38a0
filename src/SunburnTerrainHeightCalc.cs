using Microsoft.Xna.Framework;

namespace Dodge2
{
    /// <summary>
    /// Gives the ground height under a point of the level. The terrain art is a blank placeholder,
    /// so every level's ground is flat at height 0.
    /// </summary>
    public class SunburnTerrainHeightCalc
    {
        public float groundHeight = 0;

        public float GetHeight(Vector3 position)
        {
            return groundHeight;
        }
    }
}
