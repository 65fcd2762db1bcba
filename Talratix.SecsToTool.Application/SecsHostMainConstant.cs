/// <summary>
/// EventReportTypes starts null, so it must be assigned before any lookup or it will throw.
/// </summary>
internal class SecsHostMainConstant
{
    //Hashtable for define type of Event Report
    internal static System.Collections.Hashtable EventReportTypes = null;
}
