using System.Collections.Generic;

namespace Dodge2
{
    /// <summary>
    /// The player's saved data, written by SaveManager as XML: which levels are unlocked (one
    /// entry per level of LevelList, in order) and the options.
    /// </summary>
    public class PlayerData
    {
        public List<bool> levelsUnlocked = new List<bool>();
        public int soundLevel;
        public int musicLevel;
        public bool cameraSpinOption;
        public bool cameraUpsideDownOption;
        public bool cameraWireFrame;
        public bool cameraModesUnlocked;
    }
}
