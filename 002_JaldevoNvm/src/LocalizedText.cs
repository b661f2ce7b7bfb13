/*
 * Holds 44 read-only strings, all set once by the static constructor when the class is first
 * touched. Forty-two of them come from SingletonHolder552.GetString, given the manager returned by
 * InstanceHolder2210.GetManager and a key read from EmbeddedStringTable; the other two are built
 * with string.Concat instead. Because the fields are static readonly, their text is fixed for the
 * life of the process, and callers read them as plain fields with no further lookup.
 */
using System.Linq;
using System.Text;

/// <summary>
/// The class has no instance members; every value is reached through the static fields, and reading
/// any one of them runs the whole constructor, which fills all 44 in a single pass.
/// </summary>
public class LocalizedText {
    /// <summary>
    /// Every field from here to EulaPath is assigned exactly once, in the static constructor, and
    /// cannot be reassigned afterwards; readers always see the value computed at type
    /// initialization.
    /// </summary>
    public static readonly string Text01;
    public static readonly string Text02;
    public static readonly string Text03;
    public static readonly string Text04;
    public static readonly string Text05;
    public static readonly string Text06;
    public static readonly string Text07;
    public static readonly string Text08;
    public static readonly string Text09;
    public static readonly string Text10;
    public static readonly string Text11;
    public static readonly string Text12;
    public static readonly string Text13;
    public static readonly string Text14;
    public static readonly string Text15;
    public static readonly string Text16;
    public static readonly string Text17;
    public static readonly string Text18;
    public static readonly string Text19;
    public static readonly string Text20;
    /// <summary>
    /// OceanDepthData and PgnTooltipBlockData are filled the same way as the numbered TextNN fields
    /// around them, through the manager lookup with their own table keys.
    /// </summary>
    public static readonly string OceanDepthData;
    public static readonly string PgnTooltipBlockData;
    public static readonly string Text23;
    /// <summary>
    /// NativeLibraryPath is one of the two fields not read through GetString; see its assignment in
    /// the constructor.
    /// </summary>
    public static readonly string NativeLibraryPath;
    public static readonly string NativeLibrarySourcePath;
    public static readonly string Text26;
    public static readonly string Text27;
    public static readonly string Text28;
    public static readonly string Text29;
    public static readonly string Text30;
    public static readonly string Text31;
    public static readonly string Text32;
    public static readonly string Text33;
    public static readonly string Text34;
    public static readonly string Text35;
    public static readonly string Text36;
    public static readonly string Text37;
    public static readonly string Text38;
    public static readonly string Text39;
    public static readonly string Text40;
    public static readonly string Text41;
    public static readonly string Text42;
    public static readonly string Text43;
    /// <summary>
    /// EulaPath is the last field assigned, through the same manager lookup as most of the others.
    /// </summary>
    public static readonly string EulaPath;

    /// <summary>
    /// Because the class declares an explicit static constructor, it runs at the first access to
    /// any static field of LocalizedText rather than at an earlier point chosen by the runtime. If
    /// any call inside throws, the runtime wraps the exception in a TypeInitializationException and
    /// every later access to the class throws the same error, so a single failing lookup makes all
    /// 44 strings unavailable.
    /// </summary>
    static LocalizedText() {
        // Each assignment calls InstanceHolder2210.GetManager again instead of keeping the result
        // in a local, then passes that manager and the table string to GetString; the assignments
        // run top to bottom, so Text01 is requested first and EulaPath last.
        Text01 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(23184));
        Text02 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(10656));
        Text03 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(10700));
        Text04 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(12075));
        Text05 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(12124));
        Text06 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(10524));
        Text07 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(10569));
        Text08 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(11215));
        Text09 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(10883));
        Text10 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(22073));
        Text11 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(22053));
        Text12 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(22125));
        Text13 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(21894));
        Text14 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(22084));
        Text15 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(22141));
        Text16 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(12035));
        Text17 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(12089));
        Text18 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(21938));
        Text19 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(21923));
        Text20 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(21755));
        OceanDepthData = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(21740));
        // Each of the 44 assignments passes a different EmbeddedStringTable index, so every field
        // receives its own lookup and no two fields share a key.
        PgnTooltipBlockData = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(22206));
        Text23 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(22230));
        // Unlike its neighbours, this caption does not use the manager lookup. It comes from
        // string.Concat, with a flag that is true when ConstantTable.Get(2) is nonzero.
        NativeLibraryPath = string.Concat(ConstantTable.Get(2) != 0, EmbeddedStringTable.Lookup(22396));
        // NativeLibrarySourcePath goes back to the manager lookup, so it does not depend on
        // ConstantTable.Get(2) the way its neighbour does.
        NativeLibrarySourcePath = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(22170));
        Text26 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(22467));
        Text27 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(22331));
        Text28 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(21842));
        Text29 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(21724));
        Text30 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(12104));
        Text31 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(12152));
        Text32 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(12143));
        Text33 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(11959));
        Text34 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(11977));
        Text35 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(12010));
        Text36 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(22961));
        Text37 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(22454));
        Text38 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(23198));
        Text39 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(23242));
        Text40 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(21983));
        Text41 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(21989));
        Text42 = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(22214));
        // Built the same way as NativeLibraryPath, so both captions follow the same flag.
        Text43 = string.Concat(ConstantTable.Get(2) != 0, EmbeddedStringTable.Lookup(22270));
        // After this line every field holds its final value; nothing else in the class writes to
        // them.
        EulaPath = SingletonHolder552.GetString(InstanceHolder2210.GetManager(), EmbeddedStringTable.Lookup(11827));
    }
}
