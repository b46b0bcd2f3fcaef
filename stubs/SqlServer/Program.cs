// Stand-in for SQL Server, so that WebForm1 runs on this machine: listens on 127.0.0.1:1433 and speaks
// the part of TDS that the managed SqlClient uses. Prelogin is answered without encryption, the login
// at once without checking its token (a plain stand-in for the sign-in), and each sp_executesql RPC
// with NVARCHAR parameters is run by SQLite on the database that the script in args[0] builds.
// Every column goes back as NVARCHAR.
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

var db = new SqliteConnection("Data Source=:memory:");
db.Open();
byte[] collation = [0x09, 0x04, 0xD0, 0x00, 0x34];
Query(new BinaryWriter(Stream.Null), File.ReadAllText(args[0]), [], []);
var listener = new TcpListener(IPAddress.Loopback, 1433);
listener.Start();
while (true)
{
    var client = listener.AcceptTcpClient();
    new Thread(() => Serve(client.GetStream())).Start();
}

void Serve(NetworkStream s)
{
    try
    {
        while (true)
        {
            var (type, m) = Read(s);
            var o = new MemoryStream();
            var w = new BinaryWriter(o, Encoding.Unicode);
            if (type == 0x12)
                // VERSION and ENCRYPTION (0x02, not supported), then the end of the options.
                w.Write([0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 16, 0, 0, 0, 0, 0, 2]);
            else if (type == 0x10)
            {
                w.Write((byte)0xAD);
                w.Write((ushort)(1 + 4 + 1 + 2 * 6 + 4));
                w.Write([1, 0x74, 0, 0, 4, 6]);
                w.Write("SqlSrv".ToCharArray());
                w.Write([16, 0, 0, 0]);
                w.Write((byte)0xE3);
                w.Write((ushort)8);
                w.Write([7, 5, .. collation, 0]);
                Done(w, 0);
            }
            else if (type == 0x03)
            {
                // ALL_HEADERS, then 0xFFFF, the proc id and the option flags.
                int p = BitConverter.ToInt32(m, 0) + 6;
                List<string> names = [];
                List<string> values = [];
                while (p < m.Length)
                {
                    int n = m[p] * 2;
                    names.Add(Encoding.Unicode.GetString(m, p + 1, n));
                    p += n + 1 + 1 + 1 + 2 + 5;
                    int length = BitConverter.ToUInt16(m, p);
                    p += 2;
                    values.Add(length == 0xFFFF ? null : Encoding.Unicode.GetString(m, p, length));
                    if (length != 0xFFFF) p += length;
                }
                // The first parameter is the statement, the second its declarations.
                Query(w, values[0], names[2..], values[2..]);
            }
            Send(s, o.ToArray());
        }
    }
    catch (EndOfStreamException) { }
    catch (IOException) { }
}

// Runs sql with its @name parameters and writes its result as NVARCHAR columns, then DONE.
void Query(BinaryWriter w, string sql, List<string> names, List<string> values)
{
    lock (db)
    {
        var c = db.CreateCommand();
        c.CommandText = sql;
        for (int i = 0; i < names.Count; i++)
            c.Parameters.AddWithValue(names[i], (object)values[i] ?? DBNull.Value);
        using var r = c.ExecuteReader();
        w.Write((byte)0x81);
        w.Write((ushort)r.FieldCount);
        for (int i = 0; i < r.FieldCount; i++)
        {
            w.Write([0, 0, 0, 0, 1, 0, 0xE7, 0x40, 0x1F, .. collation, (byte)r.GetName(i).Length]);
            w.Write(r.GetName(i).ToCharArray());
        }
        long rows = 0;
        for (; r.Read(); rows++)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < r.FieldCount; i++)
            {
                string value = r.IsDBNull(i) ? "" : Convert.ToString(r.GetValue(i));
                w.Write((ushort)(r.IsDBNull(i) ? 0xFFFF : value.Length * 2));
                w.Write(value.ToCharArray());
            }
        }
        Done(w, rows);
    }
}

static void Done(BinaryWriter w, long rows)
{
    w.Write((byte)0xFD);
    w.Write((ushort)0x10);
    w.Write((ushort)0);
    w.Write(rows);
}

static (int, byte[]) Read(Stream s)
{
    var m = new MemoryStream();
    var h = new byte[8];
    do
    {
        s.ReadExactly(h);
        var body = new byte[(h[2] << 8 | h[3]) - 8];
        s.ReadExactly(body);
        m.Write(body);
    } while ((h[1] & 1) == 0);
    return (h[0], m.ToArray());
}

// Replies go out as type 0x04 packets of at most 4096 bytes, the last with status 0x01.
static void Send(Stream s, byte[] data)
{
    for (int i = 0; ; i += 4088)
    {
        int n = Math.Min(4088, data.Length - i);
        bool last = i + n == data.Length;
        s.Write([4, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, 1, 0]);
        s.Write(data, i, n);
        if (last) return;
    }
}
