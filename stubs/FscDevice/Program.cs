// Stand-in for a fuel-site controller (FSC), a device that can't be had here: a TCP listener that
// speaks the controller's terminal dialogue as the service engine and the terminal window use it, and
// relays its pass-through port (PASS ... Ctrl-Z) to a tank gauge on 127.0.0.1:GaugePort.
// Its state (passwords, transactions, card and system records, prices) comes from a JSON data file
// and is written back to it after each line it handles.
// Usage: FscDevice <data file> [port]   (the port defaults to the file's "Port").
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace FscDevice
{
    /// <summary>The controller's state, as the data file holds it.</summary>
    class Site
    {
        public int Port { get; set; } = 7001;
        public string SiteName { get; set; } = "SITE";
        public string CardCode { get; set; } = "abcd";
        public string ModemPassword { get; set; } = "";
        public string ShowPassword { get; set; } = "";
        public string MainPassword { get; set; } = "";
        /// <summary>"l" for the LAN port (log on with HELLO), "r" for the remote port (modem and show passwords first).</summary>
        public string Prompt { get; set; } = "l";
        public string Version { get; set; } = "FSC 1.0";
        public string TransactionHeader { get; set; } = "bcdfghi";
        public bool UnsentBankTransactions { get; set; }
        /// <summary>Records without their checksum, each ending in "/".</summary>
        public List<string> Transactions { get; set; } = new List<string>();
        public List<string> Cards { get; set; } = new List<string>();
        public List<string> SystemRecords { get; set; } = new List<string>();
        public Dictionary<string, string> Prices { get; set; } = new Dictionary<string, string>();
        /// <summary>The port on 127.0.0.1 of the tank gauge behind the pass-through port (PASS).</summary>
        public int GaugePort { get; set; } = 7201;
    }

    static class Program
    {
        public static Site State;
        public static readonly object Lock = new object();
        static string dataFile;

        /// <summary>Keeps the state in the data file, as the controller keeps it over a restart.</summary>
        public static void Save() => File.WriteAllText(dataFile, JsonSerializer.Serialize(State));

        static void Main(string[] args)
        {
            dataFile = args[0];
            State = JsonSerializer.Deserialize<Site>(File.ReadAllText(dataFile));
            int port = args.Length > 1 ? int.Parse(args[1]) : State.Port;
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("FSC stand-in listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
            }
        }

        /// <summary>Sum of the character codes, modulo 100, as two digits.</summary>
        public static string CheckSum(string s) => (s.Sum(c => (int)c) % 100).ToString("00");

        public static bool IsRecord(string s) => s.Length > 2 && CheckSum(s.Substring(0, s.Length - 2)) == s.Substring(s.Length - 2);
    }

    class Session
    {
        enum Mode { Remote, ShowPassword, Lan, MainPassword, LoggedIn, Listing, Restore, Update, SysRestore, Clear }

        readonly TcpClient client;
        NetworkStream stream;
        Mode mode;
        string loggedInPrompt;
        Queue<string> listing = new Queue<string>();
        List<string> restored = new List<string>();
        string clearSequence;
        TcpClient gauge;

        const string DwnPct = "dwn pct";

        public Session(TcpClient client) { this.client = client; }

        Site S => Program.State;

        void Send(string s)
        {
            byte[] b = Encoding.ASCII.GetBytes(s);
            stream.Write(b, 0, b.Length);
        }

        string Prompt => mode == Mode.LoggedIn ? loggedInPrompt : S.Prompt == "r" ? "r>" : "l>";

        public void Run()
        {
            try
            {
                stream = client.GetStream();
                mode = S.Prompt == "r" ? Mode.Remote : Mode.Lan;
                Send("\r\n" + Prompt);
                StringBuilder line = new StringBuilder();
                int previous = -1, b;
                bool cancelled = false;
                while ((b = stream.ReadByte()) >= 0)
                {
                    char c = (char)b;
                    // In pass-through every byte goes to the gauge; Ctrl-Z (and the line end after it) comes back.
                    if (gauge != null)
                    {
                        if (c == '\x1a') { gauge.Close(); gauge = null; Send("\r\n" + Prompt); cancelled = true; }
                        else gauge.GetStream().WriteByte((byte)b);
                        continue;
                    }
                    if (c == '\n' && previous == '\r') { previous = b; continue; }
                    previous = b;
                    // Ctrl-C cancels, except as the ETX inside a price frame.
                    if (c == '\x03' && !(line.Length > 0 && line[0] == '\x02')) { line.Clear(); listing.Clear(); mode = mode == Mode.Listing ? Mode.LoggedIn : mode; Send("\r\n" + Prompt); cancelled = true; continue; }
                    // A line end right after Ctrl-C belongs to the cancel.
                    if ((c == '\r' || c == '\n') && cancelled) { cancelled = false; continue; }
                    cancelled = false;
                    if (c == '\r' || c == '\n')
                    {
                        string text = line.ToString();
                        line.Clear();
                        lock (Program.Lock)
                        {
                            bool go = Handle(text);
                            Program.Save();
                            if (!go) break;
                        }
                        continue;
                    }
                    line.Append(c);
                    // A price frame (ending in its checksum) and "dwn pct" come without a line end over TCP.
                    string sofar = line.ToString();
                    if ((sofar[0] == '\x02' && sofar.Length > 3 && sofar[sofar.Length - 3] == '\x03') || sofar.Equals(DwnPct, StringComparison.OrdinalIgnoreCase))
                    {
                        line.Clear();
                        lock (Program.Lock) { Handle(sofar); Program.Save(); }
                        cancelled = true;
                        continue;
                    }
                    if (mode == Mode.SysRestore && line.ToString() == "//") { line.Clear(); lock (Program.Lock) { S.SystemRecords = restored.ToList(); Program.Save(); } mode = Mode.LoggedIn; }
                }
            }
            catch (IOException) { }
            finally { client.Close(); }
        }

        // One line from the client; false ends the session.
        bool Handle(string text)
        {
            switch (mode)
            {
                case Mode.Remote:
                    if (text == S.ModemPassword) { mode = Mode.ShowPassword; Send("\r\n$"); }
                    else Send("\r\nr>");
                    return true;
                case Mode.ShowPassword:
                    if (text == S.ShowPassword) { mode = Mode.Lan; Send("\r\n>"); }
                    else Send("\r\n$");
                    return true;
                case Mode.Lan:
                    if (text.Trim().Equals("HELLO", StringComparison.OrdinalIgnoreCase)) { mode = Mode.MainPassword; Send("\r\nENTER MAIN PASSWORD: "); }
                    else Send("\r\n" + (S.Prompt == "r" ? ">" : "l>"));
                    return true;
                case Mode.MainPassword:
                    if (text == S.MainPassword) { mode = Mode.LoggedIn; loggedInPrompt = S.Prompt == "r" ? "R>" : "L>"; Send("\r\n" + loggedInPrompt); }
                    else { mode = Mode.Lan; Send("\x07\r\n" + (S.Prompt == "r" ? ">" : "l>")); }
                    return true;
                case Mode.Listing:
                    if (listing.Count > 0) Send(listing.Dequeue() + "\r\n");
                    else { mode = Mode.LoggedIn; Send("//\r\n" + Prompt); }
                    return true;
                case Mode.Clear:
                    mode = Mode.LoggedIn;
                    if (text.Trim().Equals("Y", StringComparison.OrdinalIgnoreCase))
                    {
                        S.Transactions.RemoveAll(t => string.CompareOrdinal(t.Split('/')[0], clearSequence) <= 0);
                        Send("\r\nTRANSACTIONS CLEARED\r\n" + Prompt);
                    }
                    else Send("\r\n" + Prompt);
                    return true;
                case Mode.Restore:
                case Mode.Update:
                case Mode.SysRestore:
                    return Record(text);
            }
            return Command(text);
        }

        bool Command(string text)
        {
            string command = text.Trim();
            string upper = command.ToUpperInvariant();
            if (upper.Length == 0) { Send("\r\n" + Prompt); return true; }
            if (command[0] == '\x02') { Reprice(command); return true; }
            Send(command + "\r\n");
            if (upper == "BYE") { Send("BYE!\r\n"); return false; }
            if (upper == "SHOW TRANS CF" || upper == "SHOW TRANS CF ALL")
                StartListing(S.TransactionHeader + "/", S.Transactions);
            else if (upper == "BACKUP")
                StartListing(S.SiteName + "/" + S.CardCode + "/", S.Cards);
            else if (upper == "SYSBACKUP")
                StartListing(S.SiteName + "/", S.SystemRecords);
            else if (upper.StartsWith("CLEAR TRANSACTIONS ") && upper.Contains(" SEQUENCE "))
            {
                clearSequence = command.Substring(upper.LastIndexOf(" SEQUENCE ") + 10).Trim();
                mode = Mode.Clear;
                Send((S.UnsentBankTransactions ? "-- WARNING -- Some bank transactions have not been sent\r\n" : "") + "CLEAR TRANSACTIONS THROUGH SEQUENCE " + clearSequence + " (Y/N)? ");
            }
            else if ((upper.StartsWith("RESTORE ") || upper.StartsWith("UPDATE ") || upper.StartsWith("SYSRESTORE ")) && Program.IsRecord(command))
            {
                mode = upper.StartsWith("RESTORE ") ? Mode.Restore : upper.StartsWith("UPDATE ") ? Mode.Update : Mode.SysRestore;
                restored.Clear();
            }
            else if (upper == "PASS")
            {
                gauge = new TcpClient("127.0.0.1", S.GaugePort);
                TcpClient relayed = gauge;
                new Thread(() => { try { relayed.GetStream().CopyTo(stream); } catch (Exception) { } }) { IsBackground = true }.Start();
                Send("PASSTHRU TERMINAL MODE ENABLED ([ctrl][Z] to disable)\r\n");
            }
            else if (upper == "SORT")
                Send("SORT COMPLETE\r\n" + Prompt);
            else if (upper == "SHOW CARD SUMMARY")
                Send(S.Cards.Count + " SINGLE CARDS\r\n0 DRIVER CARDS\r\n0 VEHICLE CARDS\r\n" + Prompt);
            else if (upper == "SHOW VERSION")
                Send(S.Version + "\r\n" + Prompt);
            else if (upper == DwnPct.ToUpperInvariant())
                Send(Prompt);
            else
                Send("INVALID COMMAND\r\n" + Prompt);
            return true;
        }

        // The first record at once; each CR asks for the next; "//" and the prompt end the listing.
        void StartListing(string header, List<string> records)
        {
            listing = new Queue<string>(records.Select(r => r + Program.CheckSum(r)));
            mode = Mode.Listing;
            Send(header + Program.CheckSum(header) + "\r\n");
        }

        // A record of a RESTORE, UPDATE or SYSRESTORE batch: acknowledged by echoing it; "//" ends the batch.
        bool Record(string text)
        {
            if (text == "//")
            {
                if (mode == Mode.SysRestore) S.SystemRecords = restored.ToList();
                mode = Mode.LoggedIn;
                Send("\r\n" + Prompt);
                return true;
            }
            if (!Program.IsRecord(text)) { Send("X\r\n"); return true; }
            string body = text.Substring(0, text.Length - 2);
            string key = body.Split('/')[0];
            int existing = S.Cards.FindIndex(c => c.Split('/')[0] == key);
            if (mode == Mode.SysRestore) restored.Add(body);
            else if (mode == Mode.Restore)
            {
                if (existing >= 0) { Send("R\r\n"); return true; }
                S.Cards.Add(body);
            }
            else
            {
                if (existing < 0) { Send("R\r\n"); return true; }
                S.Cards[existing] = body;
            }
            Send(text + "\r\n");
            return true;
        }

        // STX "PPRD...." FS position FS FS FS price FS... ETX checksum: sets the position's price.
        void Reprice(string frame)
        {
            string[] fields = frame.Split('\x1c');
            bool ok = frame.Contains('\x03') && fields.Length > 4 && Program.CheckSum(frame.Substring(1, frame.IndexOf('\x03'))) == frame.Substring(frame.IndexOf('\x03') + 1);
            if (ok) S.Prices[fields[1]] = fields[4];
            Send("\x02" + (ok ? "Y" : "N") + "\r\n" + Prompt);
        }
    }
}
