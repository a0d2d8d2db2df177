// Stand-in for SQL Server: one client connection (TDS packets, optionally multiplexed by SMP for MARS).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>A TDS message stream: the bare socket, or one SMP session of it.</summary>
    public class Channel
    {
        public readonly Connection Conn;
        public readonly int Sid;          // -1 for the bare socket
        public uint SeqSend, HighSend, SeqRecv;
        public readonly Queue<byte[]> Pending = new Queue<byte[]>();
        readonly MemoryStream inBuf = new MemoryStream();
        readonly MemoryStream message = new MemoryStream();
        byte messageType, firstStatus;
        bool inMessage;
        byte packetId;

        public Channel(Connection conn, int sid) { Conn = conn; Sid = sid; }

        /// <summary>Takes bytes of TDS packets; each complete message goes to the connection.</summary>
        public void Feed(byte[] data, int offset, int count)
        {
            inBuf.Write(data, offset, count);
            while (true)
            {
                byte[] b = inBuf.GetBuffer();
                int have = (int)inBuf.Length;
                if (have < 8) return;
                int len = (b[2] << 8) | b[3];
                if (len < 8) throw new IOException("bad TDS packet length");
                if (have < len) return;
                byte type = b[0], status = b[1];
                if (!inMessage) { inMessage = true; messageType = type; firstStatus = status; message.SetLength(0); }
                message.Write(b, 8, len - 8);
                byte[] rest = new byte[have - len];
                Array.Copy(b, len, rest, 0, rest.Length);
                inBuf.SetLength(0);
                inBuf.Write(rest, 0, rest.Length);
                if ((status & 0x01) != 0)
                {
                    inMessage = false;
                    Conn.OnMessage(this, messageType, firstStatus, message.ToArray());
                }
            }
        }

        /// <summary>Sends one response message (packet type 4), cut into packets of the negotiated size.</summary>
        public void Send(byte[] payload)
        {
            int max = Conn.PacketSize - 8;
            int off = 0;
            do
            {
                int n = Math.Min(max, payload.Length - off);
                var p = new byte[n + 8];
                p[0] = 0x04;
                p[1] = (byte)(off + n >= payload.Length ? 0x01 : 0x00);
                p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8);
                // Every connection sends 51 as its server process id in the packet header, while
                // SQL Server gives each connection its own id.
                p[4] = 0; p[5] = 51;
                p[6] = ++packetId; p[7] = 0;
                Array.Copy(payload, off, p, 8, n);
                off += n;
                Conn.SendPacket(this, p);
            } while (off < payload.Length);
        }
    }

    public class Connection
    {
        readonly TcpClient client;
        readonly NetworkStream ns;
        readonly string dataDir;
        public int PacketSize = 4096;
        readonly Dictionary<int, Channel> sessions = new Dictionary<int, Channel>();
        Session session;
        bool sentSinceReceive;

        public Connection(TcpClient client, string dataDir)
        {
            this.client = client;
            ns = client.GetStream();
            this.dataDir = dataDir;
        }

        public void Run()
        {
            var raw = new Channel(this, -1);
            try
            {
                var head = new byte[16];
                while (true)
                {
                    if (!ReadFull(head, 0, 1)) break;
                    if (head[0] == 0x53)
                    {
                        if (!ReadFull(head, 1, 15)) break;
                        byte flags = head[1];
                        int sid = head[2] | (head[3] << 8);
                        int len = BitConverter.ToInt32(head, 4);
                        uint seq = BitConverter.ToUInt32(head, 8);
                        uint wnd = BitConverter.ToUInt32(head, 12);
                        var body = new byte[len - 16];
                        if (!ReadFull(body, 0, body.Length)) break;
                        OnSmp(flags, sid, seq, wnd, body);
                    }
                    else
                    {
                        if (!ReadFull(head, 1, 7)) break;
                        int len = (head[2] << 8) | head[3];
                        var pkt = new byte[len];
                        Array.Copy(head, pkt, 8);
                        if (!ReadFull(pkt, 8, len - 8)) break;
                        raw.Feed(pkt, 0, len);
                    }
                }
            }
            catch (Exception e)
            {
                Program.Log("connection closed: " + e.Message);
            }
            finally
            {
                session?.Dispose();
                client.Close();
            }
        }

        bool ReadFull(byte[] b, int off, int n)
        {
            while (n > 0)
            {
                int r = ns.Read(b, off, n);
                if (r <= 0) return false;
                off += r; n -= r;
            }
            return true;
        }

        void OnSmp(byte flags, int sid, uint seq, uint wnd, byte[] body)
        {
            Channel ch;
            switch (flags)
            {
                case 0x01: // SYN
                    ch = new Channel(this, sid) { HighSend = wnd };
                    sessions[sid] = ch;
                    break;
                case 0x02: // ACK
                    if (sessions.TryGetValue(sid, out ch)) { ch.HighSend = wnd; Flush(ch); }
                    break;
                case 0x04: // FIN
                    sessions.Remove(sid);
                    break;
                case 0x08: // DATA
                    if (!sessions.TryGetValue(sid, out ch)) throw new IOException("DATA for unknown SMP session");
                    ch.SeqRecv = seq;
                    ch.HighSend = wnd;
                    sentSinceReceive = false;
                    ch.Feed(body, 0, body.Length);
                    Flush(ch);
                    if (!sentSinceReceive) WriteSmp(ch, 0x02, null);
                    break;
            }
        }

        void Flush(Channel ch)
        {
            while (ch.Pending.Count > 0 && ch.SeqSend < ch.HighSend)
            {
                ch.SeqSend++;
                WriteSmp(ch, 0x08, ch.Pending.Dequeue());
            }
        }

        void WriteSmp(Channel ch, byte flags, byte[] data)
        {
            int len = 16 + (data?.Length ?? 0);
            var p = new byte[len];
            p[0] = 0x53; p[1] = flags;
            p[2] = (byte)ch.Sid; p[3] = (byte)(ch.Sid >> 8);
            BitConverter.GetBytes(len).CopyTo(p, 4);
            BitConverter.GetBytes(ch.SeqSend).CopyTo(p, 8);
            BitConverter.GetBytes(ch.SeqRecv + 4).CopyTo(p, 12);
            if (data != null) data.CopyTo(p, 16);
            ns.Write(p, 0, p.Length);
            sentSinceReceive = true;
        }

        public void SendPacket(Channel ch, byte[] packet)
        {
            if (ch.Sid < 0) { ns.Write(packet, 0, packet.Length); return; }
            ch.Pending.Enqueue(packet);
            Flush(ch);
        }

        public void OnMessage(Channel ch, byte type, byte status, byte[] data)
        {
            Program.Log("message type " + type + " status " + status + " bytes " + data.Length + " on " + ch.Sid);
            var w = new TokenWriter();
            try
            {
                if ((status & 0x18) != 0 && session != null) session.Reset();
                if (session == null && (type == 0x01 || type == 0x03 || type == 0x0E)) throw new SqlError(18456, "Login failed: no LOGIN7 on this connection.");
                switch (type)
                {
                    case 0x12: PreLogin(data, w); break;
                    case 0x10: Login(data, w); break;
                    case 0x01:
                        {
                            int skip = BitConverter.ToInt32(data, 0);
                            string sql = Encoding.Unicode.GetString(data, skip, data.Length - skip);
                            session.RunBatch(sql, null, w, false);
                            break;
                        }
                    case 0x03: Rpc(data, w); break;
                    case 0x0E: session.TransactionRequest(data, w); break;
                    // An attention gets a bare DONE with the attention bit and cancels nothing,
                    // because each request here has already run to its end on this reading thread
                    // before the attention is read; SQL Server stops the running request.
                    case 0x06: w.Done(0x20, 0, 0, false); break;
                    // Bulk load and any other message type end in an error here, whereas SQL
                    // Server accepts bulk load.
                    default: throw new SqlError(50000, "Unsupported TDS message type " + type);
                }
            }
            catch (Exception e) when (!(e is IOException))
            {
                var err = e as SqlError ?? new SqlError(50000, "SQL Server stand-in: " + e.Message);
                w = new TokenWriter();
                w.Error(err.Number, err.Message);
                w.Done(0x02, 0, 0, false);
            }
            ch.Send(w.ToArray());
        }

        void PreLogin(byte[] data, TokenWriter w)
        {
            byte mars = 0;
            for (int i = 0; i < data.Length && data[i] != 0xFF; i += 5)
            {
                int off = (data[i + 1] << 8) | data[i + 2];
                if (data[i] == 4 && off < data.Length) mars = data[off];
            }
            // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS
            byte[][] values =
            {
                new byte[] { 13, 0, 0x0F, 0xA1, 0, 0 },
                new byte[] { 2 },
                new byte[] { 0 },
                new byte[0],
                new byte[] { mars },
            };
            int offset = values.Length * 5 + 1;
            for (int i = 0; i < values.Length; i++)
            {
                w.Byte((byte)i);
                w.Byte((byte)(offset >> 8)); w.Byte((byte)offset);
                w.Byte((byte)(values[i].Length >> 8)); w.Byte((byte)values[i].Length);
                offset += values[i].Length;
            }
            w.Byte(0xFF);
            foreach (var v in values) w.Bytes(v);
        }

        static string LoginString(byte[] d, int at)
        {
            int off = BitConverter.ToUInt16(d, at), len = BitConverter.ToUInt16(d, at + 2);
            return Encoding.Unicode.GetString(d, off, len * 2);
        }

        void Login(byte[] d, TokenWriter w)
        {
            int size = BitConverter.ToInt32(d, 8);
            // The password and the authentication options are never read, so any user name logs
            // in; SQL Server checks the credentials.
            string user = LoginString(d, 40);
            string database = LoginString(d, 68);
            if (string.IsNullOrEmpty(database)) database = "master";
            Program.Log("login " + user + " database " + database);
            session?.Dispose();
            session = new Session(dataDir);
            session.Open(database);
            if (size >= 512 && size <= 32767) PacketSize = size;
            w.EnvChange(1, session.CurrentDb, "master");
            w.EnvChangeBytes(7, TokenWriter.Collation, new byte[0]);
            w.EnvChange(2, "us_english", "");
            w.EnvChange(4, PacketSize.ToString(), "4096");
            // LOGINACK: interface SQL, TDS 7.4, program name and version 13.0.4001
            var ack = new TokenWriter();
            ack.Byte(1);
            ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            ack.BVarChar("Microsoft SQL Server");
            ack.Bytes(new byte[] { 13, 0, 0x0F, 0xA1 });
            byte[] a = ack.ToArray();
            w.Byte(0xAD); w.UShort(a.Length); w.Bytes(a);
            w.Done(0, 0, 0, false);
        }

        void Rpc(byte[] d, TokenWriter w)
        {
            var r = new TdsReader(d, BitConverter.ToInt32(d, 0));
            int nameLen = r.UShort();
            string proc;
            if (nameLen == 0xFFFF)
            {
                int id = r.UShort();
                proc = id == 10 ? "sp_executesql" : "proc#" + id;
            }
            else proc = r.Chars(nameLen);
            r.UShort(); // option flags
            var pars = new List<KeyValuePair<string, object>>();
            while (!r.End && d[r.Pos] != 0xFF && d[r.Pos] != 0x80)
            {
                string name = r.Chars(r.Byte());
                r.Byte(); // status
                pars.Add(new KeyValuePair<string, object>(name, r.TypedValue()));
            }
            // Only sp_executesql and sp_reset_connection are known, while SQL Server runs any
            // stored procedure by name or id.
            string pname = proc.ToLowerInvariant();
            if (pname.EndsWith("sp_executesql"))
            {
                if (pars.Count == 0) throw new SqlError(201, "Procedure or function 'sp_executesql' expects parameter '@statement', which was not supplied.");
                var values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                // The second argument, the declared parameter list, is skipped, so declared types
                // are never applied as SQL Server applies them; values are matched by name only.
                for (int i = 2; i < pars.Count; i++) values[pars[i].Key] = pars[i].Value;
                session.RunBatch(Convert.ToString(pars[0].Value), values, w, true);
            }
            else if (pname.EndsWith("sp_reset_connection"))
            {
                session.Reset();
                w.Done(0, 0, 0, true);
            }
            else throw new SqlError(2812, "Could not find stored procedure '" + proc + "'.");
        }
    }
}
