// Part of the SQL Server stand-in (see Program.cs): TDS packets, tokens and data types.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>A TDS data type as it stands in a TYPE_INFO.</summary>
    class TdsType
    {
        public const byte IntN = 0x26, BitN = 0x68, FltN = 0x6D, MoneyN = 0x6E, DateTimeN = 0x6F, DecimalN = 0x6A, NumericN = 0x6C,
            Guid = 0x24, DateN = 0x28, TimeN = 0x29, DateTime2N = 0x2A, DateTimeOffsetN = 0x2B, VarBinary = 0xA5, Binary = 0xAD,
            VarChar = 0xA7, Char = 0xAF, NVarChar = 0xE7, NChar = 0xEF, Text = 0x23, NText = 0x63, Image = 0x22, Xml = 0xF1;
        public static readonly byte[] DefaultCollation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        public byte Type;
        public int MaxLen;
        public byte Precision, Scale;
        public byte[] Collation = DefaultCollation;

        public bool IsPlp => (MaxLen == 0xFFFF && (Type == VarChar || Type == NVarChar || Type == VarBinary)) || Type == Xml;
        public bool IsUnicode => Type == NVarChar || Type == NChar || Type == NText || Type == Xml;
        public bool IsString => Type == VarChar || Type == Char || Type == NVarChar || Type == NChar || Type == Text || Type == NText || Type == Xml;

        public static TdsType NVarCharMax() => new TdsType { Type = NVarChar, MaxLen = 0xFFFF };

        public static TdsType Read(BinaryReader r)
        {
            TdsType t = new TdsType { Type = r.ReadByte() };
            switch (t.Type)
            {
                case IntN: case BitN: case FltN: case MoneyN: case DateTimeN: case Guid:
                    t.MaxLen = r.ReadByte(); break;
                case DecimalN: case NumericN:
                    t.MaxLen = r.ReadByte(); t.Precision = r.ReadByte(); t.Scale = r.ReadByte(); break;
                case DateN: break;
                case TimeN: case DateTime2N: case DateTimeOffsetN:
                    t.Scale = r.ReadByte(); break;
                case VarBinary: case Binary:
                    t.MaxLen = r.ReadUInt16(); break;
                case VarChar: case Char: case NVarChar: case NChar:
                    t.MaxLen = r.ReadUInt16(); t.Collation = r.ReadBytes(5); break;
                case Text: case NText:
                    t.MaxLen = r.ReadInt32(); t.Collation = r.ReadBytes(5); break;
                case Image:
                    t.MaxLen = r.ReadInt32(); break;
                case Xml:
                    if (r.ReadByte() != 0) { ReadBVarChar(r); ReadBVarChar(r); r.ReadBytes(r.ReadUInt16() * 2); }
                    break;
                default:
                    throw new NotSupportedException("TDS type 0x" + t.Type.ToString("X2") + " is not supported by this stand-in");
            }
            return t;
        }

        public void Write(BinaryWriter w)
        {
            w.Write(Type);
            switch (Type)
            {
                case IntN: case BitN: case FltN: case MoneyN: case DateTimeN: case Guid: w.Write((byte)MaxLen); break;
                // The length byte here is always 17, where SQL Server sends 5, 9, 13 or 17
                // depending on the precision; WriteValue always sends 17-byte values to match.
                case DecimalN: case NumericN: w.Write((byte)17); w.Write(Precision); w.Write(Scale); break;
                case DateN: break;
                case TimeN: case DateTime2N: case DateTimeOffsetN: w.Write(Scale); break;
                case VarBinary: case Binary: w.Write((ushort)MaxLen); break;
                case VarChar: case Char: case NVarChar: case NChar: w.Write((ushort)MaxLen); w.Write(Collation); break;
                case Text: case NText: w.Write(MaxLen); w.Write(Collation); break;
                case Image: w.Write(MaxLen); break;
                case Xml: w.Write((byte)0); break;
            }
        }

        static Encoding Ansi => Encoding.GetEncoding(1252);

        /// <summary>Reads a value of this type; returns null for NULL.</summary>
        public object ReadValue(BinaryReader r)
        {
            if (IsPlp)
            {
                ulong total = r.ReadUInt64();
                if (total == ulong.MaxValue) return null;
                MemoryStream ms = new MemoryStream();
                for (uint len = r.ReadUInt32(); len != 0; len = r.ReadUInt32()) ms.Write(r.ReadBytes((int)len));
                return Decode(ms.ToArray());
            }
            switch (Type)
            {
                case VarChar: case Char: case NVarChar: case NChar: case VarBinary: case Binary:
                    {
                        ushort len = r.ReadUInt16();
                        return len == 0xFFFF ? null : Decode(r.ReadBytes(len));
                    }
                case Text: case NText: case Image:
                    {
                        int len = r.ReadInt32();
                        return len == -1 ? null : Decode(r.ReadBytes(len));
                    }
            }
            int n = r.ReadByte();
            if (n == 0) return null;
            byte[] b = r.ReadBytes(n);
            switch (Type)
            {
                case IntN: return n == 1 ? b[0] : n == 2 ? BitConverter.ToInt16(b) : n == 4 ? BitConverter.ToInt32(b) : (object)BitConverter.ToInt64(b);
                case BitN: return b[0] != 0;
                case FltN: return n == 4 ? BitConverter.ToSingle(b) : (object)BitConverter.ToDouble(b);
                case MoneyN:
                    return n == 4 ? BitConverter.ToInt32(b) / 10000m : ((long)BitConverter.ToInt32(b, 0) << 32 | BitConverter.ToUInt32(b, 4)) / 10000m;
                case DateTimeN:
                    if (n == 4) return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2));
                    return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) / 0.3));
                case DecimalN: case NumericN:
                    {
                        BigInteger m = new BigInteger(b.AsSpan(1), isUnsigned: true);
                        decimal d = (decimal)m / (decimal)BigInteger.Pow(10, Scale);
                        return b[0] == 1 ? d : -d;
                    }
                case Guid: return new Guid(b);
                case DateN: return new DateTime(1, 1, 1).AddDays(b[0] | b[1] << 8 | b[2] << 16);
                case DateTime2N: case TimeN: case DateTimeOffsetN:
                    {
                        int timeLen = Scale <= 2 ? 3 : Scale <= 4 ? 4 : 5;
                        long units = 0;
                        for (int i = timeLen - 1; i >= 0; i--) units = units << 8 | b[i];
                        TimeSpan time = TimeSpan.FromTicks(units * (long)Math.Pow(10, 7 - Scale));
                        if (Type == TimeN) return time;
                        DateTime date = new DateTime(1, 1, 1).AddDays(b[timeLen] | b[timeLen + 1] << 8 | b[timeLen + 2] << 16).Add(time);
                        return Type == DateTime2N ? date : (object)new DateTimeOffset(date, TimeSpan.Zero).ToOffset(TimeSpan.FromMinutes(BitConverter.ToInt16(b, timeLen + 3)));
                    }
            }
            throw new NotSupportedException("TDS type 0x" + Type.ToString("X2"));
        }

        object Decode(byte[] b)
        {
            if (Type == VarBinary || Type == Binary || Type == Image) return b;
            // SqlClient sends an xml value with its UTF-16 byte-order mark, which SQL Server drops.
            if (Type == Xml) return Encoding.Unicode.GetString(b).TrimStart('\uFEFF');
            return IsUnicode ? Encoding.Unicode.GetString(b) : Ansi.GetString(b);
        }

        /// <summary>Writes a value (null for NULL) as this type.</summary>
        public void WriteValue(BinaryWriter w, object v)
        {
            if (v is DBNull) v = null;
            if (IsString || Type == VarBinary || Type == Binary)
            {
                byte[] b = null;
                if (v != null)
                {
                    if (Type == VarBinary || Type == Binary) b = v as byte[] ?? Encoding.UTF8.GetBytes(ToText(v));
                    else
                    {
                        string s = ToText(v);
                        if (!IsPlp && MaxLen > 0 && Type != Text && Type != NText) s = s.Length > MaxLen / (IsUnicode ? 2 : 1) ? s.Substring(0, MaxLen / (IsUnicode ? 2 : 1)) : s;
                        b = IsUnicode ? Encoding.Unicode.GetBytes(s) : Ansi.GetBytes(s);
                    }
                }
                if (IsPlp)
                {
                    if (b == null) { w.Write(ulong.MaxValue); return; }
                    w.Write((ulong)b.Length);
                    if (b.Length > 0) { w.Write(b.Length); w.Write(b); }
                    w.Write(0);
                }
                else if (Type == Text || Type == NText)
                {
                    if (b == null) { w.Write(-1); return; }
                    w.Write(b.Length); w.Write(b);
                }
                else
                {
                    if (b == null) { w.Write((ushort)0xFFFF); return; }
                    w.Write((ushort)b.Length); w.Write(b);
                }
                return;
            }
            if (v == null) { w.Write((byte)0); return; }
            switch (Type)
            {
                case IntN:
                    {
                        long l = Convert.ToInt64(v is bool bv ? (bv ? 1 : 0) : v, CultureInfo.InvariantCulture);
                        w.Write((byte)MaxLen);
                        if (MaxLen == 1) w.Write((byte)l); else if (MaxLen == 2) w.Write((short)l); else if (MaxLen == 4) w.Write((int)l); else w.Write(l);
                        break;
                    }
                case BitN: w.Write((byte)1); w.Write((byte)(ToBool(v) ? 1 : 0)); break;
                case FltN:
                    w.Write((byte)MaxLen);
                    if (MaxLen == 4) w.Write(Convert.ToSingle(v, CultureInfo.InvariantCulture)); else w.Write(Convert.ToDouble(v, CultureInfo.InvariantCulture));
                    break;
                case MoneyN:
                    {
                        long m = (long)Math.Round(Convert.ToDecimal(v, CultureInfo.InvariantCulture) * 10000m);
                        w.Write((byte)8); w.Write((int)(m >> 32)); w.Write((uint)m);
                        break;
                    }
                case DateTimeN:
                    {
                        DateTime d = ToDate(v);
                        DateTime day = d.Date;
                        uint ticks = (uint)Math.Round((d - day).TotalMilliseconds * 0.3);
                        if (ticks >= 25920000) { day = day.AddDays(1); ticks = 0; }
                        if (MaxLen == 4) { w.Write((byte)4); w.Write((ushort)(day - new DateTime(1900, 1, 1)).TotalDays); w.Write((ushort)(d - day).TotalMinutes); }
                        else { w.Write((byte)8); w.Write((int)(day - new DateTime(1900, 1, 1)).TotalDays); w.Write(ticks); }
                        break;
                    }
                case DecimalN: case NumericN:
                    {
                        decimal d = Convert.ToDecimal(v, CultureInfo.InvariantCulture);
                        BigInteger m = new BigInteger(decimal.Round(Math.Abs(d) * (decimal)BigInteger.Pow(10, Scale), 0));
                        byte[] b = new byte[16];
                        m.TryWriteBytes(b, out _, isUnsigned: true);
                        w.Write((byte)17); w.Write((byte)(d < 0 ? 0 : 1)); w.Write(b);
                        break;
                    }
                case Guid: w.Write((byte)16); w.Write((v is Guid g ? g : new Guid(ToText(v))).ToByteArray()); break;
                default:
                    throw new NotSupportedException("writing TDS type 0x" + Type.ToString("X2"));
            }
        }

        static bool ToBool(object v) => v is bool b ? b : v is string s ? (s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase)) : Convert.ToInt64(v) != 0;

        static DateTime ToDate(object v) => v is DateTime d ? d : v is DateTimeOffset o ? o.DateTime : v is DateOnly day ? day.ToDateTime(TimeOnly.MinValue) : DateTime.Parse(ToText(v), CultureInfo.InvariantCulture);

        /// <summary>A value as text, in the invariant culture.</summary>
        public static string ToText(object v)
        {
            switch (v)
            {
                case null: return null;
                case string s: return s;
                case bool b: return b ? "1" : "0";
                case DateTime d: return d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                case byte[] bytes: return "\\x" + Convert.ToHexString(bytes);
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
                default: return v.ToString();
            }
        }

        public static string ReadBVarChar(BinaryReader r) => Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
        public static string ReadUsVarChar(BinaryReader r) => Encoding.Unicode.GetString(r.ReadBytes(r.ReadUInt16() * 2));
    }

    /// <summary>Builds the tokens of one server reply and sends them in packets.</summary>
    class TdsReply
    {
        public const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;
        readonly MemoryStream ms = new MemoryStream();
        public readonly BinaryWriter W;

        public TdsReply() { W = new BinaryWriter(ms, Encoding.Unicode); }

        public void BVarChar(string s) { W.Write((byte)s.Length); W.Write(Encoding.Unicode.GetBytes(s)); }
        public void UsVarChar(string s) { W.Write((ushort)s.Length); W.Write(Encoding.Unicode.GetBytes(s)); }

        public void Done(byte token, ushort status, long count, ushort curCmd = 0)
        {
            W.Write(token); W.Write(status); W.Write(curCmd); W.Write(count);
        }

        public void Error(int number, string message, byte cls = 16)
        {
            MemoryStream body = new MemoryStream();
            BinaryWriter b = new BinaryWriter(body);
            b.Write(number); b.Write((byte)1); b.Write(cls);
            message = message.Length > 4000 ? message.Substring(0, 4000) : message;
            b.Write((ushort)message.Length); b.Write(Encoding.Unicode.GetBytes(message));
            // The state is always 1, the server and procedure names are empty and the line number
            // is 1, where SQL Server reports the real ones.
            b.Write((byte)0); b.Write((byte)0); b.Write(1);
            W.Write((byte)0xAA); W.Write((ushort)body.Length); W.Write(body.ToArray());
        }

        public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
        {
            W.Write((byte)0xE3); W.Write((ushort)(3 + newValue.Length + oldValue.Length));
            W.Write(type); W.Write((byte)newValue.Length); W.Write(newValue); W.Write((byte)oldValue.Length); W.Write(oldValue);
        }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            byte[] n = Encoding.Unicode.GetBytes(newValue), o = Encoding.Unicode.GetBytes(oldValue);
            W.Write((byte)0xE3); W.Write((ushort)(3 + n.Length + o.Length));
            W.Write(type); W.Write((byte)newValue.Length); W.Write(n); W.Write((byte)oldValue.Length); W.Write(o);
        }

        /// <summary>COLMETADATA, ROWs and a DONE-family token for one result set.</summary>
        public void ResultSet(IList<string> names, IList<TdsType> types, IEnumerable<object[]> rows, byte doneToken, ushort doneStatus)
        {
            W.Write((byte)0x81); W.Write((ushort)names.Count);
            for (int i = 0; i < names.Count; i++)
            {
                // Every column goes out with user type 0 and only the nullable flag set, whatever
                // the column is, where SQL Server sets these flags per column.
                W.Write(0); W.Write((ushort)0x0001);
                types[i].Write(W);
                BVarChar(names[i]);
            }
            long count = 0;
            foreach (object[] row in rows)
            {
                W.Write((byte)0xD1);
                for (int i = 0; i < row.Length; i++) types[i].WriteValue(W, row[i]);
                count++;
            }
            // The command in DONE is always SELECT (0xC1), where SQL Server gives the statement
            // that produced the rows.
            Done(doneToken, (ushort)(doneStatus | DoneCount), count, 0xC1);
        }

        public void Send(Stream s, int packetSize)
        {
            byte[] data = ms.ToArray();
            int max = packetSize - 8, off = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(max, data.Length - off);
                bool last = off + n >= data.Length;
                byte[] p = new byte[n + 8];
                // Bytes 4 and 5, which hold the session id in SQL Server's packets, stay zero
                // here.
                p[0] = 0x04; p[1] = (byte)(last ? 1 : 0); p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8); p[6] = id++;
                Buffer.BlockCopy(data, off, p, 8, n);
                s.Write(p, 0, p.Length);
                off += n;
            } while (off < data.Length);
            s.Flush();
        }

        /// <summary>Reads one client message (all its packets); null at end of stream.</summary>
        public static byte[] ReadMessage(Stream s, out byte type)
        {
            MemoryStream msg = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            while (true)
            {
                if (!ReadExactly(s, header, 8)) return null;
                type = header[0];
                int len = header[2] << 8 | header[3];
                byte[] body = new byte[len - 8];
                if (!ReadExactly(s, body, body.Length)) return null;
                msg.Write(body);
                if ((header[1] & 0x01) != 0) return msg.ToArray();
            }
        }

        static bool ReadExactly(Stream s, byte[] b, int n)
        {
            int off = 0;
            while (off < n)
            {
                int r = s.Read(b, off, n - off);
                if (r <= 0) return false;
                off += r;
            }
            return true;
        }
    }
}
