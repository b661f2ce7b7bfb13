// Stand-ins for the obfuscator's hidden string and number tables. The program's texts and
// numbers are not recovered: every member gives back a value made only from its own argument.
using System;
using System.Globalization;
using System.Resources;

/// <summary>The hidden string table: Lookup(n) names the entry ("#n").</summary>
internal static partial class EmbeddedStringTable
{
	public static string Lookup(int index) => "#" + index.ToString(CultureInfo.InvariantCulture);
}

/// <summary>The hidden number table: each member returns its own index as the number.</summary>
internal static partial class ConstantTable
{
	public static float qnu(int index) => index;

	public static double qnv(int index) => index;

	public static int gur(int index) => index;

	public static int Get(int index) => index;

	public static double GetDouble(int index) => index;

	public static int GetInt32(int index) => index;
}

/// <summary>The hidden string decoder of the type-name helpers: gsd(text, key) names the key ("#key").</summary>
internal static partial class ho
{
	public static string gsd(string text, int key) => "#" + key.ToString(CultureInfo.InvariantCulture);
}

/// <summary>The obfuscator's runtime set-up, run by App's static constructor; this build needs none.</summary>
internal static partial class iv
{
	public static void gvu()
	{
	}
}

/// <summary>Kind of a TypeNode.</summary>
internal enum gv
{
	type,
	ptr,
	byref,
	lit,
	array_decl,
	method_sig,
}

/// <summary>Flags of a ModifiedType.</summary>
[Flags]
internal enum hj
{
	generic = 1,
	virt = 2,
}

/// <summary>The source a TypeRecord was read from.</summary>
internal partial class gw
{
}

/// <summary>The manager of the hidden captions: a caption is named by its key.</summary>
internal sealed partial class HiddenTextManager : ResourceManager
{
	public override string GetString(string name) => name;

	public override string GetString(string name, CultureInfo culture) => name;
}

internal static partial class InstanceHolder2210
{
	private static readonly HiddenTextManager manager = new HiddenTextManager();

	public static ResourceManager GetManager() => manager;
}

internal static partial class SingletonHolder552
{
	public static string GetString(ResourceManager manager, string name) => manager.GetString(name);
}
