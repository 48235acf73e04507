// Stand-in for the VO DBF driver behind DbServer: a dBase III (.dbf) table file, read and written record by record.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using XSharp;

namespace VO
{
	internal sealed class DbfField
	{
		internal string Name;
		internal char Type;
		internal int Length;
		internal int Decimals;
		internal int Offset;
	}

	/// <summary>A dBase III table: header, field descriptors, fixed-length records with a deletion flag.</summary>
	internal sealed class DbfTable : IDisposable
	{
		internal readonly string FullPath;
		internal readonly List<DbfField> Fields = new List<DbfField>();
		internal readonly bool ReadOnly;
		readonly FileStream fs;
		int headerLength;
		int recordLength;

		// Record locks of all open tables of this process, by file: record number -> owner.
		static readonly Dictionary<string, Dictionary<uint, object>> locks = new Dictionary<string, Dictionary<uint, object>>(StringComparer.OrdinalIgnoreCase);

		internal DbfTable(string path, bool shared, bool readOnly)
		{
			FullPath = Path.GetFullPath(path);
			ReadOnly = readOnly;
			fs = new FileStream(FullPath, FileMode.Open, readOnly ? FileAccess.Read : FileAccess.ReadWrite,
				shared ? FileShare.ReadWrite : FileShare.Read);
			byte[] h = new byte[32];
			ReadAt(0, h);
			headerLength = BitConverter.ToUInt16(h, 8);
			recordLength = BitConverter.ToUInt16(h, 10);
			int offset = 1;
			byte[] d = new byte[32];
			for (long pos = 32; pos + 32 <= headerLength; pos += 32)
			{
				ReadAt(pos, d);
				if (d[0] == 0x0D) break;
				int len = d[16], dec = d[17];
				char type = (char)d[11];
				if (type == 'C') { len += dec << 8; dec = 0; }
				Fields.Add(new DbfField { Name = Encoding.ASCII.GetString(d, 0, 11).TrimEnd('\0', ' '), Type = type, Length = len, Decimals = dec, Offset = offset });
				offset += len;
			}
		}

		internal int RecordLength => recordLength;

		internal uint RecCount
		{
			get { byte[] b = new byte[4]; ReadAt(4, b); return BitConverter.ToUInt32(b, 0); }
		}

		internal int FieldIndex(string name)
		{
			for (int i = 0; i < Fields.Count; i++)
				if (string.Equals(Fields[i].Name, name.Trim(), StringComparison.OrdinalIgnoreCase)) return i;
			return -1;
		}

		internal byte[] BlankRecord()
		{
			byte[] r = new byte[recordLength];
			for (int i = 0; i < r.Length; i++) r[i] = (byte)' ';
			return r;
		}

		internal byte[] Read(uint recNo)
		{
			byte[] r = new byte[recordLength];
			ReadAt(headerLength + (long)(recNo - 1) * recordLength, r);
			return r;
		}

		internal void Write(uint recNo, byte[] record)
		{
			lock (fs)
			{
				fs.Position = headerLength + (long)(recNo - 1) * recordLength;
				fs.Write(record, 0, recordLength);
				fs.Flush();
			}
		}

		/// <summary>Adds a record at the end and returns its number.</summary>
		internal uint Append(byte[] record)
		{
			lock (fs)
			{
				uint n = RecCount + 1;
				fs.Position = headerLength + (long)(n - 1) * recordLength;
				fs.Write(record, 0, recordLength);
				fs.WriteByte(0x1A);
				DateTime now = DateTime.Now;
				fs.Position = 1;
				fs.Write(new byte[] { (byte)(now.Year - 1900), (byte)now.Month, (byte)now.Day }, 0, 3);
				fs.Write(BitConverter.GetBytes(n), 0, 4);
				fs.Flush();
				return n;
			}
		}

		void ReadAt(long pos, byte[] buffer)
		{
			lock (fs)
			{
				Array.Clear(buffer, 0, buffer.Length);
				fs.Position = pos;
				int read = 0, n;
				while (read < buffer.Length && (n = fs.Read(buffer, read, buffer.Length - read)) > 0) read += n;
			}
		}

		internal __Usual GetValue(byte[] record, int index)
		{
			DbfField f = Fields[index];
			string raw = U.Ansi.GetString(record, f.Offset, f.Length);
			switch (f.Type)
			{
				case 'N':
				case 'F':
					string t = raw.Trim();
					if (f.Decimals == 0)
					{
						long.TryParse(t, NumberStyles.Integer, CultureInfo.InvariantCulture, out long l);
						if (l >= int.MinValue && l <= int.MaxValue) return (int)l;
						return l;
					}
					double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out double d);
					return new __Usual(new __Float(d, f.Length, f.Decimals));
				case 'D':
					if (DateTime.TryParseExact(raw, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dt))
						return new __Usual(new __Date(dt));
					return new __Usual(__Date.NullDate());
				case 'L':
					char c = raw.Length > 0 ? char.ToUpperInvariant(raw[0]) : ' ';
					return c == 'T' || c == 'Y';
				// Memo fields read as an empty string, and PutValue drops any value written to
				// them while still reporting success. A real DBF driver reads and writes that text
				// in the table's separate memo file.
				case 'M':
					return "";
				default:
					return raw;
			}
		}

		internal bool PutValue(byte[] record, int index, __Usual value)
		{
			DbfField f = Fields[index];
			object o = __Usual.ToObject(value);
			string s;
			switch (f.Type)
			{
				case 'N':
				case 'F':
					if (o != null && !U.IsNumber(o)) return false;
					double d = U.Num(o);
					s = d.ToString("F" + f.Decimals, CultureInfo.InvariantCulture);
					if (s.Length > f.Length) s = new string('*', f.Length);
					s = s.PadLeft(f.Length);
					break;
				case 'D':
					if (o != null && !(o is __Date) && !(o is DateTime)) return false;
					DateTime dt = o is DateTime x ? x : o is __Date dd ? (DateTime)dd : DateTime.MinValue;
					s = dt == DateTime.MinValue ? new string(' ', 8) : dt.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
					break;
				case 'L':
					if (o != null && !(o is bool)) return false;
					s = o is bool b && b ? "T" : "F";
					break;
				case 'M':
					return true;
				default:
					s = o == null ? "" : o is string str ? str : o is __Symbol sym ? (string)sym : o.ToString();
					s = s.Length > f.Length ? s.Substring(0, f.Length) : s.PadRight(f.Length);
					break;
			}
			byte[] bytes = U.Ansi.GetBytes(s);
			Array.Copy(bytes, 0, record, f.Offset, f.Length);
			return true;
		}

		/// <summary>
		/// These locks are kept only in this process's static dictionary, and nothing is locked in
		/// the file itself. Another program that opens the same table sees none of them, whereas
		/// the VO DBF drivers lock byte regions of the file so that other processes are blocked
		/// too.
		/// </summary>
		internal bool Lock(uint recNo, object owner)
		{
			lock (locks)
			{
				if (!locks.TryGetValue(FullPath, out var l)) locks[FullPath] = l = new Dictionary<uint, object>();
				if (l.TryGetValue(recNo, out object who) && !ReferenceEquals(who, owner)) return false;
				l[recNo] = owner;
				return true;
			}
		}

		internal bool IsLocked(uint recNo, object owner)
		{
			lock (locks)
				return locks.TryGetValue(FullPath, out var l) && l.TryGetValue(recNo, out object who) && ReferenceEquals(who, owner);
		}

		internal void Unlock(uint recNo, object owner)
		{
			lock (locks)
			{
				if (!locks.TryGetValue(FullPath, out var l)) return;
				if (recNo == 0)
				{
					foreach (uint k in new List<uint>(l.Keys))
						if (ReferenceEquals(l[k], owner)) l.Remove(k);
				}
				else if (l.TryGetValue(recNo, out object who) && ReferenceEquals(who, owner)) l.Remove(recNo);
			}
		}

		public void Dispose() => fs.Dispose();
	}
}
