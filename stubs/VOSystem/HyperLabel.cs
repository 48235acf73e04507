// Stand-in for the VO System classes HyperLabel, FieldSpec, DataField and FileSpec (called members only).
using System;
using System.IO;
using XSharp;
using XSharp.Internal;

namespace VO
{
	/// <summary>Name, caption, description and help context of a control, field or menu item.</summary>
	public class HyperLabel : VObject
	{
		protected __Symbol symName;
		protected string cCaption = "";
		protected string cDescription = "";
		protected string cHelpContext = "";

		[ClipperCallingConvention(new string[] { "uName", "cCaption", "cDescription", "cHelpContext" })]
		public HyperLabel(params __Usual[] args)
		{
			symName = U.Sym(U.Arg(args, 0));
			cCaption = U.Str(U.Arg(args, 1));
			cDescription = U.Str(U.Arg(args, 2));
			cHelpContext = U.Str(U.Arg(args, 3));
		}

		public virtual __Symbol NameSym { get => symName; set => symName = value; }
		public virtual string Name { get => (string)symName; set => symName = new __Symbol(value ?? ""); }
		public virtual string Caption { get => cCaption; set => cCaption = value ?? ""; }
		public virtual string Description { get => cDescription; set => cDescription = value ?? ""; }
		public virtual string HelpContext { get => cHelpContext; set => cHelpContext = value ?? ""; }

		public override string ToString() => (string)symName;
	}

	/// <summary>Type, length and decimals of a field; Transform formats a value of it.</summary>
	public class FieldSpec : VObject
	{
		protected HyperLabel oHyperLabel;
		protected string cType = "C";
		protected uint wLength;
		protected uint wDecimals;

		[ClipperCallingConvention(new string[] { "oHLName", "uType", "uLength", "uDecimals" })]
		public FieldSpec(params __Usual[] args)
		{
			object o = __Usual.ToObject(U.Arg(args, 0));
			oHyperLabel = o as HyperLabel ?? new HyperLabel(U.Arg(args, 0));
			string t = U.Str(U.Arg(args, 1));
			cType = t.Length > 0 ? t.Substring(0, 1).ToUpperInvariant() : "C";
			wLength = (uint)U.Int(U.Arg(args, 2));
			wDecimals = (uint)U.Int(U.Arg(args, 3));
		}

		public virtual HyperLabel HyperLabel { get => oHyperLabel; set => oHyperLabel = value; }
		public virtual __Symbol NameSym => oHyperLabel.NameSym;
		public virtual string Name => oHyperLabel.Name;
		public virtual string ValType => cType;
		public virtual uint Length => wLength;
		public virtual uint Decimals => wDecimals;

		/// <summary>
		/// Numbers are formatted only by type, length and decimals, because this stub keeps no
		/// picture. VO's FieldSpec applies its Picture when it transforms a value.
		/// </summary>
		[ClipperCallingConvention(new string[] { "uValue" })]
		public virtual __Usual Transform(params __Usual[] args)
		{
			object o = __Usual.ToObject(U.Arg(args, 0));
			if (o == null) return "";
			if (cType == "N" && U.IsNumber(o))
			{
				double d = Convert.ToDouble(o is __Float f ? f.Value : o, System.Globalization.CultureInfo.InvariantCulture);
				return d.ToString("F" + wDecimals, System.Globalization.CultureInfo.InvariantCulture).PadLeft((int)wLength);
			}
			if (o is __Date dt) return dt.ToString();
			if (o is bool b) return b ? "T" : "F";
			return o.ToString();
		}
	}

	/// <summary>A field of a data server: its HyperLabel and FieldSpec.</summary>
	public class DataField : VObject
	{
		protected HyperLabel oHyperLabel;
		protected FieldSpec oFieldSpec;

		[ClipperCallingConvention(new string[] { "oHLName", "oFieldSpec" })]
		public DataField(params __Usual[] args)
		{
			object o = __Usual.ToObject(U.Arg(args, 0));
			oHyperLabel = o as HyperLabel ?? new HyperLabel(U.Arg(args, 0));
			oFieldSpec = __Usual.ToObject(U.Arg(args, 1)) as FieldSpec;
		}

		public virtual HyperLabel HyperLabel { get => oHyperLabel; set => oHyperLabel = value; }
		public virtual FieldSpec FieldSpec { get => oFieldSpec; set => oFieldSpec = value; }
		public virtual __Symbol NameSym => oHyperLabel.NameSym;
		public virtual string Name => oHyperLabel.Name;
	}

	/// <summary>A file name with its parts and size.</summary>
	public class FileSpec : VObject
	{
		protected string cFullPath = "";

		[ClipperCallingConvention(new string[] { "cFullPath" })]
		public FileSpec(params __Usual[] args)
		{
			cFullPath = U.Str(U.Arg(args, 0));
		}

		public virtual __Usual FullPath { get => cFullPath; set => cFullPath = U.Str(value); }
		public virtual __Usual Drive
		{
			get
			{
				if (cFullPath.Length >= 2 && cFullPath[1] == ':') return cFullPath.Substring(0, 2);
				try { return Path.GetPathRoot(Path.GetFullPath(cFullPath == "" ? "." : cFullPath)); } catch { return ""; }
			}
		}
		public virtual __Usual Size
		{
			get { try { var fi = new FileInfo(cFullPath); return fi.Exists ? (uint)fi.Length : 0u; } catch { return 0u; } }
		}
	}
}
