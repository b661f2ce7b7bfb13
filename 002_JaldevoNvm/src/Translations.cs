/*
 * Translates strings through one private dictionary that the static constructor fills with 282
 * key/value assignments read from EmbeddedStringTable. Get(string) returns the stored text or,
 * when no entry exists, the key unchanged; the params overload calls it first and then formats the
 * result with its arguments. The two interface overloads build a composite key from table strings
 * and the id's ToString, look that up, and fall back to the id text. Because Map is written only
 * in the static constructor, its content is complete and fixed before any Get call runs, and later
 * calls only read it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

public static class Translations {
    /// <summary>
    /// Created with the default string comparer, so lookups are ordinal and case-sensitive: a key
    /// that differs from a stored one only in letter case counts as missing and falls back. The
    /// readonly modifier fixes the reference, not the content; the content stays fixed only because
    /// no member outside the static constructor writes to it.
    /// </summary>
    private static readonly Dictionary<string, string> Map = new Dictionary<string, string>();

    /// <summary>
    /// Returns the stored text when the key is present; otherwise returns the key itself, so a
    /// missing entry shows its key rather than an empty string. A null key is not handled here:
    /// Dictionary.TryGetValue throws ArgumentNullException for it, which reaches MessagesExtension
    /// when its Key is left unset.
    /// </summary>
    public static string Get(string key) {
        if (Map.TryGetValue(key, out var value)) {
            return value;
        }

        // Callers cannot tell a miss from an entry whose stored value happens to equal its key,
        // since both return the same text.
        return key;
    }

    /// <summary>
    /// Calling Get with only a string binds to the single-parameter overload, so this one runs only
    /// when arguments follow the text or an explicit null array is passed. The lookup result,
    /// translated or not, becomes the format string, so an untranslated key containing braces is
    /// formatted too. Example: with no entry for "Saved {0} files" and args { 3 }, the fallback
    /// returns the key and string.Format gives "Saved 3 files".
    /// </summary>
    public static string Get(string text, params object[] args) {
        var temp = Get(text);
        // args is null only when a caller passes null explicitly for the array, as in Get(text,
        // null); the text is then returned without formatting, so any braces in it are left as
        // they are.
        if (args != null) {
            // string.Format throws FormatException when the text references an index beyond the
            // supplied arguments or has an unmatched brace; for example, "{1}" with a single
            // argument fails, since indices start at zero.
            return string.Format(temp, args);
        }

        return temp;
    }

    /// <summary>
    /// Looks up a message by a composite key formed from two table strings and
    /// messageId?.ToString(). A constructor entry meant for this lookup must be keyed in
    /// exactly the same composed form, or this overload always takes the fallback.
    /// </summary>
    public static string Get(IViewModelSource messageId, params object[] args) {
        // The composite key is built anew on every call, so each call performs three table lookups
        // and one format before the dictionary is consulted. When messageId is null, the
        // null-conditional yields null, which string.Format renders as empty text, so a null id
        // still produces a key and is looked up.
        if (Map.TryGetValue(string.Format(EmbeddedStringTable.Lookup(17659), EmbeddedStringTable.Lookup(17635), messageId?.ToString()), out var value)) {
            // Unlike the string overload, Get(messageId) with no further arguments still arrives
            // here with an empty, non-null array, so the stored text is formatted: doubled braces
            // collapse to single ones, and a placeholder such as {0} throws FormatException.
            if (args != null) {
                return string.Format(value, args);
            }

            return value;
        }

        // The fallback is the id's own text, not the composite key, so a missing entry shows the
        // raw id; for a null id the result is null.
        return messageId?.ToString();
    }

    /// <summary>
    /// Same pattern as the overload above, for query ids. It uses its own format and prefix lookups
    /// together with queryId?.ToString(), so constructor entries for query ids must
    /// be composed in this form.
    /// </summary>
    public static string Get(IElementSource queryId, params object[] args) {
        // An object implementing both IViewModelSource and IElementSource must be cast before
        // calling Get, since the compiler cannot choose between this overload and the message one.
        if (Map.TryGetValue(string.Format(EmbeddedStringTable.Lookup(8744), EmbeddedStringTable.Lookup(8815), queryId?.ToString()), out var value)) {
            // Same rule as the message overload: Get(queryId) alone passes an empty array, so the
            // stored text is still formatted here.
            if (args != null) {
                return string.Format(value, args);
            }

            return value;
        }

        // Returns null when queryId is null, after the composite lookup has been tried with an
        // empty id segment.
        return queryId?.ToString();
    }

    /// <summary>
    /// Runs once, at the first use of any Translations member, and fills Map before that member's
    /// body executes. Entries are written through the indexer, not Add, so if two lines produce the
    /// same key the later line silently replaces the earlier value instead of throwing; with 282
    /// assignments the map therefore holds at most 282 entries. If any Lookup or Format call here
    /// throws, the type fails to initialize and every later Translations call throws
    /// TypeInitializationException.
    /// </summary>
    static Translations() {
        // Each line evaluates the key lookup, then the value lookup, then stores the pair; the
        // strings are taken once here, so later changes to whatever Lookup reads do not reach the
        // map.
        Map[EmbeddedStringTable.Lookup(8659)] = EmbeddedStringTable.Lookup(9674);
        Map[EmbeddedStringTable.Lookup(16327)] = EmbeddedStringTable.Lookup(16353);
        Map[EmbeddedStringTable.Lookup(16162)] = EmbeddedStringTable.Lookup(16194);
        // This line and the next store the same value text under two different key lookups, so
        // both keys translate identically; editing one line's value index does not change the
        // other entry.
        Map[EmbeddedStringTable.Lookup(16091)] = EmbeddedStringTable.Lookup(16117);
        Map[EmbeddedStringTable.Lookup(15881)] = EmbeddedStringTable.Lookup(16117);
        Map[EmbeddedStringTable.Lookup(15907)] = EmbeddedStringTable.Lookup(15965);
        Map[EmbeddedStringTable.Lookup(15781)] = EmbeddedStringTable.Lookup(15817);
        Map[EmbeddedStringTable.Lookup(15695)] = EmbeddedStringTable.Lookup(15510);
        Map[EmbeddedStringTable.Lookup(15527)] = EmbeddedStringTable.Lookup(15565);
        // The only composed key in the table: a format string, a prefix and ConstantTable.Get(27)
        // are combined at initialization, so the entry matches only a caller key built to exactly
        // that text, using the constant's value at that moment.
        Map[string.Format(EmbeddedStringTable.Lookup(15440), EmbeddedStringTable.Lookup(15427), ConstantTable.Get(27))] = EmbeddedStringTable.Lookup(15464);
        Map[EmbeddedStringTable.Lookup(13231)] = EmbeddedStringTable.Lookup(13257);
        Map[EmbeddedStringTable.Lookup(12973)] = EmbeddedStringTable.Lookup(13021);
        Map[EmbeddedStringTable.Lookup(12856)] = EmbeddedStringTable.Lookup(12888);
        // The value embeds DateTime.Now.Year, read once when the constructor runs; a process that
        // stays open across a change of year keeps showing the year it started with.
        Map[EmbeddedStringTable.Lookup(12747)] = string.Format(EmbeddedStringTable.Lookup(12798), DateTime.Now.Year);
        Map[EmbeddedStringTable.Lookup(12579)] = EmbeddedStringTable.Lookup(12629);
        Map[EmbeddedStringTable.Lookup(12455)] = EmbeddedStringTable.Lookup(12521);
        Map[EmbeddedStringTable.Lookup(12388)] = EmbeddedStringTable.Lookup(14225);
        Map[EmbeddedStringTable.Lookup(14296)] = EmbeddedStringTable.Lookup(14284);
        Map[EmbeddedStringTable.Lookup(14185)] = EmbeddedStringTable.Lookup(13981);
        Map[EmbeddedStringTable.Lookup(14010)] = EmbeddedStringTable.Lookup(14033);
        Map[EmbeddedStringTable.Lookup(13901)] = EmbeddedStringTable.Lookup(13933);
        Map[EmbeddedStringTable.Lookup(13780)] = EmbeddedStringTable.Lookup(13769);
        Map[EmbeddedStringTable.Lookup(13624)] = EmbeddedStringTable.Lookup(13655);
        Map[EmbeddedStringTable.Lookup(13441)] = EmbeddedStringTable.Lookup(13499);
        Map[EmbeddedStringTable.Lookup(13333)] = EmbeddedStringTable.Lookup(13317);
        Map[EmbeddedStringTable.Lookup(13345)] = EmbeddedStringTable.Lookup(13393);
        // Lines are independent of one another; their order matters only when two produce the same
        // key, where the lower line wins because it is written last.
        Map[EmbeddedStringTable.Lookup(3052)] = EmbeddedStringTable.Lookup(2819);
        Map[EmbeddedStringTable.Lookup(2859)] = EmbeddedStringTable.Lookup(2923);
        Map[EmbeddedStringTable.Lookup(2693)] = EmbeddedStringTable.Lookup(2743);
        Map[EmbeddedStringTable.Lookup(2771)] = EmbeddedStringTable.Lookup(2758);
        Map[EmbeddedStringTable.Lookup(2808)] = EmbeddedStringTable.Lookup(2794);
        Map[EmbeddedStringTable.Lookup(2565)] = EmbeddedStringTable.Lookup(2621);
        Map[EmbeddedStringTable.Lookup(2453)] = EmbeddedStringTable.Lookup(2440);
        Map[EmbeddedStringTable.Lookup(2512)] = EmbeddedStringTable.Lookup(2500);
        Map[EmbeddedStringTable.Lookup(2541)] = EmbeddedStringTable.Lookup(2310);
        Map[EmbeddedStringTable.Lookup(3266)] = EmbeddedStringTable.Lookup(3130);
        Map[EmbeddedStringTable.Lookup(3137)] = EmbeddedStringTable.Lookup(3199);
        Map[EmbeddedStringTable.Lookup(984)] = EmbeddedStringTable.Lookup(882);
        Map[EmbeddedStringTable.Lookup(573)] = EmbeddedStringTable.Lookup(558);
        Map[EmbeddedStringTable.Lookup(493)] = EmbeddedStringTable.Lookup(287);
        Map[EmbeddedStringTable.Lookup(365)] = EmbeddedStringTable.Lookup(133);
        Map[EmbeddedStringTable.Lookup(169)] = EmbeddedStringTable.Lookup(219);
        Map[EmbeddedStringTable.Lookup(29)] = EmbeddedStringTable.Lookup(15);
        Map[EmbeddedStringTable.Lookup(92)] = EmbeddedStringTable.Lookup(79);
        Map[EmbeddedStringTable.Lookup(102)] = EmbeddedStringTable.Lookup(1944);
        Map[EmbeddedStringTable.Lookup(1960)] = EmbeddedStringTable.Lookup(2013);
        Map[EmbeddedStringTable.Lookup(1858)] = EmbeddedStringTable.Lookup(1913);
        Map[EmbeddedStringTable.Lookup(1739)] = EmbeddedStringTable.Lookup(1781);
        Map[EmbeddedStringTable.Lookup(1621)] = EmbeddedStringTable.Lookup(1609);
        Map[EmbeddedStringTable.Lookup(1522)] = EmbeddedStringTable.Lookup(1513);
        Map[EmbeddedStringTable.Lookup(1365)] = EmbeddedStringTable.Lookup(1351);
        Map[EmbeddedStringTable.Lookup(1379)] = EmbeddedStringTable.Lookup(1179);
        Map[EmbeddedStringTable.Lookup(1240)] = EmbeddedStringTable.Lookup(1219);
        Map[EmbeddedStringTable.Lookup(1254)] = EmbeddedStringTable.Lookup(1080);
        Map[EmbeddedStringTable.Lookup(1093)] = EmbeddedStringTable.Lookup(1136);
        Map[EmbeddedStringTable.Lookup(7060)] = EmbeddedStringTable.Lookup(6961);
        Map[EmbeddedStringTable.Lookup(6959)] = EmbeddedStringTable.Lookup(6989);
        Map[EmbeddedStringTable.Lookup(7034)] = EmbeddedStringTable.Lookup(6808);
        Map[EmbeddedStringTable.Lookup(6844)] = EmbeddedStringTable.Lookup(6876);
        Map[EmbeddedStringTable.Lookup(6672)] = EmbeddedStringTable.Lookup(6658);
        Map[EmbeddedStringTable.Lookup(6702)] = EmbeddedStringTable.Lookup(6720);
        Map[EmbeddedStringTable.Lookup(6773)] = EmbeddedStringTable.Lookup(6758);
        Map[EmbeddedStringTable.Lookup(6528)] = EmbeddedStringTable.Lookup(6579);
        Map[EmbeddedStringTable.Lookup(6569)] = EmbeddedStringTable.Lookup(6649);
        Map[EmbeddedStringTable.Lookup(6423)] = EmbeddedStringTable.Lookup(6506);
        Map[EmbeddedStringTable.Lookup(6278)] = EmbeddedStringTable.Lookup(6330);
        Map[EmbeddedStringTable.Lookup(6362)] = EmbeddedStringTable.Lookup(6385);
        Map[EmbeddedStringTable.Lookup(6149)] = EmbeddedStringTable.Lookup(6202);
        Map[EmbeddedStringTable.Lookup(8077)] = EmbeddedStringTable.Lookup(7972);
        Map[EmbeddedStringTable.Lookup(8034)] = EmbeddedStringTable.Lookup(7837);
        Map[EmbeddedStringTable.Lookup(7873)] = EmbeddedStringTable.Lookup(7705);
        Map[EmbeddedStringTable.Lookup(7608)] = EmbeddedStringTable.Lookup(7635);
        Map[EmbeddedStringTable.Lookup(7660)] = EmbeddedStringTable.Lookup(7424);
        Map[EmbeddedStringTable.Lookup(7518)] = EmbeddedStringTable.Lookup(7538);
        Map[EmbeddedStringTable.Lookup(7299)] = EmbeddedStringTable.Lookup(7332);
        Map[EmbeddedStringTable.Lookup(7363)] = EmbeddedStringTable.Lookup(7396);
        Map[EmbeddedStringTable.Lookup(7203)] = EmbeddedStringTable.Lookup(7253);
        Map[EmbeddedStringTable.Lookup(5017)] = EmbeddedStringTable.Lookup(5046);
        Map[EmbeddedStringTable.Lookup(5107)] = EmbeddedStringTable.Lookup(5098);
        Map[EmbeddedStringTable.Lookup(4926)] = EmbeddedStringTable.Lookup(4930);
        Map[EmbeddedStringTable.Lookup(4737)] = EmbeddedStringTable.Lookup(4793);
        Map[EmbeddedStringTable.Lookup(4815)] = EmbeddedStringTable.Lookup(4836);
        Map[EmbeddedStringTable.Lookup(4664)] = EmbeddedStringTable.Lookup(4655);
        Map[EmbeddedStringTable.Lookup(4481)] = EmbeddedStringTable.Lookup(4538);
        Map[EmbeddedStringTable.Lookup(4564)] = EmbeddedStringTable.Lookup(4594);
        Map[EmbeddedStringTable.Lookup(4355)] = EmbeddedStringTable.Lookup(4391);
        Map[EmbeddedStringTable.Lookup(4454)] = EmbeddedStringTable.Lookup(4237);
        // The value is formatted once with ConstantTable.Get(28), so the stored text is fixed to
        // that constant's value at initialization; a later Get call with args treats this already
        // formatted text as its format string.
        Map[EmbeddedStringTable.Lookup(4295)] = string.Format(EmbeddedStringTable.Lookup(4322), ConstantTable.Get(28));
        Map[EmbeddedStringTable.Lookup(4123)] = EmbeddedStringTable.Lookup(4134);
        Map[EmbeddedStringTable.Lookup(6139)] = EmbeddedStringTable.Lookup(5900);
        Map[EmbeddedStringTable.Lookup(6005)] = EmbeddedStringTable.Lookup(5998);
        Map[EmbeddedStringTable.Lookup(5718)] = EmbeddedStringTable.Lookup(5759);
        Map[EmbeddedStringTable.Lookup(5424)] = EmbeddedStringTable.Lookup(5459);
        Map[EmbeddedStringTable.Lookup(5295)] = EmbeddedStringTable.Lookup(5342);
        Map[EmbeddedStringTable.Lookup(5174)] = EmbeddedStringTable.Lookup(5167);
        // Every value stored here can reach string.Format through the args overloads, so a literal
        // brace in a value has to appear doubled to survive formatting, while Get without args
        // returns it as written.
        Map[EmbeddedStringTable.Lookup(60407)] = EmbeddedStringTable.Lookup(60178);
        Map[EmbeddedStringTable.Lookup(60054)] = EmbeddedStringTable.Lookup(60047);
        Map[EmbeddedStringTable.Lookup(60137)] = EmbeddedStringTable.Lookup(59919);
        Map[EmbeddedStringTable.Lookup(59834)] = EmbeddedStringTable.Lookup(59871);
        Map[EmbeddedStringTable.Lookup(59715)] = EmbeddedStringTable.Lookup(59751);
        Map[EmbeddedStringTable.Lookup(61422)] = EmbeddedStringTable.Lookup(61248);
        Map[EmbeddedStringTable.Lookup(61169)] = EmbeddedStringTable.Lookup(60947);
        Map[EmbeddedStringTable.Lookup(60802)] = EmbeddedStringTable.Lookup(60884);
        Map[EmbeddedStringTable.Lookup(60713)] = EmbeddedStringTable.Lookup(60747);
        Map[EmbeddedStringTable.Lookup(60597)] = EmbeddedStringTable.Lookup(60451);
        Map[EmbeddedStringTable.Lookup(58695)] = EmbeddedStringTable.Lookup(58524);
        Map[EmbeddedStringTable.Lookup(64398)] = EmbeddedStringTable.Lookup(64430);
        Map[EmbeddedStringTable.Lookup(64261)] = EmbeddedStringTable.Lookup(64289);
        Map[EmbeddedStringTable.Lookup(64335)] = EmbeddedStringTable.Lookup(64144);
        Map[EmbeddedStringTable.Lookup(64248)] = EmbeddedStringTable.Lookup(64021);
        Map[EmbeddedStringTable.Lookup(63888)] = EmbeddedStringTable.Lookup(63969);
        Map[EmbeddedStringTable.Lookup(63827)] = EmbeddedStringTable.Lookup(63840);
        Map[EmbeddedStringTable.Lookup(63716)] = EmbeddedStringTable.Lookup(63503);
        Map[EmbeddedStringTable.Lookup(65502)] = EmbeddedStringTable.Lookup(65506);
        Map[EmbeddedStringTable.Lookup(65327)] = EmbeddedStringTable.Lookup(65352);
        Map[EmbeddedStringTable.Lookup(65184)] = EmbeddedStringTable.Lookup(65243);
        Map[EmbeddedStringTable.Lookup(65278)] = EmbeddedStringTable.Lookup(65107);
        Map[EmbeddedStringTable.Lookup(64964)] = EmbeddedStringTable.Lookup(65016);
        Map[EmbeddedStringTable.Lookup(64774)] = EmbeddedStringTable.Lookup(64835);
        Map[EmbeddedStringTable.Lookup(64669)] = EmbeddedStringTable.Lookup(64726);
        Map[EmbeddedStringTable.Lookup(64540)] = EmbeddedStringTable.Lookup(64574);
        Map[EmbeddedStringTable.Lookup(64613)] = EmbeddedStringTable.Lookup(62351);
        Map[EmbeddedStringTable.Lookup(62459)] = EmbeddedStringTable.Lookup(62227);
        Map[EmbeddedStringTable.Lookup(62300)] = EmbeddedStringTable.Lookup(62108);
        Map[EmbeddedStringTable.Lookup(62138)] = EmbeddedStringTable.Lookup(62204);
        Map[EmbeddedStringTable.Lookup(62009)] = EmbeddedStringTable.Lookup(62027);
        Map[EmbeddedStringTable.Lookup(61829)] = EmbeddedStringTable.Lookup(61890);
        Map[EmbeddedStringTable.Lookup(61926)] = EmbeddedStringTable.Lookup(61728);
        Map[EmbeddedStringTable.Lookup(61794)] = EmbeddedStringTable.Lookup(61568);
        Map[EmbeddedStringTable.Lookup(61606)] = EmbeddedStringTable.Lookup(61654);
        Map[EmbeddedStringTable.Lookup(61445)] = EmbeddedStringTable.Lookup(61498);
        Map[EmbeddedStringTable.Lookup(61553)] = EmbeddedStringTable.Lookup(63382);
        Map[EmbeddedStringTable.Lookup(63240)] = EmbeddedStringTable.Lookup(63293);
        Map[EmbeddedStringTable.Lookup(63318)] = EmbeddedStringTable.Lookup(63306);
        Map[EmbeddedStringTable.Lookup(63128)] = EmbeddedStringTable.Lookup(63162);
        Map[EmbeddedStringTable.Lookup(63005)] = EmbeddedStringTable.Lookup(62991);
        Map[EmbeddedStringTable.Lookup(63084)] = EmbeddedStringTable.Lookup(62907);
        Map[EmbeddedStringTable.Lookup(62783)] = EmbeddedStringTable.Lookup(62805);
        Map[EmbeddedStringTable.Lookup(62829)] = EmbeddedStringTable.Lookup(62640);
        Map[EmbeddedStringTable.Lookup(62713)] = EmbeddedStringTable.Lookup(62468);
        Map[EmbeddedStringTable.Lookup(62529)] = EmbeddedStringTable.Lookup(62573);
        // Keys are compared ordinally, so each key here must match the caller's text exactly,
        // including case and surrounding spaces, or the lookup falls back to the key itself.
        Map[EmbeddedStringTable.Lookup(52141)] = EmbeddedStringTable.Lookup(52219);
        Map[EmbeddedStringTable.Lookup(52028)] = EmbeddedStringTable.Lookup(52054);
        Map[EmbeddedStringTable.Lookup(51861)] = EmbeddedStringTable.Lookup(51845);
        Map[EmbeddedStringTable.Lookup(51930)] = EmbeddedStringTable.Lookup(51966);
        Map[EmbeddedStringTable.Lookup(51748)] = EmbeddedStringTable.Lookup(51796);
        Map[EmbeddedStringTable.Lookup(51817)] = EmbeddedStringTable.Lookup(51613);
        Map[EmbeddedStringTable.Lookup(51660)] = EmbeddedStringTable.Lookup(51691);
        Map[EmbeddedStringTable.Lookup(51570)] = EmbeddedStringTable.Lookup(51554);
        Map[EmbeddedStringTable.Lookup(51401)] = EmbeddedStringTable.Lookup(51439);
        Map[EmbeddedStringTable.Lookup(51317)] = EmbeddedStringTable.Lookup(53146);
        Map[EmbeddedStringTable.Lookup(53154)] = EmbeddedStringTable.Lookup(53233);
        Map[EmbeddedStringTable.Lookup(53024)] = EmbeddedStringTable.Lookup(53065);
        Map[EmbeddedStringTable.Lookup(52883)] = EmbeddedStringTable.Lookup(52913);
        Map[EmbeddedStringTable.Lookup(52954)] = EmbeddedStringTable.Lookup(52986);
        Map[EmbeddedStringTable.Lookup(52973)] = EmbeddedStringTable.Lookup(52748);
        Map[EmbeddedStringTable.Lookup(52775)] = EmbeddedStringTable.Lookup(52825);
        Map[EmbeddedStringTable.Lookup(52617)] = EmbeddedStringTable.Lookup(52640);
        Map[EmbeddedStringTable.Lookup(52685)] = EmbeddedStringTable.Lookup(52512);
        Map[EmbeddedStringTable.Lookup(52605)] = EmbeddedStringTable.Lookup(52359);
        Map[EmbeddedStringTable.Lookup(52423)] = EmbeddedStringTable.Lookup(52451);
        Map[EmbeddedStringTable.Lookup(52308)] = EmbeddedStringTable.Lookup(52323);
        // Only plain key/value pairs follow from here on; none of the remaining lines composes or
        // formats text, so each entry's content is exactly what its two lookups return.
        Map[EmbeddedStringTable.Lookup(50131)] = EmbeddedStringTable.Lookup(50126);
        Map[EmbeddedStringTable.Lookup(49998)] = EmbeddedStringTable.Lookup(49809);
        Map[EmbeddedStringTable.Lookup(49870)] = EmbeddedStringTable.Lookup(49688);
        Map[EmbeddedStringTable.Lookup(49731)] = EmbeddedStringTable.Lookup(49773);
        Map[EmbeddedStringTable.Lookup(49582)] = EmbeddedStringTable.Lookup(49606);
        Map[EmbeddedStringTable.Lookup(49535)] = EmbeddedStringTable.Lookup(49323);
        Map[EmbeddedStringTable.Lookup(49157)] = EmbeddedStringTable.Lookup(49205);
        Map[EmbeddedStringTable.Lookup(49233)] = EmbeddedStringTable.Lookup(49279);
        Map[EmbeddedStringTable.Lookup(51157)] = EmbeddedStringTable.Lookup(51180);
        Map[EmbeddedStringTable.Lookup(50977)] = EmbeddedStringTable.Lookup(51060);
        Map[EmbeddedStringTable.Lookup(50834)] = EmbeddedStringTable.Lookup(50872);
        Map[EmbeddedStringTable.Lookup(50887)] = EmbeddedStringTable.Lookup(50709);
        Map[EmbeddedStringTable.Lookup(50769)] = EmbeddedStringTable.Lookup(50814);
        Map[EmbeddedStringTable.Lookup(50645)] = EmbeddedStringTable.Lookup(50656);
        Map[EmbeddedStringTable.Lookup(50473)] = EmbeddedStringTable.Lookup(50510);
        Map[EmbeddedStringTable.Lookup(50389)] = EmbeddedStringTable.Lookup(50185);
        Map[EmbeddedStringTable.Lookup(50301)] = EmbeddedStringTable.Lookup(56192);
        Map[EmbeddedStringTable.Lookup(56287)] = EmbeddedStringTable.Lookup(56068);
        Map[EmbeddedStringTable.Lookup(56191)] = EmbeddedStringTable.Lookup(55939);
        Map[EmbeddedStringTable.Lookup(55978)] = EmbeddedStringTable.Lookup(56001);
        Map[EmbeddedStringTable.Lookup(55820)] = EmbeddedStringTable.Lookup(55929);
        Map[EmbeddedStringTable.Lookup(55782)] = EmbeddedStringTable.Lookup(55556);
        Map[EmbeddedStringTable.Lookup(55674)] = EmbeddedStringTable.Lookup(55434);
        Map[EmbeddedStringTable.Lookup(55524)] = EmbeddedStringTable.Lookup(55380);
        Map[EmbeddedStringTable.Lookup(57267)] = EmbeddedStringTable.Lookup(57282);
        Map[EmbeddedStringTable.Lookup(57179)] = EmbeddedStringTable.Lookup(57197);
        Map[EmbeddedStringTable.Lookup(57033)] = EmbeddedStringTable.Lookup(56855);
        Map[EmbeddedStringTable.Lookup(56927)] = EmbeddedStringTable.Lookup(56943);
        Map[EmbeddedStringTable.Lookup(56829)] = EmbeddedStringTable.Lookup(56625);
        Map[EmbeddedStringTable.Lookup(56473)] = EmbeddedStringTable.Lookup(56529);
        Map[EmbeddedStringTable.Lookup(56327)] = EmbeddedStringTable.Lookup(56408);
        // Since Map is never written after initialization, a line added anywhere in this
        // constructor takes effect only from the next process start, and nothing can add or change
        // a translation while the application runs.
        Map[EmbeddedStringTable.Lookup(54147)] = EmbeddedStringTable.Lookup(54214);
        Map[EmbeddedStringTable.Lookup(54049)] = EmbeddedStringTable.Lookup(54091);
        Map[EmbeddedStringTable.Lookup(53984)] = EmbeddedStringTable.Lookup(53770);
        Map[EmbeddedStringTable.Lookup(53830)] = EmbeddedStringTable.Lookup(53675);
        Map[EmbeddedStringTable.Lookup(53525)] = EmbeddedStringTable.Lookup(53519);
        Map[EmbeddedStringTable.Lookup(53546)] = EmbeddedStringTable.Lookup(53630);
        Map[EmbeddedStringTable.Lookup(53468)] = EmbeddedStringTable.Lookup(53500);
        Map[EmbeddedStringTable.Lookup(53364)] = EmbeddedStringTable.Lookup(53355);
        Map[EmbeddedStringTable.Lookup(55242)] = EmbeddedStringTable.Lookup(55291);
        Map[EmbeddedStringTable.Lookup(55132)] = EmbeddedStringTable.Lookup(55139);
        Map[EmbeddedStringTable.Lookup(54659)] = EmbeddedStringTable.Lookup(54743);
        Map[EmbeddedStringTable.Lookup(54539)] = EmbeddedStringTable.Lookup(54560);
        Map[EmbeddedStringTable.Lookup(54276)] = EmbeddedStringTable.Lookup(54307);
        Map[EmbeddedStringTable.Lookup(54385)] = EmbeddedStringTable.Lookup(43909);
        Map[EmbeddedStringTable.Lookup(44031)] = EmbeddedStringTable.Lookup(43781);
        Map[EmbeddedStringTable.Lookup(43604)] = EmbeddedStringTable.Lookup(43639);
        Map[EmbeddedStringTable.Lookup(43269)] = EmbeddedStringTable.Lookup(43345);
        Map[EmbeddedStringTable.Lookup(43050)] = EmbeddedStringTable.Lookup(43125);
        Map[EmbeddedStringTable.Lookup(44941)] = EmbeddedStringTable.Lookup(44974);
        Map[EmbeddedStringTable.Lookup(45006)] = EmbeddedStringTable.Lookup(44886);
        Map[EmbeddedStringTable.Lookup(44873)] = EmbeddedStringTable.Lookup(44683);
        Map[EmbeddedStringTable.Lookup(44760)] = EmbeddedStringTable.Lookup(44788);
        Map[EmbeddedStringTable.Lookup(44656)] = EmbeddedStringTable.Lookup(44447);
        Map[EmbeddedStringTable.Lookup(44525)] = EmbeddedStringTable.Lookup(44357);
        Map[EmbeddedStringTable.Lookup(44177)] = EmbeddedStringTable.Lookup(44215);
        Map[EmbeddedStringTable.Lookup(44248)] = EmbeddedStringTable.Lookup(44042);
        Map[EmbeddedStringTable.Lookup(44100)] = EmbeddedStringTable.Lookup(44129);
        // A value that is an empty string still counts as a hit: TryGetValue succeeds and Get
        // returns the empty text rather than falling back to the key.
        Map[EmbeddedStringTable.Lookup(41904)] = EmbeddedStringTable.Lookup(41898);
        Map[EmbeddedStringTable.Lookup(41961)] = EmbeddedStringTable.Lookup(41780);
        Map[EmbeddedStringTable.Lookup(41821)] = EmbeddedStringTable.Lookup(41852);
        Map[EmbeddedStringTable.Lookup(41611)] = EmbeddedStringTable.Lookup(41634);
        Map[EmbeddedStringTable.Lookup(41524)] = EmbeddedStringTable.Lookup(41553);
        Map[EmbeddedStringTable.Lookup(41357)] = EmbeddedStringTable.Lookup(41405);
        Map[EmbeddedStringTable.Lookup(41464)] = EmbeddedStringTable.Lookup(41448);
        Map[EmbeddedStringTable.Lookup(41326)] = EmbeddedStringTable.Lookup(41095);
        Map[EmbeddedStringTable.Lookup(42898)] = EmbeddedStringTable.Lookup(42909);
        Map[EmbeddedStringTable.Lookup(42998)] = EmbeddedStringTable.Lookup(42773);
        Map[EmbeddedStringTable.Lookup(42827)] = EmbeddedStringTable.Lookup(42857);
        Map[EmbeddedStringTable.Lookup(42586)] = EmbeddedStringTable.Lookup(42568);
        Map[EmbeddedStringTable.Lookup(42370)] = EmbeddedStringTable.Lookup(42430);
        Map[EmbeddedStringTable.Lookup(42438)] = EmbeddedStringTable.Lookup(42492);
        Map[EmbeddedStringTable.Lookup(42257)] = EmbeddedStringTable.Lookup(42164);
        Map[EmbeddedStringTable.Lookup(42004)] = EmbeddedStringTable.Lookup(42050);
        // The interface overloads find an entry only if its key text equals their composed key
        // exactly; plain keys like the ones on these lines are reached through Get(string).
        Map[EmbeddedStringTable.Lookup(48056)] = EmbeddedStringTable.Lookup(48092);
        Map[EmbeddedStringTable.Lookup(47996)] = EmbeddedStringTable.Lookup(47749);
        Map[EmbeddedStringTable.Lookup(47831)] = EmbeddedStringTable.Lookup(47618);
        Map[EmbeddedStringTable.Lookup(47736)] = EmbeddedStringTable.Lookup(47497);
        Map[EmbeddedStringTable.Lookup(47379)] = EmbeddedStringTable.Lookup(47445);
        Map[EmbeddedStringTable.Lookup(47462)] = EmbeddedStringTable.Lookup(47254);
        Map[EmbeddedStringTable.Lookup(47284)] = EmbeddedStringTable.Lookup(47325);
        Map[EmbeddedStringTable.Lookup(47112)] = EmbeddedStringTable.Lookup(47148);
        Map[EmbeddedStringTable.Lookup(47172)] = EmbeddedStringTable.Lookup(47210);
        Map[EmbeddedStringTable.Lookup(49032)] = EmbeddedStringTable.Lookup(49060);
        Map[EmbeddedStringTable.Lookup(49123)] = EmbeddedStringTable.Lookup(49132);
        Map[EmbeddedStringTable.Lookup(48926)] = EmbeddedStringTable.Lookup(48934);
        Map[EmbeddedStringTable.Lookup(48778)] = EmbeddedStringTable.Lookup(48848);
        Map[EmbeddedStringTable.Lookup(48674)] = EmbeddedStringTable.Lookup(48714);
        Map[EmbeddedStringTable.Lookup(48514)] = EmbeddedStringTable.Lookup(48604);
        Map[EmbeddedStringTable.Lookup(48404)] = EmbeddedStringTable.Lookup(48424);
        Map[EmbeddedStringTable.Lookup(48510)] = EmbeddedStringTable.Lookup(48287);
        Map[EmbeddedStringTable.Lookup(48372)] = EmbeddedStringTable.Lookup(48155);
        Map[EmbeddedStringTable.Lookup(48202)] = EmbeddedStringTable.Lookup(46003);
        Map[EmbeddedStringTable.Lookup(46057)] = EmbeddedStringTable.Lookup(45844);
        Map[EmbeddedStringTable.Lookup(45911)] = EmbeddedStringTable.Lookup(45903);
        Map[EmbeddedStringTable.Lookup(45570)] = EmbeddedStringTable.Lookup(45628);
        Map[EmbeddedStringTable.Lookup(45689)] = EmbeddedStringTable.Lookup(45672);
        Map[EmbeddedStringTable.Lookup(45393)] = EmbeddedStringTable.Lookup(45390);
        Map[EmbeddedStringTable.Lookup(45242)] = EmbeddedStringTable.Lookup(45225);
        Map[EmbeddedStringTable.Lookup(45077)] = EmbeddedStringTable.Lookup(45107);
        Map[EmbeddedStringTable.Lookup(46731)] = EmbeddedStringTable.Lookup(46774);
        Map[EmbeddedStringTable.Lookup(46507)] = EmbeddedStringTable.Lookup(46579);
        Map[EmbeddedStringTable.Lookup(46450)] = EmbeddedStringTable.Lookup(46240);
        Map[EmbeddedStringTable.Lookup(46095)] = EmbeddedStringTable.Lookup(46127);
        // All table lookups in this constructor run inside one type initialization, so their cost
        // is paid on the first Translations call, which may come from markup through
        // MessagesExtension.
        Map[EmbeddedStringTable.Lookup(35726)] = EmbeddedStringTable.Lookup(35773);
        Map[EmbeddedStringTable.Lookup(35590)] = EmbeddedStringTable.Lookup(35686);
        Map[EmbeddedStringTable.Lookup(35544)] = EmbeddedStringTable.Lookup(35577);
        Map[EmbeddedStringTable.Lookup(35339)] = EmbeddedStringTable.Lookup(35367);
        Map[EmbeddedStringTable.Lookup(34825)] = EmbeddedStringTable.Lookup(34857);
        Map[EmbeddedStringTable.Lookup(34920)] = EmbeddedStringTable.Lookup(36789);
        Map[EmbeddedStringTable.Lookup(36633)] = EmbeddedStringTable.Lookup(36662);
        Map[EmbeddedStringTable.Lookup(36505)] = EmbeddedStringTable.Lookup(36538);
        Map[EmbeddedStringTable.Lookup(36576)] = EmbeddedStringTable.Lookup(36356);
        Map[EmbeddedStringTable.Lookup(36399)] = EmbeddedStringTable.Lookup(36421);
        Map[EmbeddedStringTable.Lookup(36271)] = EmbeddedStringTable.Lookup(36293);
        Map[EmbeddedStringTable.Lookup(36159)] = EmbeddedStringTable.Lookup(35896);
        Map[EmbeddedStringTable.Lookup(33715)] = EmbeddedStringTable.Lookup(33731);
        Map[EmbeddedStringTable.Lookup(33769)] = EmbeddedStringTable.Lookup(33548);
        Map[EmbeddedStringTable.Lookup(33601)] = EmbeddedStringTable.Lookup(33654);
        // The last write; once the constructor returns, Map holds its final content and is only
        // read from then on.
        Map[EmbeddedStringTable.Lookup(33474)] = EmbeddedStringTable.Lookup(33521);
    }
}
