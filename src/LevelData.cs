/*
 * Holds one level's settings as public mutable fields with no behaviour: a name and unlock flag, a
 * music number, the terrain and sky kinds, lighting, water and star options, lists of object type
 * numbers, avatar placement values, two textures, and lists of camera and control values. The
 * nested enums list the terrain and sky choices, and each enum begins with none.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Dodge2
{
    public class LevelData
    {
        public string levelName;
        public bool unlocked;
        public int bgMusicNo;
        public TerrainType terrainType;
        public SkyType skyType;
        public float ambientLightIntensity;
        public float sunLightIntensity;
        public bool lensFlareRequired;
        public bool spotLight;
        public bool waterRequired;
        public float waterHeight;
        public bool starsRequired;
        /// <summary>
        /// Every list field starts empty rather than null, so a new instance can be filled with Add
        /// straight away; the two texture fields stay null until assigned.
        /// </summary>
        public List<int> sceneryObjectTypes = new List<int>();
        public List<int> staticObjectTypes = new List<int>();
        public List<int> movingObjectTypes = new List<int>();
        public List<int> wallTypes = new List<int>();
        public float avatarStartPosition;
        public float avatarEdgeDistance;
        public Texture2D sceneryObjectMap;
        public Texture2D objectMap;
        public List<float> cameraChangePositionList = new List<float>();
        public List<float> cameraAngleList = new List<float>();
        public List<float> cameraDistanceList = new List<float>();
        public List<float> cameraHeightList = new List<float>();
        public List<float> controlArmPoints = new List<float>();

        public enum TerrainType
        {
            none,
            highway,
            fields,
            lake
        }

        public enum SkyType
        {
            none,
            sunny,
            night
        }
    }
}
