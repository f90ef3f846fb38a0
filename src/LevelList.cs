/*
 * Builds the game's fixed table of ten levels in code when content loads. Each level is a
 * LevelData filled with lighting, sky and terrain settings, two texture maps loaded through the
 * content manager, lists of object and wall type numbers, an avatar start and edge distance, and
 * optional camera and control-arm schedules. The resulting levels list is public and ordered, so a
 * level's position in it is the only link between an index and its settings. Camera schedules are
 * four parallel lists appended together, one entry per change point, so index i in each list
 * describes the same change.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Dodge2
{
    /// <summary>
    /// Holds the level table as a drawable component so the framework calls LoadContent for it; the
    /// list stays empty until that call has run, so nothing should index it earlier.
    /// </summary>
    public class LevelList : DrawableGameComponent
    {
        /// <summary>
        /// Ordered as added below, from index 0 (Highway Rush) to index 9 (Walls Of Nothingness).
        /// Inserting or reordering entries shifts every later index, so any code that refers to
        /// levels by position would get different levels.
        /// </summary>
        public List<LevelData> levels = new List<LevelData>();
        public LevelList(Game game)
            : base(game)
        {
        }

        /// <summary>
        /// Creates each level in turn by filling one LevelData and appending it. Content.Load
        /// throws if an asset cannot be loaded, which stops this method partway and leaves only the
        /// levels already appended. Nothing clears the list first, so a second run would append
        /// another ten entries after the first ten.
        /// </summary>
        protected override void LoadContent()
        {
            // One variable is reused for every level, but each block starts with a fresh LevelData
            // so the appended entries stay separate objects.
            LevelData tempLevel = new LevelData();

            tempLevel.levelName = "Highway Rush";
            // Only this level and Gloomy Tunnel are created with unlocked set to true; the
            // remaining eight begin locked.
            tempLevel.unlocked = true;
            tempLevel.bgMusicNo = 1;
            tempLevel.terrainType = LevelData.TerrainType.highway;
            tempLevel.skyType = LevelData.SkyType.sunny;
            // Every level with a sunny sky, and both space levels, use ambient 0.4 with sun 1.0;
            // the two spotlit levels drop to ambient 0.12 or 0.08 with sun 0.
            tempLevel.ambientLightIntensity = 0.4f;
            tempLevel.sunLightIntensity = 1.0f;
            tempLevel.lensFlareRequired = true;
            tempLevel.spotLight = false;
            tempLevel.waterRequired = false;
            tempLevel.starsRequired = false;

            // Each level loads its own pair of textures by asset path; the content manager caches
            // assets by name, so two levels naming the same path would share one texture instance.
            tempLevel.sceneryObjectMap = Game.Content.Load<Texture2D>("Levels\\highway1Scenery");
            tempLevel.objectMap = Game.Content.Load<Texture2D>("Levels\\highway1Objects");

            // Type numbers are kept in the order added. The same number can appear in different
            // lists (13 is both a static and a moving type here), so each list must be read on its
            // own.
            tempLevel.sceneryObjectTypes.Add(5);

            tempLevel.staticObjectTypes.Add(13);
            tempLevel.staticObjectTypes.Add(14);
            tempLevel.staticObjectTypes.Add(9);
            tempLevel.staticObjectTypes.Add(10);
            tempLevel.staticObjectTypes.Add(11);
            tempLevel.staticObjectTypes.Add(12);

            tempLevel.movingObjectTypes.Add(10);
            tempLevel.movingObjectTypes.Add(11);
            tempLevel.movingObjectTypes.Add(13);
            tempLevel.movingObjectTypes.Add(16);
            tempLevel.movingObjectTypes.Add(9);
            tempLevel.movingObjectTypes.Add(12);

            // Walled levels add five wall types each, except Walls Of Nothingness, which uses all
            // twenty-five values from 1 to 25. The tunnel, lake and Crowded Space levels add none
            // and leave this list as LevelData creates it.
            tempLevel.wallTypes.Add(13);
            tempLevel.wallTypes.Add(1);
            tempLevel.wallTypes.Add(25);
            tempLevel.wallTypes.Add(9);
            tempLevel.wallTypes.Add(17);

            // Start positions vary per level (-700 here; -600, -350, -150 or 0 elsewhere), while
            // edge distance is 82 on outdoor levels, 53 in the tunnels and 58 in space.
            tempLevel.avatarStartPosition = -700;
            tempLevel.avatarEdgeDistance = 82;

            // Each camera change appends one value to each of the four camera lists in the same
            // order; adding or removing a value in only one list would misalign every later change
            // for this level. Positions here rise from 3000 to 21650, and each change sets angle,
            // distance and height together.
            tempLevel.cameraChangePositionList.Add(3000);
            tempLevel.cameraAngleList.Add(0);
            tempLevel.cameraDistanceList.Add(240);
            tempLevel.cameraHeightList.Add(120);

            tempLevel.cameraChangePositionList.Add(7240);
            tempLevel.cameraAngleList.Add(180);
            tempLevel.cameraDistanceList.Add(400);
            tempLevel.cameraHeightList.Add(150);

            tempLevel.cameraChangePositionList.Add(13200);
            tempLevel.cameraAngleList.Add(0);
            tempLevel.cameraDistanceList.Add(240);
            tempLevel.cameraHeightList.Add(60);

            // From 14330 the camera swings to 20 degrees at distance 300 and height 140, and at
            // 21650 it returns to angle 0, distance 240, height 60. The same swing and return
            // appear in Sunny Meadows (at -20), Midnight Driving, Bovine Pastures and Walls Of
            // Nothingness.
            tempLevel.cameraChangePositionList.Add(14330);
            tempLevel.cameraAngleList.Add(20);
            tempLevel.cameraDistanceList.Add(300);
            tempLevel.cameraHeightList.Add(140);

            tempLevel.cameraChangePositionList.Add(21650);
            tempLevel.cameraAngleList.Add(0);
            tempLevel.cameraDistanceList.Add(240);
            tempLevel.cameraHeightList.Add(60);

            // Control-arm points come in pairs that sit inside that swing: 14360 is 30 after the
            // 14330 change and 21560 is 90 before the 21650 return. Every level here with
            // control-arm points has exactly two, both between its swing and its return; Midnight
            // Driving's 9060 and 15930, for example, fall between 9030 and 16020.
            tempLevel.controlArmPoints.Add(14360);
            tempLevel.controlArmPoints.Add(21560);

            levels.Add(tempLevel);


            // Starting a new object keeps the levels apart. Appending the previous reference again
            // would make two entries the same object, and its type and camera lists would keep
            // growing with the next level's values.
            tempLevel = new LevelData();

            tempLevel.levelName = "Gloomy Tunnel";
            tempLevel.unlocked = true;
            tempLevel.bgMusicNo = 5;
            tempLevel.terrainType = LevelData.TerrainType.none;
            tempLevel.skyType = LevelData.SkyType.none;
            tempLevel.ambientLightIntensity = 0.12f;
            tempLevel.sunLightIntensity = 0.0f;
            tempLevel.lensFlareRequired = false;
            // This level sets sunlight to 0 and spotLight to true, unlike Concrete Chase, which
            // has the same terrain and sky settings but sun 0.5 and no spotlight.
            tempLevel.spotLight = true;
            tempLevel.waterRequired = false;
            tempLevel.starsRequired = false;

            tempLevel.sceneryObjectMap = Game.Content.Load<Texture2D>("Levels\\tunnel1Scenery");
            tempLevel.objectMap = Game.Content.Load<Texture2D>("Levels\\tunnel1Objects");

            tempLevel.sceneryObjectTypes.Add(7);

            tempLevel.staticObjectTypes.Add(16);
            tempLevel.staticObjectTypes.Add(17);
            tempLevel.staticObjectTypes.Add(18);
            tempLevel.staticObjectTypes.Add(5);
            tempLevel.staticObjectTypes.Add(6);

            tempLevel.movingObjectTypes.Add(2);
            tempLevel.movingObjectTypes.Add(5);
            tempLevel.movingObjectTypes.Add(20);

            // Gloomy Tunnel adds no wall types, camera changes or control-arm points, so those
            // lists stay as LevelData creates them for this level.
            tempLevel.avatarStartPosition = 0;
            tempLevel.avatarEdgeDistance = 53;

            levels.Add(tempLevel);


            tempLevel = new LevelData();

            tempLevel.levelName = "Lake Detonation";
            tempLevel.unlocked = false;
            tempLevel.bgMusicNo = 2;
            tempLevel.terrainType = LevelData.TerrainType.lake;
            tempLevel.skyType = LevelData.SkyType.sunny;
            tempLevel.ambientLightIntensity = 0.4f;
            tempLevel.sunLightIntensity = 1.0f;
            tempLevel.lensFlareRequired = true;
            tempLevel.spotLight = false;
            tempLevel.waterRequired = true;
            // waterHeight is set only on the two lake levels, both to 50, alongside waterRequired;
            // every other level leaves it at the LevelData default.
            tempLevel.waterHeight = 50;
            tempLevel.starsRequired = false;

            tempLevel.sceneryObjectMap = Game.Content.Load<Texture2D>("Levels\\lake1Scenery");
            tempLevel.objectMap = Game.Content.Load<Texture2D>("Levels\\lake1Objects");

            // Lake Detonation and Chopper Plunge share music 2 and the same scenery, static and
            // moving type lists, start position and first two camera changes; they differ in
            // textures and in their later camera schedule.
            tempLevel.sceneryObjectTypes.Add(6);

            tempLevel.staticObjectTypes.Add(15);

            tempLevel.movingObjectTypes.Add(21);
            tempLevel.movingObjectTypes.Add(22);

            tempLevel.avatarStartPosition = -150;
            tempLevel.avatarEdgeDistance = 82;

            // Positions climb from 900 to 18200 with angles 5, 0, -5, 0, 5, 0, 0. The final change
            // at 18200 keeps angle 0 and distance 240 but raises height from 120 to 220.
            tempLevel.cameraChangePositionList.Add(900);
            tempLevel.cameraAngleList.Add(5);
            tempLevel.cameraDistanceList.Add(240);
            tempLevel.cameraHeightList.Add(180);

            tempLevel.cameraChangePositionList.Add(5000);
            tempLevel.cameraAngleList.Add(0);
            tempLevel.cameraDistanceList.Add(240);
            tempLevel.cameraHeightList.Add(120);

            tempLevel.cameraChangePositionList.Add(6900);
            tempLevel.cameraAngleList.Add(-5);
            tempLevel.cameraDistanceList.Add(270);
            tempLevel.cameraHeightList.Add(200);

            tempLevel.cameraChangePositionList.Add(11000);
            tempLevel.cameraAngleList.Add(0);
            tempLevel.cameraDistanceList.Add(240);
            tempLevel.cameraHeightList.Add(120);

            tempLevel.cameraChangePositionList.Add(12900);
            tempLevel.cameraAngleList.Add(5);
            tempLevel.cameraDistanceList.Add(270);
            tempLevel.cameraHeightList.Add(200);

            tempLevel.cameraChangePositionList.Add(17000);
            tempLevel.cameraAngleList.Add(0);
            tempLevel.cameraDistanceList.Add(240);
            tempLevel.cameraHeightList.Add(120);

            tempLevel.cameraChangePositionList.Add(18200);
            tempLevel.cameraAngleList.Add(0);
            tempLevel.cameraDistanceList.Add(240);
            tempLevel.cameraHeightList.Add(220);

            levels.Add(tempLevel);

            tempLevel = new LevelData();

            tempLevel.levelName = "Sunny Meadows";
            tempLevel.unlocked = false;
            tempLevel.bgMusicNo = 3;
            tempLevel.terrainType = LevelData.TerrainType.fields;
            tempLevel.skyType = LevelData.SkyType.sunny;
            tempLevel.ambientLightIntensity = 0.4f;
            tempLevel.sunLightIntensity = 1.0f;
            tempLevel.lensFlareRequired = true;
            tempLevel.spotLight = false;
            tempLevel.waterRequired = false;
            tempLevel.starsRequired = false;

            tempLevel.sceneryObjectMap = Game.Content.Load<Texture2D>("Levels\\fields1Scenery");
            tempLevel.objectMap = Game.Content.Load<Texture2D>("Levels\\fields1Objects");

            // Sunny Meadows and Bovine Pastures use identical scenery, static and moving type
            // lists and music 3; they differ in wall types, start position and camera schedule.
            tempLevel.sceneryObjectTypes.Add(2);

            tempLevel.staticObjectTypes.Add(1);
            tempLevel.staticObjectTypes.Add(8);
            tempLevel.staticObjectTypes.Add(6);
            tempLevel.staticObjectTypes.Add(7);
            tempLevel.staticObjectTypes.Add(2);
            tempLevel.staticObjectTypes.Add(3);

            tempLevel.movingObjectTypes.Add(1);
            tempLevel.movingObjectTypes.Add(4);
            tempLevel.movingObjectTypes.Add(9);
            tempLevel.movingObjectTypes.Add(17);
            tempLevel.movingObjectTypes.Add(18);
            tempLevel.movingObjectTypes.Add(2);

            tempLevel.wallTypes.Add(12);
            tempLevel.wallTypes.Add(3);
            tempLevel.wallTypes.Add(24);
            tempLevel.wallTypes.Add(6);
            tempLevel.wallTypes.Add(16);

            tempLevel.avatarStartPosition = -600;
            tempLevel.avatarEdgeDistance = 82;

            // The first three changes, at 14600, 18200 and 20000, all use angle 180 and distance
            // 420, with height going 150, 250, 150, before the -20 swing at 24850.
            tempLevel.cameraChangePositionList.Add(14600);
            tempLevel.cameraAngleList.Add(180);
            tempLevel.cameraDistanceList.Add(420);
            tempLevel.cameraHeightList.Add(150);

            tempLevel.cameraChangePositionList.Add(18200);
            tempLevel.cameraAngleList.Add(180);
            tempLevel.cameraDistanceList.Add(420);
            tempLevel.cameraHeightList.Add(250);

            tempLevel.cameraChangePositionList.Add(20000);
            tempLevel.cameraAngleList.Add(180);
            tempLevel.cameraDistanceList.Add(420);
            tempLevel.cameraHeightList.Add(150);

            tempLevel.cameraChangePositionList.Add(24850);
            tempLevel.cameraAngleList.Add(-20);
            tempLevel.cameraDistanceList.Add(300);
            tempLevel.cameraHeightList.Add(140);

            tempLevel.cameraChangePositionList.Add(32350);
            tempLevel.cameraAngleList.Add(0);
            tempLevel.cameraDistanceList.Add(240);
            tempLevel.cameraHeightList.Add(60);

            tempLevel.controlArmPoints.Add(25600);
            tempLevel.controlArmPoints.Add(32260);

            levels.Add(tempLevel);


            tempLevel = new LevelData();

            tempLevel.levelName = "Midnight Driving";
            tempLevel.unlocked = false;
            tempLevel.bgMusicNo = 1;
            tempLevel.terrainType = LevelData.TerrainType.highway;
            // Midnight Driving reuses the highway terrain and music 1 with a night sky, ambient
            // 0.08 and a spotlight in place of the sun.
            tempLevel.skyType = LevelData.SkyType.night;
            tempLevel.ambientLightIntensity = 0.08f;
            tempLevel.sunLightIntensity = 0.0f;
            tempLevel.lensFlareRequired = false;
            tempLevel.spotLight = true;
            tempLevel.waterRequired = false;
            tempLevel.starsRequired = false;

            tempLevel.sceneryObjectMap = Game.Content.Load<Texture2D>("Levels\\highway2Scenery");
            tempLevel.objectMap = Game.Content.Load<Texture2D>("Levels\\highway2Objects");

            tempLevel.sceneryObjectTypes.Add(5);

            tempLevel.staticObjectTypes.Add(13);
            // Static type 7 takes the place of Highway Rush's 14, and the moving types are a
            // different list of four.
            tempLevel.staticObjectTypes.Add(7);
            tempLevel.staticObjectTypes.Add(9);
            tempLevel.staticObjectTypes.Add(10);
            tempLevel.staticObjectTypes.Add(11);
            tempLevel.staticObjectTypes.Add(12);

            tempLevel.movingObjectTypes.Add(10);
            tempLevel.movingObjectTypes.Add(13);
            tempLevel.movingObjectTypes.Add(15);
            tempLevel.movingObjectTypes.Add(9);

            tempLevel.wallTypes.Add(11);
            tempLevel.wallTypes.Add(4);
            tempLevel.wallTypes.Add(22);
            tempLevel.wallTypes.Add(8);
            tempLevel.wallTypes.Add(19);

            tempLevel.avatarStartPosition = -350;
            tempLevel.avatarEdgeDistance = 82;

            tempLevel.cameraChangePositionList.Add(9030);
            tempLevel.cameraAngleList.Add(20);
            tempLevel.cameraDistanceList.Add(300);
            tempLevel.cameraHeightList.Add(140);

            tempLevel.cameraChangePositionList.Add(16020);
            tempLevel.cameraAngleList.Add(0);
            tempLevel.cameraDistanceList.Add(240);
            tempLevel.cameraHeightList.Add(60);

            tempLevel.controlArmPoints.Add(9060);
            tempLevel.controlArmPoints.Add(15930);

            levels.Add(tempLevel);

            tempLevel = new LevelData();

            tempLevel.levelName = "Chopper Plunge";
            tempLevel.unlocked = false;
            tempLevel.bgMusicNo = 2;
            tempLevel.terrainType = LevelData.TerrainType.lake;
            tempLevel.skyType = LevelData.SkyType.sunny;
            tempLevel.ambientLightIntensity = 0.4f;
            tempLevel.sunLightIntensity = 1.0f;
            tempLevel.lensFlareRequired = true;
            tempLevel.spotLight = false;
            tempLevel.waterRequired = true;
            tempLevel.waterHeight = 50;
            tempLevel.starsRequired = false;

            tempLevel.sceneryObjectMap = Game.Content.Load<Texture2D>("Levels\\lake2Scenery");
            tempLevel.objectMap = Game.Content.Load<Texture2D>("Levels\\lake2Objects");

            tempLevel.sceneryObjectTypes.Add(6);

            tempLevel.staticObjectTypes.Add(15);

            tempLevel.movingObjectTypes.Add(21);
            tempLevel.movingObjectTypes.Add(22);

            tempLevel.avatarStartPosition = -150;
            tempLevel.avatarEdgeDistance = 82;

            tempLevel.cameraChangePositionList.Add(900);
            tempLevel.cameraAngleList.Add(5);
            tempLevel.cameraDistanceList.Add(240);
            tempLevel.cameraHeightList.Add(180);

            tempLevel.cameraChangePositionList.Add(5000);
            tempLevel.cameraAngleList.Add(0);
            tempLevel.cameraDistanceList.Add(240);
            tempLevel.cameraHeightList.Add(120);

            // At 7100 the camera turns to angle 180 at height 90, and 250 units later, at 7350, it
            // pulls back to distance 380 and height 210; it returns to angle 0 only at 17280.
            tempLevel.cameraChangePositionList.Add(7100);
            tempLevel.cameraAngleList.Add(180);
            tempLevel.cameraDistanceList.Add(240);
            tempLevel.cameraHeightList.Add(90);

            tempLevel.cameraChangePositionList.Add(7350);
            tempLevel.cameraAngleList.Add(180);
            tempLevel.cameraDistanceList.Add(380);
            tempLevel.cameraHeightList.Add(210);

            tempLevel.cameraChangePositionList.Add(17280);
            tempLevel.cameraAngleList.Add(0);
            tempLevel.cameraDistanceList.Add(240);
            tempLevel.cameraHeightList.Add(120);

            tempLevel.cameraChangePositionList.Add(17900);
            tempLevel.cameraAngleList.Add(-5);
            tempLevel.cameraDistanceList.Add(270);
            tempLevel.cameraHeightList.Add(200);

            tempLevel.cameraChangePositionList.Add(23000);
            tempLevel.cameraAngleList.Add(0);
            tempLevel.cameraDistanceList.Add(240);
            tempLevel.cameraHeightList.Add(180);

            // The schedule ends at height 220 with angle 0 and distance 240, like Lake
            // Detonation's last change.
            tempLevel.cameraChangePositionList.Add(24200);
            tempLevel.cameraAngleList.Add(0);
            tempLevel.cameraDistanceList.Add(240);
            tempLevel.cameraHeightList.Add(220);

            levels.Add(tempLevel);


            tempLevel = new LevelData();

            tempLevel.levelName = "Bovine Pastures";
            tempLevel.unlocked = false;
            tempLevel.bgMusicNo = 3;
            tempLevel.terrainType = LevelData.TerrainType.fields;
            tempLevel.skyType = LevelData.SkyType.sunny;
            tempLevel.ambientLightIntensity = 0.4f;
            tempLevel.sunLightIntensity = 1.0f;
            tempLevel.lensFlareRequired = true;
            tempLevel.spotLight = false;
            tempLevel.waterRequired = false;
            tempLevel.starsRequired = false;

            tempLevel.sceneryObjectMap = Game.Content.Load<Texture2D>("Levels\\fields2Scenery");
            tempLevel.objectMap = Game.Content.Load<Texture2D>("Levels\\fields2Objects");

            tempLevel.sceneryObjectTypes.Add(2);

            tempLevel.staticObjectTypes.Add(1);
            tempLevel.staticObjectTypes.Add(8);
            tempLevel.staticObjectTypes.Add(6);
            tempLevel.staticObjectTypes.Add(7);
            tempLevel.staticObjectTypes.Add(2);
            tempLevel.staticObjectTypes.Add(3);

            tempLevel.movingObjectTypes.Add(1);
            tempLevel.movingObjectTypes.Add(4);
            tempLevel.movingObjectTypes.Add(9);
            tempLevel.movingObjectTypes.Add(17);
            tempLevel.movingObjectTypes.Add(18);
            tempLevel.movingObjectTypes.Add(2);

            tempLevel.wallTypes.Add(2);
            tempLevel.wallTypes.Add(5);
            tempLevel.wallTypes.Add(23);
            tempLevel.wallTypes.Add(14);
            tempLevel.wallTypes.Add(7);

            tempLevel.avatarStartPosition = -350;
            tempLevel.avatarEdgeDistance = 82;

            tempLevel.cameraChangePositionList.Add(9130);
            tempLevel.cameraAngleList.Add(20);
            tempLevel.cameraDistanceList.Add(300);
            tempLevel.cameraHeightList.Add(140);

            tempLevel.cameraChangePositionList.Add(16450);
            tempLevel.cameraAngleList.Add(0);
            tempLevel.cameraDistanceList.Add(240);
            tempLevel.cameraHeightList.Add(60);

            tempLevel.controlArmPoints.Add(9160);
            tempLevel.controlArmPoints.Add(16310);

            levels.Add(tempLevel);

            tempLevel = new LevelData();

            tempLevel.levelName = "Concrete Chase";
            tempLevel.unlocked = false;
            tempLevel.bgMusicNo = 5;
            tempLevel.terrainType = LevelData.TerrainType.none;
            tempLevel.skyType = LevelData.SkyType.none;
            // Concrete Chase shares terrain, sky, music, type lists, start position and edge
            // distance with Gloomy Tunnel, but lights the level with ambient 0.3 and sun 0.5 and
            // no spotlight.
            tempLevel.ambientLightIntensity = 0.3f;
            tempLevel.sunLightIntensity = 0.5f;
            tempLevel.lensFlareRequired = false;
            tempLevel.spotLight = false;
            tempLevel.waterRequired = false;
            tempLevel.starsRequired = false;

            tempLevel.sceneryObjectMap = Game.Content.Load<Texture2D>("Levels\\tunnel2Scenery");
            tempLevel.objectMap = Game.Content.Load<Texture2D>("Levels\\tunnel2Objects");

            tempLevel.sceneryObjectTypes.Add(7);

            tempLevel.staticObjectTypes.Add(16);
            tempLevel.staticObjectTypes.Add(17);
            tempLevel.staticObjectTypes.Add(18);
            tempLevel.staticObjectTypes.Add(5);
            tempLevel.staticObjectTypes.Add(6);

            tempLevel.movingObjectTypes.Add(2);
            tempLevel.movingObjectTypes.Add(5);
            tempLevel.movingObjectTypes.Add(20);

            tempLevel.avatarStartPosition = 0;
            tempLevel.avatarEdgeDistance = 53;

            // At 5900, 6000 and 6100 the camera stays at distance 30 and height 15 while its angle
            // steps 0, 90, 180, turning 90 degrees per 100 units; at 6200 it pulls back to
            // distance 290 and height 60, still at 180.
            tempLevel.cameraChangePositionList.Add(5900);
            tempLevel.cameraAngleList.Add(0);
            tempLevel.cameraDistanceList.Add(30);
            tempLevel.cameraHeightList.Add(15);

            tempLevel.cameraChangePositionList.Add(6000);
            tempLevel.cameraAngleList.Add(90);
            tempLevel.cameraDistanceList.Add(30);
            tempLevel.cameraHeightList.Add(15);

            tempLevel.cameraChangePositionList.Add(6100);
            tempLevel.cameraAngleList.Add(180);
            tempLevel.cameraDistanceList.Add(30);
            tempLevel.cameraHeightList.Add(15);

            tempLevel.cameraChangePositionList.Add(6200);
            tempLevel.cameraAngleList.Add(180);
            tempLevel.cameraDistanceList.Add(290);
            tempLevel.cameraHeightList.Add(60);

            // From 17550 the same close pattern runs in reverse, with angle 180, 90 and 0 at
            // 100-unit steps.
            tempLevel.cameraChangePositionList.Add(17550);
            tempLevel.cameraAngleList.Add(180);
            tempLevel.cameraDistanceList.Add(30);
            tempLevel.cameraHeightList.Add(15);

            tempLevel.cameraChangePositionList.Add(17650);
            tempLevel.cameraAngleList.Add(90);
            tempLevel.cameraDistanceList.Add(30);
            tempLevel.cameraHeightList.Add(15);

            tempLevel.cameraChangePositionList.Add(17750);
            tempLevel.cameraAngleList.Add(0);
            tempLevel.cameraDistanceList.Add(30);
            tempLevel.cameraHeightList.Add(15);

            // This entry repeats position 17750 with the usual 240 and 60 view and follows the
            // close-up entry at the same position, so positions in this level are non-decreasing
            // rather than strictly rising.
            tempLevel.cameraChangePositionList.Add(17750);
            tempLevel.cameraAngleList.Add(0);
            tempLevel.cameraDistanceList.Add(240);
            tempLevel.cameraHeightList.Add(60);

            levels.Add(tempLevel);

            tempLevel = new LevelData();

            tempLevel.levelName = "Crowded Space";
            tempLevel.unlocked = false;
            tempLevel.bgMusicNo = 4;
            tempLevel.terrainType = LevelData.TerrainType.none;
            tempLevel.skyType = LevelData.SkyType.none;
            tempLevel.ambientLightIntensity = 0.4f;
            tempLevel.sunLightIntensity = 1.0f;
            tempLevel.lensFlareRequired = false;
            tempLevel.spotLight = false;
            tempLevel.waterRequired = false;
            // The two space levels turn on stars with no terrain or sky, keep full sun at 1.0, and
            // share music 4 and edge distance 58.
            tempLevel.starsRequired = true;

            tempLevel.sceneryObjectMap = Game.Content.Load<Texture2D>("Levels\\space1Scenery");
            tempLevel.objectMap = Game.Content.Load<Texture2D>("Levels\\space1Objects");

            tempLevel.sceneryObjectTypes.Add(8);

            tempLevel.staticObjectTypes.Add(2);
            tempLevel.staticObjectTypes.Add(3);
            tempLevel.staticObjectTypes.Add(5);
            tempLevel.staticObjectTypes.Add(7);
            tempLevel.staticObjectTypes.Add(17);

            tempLevel.movingObjectTypes.Add(3);
            tempLevel.movingObjectTypes.Add(8);
            tempLevel.movingObjectTypes.Add(1);
            tempLevel.movingObjectTypes.Add(7);
            tempLevel.movingObjectTypes.Add(19);

            tempLevel.avatarStartPosition = 0;
            tempLevel.avatarEdgeDistance = 58;

            // The camera alternates between angle 180 at distance 320 and height 100, and angle 0
            // at 240 and 60, at 970, 10270, 18650 and 28860, ending on the angle 0 view.
            tempLevel.cameraChangePositionList.Add(970);
            tempLevel.cameraAngleList.Add(180);
            tempLevel.cameraDistanceList.Add(320);
            tempLevel.cameraHeightList.Add(100);

            tempLevel.cameraChangePositionList.Add(10270);
            tempLevel.cameraAngleList.Add(0);
            tempLevel.cameraDistanceList.Add(240);
            tempLevel.cameraHeightList.Add(60);

            tempLevel.cameraChangePositionList.Add(18650);
            tempLevel.cameraAngleList.Add(180);
            tempLevel.cameraDistanceList.Add(320);
            tempLevel.cameraHeightList.Add(100);

            tempLevel.cameraChangePositionList.Add(28860);
            tempLevel.cameraAngleList.Add(0);
            tempLevel.cameraDistanceList.Add(240);
            tempLevel.cameraHeightList.Add(60);

            levels.Add(tempLevel);

            tempLevel = new LevelData();

            tempLevel.levelName = "Walls Of Nothingness";
            tempLevel.unlocked = false;
            tempLevel.bgMusicNo = 4;
            tempLevel.terrainType = LevelData.TerrainType.none;
            tempLevel.skyType = LevelData.SkyType.none;
            tempLevel.ambientLightIntensity = 0.4f;
            tempLevel.sunLightIntensity = 1.0f;
            tempLevel.lensFlareRequired = false;
            tempLevel.spotLight = false;
            tempLevel.waterRequired = false;
            tempLevel.starsRequired = true;

            tempLevel.sceneryObjectMap = Game.Content.Load<Texture2D>("Levels\\space2Scenery");
            tempLevel.objectMap = Game.Content.Load<Texture2D>("Levels\\space2Objects");

            // Walls Of Nothingness adds only scenery and wall types; it adds no static or moving
            // types.
            tempLevel.sceneryObjectTypes.Add(9);

            // The twenty-five wall types are each value from 1 to 25 exactly once, in no sorted
            // order; the other walled levels each take five values from that range.
            tempLevel.wallTypes.Add(5);
            tempLevel.wallTypes.Add(13);
            tempLevel.wallTypes.Add(24);
            tempLevel.wallTypes.Add(3);
            tempLevel.wallTypes.Add(18);
            tempLevel.wallTypes.Add(4);
            tempLevel.wallTypes.Add(22);
            tempLevel.wallTypes.Add(8);
            tempLevel.wallTypes.Add(25);
            tempLevel.wallTypes.Add(6);
            tempLevel.wallTypes.Add(19);
            tempLevel.wallTypes.Add(14);
            tempLevel.wallTypes.Add(9);
            tempLevel.wallTypes.Add(23);
            tempLevel.wallTypes.Add(7);
            tempLevel.wallTypes.Add(10);
            tempLevel.wallTypes.Add(15);
            tempLevel.wallTypes.Add(16);
            tempLevel.wallTypes.Add(20);
            tempLevel.wallTypes.Add(21);
            tempLevel.wallTypes.Add(1);
            tempLevel.wallTypes.Add(12);
            tempLevel.wallTypes.Add(2);
            tempLevel.wallTypes.Add(17);
            tempLevel.wallTypes.Add(11);

            tempLevel.avatarStartPosition = 0;
            tempLevel.avatarEdgeDistance = 58;

            // Here the swing to angle 20 starts early, at 420, and the control-arm points 960 and
            // 17570 both sit inside it, before the return at 17600.
            tempLevel.cameraChangePositionList.Add(420);
            tempLevel.cameraAngleList.Add(20);
            tempLevel.cameraDistanceList.Add(300);
            tempLevel.cameraHeightList.Add(140);

            tempLevel.cameraChangePositionList.Add(17600);
            tempLevel.cameraAngleList.Add(0);
            tempLevel.cameraDistanceList.Add(240);
            tempLevel.cameraHeightList.Add(60);

            tempLevel.controlArmPoints.Add(960);
            tempLevel.controlArmPoints.Add(17570);

            levels.Add(tempLevel);
        }
    }
}
