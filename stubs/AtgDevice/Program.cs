// Stand-in for an automatic tank gauge (ATG), a device that can't be had here: a TCP listener that
// answers the service engine's gauge commands with the tank state of a JSON data file, in the reply
// layouts the engine's parsers read (ATGInventory, ATGDelivery, ATGAlarms, ATGPoll): the TLS-350 layout
// for GaugeType 2, 3, 4, 7, 8 and 9, the TLS-250 layout for GaugeType 1, the PV lines for 5 and 6 (whose
// commands are the same codes, each sent as a line).
// A command is SOH, the gauge password and the command code, with no end mark: it ends when nothing
// more comes for a moment. Codes: I201 inventory, I202 deliveries, I203 reconciled deliveries,
// I101 current alarms, I111 alarm history, E00 the clock; EB0N is acknowledged; any other is refused
// ("???"). The clock is this machine's.
// Usage: AtgDevice <data file> [port]   (the port defaults to the file's "Port").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace AtgDevice
{
    class Tank
    {
        public int Id { get; set; }
        public string Product { get; set; } = "1";
        public double Gross { get; set; }
        public double Net { get; set; }
        public double Ullage { get; set; }
        public double Height { get; set; }
        public double Water { get; set; }
        public double Temperature { get; set; }
        public double WaterVolume { get; set; }
    }

    class Delivery
    {
        public int Tank { get; set; }
        /// <summary>YYMMDDhhmm.</summary>
        public string Start { get; set; }
        public string End { get; set; }
        /// <summary>Gross, net, water and temperature at the start, then at the end, then the start and end heights.</summary>
        public double[] Values { get; set; }
    }

    class Alarm
    {
        public int Tank { get; set; }
        /// <summary>THFT, LOPR, HIPR, HIWT, LK.1, LK.2, .1RQ or .2RQ.</summary>
        public string Event { get; set; }
        /// <summary>YYMMDDhhmm.</summary>
        public string Time { get; set; }
        public bool Active { get; set; }
    }

    class Gauge
    {
        public int Port { get; set; } = 7201;
        public int GaugeType { get; set; } = 2;
        public string Password { get; set; } = "";
        public List<Tank> Tanks { get; set; } = new List<Tank>();
        public List<Delivery> Deliveries { get; set; } = new List<Delivery>();
        public List<Alarm> Alarms { get; set; } = new List<Alarm>();
    }

    static class Program
    {
        static Gauge G;
        static readonly string[] Events = { "THFT", "LOPR", "HIPR", "HIWT", "LK.1", "LK.2", ".1RQ", ".2RQ" };
        static readonly string[] EventCodes = { "06", "05", "07", "03", "33", "33", "34", "34" };

        static void Main(string[] args)
        {
            G = JsonSerializer.Deserialize<Gauge>(File.ReadAllText(args[0]));
            int port = args.Length > 1 ? int.Parse(args[1]) : G.Port;
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("Tank gauge stand-in listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        static void Serve(TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                StringBuilder command = new StringBuilder();
                int b;
                while ((b = stream.ReadByte()) >= 0)
                {
                    command.Append((char)b);
                    if (client.Available > 0) continue;
                    Thread.Sleep(150);
                    if (client.Available > 0) continue;
                    byte[] reply = Encoding.ASCII.GetBytes(Answer(command.ToString()));
                    stream.Write(reply, 0, reply.Length);
                    command.Clear();
                }
            }
            catch (IOException) { }
            finally { client.Close(); }
        }

        static string Answer(string command)
        {
            if (G.GaugeType == 5 || G.GaugeType == 6) return AnswerPV(command.Trim());
            int start = command.IndexOf('\x01');
            if (start < 0) return "";
            string code = command.Substring(start + 1);
            if (!code.StartsWith(G.Password)) return "\x01???" + code + "\x03";
            code = code.Substring(G.Password.Length);
            if (code == "EB0N") return "\x01" + code + "\x03";
            string now = DateTime.Now.ToString("yyMMddHHmm");
            bool tls250 = G.GaugeType == 1;
            string report = code.Length >= 4 ? code.Substring(0, 4) : code;
            string body;
            switch (report)
            {
                case "E00": return "\x01" + "E00" + now + "&&0000\x03";
                case "I201": body = tls250 ? Inventory250() : Inventory350(); break;
                case "I202":
                case "I203": body = tls250 ? Deliveries250() : Deliveries350(); break;
                case "I101": body = tls250 ? Alarms250() : Alarms350(); break;
                case "I111": body = tls250 ? History250() : History350(); break;
                default: return "\x01???" + code + "\x03";
            }
            if (tls250)
                return "\x01" + report.Substring(1) + (report == "I111" ? "   " : "") + body + "&&00\x03";
            return "\x01" + code + now + body + "&&" + CheckSum(body) + "\x03";
        }

        // PV gauges: a command is a line, the reply "/"-separated lines (M01 the tank and time, M02 a
        // reading, MSG/DEL a delivery, WR1 a current alarm) and the prompt; the alarm history is a
        // heading and 20-character lines.
        static readonly string[] PVAlarms = { "TFT", "LPL", "HPL", "HWL" };

        static string AnswerPV(string code)
        {
            StringBuilder reply = new StringBuilder(code + "\r\n");
            string now = DateTime.Now.ToString("yyMMddHHmm");
            switch (code)
            {
                case "I201":
                    reply.Append("INV\r\n");
                    foreach (Tank t in G.Tanks)
                        reply.Append(M01(t.Id, now) + M02(t.Net, t.Gross, t.Ullage, t.Height, t.Temperature, t.Water));
                    break;
                case "I202":
                    foreach (Delivery d in G.Deliveries)
                        reply.Append(M01(d.Tank, d.Start) + "MSG/DEL/" + d.Tank + "/0/0/0/0/" + DatePV(d.Start) + "/" + DatePV(d.End) + "\r\n"
                            + M02(d.Values[1], d.Values[0], 0, d.Values[8], d.Values[3], d.Values[2])
                            + M01(d.Tank, d.End) + M02(d.Values[5], d.Values[4], 0, d.Values[9], d.Values[7], d.Values[6]));
                    break;
                case "I101":
                    foreach (Alarm a in G.Alarms.Where(a => a.Active && Array.IndexOf(Events, a.Event) < PVAlarms.Length))
                        reply.Append("WR1/" + PVAlarms[Array.IndexOf(Events, a.Event)] + "/" + a.Tank + "/0/0/0/" + DatePV(a.Time) + "\r\n");
                    break;
                case "I111":
                    reply.Append("HISTORY".PadRight(9) + "\r\n");
                    foreach (Alarm a in G.Alarms)
                        reply.Append(a.Tank.ToString("00") + "  " + a.Time + a.Event + "\r\n");
                    break;
                case "I203":
                    break;
                default:
                    reply.Append("INVALID COMMAND\r\n");
                    break;
            }
            return reply + ">";
        }

        // YYMMDDhhmm as a PV gauge writes a time: MMDDYYYY/hhmm.
        static string DatePV(string t) => t.Substring(2, 4) + "20" + t.Substring(0, 2) + "/" + t.Substring(6, 4);

        static string M01(int tank, string time) => "M01/1/" + tank + "/0/0/1/0/" + DatePV(time) + "\r\n";

        static string M02(params double[] v) => "M02/" + string.Join("/", v.Select(x => x.ToString("0.00", CultureInfo.InvariantCulture))) + "\r\n";

        static string CheckSum(string s) => (s.Sum(c => (int)c) & 0xFFFF).ToString("X4");

        // An IEEE single, most significant byte first, as 8 hex digits.
        static string Hex(double v) => string.Concat(BitConverter.GetBytes((float)v).Reverse().Select(x => x.ToString("X2")));

        static string Field(double v) => v.ToString("0.00", CultureInfo.InvariantCulture).PadRight(12);

        // YYMMDDhhmm as the TLS-250 writes dates: MMDDYYhhmmss.
        static string Date250(string t) => (t.Substring(2, 4) + t.Substring(0, 2) + t.Substring(6, 4) + "00").PadRight(12);

        static string Inventory350() => string.Concat(G.Tanks.Select(t => t.Id.ToString("00") + t.Product + "0000" + "07"
            + string.Concat(new[] { t.Gross, t.Net, t.Ullage, t.Height, t.Water, t.Temperature, t.WaterVolume }.Select(Hex))));

        static string Deliveries350() => string.Concat(G.Tanks.Where(t => G.Deliveries.Any(d => d.Tank == t.Id)).Select(t =>
        {
            List<Delivery> ds = G.Deliveries.Where(d => d.Tank == t.Id).ToList();
            return t.Id.ToString("00") + t.Product + ds.Count.ToString("00")
                + string.Concat(ds.Select(d => d.Start + d.End + d.Values.Length.ToString("00") + string.Concat(d.Values.Select(Hex))));
        }));

        static string Alarms350() => string.Concat(G.Alarms.Where(a => a.Active).GroupBy(a => a.Tank).Select(g =>
            g.Key.ToString("00") + g.Count().ToString("00") + string.Concat(g.Select(a => EventCodes[Array.IndexOf(Events, a.Event)]))));

        static string History350() => string.Concat(G.Alarms.GroupBy(a => a.Tank).Select(g =>
            g.Key.ToString("00") + g.Count().ToString("00") + string.Concat(g.Select(a => a.Time + a.Event))));

        static string Inventory250() => string.Concat(G.Tanks.Select(t => t.Id.ToString()
            + string.Concat(new[] { t.Height, t.Gross, t.Net, t.Temperature, t.Ullage, t.Water, t.WaterVolume }.Select(Field))));

        static string Deliveries250() => string.Concat(G.Deliveries.Select(d => d.Tank.ToString() + d.Start.PadRight(12)
            + d.End.PadRight(12) + string.Concat(d.Values.Take(8).Select(Field))));

        // Per tank: its id, two unused characters and the time of each of the eight alarms, or X's.
        static string Alarms250() => string.Concat(G.Tanks.Select(t => t.Id + "  " + string.Concat(Events.Select(e =>
        {
            Alarm a = G.Alarms.FirstOrDefault(x => x.Active && x.Tank == t.Id && x.Event == e);
            return a == null ? "XXXXXXXXXXXX" : Date250(a.Time);
        }))));

        static string History250() => G.Alarms.Count.ToString("000")
            + string.Concat(G.Alarms.Select(a => " " + a.Tank + a.Event + Date250(a.Time)));
    }
}
