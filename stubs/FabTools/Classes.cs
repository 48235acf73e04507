// Stand-in for the outside "FabTools" helper library: the classes FabRegistry and FabTimer (global namespace, as their callers name them).
using System;
using Microsoft.Win32;
using XSharp;

/// <summary>Values of a key below HKEY_LOCAL_MACHINE (Mono keeps its registry in files).</summary>
public class FabRegistry
{
	private readonly string cKey;

	private static string Latin1(byte[] b) { var c = new char[b.Length]; for (int i = 0; i < b.Length; i++) c[i] = (char)b[i]; return new string(c); }

	public FabRegistry(string cKey) { this.cKey = cKey ?? ""; }

	/// <summary>The values of the key (cSection: a sub key, "" the key itself) as { {cName, uValue, nType}, ... }; nType 1 string, 3 binary, 4 number. Empty when the key does not exist.</summary>
	public __Usual GetSection(string cSection)
	{
		var a = new __Array();
		try
		{
			string path = string.IsNullOrEmpty(cSection) ? cKey : cKey + "\\" + cSection;
			using (RegistryKey k = Registry.LocalMachine.OpenSubKey(path))
			{
				if (k == null) return a;
				foreach (string name in k.GetValueNames())
				{
					object v = k.GetValue(name);
					int type;
					switch (k.GetValueKind(name))
					{
						case RegistryValueKind.DWord: case RegistryValueKind.QWord: type = 4; v = Convert.ToInt64(v); break;
						case RegistryValueKind.Binary: type = 3; v = Latin1((byte[])v); break;
						default: type = 1; v = Convert.ToString(v); break;
					}
					a.Add((__Usual)new __Array(new __Usual[] { name, v is long l ? (__Usual)l : (__Usual)(string)v, type }));
				}
			}
		}
		catch (Exception) { }
		return a;
	}
}

/// <summary>A timer that calls its owner; here it only keeps its running state.</summary>
public class FabTimer
{
	public bool IsRunning { get; private set; }
	public virtual void Start() => IsRunning = true;
	public virtual void Stop() => IsRunning = false;
}
