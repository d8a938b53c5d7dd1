// Stand-in for SQL Server, which can't be had here: a TDS 7.4 listener on 127.0.0.1 that accepts any
// login and catalog and hands every call on to PostgreSQL through Npgsql. Stored procedures are
// PostgreSQL functions of the same name (the contract is in Database/README.md); SQL batches and
// sp_executesql are translated from the T-SQL the code uses (Translator.cs, tsql.sql).
// Settings (environment): SQLSERVER_PORT (1433), SQLSERVER_PG (the PostgreSQL connection string),
// SQLSERVER_PASSWORD (when set, the one password a login must give; else any is accepted).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Npgsql;

namespace SqlServerStandIn
{
    static class Program
    {
        static void Main()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            int port = int.Parse(Environment.GetEnvironmentVariable("SQLSERVER_PORT") ?? "1433");
            string pg = Environment.GetEnvironmentVariable("SQLSERVER_PG")
                ?? "Host=127.0.0.1;Port=5432;Username=postgres;Password=postgres;Database=phoenixsql";
            NpgsqlDataSource source = NpgsqlDataSource.Create(pg);
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => new Session(client, source).Run()) { IsBackground = true }.Start();
            }
        }
    }

    class Session
    {
        readonly TcpClient client;
        readonly NpgsqlDataSource source;
        NetworkStream stream;
        int packetSize = 4096;
        PgCaller pg;

        public Session(TcpClient client, NpgsqlDataSource source) { this.client = client; this.source = source; }

        public void Run()
        {
            try
            {
                stream = client.GetStream();
                while (true)
                {
                    byte[] msg = TdsReply.ReadMessage(stream, out byte type);
                    if (msg == null) break;
                    TdsReply reply = new TdsReply();
                    switch (type)
                    {
                        case 0x12: PreLogin(reply); break;
                        case 0x10: Login(msg, reply); break;
                        case 0x01: pg.Batch(Encoding.Unicode.GetString(msg, SkipHeaders(msg), msg.Length - SkipHeaders(msg)), reply); break;
                        case 0x03: pg.Rpc(new BinaryReader(new MemoryStream(msg, SkipHeaders(msg), msg.Length - SkipHeaders(msg))), reply); break;
                        case 0x06: reply.Done(0xFD, TdsReply.DoneAttn, 0); break;
                        default: reply.Done(0xFD, 0, 0); break;
                    }
                    reply.Send(stream, packetSize);
                }
            }
            catch (IOException) { }
            catch (Exception ex) { Console.Error.WriteLine(ex); }
            finally
            {
                pg?.Dispose();
                client.Close();
            }
        }

        static int SkipHeaders(byte[] msg) => BitConverter.ToInt32(msg, 0);

        static void PreLogin(TdsReply reply)
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS.
            byte[][] options = { new byte[] { 11, 0, 0x08, 0x34, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                reply.W.Write((byte)i);
                reply.W.Write((byte)(offset >> 8)); reply.W.Write((byte)offset);
                reply.W.Write((byte)0); reply.W.Write((byte)options[i].Length);
                offset += options[i].Length;
            }
            reply.W.Write((byte)0xFF);
            foreach (byte[] o in options) reply.W.Write(o);
        }

        // LOGIN7 sends the password with each byte's nibbles swapped and XORed with 0xA5.
        static string LoginPassword(byte[] msg)
        {
            int offset = BitConverter.ToUInt16(msg, 44), length = BitConverter.ToUInt16(msg, 46) * 2;
            byte[] b = new byte[length];
            for (int i = 0; i < length; i++)
            {
                int x = msg[offset + i] ^ 0xA5;
                b[i] = (byte)((x << 4 | x >> 4) & 0xFF);
            }
            return Encoding.Unicode.GetString(b);
        }

        void Login(byte[] msg, TdsReply reply)
        {
            uint tdsVersion = BitConverter.ToUInt32(msg, 4);
            int requested = BitConverter.ToInt32(msg, 8);
            int dbOffset = BitConverter.ToUInt16(msg, 68), dbLength = BitConverter.ToUInt16(msg, 70);
            string database = Encoding.Unicode.GetString(msg, dbOffset, dbLength * 2);
            // SQL Server rejects a login to a database that does not exist, but this stub accepts
            // any name and only echoes it back.
            if (database.Length == 0) database = "master";
            string password = Environment.GetEnvironmentVariable("SQLSERVER_PASSWORD");
            if (password != null && LoginPassword(msg) != password)
            {
                string user = Encoding.Unicode.GetString(msg, BitConverter.ToUInt16(msg, 40), BitConverter.ToUInt16(msg, 42) * 2);
                reply.Error(18456, "Login failed for user '" + user + "'.", 14);
                reply.Done(0xFD, TdsReply.DoneError, 0);
                return;
            }
            pg = new PgCaller(source);
            reply.EnvChange(1, database, "master");
            reply.EnvChange(7, TdsType.DefaultCollation, new byte[0]);
            reply.EnvChange(4, requested.ToString(), packetSize.ToString());
            // LOGINACK: interface, TDS version (as the client asked), program name and version 11.0.
            MemoryStream body = new MemoryStream();
            BinaryWriter b = new BinaryWriter(body);
            b.Write((byte)1);
            b.Write(new[] { (byte)(tdsVersion >> 24), (byte)(tdsVersion >> 16), (byte)(tdsVersion >> 8), (byte)tdsVersion });
            string prog = "Microsoft SQL Server";
            b.Write((byte)prog.Length); b.Write(Encoding.Unicode.GetBytes(prog));
            b.Write(new byte[] { 11, 0, 0x08, 0x34 });
            reply.W.Write((byte)0xAD); reply.W.Write((ushort)body.Length); reply.W.Write(body.ToArray());
            reply.Done(0xFD, 0, 0);
            // Any requested size above 512 is accepted with no upper bound, whereas SQL Server
            // keeps the packet size between 512 and 32767.
            packetSize = requested > 512 ? requested : packetSize;
        }
    }
}
