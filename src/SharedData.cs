namespace Dodge2
{
    /// <summary>
    /// The data every player of this machine shares, written by SaveManager as XML: the local
    /// and the online highscore tables.
    /// </summary>
    public class SharedData
    {
        public HighScores highScoresOffline = new HighScores();
        public HighScores highScoresOnline = new HighScores();
    }
}
