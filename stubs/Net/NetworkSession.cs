// Stands in for XNA 4.0's Microsoft.Xna.Framework.Net.NetworkSession: system-link sessions over
// UDP on this machine. The session's address and port come from the environment settings
// DODGE2_NET_ADDRESS (an IP address, default 127.0.0.1) and DODGE2_NET_PORT (default 30074).
// The copy of the game that hosts binds that port for itself alone, so there is at most one
// host; the other copies find the port taken and join from ports of their own, and every packet
// goes through the host. One local gamer per copy.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    public sealed class NetworkSession : IDisposable
    {
        // The first byte of every datagram says what it is.
        const byte messageJoin = 1;     // client to host: gamertag
        const byte messageLeave = 2;    // either way: the sender has left (from the host: the session is over or full)
        const byte messageGamers = 3;   // host to client, once a second: the client's id, then the id and gamertag of every gamer
        const byte messageAlive = 4;    // client to host, once a second
        const byte messageData = 5;     // sender id, then a packet of the game's

        const int defaultPort = 30074;
        const long aliveMilliseconds = 1000;
        const long timeoutMilliseconds = 5000;

        Socket socket;
        IPEndPoint hostEndPoint;
        int maxGamers;
        int nextId = 1;
        bool ended;
        long lastAliveSent;
        long lastHostHeard;
        List<NetworkGamer> allGamers = new List<NetworkGamer>();
        List<LocalNetworkGamer> localGamers = new List<LocalNetworkGamer>();
        byte[] buffer = new byte[65536];
        MemoryStream message = new MemoryStream();
        BinaryWriter messageWriter;

        NetworkSession(Socket socket, bool isHost, IPEndPoint hostEndPoint, int maxGamers)
        {
            this.socket = socket;
            IsHost = isHost;
            this.hostEndPoint = hostEndPoint;
            this.maxGamers = maxGamers;
            messageWriter = new BinaryWriter(message);
            AllGamers = new GamerCollection<NetworkGamer>(allGamers);
            LocalGamers = new GamerCollection<LocalNetworkGamer>(localGamers);
            lastHostHeard = Environment.TickCount64;
        }

        public bool IsHost { get; private set; }

        public GamerCollection<NetworkGamer> AllGamers { get; private set; }

        public GamerCollection<LocalNetworkGamer> LocalGamers { get; private set; }

        /// <summary>
        /// Raised by Update when the host leaves (or turns the join away, the session being full)
        /// or is not heard from for five seconds.
        /// </summary>
        public event EventHandler<NetworkSessionEndedEventArgs> SessionEnded;

        /// <summary>
        /// Hosts a session on the session port. Throws NetworkException when the port is taken,
        /// for example by another copy that is hosting.
        /// </summary>
        public static NetworkSession Create(NetworkSessionType sessionType, IEnumerable<SignedInGamer> localGamers, int maxGamers, int privateGamerSlots, NetworkSessionProperties sessionProperties)
        {
            IPEndPoint endPoint = SessionEndPoint();
            Socket socket = new Socket(endPoint.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
            try
            {
                socket.Bind(endPoint);
            }
            catch (SocketException e)
            {
                socket.Dispose();
                throw new NetworkException("Cannot host a session on " + endPoint + ".", e);
            }
            NetworkSession session = new NetworkSession(socket, true, endPoint, maxGamers);
            session.AddLocalGamer(0, FirstGamertag(localGamers));
            return session;
        }

        /// <summary>
        /// Finds the session on this machine: the session port is taken while a copy hosts
        /// there, so a port that cannot be bound means a session to join. Returns at once.
        /// Throws NetworkException when the address cannot be used at all (not one of this
        /// machine's, for example).
        /// </summary>
        public static AvailableNetworkSessionCollection Find(NetworkSessionType sessionType, IEnumerable<SignedInGamer> localGamers, NetworkSessionProperties searchProperties)
        {
            List<AvailableNetworkSession> found = new List<AvailableNetworkSession>();
            IPEndPoint endPoint = SessionEndPoint();
            using (Socket socket = new Socket(endPoint.AddressFamily, SocketType.Dgram, ProtocolType.Udp))
            {
                try
                {
                    socket.Bind(endPoint);
                }
                catch (SocketException e) when (e.SocketErrorCode == SocketError.AddressAlreadyInUse)
                {
                    found.Add(new AvailableNetworkSession(endPoint, FirstGamertag(localGamers)));
                }
                catch (SocketException e)
                {
                    throw new NetworkException("Cannot search for a session on " + endPoint + ".", e);
                }
            }
            return new AvailableNetworkSessionCollection(found);
        }

        /// <summary>
        /// Joins a session that Find found with the gamers given to Find. The host's list of
        /// gamers arrives with a later Update; if the host never answers the session ends.
        /// </summary>
        public static NetworkSession Join(AvailableNetworkSession availableSession)
        {
            IPEndPoint hostEndPoint = availableSession.hostEndPoint;
            Socket socket = new Socket(hostEndPoint.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
            NetworkSession session = new NetworkSession(socket, false, hostEndPoint, 0);
            session.AddLocalGamer(-1, availableSession.localGamertag);
            try
            {
                socket.Bind(new IPEndPoint(hostEndPoint.AddressFamily == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any, 0));
                session.BeginMessage(messageJoin);
                session.messageWriter.Write(availableSession.localGamertag);
                session.SendMessage(hostEndPoint);
            }
            catch (SocketException e)
            {
                socket.Dispose();
                throw new NetworkException("Cannot join the session on " + hostEndPoint + ".", e);
            }
            return session;
        }

        /// <summary>
        /// Receives what has arrived, keeps the session alive and notices gamers that have gone.
        /// Call once a frame.
        /// </summary>
        public void Update()
        {
            if (ended)
                return;
            long now = Environment.TickCount64;
            while (!ended && socket.Available > 0)
            {
                EndPoint from = new IPEndPoint(hostEndPoint.AddressFamily == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any, 0);
                int length;
                try
                {
                    length = socket.ReceiveFrom(buffer, ref from);
                }
                catch (SocketException)
                {
                    break;
                }
                try
                {
                    BinaryReader reader = new BinaryReader(new MemoryStream(buffer, 0, length));
                    if (IsHost)
                        HostReceive(reader, (IPEndPoint)from, now);
                    else if (from.Equals(hostEndPoint))
                        ClientReceive(reader, now);
                }
                catch (EndOfStreamException)
                {
                    // A datagram too short to be one of these messages is dropped.
                }
            }
            if (ended)
                return;

            if (IsHost)
            {
                // Gamers not heard from for a while have gone.
                bool changed = false;
                for (int i = allGamers.Count - 1; i >= 0; i--)
                {
                    if (allGamers[i].endPoint != null && now - allGamers[i].lastHeard > timeoutMilliseconds)
                    {
                        allGamers.RemoveAt(i);
                        changed = true;
                    }
                }
                if (changed || now - lastAliveSent >= aliveMilliseconds)
                    SendGamers(now);
            }
            else
            {
                if (now - lastHostHeard > timeoutMilliseconds)
                {
                    End(NetworkSessionEndReason.Disconnected);
                    return;
                }
                if (now - lastAliveSent >= aliveMilliseconds)
                {
                    BeginMessage(messageAlive);
                    SendMessage(hostEndPoint);
                    lastAliveSent = now;
                }
            }
        }

        /// <summary>
        /// Leaves the session, telling the others (a host leaving ends the session for all).
        /// </summary>
        public void Dispose()
        {
            if (ended)
                return;
            BeginMessage(messageLeave);
            if (IsHost)
            {
                foreach (NetworkGamer gamer in allGamers)
                {
                    if (gamer.endPoint != null)
                        SendMessage(gamer.endPoint);
                }
            }
            else
            {
                SendMessage(hostEndPoint);
            }
            ended = true;
            socket.Dispose();
        }

        // Called by LocalNetworkGamer.SendData: the host sends to every client, a client sends to
        // the host, which passes it on to the other clients.
        internal void SendData(LocalNetworkGamer sender, byte[] data)
        {
            if (ended)
                return;
            if (IsHost)
                Forward(sender, data);
            else
            {
                BeginMessage(messageData);
                messageWriter.Write(sender.id);
                messageWriter.Write(data);
                SendMessage(hostEndPoint);
            }
        }

        void HostReceive(BinaryReader reader, IPEndPoint from, long now)
        {
            byte type = reader.ReadByte();
            NetworkGamer gamer = allGamers.Find(g => from.Equals(g.endPoint));
            if (gamer != null)
                gamer.lastHeard = now;

            if (type == messageJoin && gamer == null)
            {
                if (allGamers.Count >= maxGamers)
                {
                    BeginMessage(messageLeave);
                    SendMessage(from);
                    return;
                }
                gamer = new NetworkGamer(nextId++, reader.ReadString());
                gamer.endPoint = from;
                gamer.lastHeard = now;
                allGamers.Add(gamer);
                SendGamers(now);
            }
            else if (type == messageLeave && gamer != null)
            {
                allGamers.Remove(gamer);
                SendGamers(now);
            }
            else if (type == messageData && gamer != null)
            {
                reader.ReadInt32();
                byte[] data = reader.ReadBytes((int)(reader.BaseStream.Length - reader.BaseStream.Position));
                localGamers[0].inbox.Enqueue(new KeyValuePair<NetworkGamer, byte[]>(gamer, data));
                Forward(gamer, data);
            }
        }

        void ClientReceive(BinaryReader reader, long now)
        {
            lastHostHeard = now;
            byte type = reader.ReadByte();
            if (type == messageGamers)
            {
                LocalNetworkGamer localGamer = localGamers[0];
                localGamer.id = reader.ReadInt32();
                int count = reader.ReadInt32();
                List<NetworkGamer> gamers = new List<NetworkGamer>();
                for (int i = 0; i < count; i++)
                {
                    int id = reader.ReadInt32();
                    string gamertag = reader.ReadString();
                    // Gamers already known keep their objects, so senders stay the same objects.
                    NetworkGamer gamer = allGamers.Find(g => g.id == id);
                    if (gamer == null)
                        gamer = new NetworkGamer(id, gamertag);
                    gamers.Add(gamer);
                }
                allGamers.Clear();
                allGamers.AddRange(gamers);
            }
            else if (type == messageLeave)
            {
                End(NetworkSessionEndReason.HostEndedSession);
            }
            else if (type == messageData)
            {
                int senderId = reader.ReadInt32();
                byte[] data = reader.ReadBytes((int)(reader.BaseStream.Length - reader.BaseStream.Position));
                NetworkGamer sender = allGamers.Find(g => g.id == senderId);
                if (sender != null && sender != localGamers[0])
                    localGamers[0].inbox.Enqueue(new KeyValuePair<NetworkGamer, byte[]>(sender, data));
            }
        }

        // The host sends a packet from the given gamer to every client but that gamer.
        void Forward(NetworkGamer sender, byte[] data)
        {
            BeginMessage(messageData);
            messageWriter.Write(sender.id);
            messageWriter.Write(data);
            foreach (NetworkGamer gamer in allGamers)
            {
                if (gamer.endPoint != null && gamer != sender)
                    SendMessage(gamer.endPoint);
            }
        }

        // The host tells each client the list of gamers and the client's own id.
        void SendGamers(long now)
        {
            foreach (NetworkGamer client in allGamers)
            {
                if (client.endPoint == null)
                    continue;
                BeginMessage(messageGamers);
                messageWriter.Write(client.id);
                messageWriter.Write(allGamers.Count);
                foreach (NetworkGamer gamer in allGamers)
                {
                    messageWriter.Write(gamer.id);
                    messageWriter.Write(gamer.Gamertag);
                }
                SendMessage(client.endPoint);
            }
            lastAliveSent = now;
        }

        void End(NetworkSessionEndReason reason)
        {
            ended = true;
            socket.Dispose();
            if (SessionEnded != null)
                SessionEnded(this, new NetworkSessionEndedEventArgs(reason));
        }

        void AddLocalGamer(int id, string gamertag)
        {
            LocalNetworkGamer gamer = new LocalNetworkGamer(this, id, gamertag);
            localGamers.Add(gamer);
            allGamers.Add(gamer);
        }

        void BeginMessage(byte type)
        {
            message.SetLength(0);
            messageWriter.Write(type);
        }

        void SendMessage(EndPoint to)
        {
            try
            {
                socket.SendTo(message.GetBuffer(), 0, (int)message.Length, SocketFlags.None, to);
            }
            catch (SocketException)
            {
                // A datagram that cannot go is lost, as datagrams may be.
            }
        }

        static string FirstGamertag(IEnumerable<SignedInGamer> gamers)
        {
            foreach (SignedInGamer gamer in gamers)
                return gamer.Gamertag;
            throw new ArgumentException("A session needs a signed-in gamer.");
        }

        static IPEndPoint SessionEndPoint()
        {
            string address = Environment.GetEnvironmentVariable("DODGE2_NET_ADDRESS");
            string port = Environment.GetEnvironmentVariable("DODGE2_NET_PORT");
            return new IPEndPoint(IPAddress.Parse(string.IsNullOrEmpty(address) ? "127.0.0.1" : address),
                string.IsNullOrEmpty(port) ? defaultPort : int.Parse(port));
        }
    }
}
