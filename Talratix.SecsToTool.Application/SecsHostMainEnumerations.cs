/*
 * Enumerates the kinds of secondary and primary events carried by the event argument classes, plus
 * two-way choices for linking event reports and for defining reports. Explicit values run from 0
 * to 11 in SecondaryEventType and from 0 to 7 in PrimaryEventType.
 */
namespace Talratix.SecsToTool.Application {
    /// <summary>
    /// Secondary event type.
    /// </summary>
    public enum SecondaryEventType
    {
        AreYouThereReply = 0,
        EquipmentStatusVariablesReply = 1,
        EquipmentStatusVariableNamelistReply = 2,
        EstablishCommunicationReply = 3,
        RequestOfflineReply = 4,
        RequestOnlineReply = 5,
        EquipmentConstantListReply = 6,
        NewEquipmentConstantReply = 7,
        DateTimeReply = 8,
        RemoteCommandReply = 9,
        EquipmentConstantNamelistReply = 10,
        DateTimeSetReply = 11,
        /// <summary>
        /// From here on, values are implicit and continue from 11, so this member is 12 and
        /// CurrentEPPDReply is 27; inserting a member shifts every later value.
        /// </summary>
        DeleteAllReportsReply,
        DefineReportsReply,
        UnlinkEventReportsReply,
        LinkEventReportsReply,
        EnableEventReportReply,
        DisableEventReportReply,
        HostCommandReply,
        EnableAlarmReportReply,
        DisableAlarmReportReply,
        ListAlarmsReply,
        ListEnabledAlarmsReply,
        EventReportReply,
        ProcessProgramSendReply,
        ProcessProgramDataReply,
        ProcessProgramDeleteAck,
        CurrentEPPDReply
    }

    /// <summary>
    /// Primary event type.
    /// </summary>
    public enum PrimaryEventType
    {
        Connected = 0,
        Disconnected = 1,
        AreYouThereRequest = 2,
        EstablishCommunicationRequest = 3,
        DateTimeRequest = 4,
        AlarmSet = 5,
        AlarmCleared = 6,
        EventReport = 7
    }

    /// <summary>
    /// Link event report type.
    /// </summary>
    public enum LinkEventReportType
    {
        /// <summary>
        /// Implicit values make UnlinkEventReports 0 and LinkEventReports 1.
        /// </summary>
        UnlinkEventReports,
        LinkEventReports
    }

    /// <summary>
    /// Define report type.
    /// </summary>
    public enum DefineReportType
    {
        /// <summary>
        /// Implicit values make DeleteReports 0 and DefineReports 1.
        /// </summary>
        DeleteReports,
        DefineReports
    }

}
