/*
 * Drives each host request through a Link to the scripted equipment and checks both sides of the
 * exchange: the primary body the equipment received, read back as hex text by WaitReceived, and
 * the decoded secondary raised to the host, read by WaitSecondary. Each test passes a table of
 * "reply SxFy body" lines that the equipment answers with. L, U4, A and B build the hex text for
 * those bodies and for the expected primaries. Model names such as MaxPressure, LotStarted or
 * DoorOpen go out as numeric ids and come back decoded to names. ErrorTests covers the T3 timeout,
 * a send with no connection and names the model lacks.
 */
using System;
using System.Threading;
using System.Xml;
using Talratix.SecsToTool.Application;
using Talratix.SecsToTool.Common;
using Xunit;
using static Talratix.SecsToTool.Tests.Support;

namespace Talratix.SecsToTool.Tests
{
    /// <summary>
    /// Each request's primary as the equipment receives it, and its decoded reply.
    /// </summary>
    public class HostRequestTests
    {
        /// <summary>
        /// Builds a list item with one child per name, each named but with no value yet; callers
        /// set Value where the request needs one, as the constant update does with 250.
        /// </summary>
        private static SECsItem Names(params string[] names)
        {
            SECsItem list = new SECsItem();
            foreach (string name in names)
            {
                list.Add(name);
            }
            return list;
        }

        [Fact]
        public void EquipmentConstantsAreListedUpdatedAndNamed()
        {
            // The S2F13 reply carries a raw 0 for one constant. The S2F29 reply describes constant
            // id 10 as MaxPressure with minimum 0, maximum 500, default 100 and units Pa.
            string table = "reply S2F13 " + L(1) + " " + U4(0) + "\n"
                + "reply S2F15 " + B(0) + "\n"
                + "reply S2F29 " + L(1) + " " + L(6) + " " + U4(10) + " " + A("MaxPressure") + " " + A("0") + " " + A("500") + " " + A("100") + " " + A("Pa");
            using (Link link = new Link(table))
            {
                link.Host.EquipmentConstantListRequest();
                // The raw 0 does not come back as a number: through the model it becomes the text
                // Unlimited, under the name MaxPressure.
                Assert.Equal("Unlimited", link.WaitSecondary(SecondaryEventType.EquipmentConstantListReply).Outputs.DataItem["Ln"]["MaxPressure"].Value);
                // With no names the request still lists id 10, the same body the named form sends
                // below, so the no-argument form is filled from the model's constants.
                Assert.Equal(L(1) + " " + U4(10), link.WaitReceived("S2F13 W"));
                link.Host.EquipmentConstantListRequest(Names("MaxPressure"));
                Assert.Equal("Unlimited", link.WaitSecondary(SecondaryEventType.EquipmentConstantListReply).Outputs.DataItem["Ln"]["MaxPressure"].Value);
                Assert.Equal(L(1) + " " + U4(10), link.WaitReceived("S2F13 W"));

                SECsItem update = Names("MaxPressure");
                // Setting the child's value turns the name list into name/value pairs, so 250 goes
                // out as a U4 next to id 10.
                update[0].Value = "250";
                link.Host.EquipmentConstantUpdate(update);
                // EAC is read back as a byte, so the expected value is cast to byte; a plain int 0
                // would not equal the boxed byte.
                Assert.Equal((byte)0, link.WaitSecondary(SecondaryEventType.NewEquipmentConstantReply).Outputs.DataItem["EAC"].Value);
                Assert.Equal(L(1) + " " + L(2) + " " + U4(10) + " " + U4(250), link.WaitReceived("S2F15 W"));

                link.Host.EquipmentConstantNamelist();
                // Each namelist entry is a list whose fields are read by name rather than by
                // position.
                SECsItem entry = link.WaitSecondary(SecondaryEventType.EquipmentConstantNamelistReply).Outputs.DataItem["Ln"][0];
                Assert.Equal("MaxPressure", entry["ECNAME"].Value);
                Assert.Equal("500", entry["ECMAX"].Value);
                Assert.Equal("Pa", entry["UNITS"].Value);
                Assert.Equal(L(1) + " " + U4(10), link.WaitReceived("S2F29 W"));
                // Naming the constant produces the same request body as the no-argument call
                // above.
                link.Host.EquipmentConstantNamelist(Names("MaxPressure"));
                link.WaitSecondary(SecondaryEventType.EquipmentConstantNamelistReply);
                Assert.Equal(L(1) + " " + U4(10), link.WaitReceived("S2F29 W"));
            }
        }

        [Fact]
        public void TheClockIsReadAndSetInEitherTimeFormat()
        {
            // The S2F17 reply returns a 16-digit time string, which the host passes through as
            // text without decoding it.
            string table = "reply S2F17 " + A("2026121312000000") + "\nreply S2F31 " + B(0);
            DateTime time = new DateTime(2026, 12, 13, 14, 15, 16);
            using (Link link = new Link(table))
            {
                link.Host.DateTimeRequest();
                Assert.Equal("2026121312000000", link.WaitSecondary(SecondaryEventType.DateTimeReply).Outputs.DataItem["TIME"].Value);
                // S2F17 has no body, so the equipment records an empty string.
                Assert.Equal("", link.WaitReceived("S2F17 W"));

                link.Host.DateTimeSetRequest(time);
                Assert.Equal((byte)0, link.WaitSecondary(SecondaryEventType.DateTimeSetReply).Outputs.DataItem["TIACK"].Value);
                // Worked case: 2026-12-13 14:15:16 becomes year, month, day, hour, minute and
                // second, followed by 00 for the hundredths, giving 16 digits.
                Assert.Equal(A("2026121314151600"), link.WaitReceived("S2F31 W"));
                link.Host.DateTimeSetRequest();
                link.WaitSecondary(SecondaryEventType.DateTimeSetReply);
                // Without an argument the host sends its current clock, which the test cannot
                // predict, so only the opening bytes of the item are compared.
                Assert.StartsWith("41 10 ", link.WaitReceived("S2F31 W"));
            }
            // This second link edits the model's Clock element so that its timeFormat is
            // yymmddhhmmss before the link starts.
            using (Link link = new Link(table, delegate(XmlDocument d) { Set(d, "Clock", "timeFormat", "yymmddhhmmss"); }, true))
            {
                link.Host.DateTimeSetRequest(time);
                link.WaitSecondary(SecondaryEventType.DateTimeSetReply);
                // In the short format the same time becomes 261213141516: a two-digit year and no
                // hundredths, 12 characters.
                Assert.Equal(A("261213141516"), link.WaitReceived("S2F31 W"));
                link.Host.DateTimeSetRequest();
                link.WaitSecondary(SecondaryEventType.DateTimeSetReply);
                // The header differs from the one above because the current time now goes out as
                // shorter text.
                Assert.StartsWith("41 0C ", link.WaitReceived("S2F31 W"));
            }
        }

        [Fact]
        public void RemoteAndHostCommandsGoOutUnderTheirModelNames()
        {
            // The S2F41 reply is an acknowledge of 0 followed by an empty parameter list.
            string table = "reply S2F21 " + B(0) + "\nreply S2F41 " + L(2) + " " + B(0) + " " + L(0);
            using (Link link = new Link(table))
            {
                link.Host.RemoteCommand("Start");
                Assert.Equal((byte)0, link.WaitSecondary(SecondaryEventType.RemoteCommandReply).Outputs.DataItem["CMDA"].Value);
                // The model name Start goes out as the equipment's command text START.
                Assert.Equal(A("START"), link.WaitReceived("S2F21 W"));

                // The parameter list comes from the model's entry for the command: each parameter
                // carries its host-side name, the tag sent on the wire and its SECS format.
                SECsItem parameters = link.Host.QueryHostCommandParameters("SelectRecipe");
                Assert.Equal("Recipe", parameters[0].Name);
                Assert.Equal("PPID", parameters[0].Tag);
                Assert.Equal(SECsFormat.ASCII, parameters[0].Format);
                parameters[0].Value = "R1";
                link.Host.HostCommand("SelectRecipe", parameters);
                Assert.Equal((byte)0, link.WaitSecondary(SecondaryEventType.HostCommandReply).Outputs.DataItem["Ln"]["HACK"].Value);
                // SelectRecipe is sent as PP-SELECT, and each parameter goes out as a tag/value
                // pair, here PPID with R1.
                Assert.Equal(L(2) + " " + A("PP-SELECT") + " " + L(1) + " " + L(2) + " " + A("PPID") + " " + A("R1"), link.WaitReceived("S2F41 W"));

                // A null value is not dropped: the parameter still goes out, as an empty ASCII
                // item.
                parameters[0].Value = null;
                link.Host.HostCommand("SelectRecipe", parameters);
                link.WaitSecondary(SecondaryEventType.HostCommandReply);
                Assert.Equal(L(2) + " " + A("PP-SELECT") + " " + L(1) + " " + L(2) + " " + A("PPID") + " " + A(""), link.WaitReceived("S2F41 W"));
            }
        }

        [Fact]
        public void ReportsAreDefinedLinkedAndEnabled()
        {
            string table = "reply S2F33 " + B(0) + "\nreply S2F35 " + B(0) + "\nreply S2F37 " + B(0);
            using (Link link = new Link(table))
            {
                // DefineReports sends the model's reports: data id 100, then report 100 with
                // variable ids 1 and 20.
                link.Host.DefineReports(DefineReportType.DefineReports);
                Assert.Equal((byte)0, link.WaitSecondary(SecondaryEventType.DefineReportsReply).Outputs.DataItem["DRACK"].Value);
                Assert.Equal(L(2) + " " + U4(100) + " " + L(1) + " " + L(2) + " " + U4(100) + " " + L(2) + " " + U4(1) + " " + U4(20), link.WaitReceived("S2F33 W"));
                // Each request in this test takes the next data id in turn: 100, 101, 102, 103.
                // Deleting sends data id 101 with an empty report list, and its reply raises
                // DeleteAllReportsReply rather than DefineReportsReply.
                link.Host.DefineReports(DefineReportType.DeleteReports);
                link.WaitSecondary(SecondaryEventType.DeleteAllReportsReply);
                Assert.Equal(L(2) + " " + U4(101) + " " + L(0), link.WaitReceived("S2F33 W"));

                link.Host.LinkEventReport(LinkEventReportType.LinkEventReports);
                SECsMessage linked = link.WaitSecondary(SecondaryEventType.LinkEventReportsReply).Outputs;
                // The link reply is checked to be function 36 before its acknowledge is read.
                Assert.Equal(36, linked.Function);
                Assert.Equal((byte)0, linked.DataItem["LRACK"].Value);
                // Linking sends event 200 with report 100; unlinking sends the same event with an
                // empty report list.
                Assert.Equal(L(2) + " " + U4(102) + " " + L(1) + " " + L(2) + " " + U4(200) + " " + L(1) + " " + U4(100), link.WaitReceived("S2F35 W"));
                link.Host.LinkEventReport(LinkEventReportType.UnlinkEventReports);
                link.WaitSecondary(SecondaryEventType.UnlinkEventReportsReply);
                Assert.Equal(L(2) + " " + U4(103) + " " + L(1) + " " + L(2) + " " + U4(200) + " " + L(0), link.WaitReceived("S2F35 W"));

                link.Host.EnableEventReport(true);
                Assert.Equal((byte)0, link.WaitSecondary(SecondaryEventType.EnableEventReportReply).Outputs.DataItem["ERACK"].Value);
                // With no names the event list goes out empty. The only byte that differs between
                // enabling and disabling is the flag that follows the true or false argument.
                Assert.Equal(L(2) + " 25 01 01 " + L(0), link.WaitReceived("S2F37 W"));
                link.Host.EnableEventReport(Names("LotStarted"), false);
                link.WaitSecondary(SecondaryEventType.DisableEventReportReply);
                // Naming LotStarted puts its id 200 in the list, and false clears the flag byte
                // and raises DisableEventReportReply.
                Assert.Equal(L(2) + " 25 01 00 " + L(1) + " " + U4(200), link.WaitReceived("S2F37 W"));
            }
        }

        [Fact]
        public void AlarmsAreEnabledAndListed()
        {
            // An alarm entry with code 0x85, id 7 and text door; the same entry answers both S5F5
            // and S5F7.
            string alarms = L(1) + " " + L(3) + " " + B(0x85) + " " + U4(7) + " " + A("door");
            string table = "reply S5F3 " + B(0) + "\nreply S5F5 " + alarms + "\nreply S5F7 " + alarms;
            using (Link link = new Link(table))
            {
                link.Host.EnableAlarm(true);
                Assert.Equal((byte)0, link.WaitSecondary(SecondaryEventType.EnableAlarmReportReply).Outputs.DataItem["ACKC5"].Value);
                // Enabling all alarms sends 0x80 as the enable byte, followed by the fixed bytes
                // compared here in place of an alarm id.
                Assert.Equal(L(2) + " " + B(0x80) + " B1 00", link.WaitReceived("S5F3 W"));
                link.Host.EnableAlarm("DoorOpen", false);
                link.WaitSecondary(SecondaryEventType.DisableAlarmReportReply);
                // Disabling DoorOpen sends 0 together with the alarm's id 7.
                Assert.Equal(L(2) + " " + B(0) + " " + U4(7), link.WaitReceived("S5F3 W"));

                link.Host.ListAlarms();
                SECsItem alarm = link.WaitSecondary(SecondaryEventType.ListAlarmsReply).Outputs.DataItem["Ln"][0];
                // The code 0x85 comes back as 5 together with its category text. ALID stays the
                // raw id as text and ALTX is the equipment's own text; neither is replaced from
                // the model.
                Assert.Equal(5, alarm["ALCD"].Value);
                Assert.Equal("Irrecoverable error", alarm["ALCDESC"].Value);
                Assert.Equal("7", alarm["ALID"].Value);
                Assert.Equal("door", alarm["ALTX"].Value);
                // S5F5 with no names has an empty body; naming DoorOpen puts its id 7 in the body.
                Assert.Equal("", link.WaitReceived("S5F5 W"));
                link.Host.ListAlarms(Names("DoorOpen"));
                link.WaitSecondary(SecondaryEventType.ListAlarmsReply);
                Assert.Equal(U4(7), link.WaitReceived("S5F5 W"));

                link.Host.ListEnabledAlarms();
                Assert.Equal("7", link.WaitSecondary(SecondaryEventType.ListEnabledAlarmsReply).Outputs.DataItem["Ln"][0]["ALID"].Value);
                Assert.Equal("", link.WaitReceived("S5F7 W"));
            }
        }

        [Fact]
        public void AnEventReportRequestIsDecodedAgainstTheModel()
        {
            // The reply carries data id 1, event 200 and one report, 100, holding two values.
            string report = L(3) + " " + U4(1) + " " + U4(200) + " " + L(1) + " " + L(2) + " " + U4(100) + " "
                + L(2) + " A5 01 05 " + A("LOT1");
            using (Link link = new Link("reply S6F15 " + report))
            {
                link.Host.EventReportRequest("LotStarted");

                SECsItem decoded = link.WaitSecondary(SecondaryEventType.EventReportReply).Outputs.DataItem["Ln"];
                // The event id and the report values are decoded by name through the model, and
                // ControlState's raw value maps to Online.
                Assert.Equal("LotStarted", decoded["CEID"].Value);
                Assert.Equal("Online", decoded["Ln"][0]["Ln"]["ControlState"].Value);
                Assert.Equal("LOT1", decoded["Ln"][0]["Ln"]["LotId"].Value);
                // The request body is only the event id 200.
                Assert.Equal(U4(200), link.WaitReceived("S6F15 W"));
            }
        }

        [Fact]
        public void ProcessProgramsAreSentRequestedAndDeleted()
        {
            string table = "reply S7F3 " + B(0) + "\n"
                + "reply S7F5 " + L(2) + " " + A("R1") + " 21 02 01 02\n"
                + "reply S7F17 " + B(0) + "\n"
                + "reply S7F19 " + L(2) + " " + A("R1") + " " + A("R2");
            using (Link link = new Link(table))
            {
                link.Host.SendProcessProgram("R1", new byte[] { 1, 2 });
                Assert.Equal((byte)0, link.WaitSecondary(SecondaryEventType.ProcessProgramSendReply).Outputs.DataItem["ACKC7"].Value);
                // The byte[] overload writes the body bytes 01 02 in the item form shown here.
                Assert.Equal(L(2) + " " + A("R1") + " 21 02 01 02", link.WaitReceived("S7F3 W"));
                // Casting to object selects the other overload, whose single byte goes out in the
                // form B builds, unlike the byte[] overload above.
                link.Host.SendProcessProgram("R2", (object)new byte[] { 3 });
                link.WaitSecondary(SecondaryEventType.ProcessProgramSendReply);
                Assert.Equal(L(2) + " " + A("R2") + " " + B(3), link.WaitReceived("S7F3 W"));

                link.Host.ProcessProgramRequest("R1");
                SECsItem program = link.WaitSecondary(SecondaryEventType.ProcessProgramDataReply).Outputs.DataItem["Ln"];
                Assert.Equal("R1", program["PPID"].Value);
                // PPBODY comes back as a byte array, which is compared element by element.
                Assert.Equal(new byte[] { 1, 2 }, program["PPBODY"].Value);
                Assert.Equal(A("R1"), link.WaitReceived("S7F5 W"));

                link.Host.DeleteProcessProgram();
                Assert.Equal((byte)0, link.WaitSecondary(SecondaryEventType.ProcessProgramDeleteAck).Outputs.DataItem["ACKC7"].Value);
                // With no names the delete request sends an empty list; naming R1 sends a list
                // that holds it.
                Assert.Equal(L(0), link.WaitReceived("S7F17 W"));
                link.Host.DeleteProcessProgram(Names("R1"));
                link.WaitSecondary(SecondaryEventType.ProcessProgramDeleteAck);
                Assert.Equal(L(1) + " " + A("R1"), link.WaitReceived("S7F17 W"));

                link.Host.CurrentEPPDRequest();
                SECsItem programs = link.WaitSecondary(SecondaryEventType.CurrentEPPDReply).Outputs.DataItem["Ln"];
                // The EPPD reply is a plain list of program ids, so the second entry is R2.
                Assert.Equal("R2", programs[1].Value);
                Assert.Equal("", link.WaitReceived("S7F19 W"));
            }
        }
    }

    /// <summary>
    /// The error paths, as the code reports them.
    /// </summary>
    public class ErrorTests
    {
        [Fact]
        public void NoReplyWithinT3IsReportedAsATimeout()
        {
            // T3Timeout is 1 and the empty table means the equipment never replies, so the request
            // ends in a T3 error that carries the transaction number.
            using (Link link = new Link("", delegate(XmlDocument d) { Set(d, "HSMS", "T3Timeout", "1"); }, true))
            {
                link.Host.AreYouThere();

                Assert.Matches(@"^Transaction: \d+ Timeout \[T3\]$", link.WaitError("Transaction:"));
            }
        }

        [Fact]
        public void SendingWithNoLinkIsReported()
        {
            // With false the link is not connected, so the send fails through the error event
            // rather than by throwing.
            using (Link link = new Link("", null, false))
            {
                link.Host.AreYouThere();

                Assert.Equal("No Active Connection to process the transaction", link.WaitError("No Active"));
            }
        }

        [Fact]
        public void NamesNotInTheModelAreRefusedBeforeAnythingIsSent()
        {
            using (Link link = new Link(""))
            {
                SECsItem unknown = new SECsItem();
                // Add returns the new child, so its value can be set in the same statement.
                unknown.Add("Unknown").Value = "1";

                // Each call below names something the model lacks and must throw before anything
                // is sent.
                Assert.Throws<SECsHostException>(delegate { link.Host.RemoteCommand("Unknown"); });
                Assert.Throws<SECsHostException>(delegate { link.Host.HostCommand("Unknown", new SECsItem()); });
                Assert.Throws<SECsHostException>(delegate { link.Host.EquipmentConstantUpdate(unknown); });
                Assert.Throws<SECsHostException>(delegate { link.Host.EnableEventReport(unknown, true); });
                Assert.Throws<SECsHostException>(delegate { link.Host.EnableAlarm("Unknown", true); });
                Assert.Throws<SECsHostException>(delegate { link.Host.ListAlarms(unknown); });
                Assert.Throws<SECsHostException>(delegate { link.Host.EventReportRequest("Unknown"); });

                // The pause gives any stray message time to reach the equipment; the only messages
                // it should have are the two session messages sent on connect.
                Thread.Sleep(100);
                Assert.Equal(new string[] { "Select.req", "Linktest.req" }, link.Equipment.Received.ToArray());
            }
        }
    }
}
