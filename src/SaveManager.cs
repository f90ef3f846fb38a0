using System;
using System.IO;
using System.Xml.Serialization;

namespace Dodge2
{
    /// <summary>
    /// Loads and saves the player's data (PlayerData.xml) and the shared highscore tables
    /// (SharedData.xml). The files sit in the folder named by the DODGE2_SAVE_DIR environment
    /// setting, or else in a Dodge2 folder under the user's local application data folder.
    /// Menus ask for a save by setting a request flag; Update writes the file and clears it.
    /// </summary>
    public class SaveManager
    {
        public bool sharedDataSaveRequest;
        public bool playerDataSaveRequest;

        const string playerDataFile = "PlayerData.xml";
        const string sharedDataFile = "SharedData.xml";

        /// <summary>
        /// Called once at start, after the level list has loaded. A missing or unreadable file
        /// leaves the game's current values as they are.
        /// </summary>
        public void Load(Game1 game)
        {
            PlayerData playerData = Read<PlayerData>(playerDataFile);
            if (playerData != null)
            {
                // Entries past the end of either list are left alone.
                for (int i = 0; i < game.levelList.levels.Count && i < playerData.levelsUnlocked.Count; i++)
                {
                    game.levelList.levels[i].unlocked = playerData.levelsUnlocked[i];
                }
                game.soundManager.soundLevel = playerData.soundLevel;
                game.soundManager.musicLevel = playerData.musicLevel;
                game.camera.cameraSpinOption = playerData.cameraSpinOption;
                game.camera.cameraUpsideDownOption = playerData.cameraUpsideDownOption;
                game.camera.cameraWireFrame = playerData.cameraWireFrame;
                game.camera.cameraModesUnlocked = playerData.cameraModesUnlocked;
            }

            SharedData sharedData = Read<SharedData>(sharedDataFile);
            // A table whose lists differ in length counts as broken, as the menus index all three
            // lists together.
            if (sharedData != null && IsValid(sharedData.highScoresOffline) && IsValid(sharedData.highScoresOnline))
            {
                game.highScoresOffline = sharedData.highScoresOffline;
                game.highScoresOnline = sharedData.highScoresOnline;
            }
        }

        /// <summary>
        /// Called every frame; writes whichever data has been asked for.
        /// </summary>
        public void Update(Game1 game)
        {
            if (playerDataSaveRequest)
            {
                PlayerData playerData = new PlayerData();
                for (int i = 0; i < game.levelList.levels.Count; i++)
                {
                    playerData.levelsUnlocked.Add(game.levelList.levels[i].unlocked);
                }
                playerData.soundLevel = game.soundManager.soundLevel;
                playerData.musicLevel = game.soundManager.musicLevel;
                playerData.cameraSpinOption = game.camera.cameraSpinOption;
                playerData.cameraUpsideDownOption = game.camera.cameraUpsideDownOption;
                playerData.cameraWireFrame = game.camera.cameraWireFrame;
                playerData.cameraModesUnlocked = game.camera.cameraModesUnlocked;
                Write(playerDataFile, playerData);
                playerDataSaveRequest = false;
            }

            if (sharedDataSaveRequest)
            {
                SharedData sharedData = new SharedData();
                sharedData.highScoresOffline = game.highScoresOffline;
                sharedData.highScoresOnline = game.highScoresOnline;
                Write(sharedDataFile, sharedData);
                sharedDataSaveRequest = false;
            }
        }

        static string SaveFolder()
        {
            string folder = Environment.GetEnvironmentVariable("DODGE2_SAVE_DIR");
            if (string.IsNullOrEmpty(folder))
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Dodge2");
            return folder;
        }

        static bool IsValid(HighScores highScores)
        {
            return highScores != null
                && highScores.playersNames.Count == highScores.playersScores.Count
                && highScores.playersNames.Count == highScores.playersStages.Count;
        }

        /// <summary>
        /// Returns the file's data, or null when there is no file or it cannot be read.
        /// </summary>
        static T Read<T>(string fileName) where T : class
        {
            string path = Path.Combine(SaveFolder(), fileName);
            if (!File.Exists(path))
                return null;
            try
            {
                using (FileStream stream = File.OpenRead(path))
                {
                    return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                }
            }
            catch (Exception e) when (e is InvalidOperationException || e is IOException || e is UnauthorizedAccessException)
            {
                Console.Error.WriteLine("Could not read " + path + ": " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Writes a temporary file first and then moves it over the old one, so a save that is cut
        /// short never leaves half a file. A save that fails is reported and the game goes on.
        /// </summary>
        static void Write<T>(string fileName, T data)
        {
            string folder = SaveFolder();
            string path = Path.Combine(folder, fileName);
            string temporaryPath = path + "." + Environment.ProcessId + ".tmp";
            try
            {
                Directory.CreateDirectory(folder);
                using (FileStream stream = File.Create(temporaryPath))
                {
                    new XmlSerializer(typeof(T)).Serialize(stream, data);
                }
                File.Move(temporaryPath, path, true);
            }
            catch (Exception e) when (e is InvalidOperationException || e is IOException || e is UnauthorizedAccessException)
            {
                Console.Error.WriteLine("Could not save " + path + ": " + e.Message);
            }
        }
    }
}
