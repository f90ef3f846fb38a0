using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Net;

namespace Dodge2
{
    /// <summary>
    /// Shares the online highscore table with the other copies of the game through a system-link
    /// session. While the player can play online it joins a session (or hosts one when none is
    /// found), sends the table's entries to the others once a second and whenever the table or the
    /// gamers change, and merges the entries that arrive into the table.
    /// </summary>
    public class Networking
    {
        public NetworkSession session;

        // Packets sent and received since the game started, for the test overlay.
        public int packetsSent;
        public int packetsReceived;

        // Why the last session ended, for the test overlay; empty while none has ended.
        public string lastEndReason = "";

        // Entries per packet, which keeps each datagram a few kilobytes at most.
        const int entriesPerPacket = 100;

        PacketWriter packetWriter = new PacketWriter();
        PacketReader packetReader = new PacketReader();
        string sessionGamertag;
        bool sessionEnded;
        float lastSearchTime = -10f;
        float lastSendTime = -10f;
        int lastSentCount = -1;
        long lastSentTotal = -1;
        int lastGamerCount;

        public void Update(Game1 game)
        {
            // Leave when the player can no longer play online, or another gamer has signed in.
            bool canPlayOnline = game.player.canPlayOnline && game.player.gamer != null;
            if (session != null && (!canPlayOnline || game.player.gamer.Gamertag != sessionGamertag || sessionEnded))
                LeaveSession();
            if (!canPlayOnline)
                return;

            if (session == null)
            {
                // Tries again two seconds after a search that came to nothing.
                if (game.totalTime - lastSearchTime < 2f && game.totalTime >= lastSearchTime)
                    return;
                lastSearchTime = game.totalTime;
                StartSession(game);
                if (session == null)
                    return;
            }

            session.Update();
            if (sessionEnded)
            {
                LeaveSession();
                return;
            }

            // Merge what has arrived, keeping one best entry per name.
            LocalNetworkGamer localGamer = session.LocalGamers[0];
            bool tableChanged = false;
            while (localGamer.IsDataAvailable)
            {
                NetworkGamer sender;
                localGamer.ReceiveData(packetReader, out sender);
                packetsReceived++;
                while (packetReader.Position < packetReader.Length)
                {
                    string name = packetReader.ReadString();
                    int score = packetReader.ReadInt32();
                    int stage = packetReader.ReadInt32();
                    int index = game.highScoresOnline.playersNames.IndexOf(name);
                    if (index == -1 || game.highScoresOnline.playersScores[index] < score)
                    {
                        game.highScoresOnline.AddNewScore(name, score, stage, true);
                        tableChanged = true;
                    }
                }
            }
            if (tableChanged)
                game.saveManager.sharedDataSaveRequest = true;

            // The online table only gains names and better scores, so its count and its total
            // score together tell whether it has changed since it was last sent.
            long total = 0;
            for (int i = 0; i < game.highScoresOnline.playersScores.Count; i++)
                total += game.highScoresOnline.playersScores[i];
            bool send = game.totalTime - lastSendTime >= 1f || game.totalTime < lastSendTime
                || game.highScoresOnline.playersScores.Count != lastSentCount || total != lastSentTotal
                || session.AllGamers.Count != lastGamerCount;
            if (send && session.AllGamers.Count > 1)
            {
                SendTable(localGamer, game.highScoresOnline);
                lastSendTime = game.totalTime;
                lastSentCount = game.highScoresOnline.playersScores.Count;
                lastSentTotal = total;
                lastGamerCount = session.AllGamers.Count;
            }
        }

        /// <summary>
        /// Joins the session that is found, or else hosts one. When neither works (another copy
        /// became host in between, say) the next search tries again.
        /// </summary>
        void StartSession(Game1 game)
        {
            SignedInGamer[] localGamers = { game.player.gamer };
            try
            {
                AvailableNetworkSessionCollection sessions = NetworkSession.Find(NetworkSessionType.SystemLink, localGamers, null);
                if (sessions.Count > 0)
                    session = NetworkSession.Join(sessions[0]);
                else
                    session = NetworkSession.Create(NetworkSessionType.SystemLink, localGamers, 8, 0, null);
            }
            catch (NetworkException)
            {
                session = null;
                return;
            }
            session.SessionEnded += SessionEnded;
            sessionGamertag = game.player.gamer.Gamertag;
            sessionEnded = false;
            lastGamerCount = 0;
        }

        void SessionEnded(object sender, NetworkSessionEndedEventArgs e)
        {
            sessionEnded = true;
            lastEndReason = e.EndReason.ToString();
        }

        void LeaveSession()
        {
            session.Dispose();
            session = null;
            sessionGamertag = null;
            sessionEnded = false;
        }

        // Each entry is the name, score and stage; a packet holds up to entriesPerPacket of them.
        void SendTable(LocalNetworkGamer localGamer, HighScores highScores)
        {
            for (int i = 0; i < highScores.playersNames.Count; i++)
            {
                packetWriter.Write(highScores.playersNames[i]);
                packetWriter.Write(highScores.playersScores[i]);
                packetWriter.Write(highScores.playersStages[i]);
                if ((i + 1) % entriesPerPacket == 0 || i == highScores.playersNames.Count - 1)
                {
                    localGamer.SendData(packetWriter, SendDataOptions.None);
                    packetsSent++;
                }
            }
        }

        /// <summary>
        /// Draws the session's state: role, gamers and packet counts. Call inside a begun
        /// SpriteBatch.
        /// </summary>
        public void DrawTestInfo(GraphicsDevice device, SpriteBatch spriteBatch, Vector2 position, SpriteFont font)
        {
            string role = "none";
            if (session != null)
                role = session.IsHost ? "host" : "client";
            spriteBatch.DrawString(font, "Network session: " + role, position, Color.Red);
            position.Y += font.LineSpacing;
            if (session != null)
            {
                string gamers = "Gamers (" + session.AllGamers.Count + "):";
                foreach (NetworkGamer gamer in session.AllGamers)
                    gamers += " " + gamer.Gamertag + (gamer.IsHost ? " (host)" : "");
                spriteBatch.DrawString(font, gamers, position, Color.Red);
                position.Y += font.LineSpacing;
            }
            spriteBatch.DrawString(font, "Packets sent " + packetsSent + ", received " + packetsReceived, position, Color.Red);
            position.Y += font.LineSpacing;
            if (lastEndReason != "")
                spriteBatch.DrawString(font, "Last session ended: " + lastEndReason, position, Color.Red);
        }
    }
}
