using System.Collections.Generic;

namespace Dodge2
{
    /// <summary>
    /// A highscore table: three parallel lists, one entry per index, best score first. The game
    /// keeps two of them, the local table (every score) and the online table (the best score of
    /// each name).
    /// </summary>
    public class HighScores
    {
        public List<string> playersNames = new List<string>();
        public List<int> playersScores = new List<int>();
        public List<int> playersStages = new List<int>();

        /// <summary>
        /// Inserts a score and returns its 0-based rank. A new score goes below the scores equal
        /// to it. In the online table a name appears once: a score that does not beat the name's
        /// entry changes nothing and returns that entry's rank, a better one replaces it.
        /// </summary>
        public int AddNewScore(string name, int score, int stage, bool online)
        {
            if (online)
            {
                int existing = playersNames.IndexOf(name);
                if (existing >= 0)
                {
                    if (score <= playersScores[existing])
                        return existing;
                    playersNames.RemoveAt(existing);
                    playersScores.RemoveAt(existing);
                    playersStages.RemoveAt(existing);
                }
            }

            // The list is in descending order, so the rank is the number of scores at least as
            // high as this one.
            int rank = 0;
            while (rank < playersScores.Count && playersScores[rank] >= score)
                rank++;

            playersNames.Insert(rank, name);
            playersScores.Insert(rank, score);
            playersStages.Insert(rank, stage);
            return rank;
        }
    }
}
