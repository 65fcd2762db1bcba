/// <summary>
/// Exposes two static Hashtable fields shared within the assembly; both stay null until assigned.
/// </summary>
internal class SharedTables {
    internal static System.Collections.Hashtable Entries;
    internal static System.Collections.Hashtable Aliases;
}
