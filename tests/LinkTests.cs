/*
 * Tests the HSMS session layer and the compiler beneath the host. Most tests use Link with the
 * equipment side running. A few open their own TcpListener or Socket and exchange raw frames,
 * built by Frame and read by ReadFrame as space-separated hex text, to check select, link test,
 * separate and messages that arrive in pieces. CompilerAgainst builds a SECsCompiler directly for
 * checks that go around the host. The later classes cover stream 1 requests, messages the
 * equipment starts, stream 9 errors and the log files.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using Talratix.SecsToTool.Application;
using Talratix.SecsToTool.Common;
using Talratix.Stubs;
using Xunit;
using static Talratix.SecsToTool.Tests.Support;
using Compiler = Talratix.SecsToTool.Compiler;

namespace Talratix.SecsToTool.Tests
{
    /// <summary>
    /// The HSMS link, against the equipment stand-in on loopback.
    /// </summary>
    public class LinkTests
    {
        [Fact]
        public void ConnectSelectsAndDisconnectSeparates()
        {
            // The link is not wrapped in using here; the test disconnects it and stops the
            // equipment itself.
            Link link = new Link("");
            // Connecting leaves exactly two session messages at the equipment, in this order.
            Assert.Equal(new string[] { "Select.req", "Linktest.req" }, link.Equipment.Received.ToArray());

            link.Host.Disconnect();

            // Disconnect both raises Disconnected on the host and sends Separate.req to the
            // equipment.
            WaitUntil(delegate { return link.Primary(PrimaryEventType.Disconnected) != null; }, "Disconnected");
            WaitUntil(delegate { return link.Equipment.Received.Contains("Separate.req"); }, "Separate.req");
            link.Equipment.Stop();
        }

        [Fact]
        public void TheLinkIsTestedAgainEachInterval()
        {
            // With linktestInterval at 1 the link test repeats; three arrivals show repeats beyond
            // the one sent on connect.
            using (Link link = new Link("", delegate(XmlDocument d) { Set(d, "HSMS", "linktestInterval", "1"); }, true))
            {
                WaitUntil(delegate { return link.Equipment.Received.FindAll(delegate(string m) { return m == "Linktest.req"; }).Count >= 3; }, "three link tests");
            }
        }

        [Fact]
        public void ConnectRetriesAfterT5WhileTheEquipmentIsAway()
        {
            using (Link link = new Link("", null, false))
            {
                // With false the equipment is not listening yet, so the first attempt fails, and
                // after 1.5 seconds no Connected event has been raised.
                link.Host.Connect();
                Thread.Sleep(1500);
                Assert.Null(link.Primary(PrimaryEventType.Connected));

                // Once the equipment starts, the host's retry after T5 connects without another
                // Connect call.
                link.Equipment.Start();

                WaitUntil(delegate { return link.Primary(PrimaryEventType.Connected) != null; }, "Connected");
            }
        }

        [Fact]
        public void WhenTheEquipmentDropsTheLinkTheHostReportsItAndConnectsAgain()
        {
            using (Link link = new Link(""))
            {
                // Stopping the equipment drops the link. The host raises Disconnected, and once
                // the equipment is back it reconnects on its own, which raises a second Connected.
                link.Equipment.Stop();
                WaitUntil(delegate { return link.Primary(PrimaryEventType.Disconnected) != null; }, "Disconnected");

                link.Equipment.Start();

                WaitUntil(delegate { return link.Primaries.FindAll(delegate(SECsPrimaryInEventArgs e) { return e.EventId == PrimaryEventType.Connected; }).Count == 2; }, "Connected again");
            }
        }

        [Fact]
        public void MessagesThatArriveInPiecesAreReadWholeAndAnsweredUnderTheirSystemBytes()
        {
            using (Link link = new Link("", null, false))
            {
                // Here the test itself listens on the host's target port and speaks raw HSMS
                // frames.
                TcpListener equipment = new TcpListener(System.Net.IPAddress.Loopback, link.Port);
                equipment.Start();
                link.Host.Connect();
                using (Socket socket = equipment.AcceptSocket())
                {
                    // Substring(15, 2) picks the sixth header byte of the hex text, at three
                    // characters per byte, which is the HSMS session type; the host opens with
                    // Select.req.
                    Assert.Equal("01", ReadFrame(socket).Substring(15, 2));
                    socket.Send(Frame("FF FF 00 00 00 02 00 00 00 01"));
                    Assert.Equal("05", ReadFrame(socket).Substring(15, 2));
                    // The link test must be answered before the host raises Connected.
                    socket.Send(Frame("FF FF 00 00 00 06 00 00 00 02"));
                    WaitUntil(delegate { return link.Primary(PrimaryEventType.Connected) != null; }, "Connected");

                    // Frame adds the length prefix, so this frame is 14 bytes. The first write
                    // stops inside the header, and the pause lets the host read that part alone.
                    byte[] linktest = Frame("FF FF 00 00 00 05 00 00 00 09");
                    socket.Send(linktest, 0, 6, SocketFlags.None);
                    Thread.Sleep(200);
                    socket.Send(linktest, 6, 8, SocketFlags.None);
                    // The host must wait for the rest of the frame and answer under the same
                    // system bytes, ending in 09.
                    Assert.Equal("FF FF 00 00 00 06 00 00 00 09", ReadFrame(socket));

                    byte[] establish = Frame("00 00 81 0D 00 00 00 01 80 00 " + L(2) + " " + A("ET-100") + " " + A("1.0"));
                    // This message is split after 18 bytes, inside the body; the reply must still
                    // carry the request's system bytes.
                    socket.Send(establish, 0, 18, SocketFlags.None);
                    Thread.Sleep(200);
                    socket.Send(establish, 18, establish.Length - 18, SocketFlags.None);
                    Assert.Equal("00 00 01 0E 00 00 00 01 80 00 " + L(1) + " " + B(0), ReadFrame(socket));

                    // An Are You There request gets an empty reply under the same system bytes.
                    socket.Send(Frame("00 00 81 01 00 00 00 01 80 01"));
                    Assert.Equal("00 00 01 02 00 00 00 01 80 01", ReadFrame(socket));
                }
                // Closing the socket ends the link. The S1F13 read in two pieces was still decoded
                // whole, as its MDLN shows.
                WaitUntil(delegate { return link.Primary(PrimaryEventType.Disconnected) != null; }, "Disconnected");
                Assert.Equal("ET-100", link.Primary(PrimaryEventType.EstablishCommunicationRequest).Inputs.DataItem["Ln"]["MDLN"].Value);
                equipment.Stop();
            }
        }

        [Fact]
        public void PassiveModeAnswersSelectAndTakesTheEquipmentAgainAfterTheLinkEnds()
        {
            int port = FreePort();
            // Passive mode on a free port with a T6 of 1 second; with false nothing is connected
            // until the test dials in.
            using (Link link = new Link("", delegate(XmlDocument d)
            {
                Set(d, "HSMS", "connectionMode", "Passive");
                Set(d, "HSMS", "localPortNumber", port.ToString());
                Set(d, "HSMS", "T6Timeout", "1");
            }, false))
            {
                // The host's link test goes unanswered, so T6 ends that link.
                using (Socket first = Select(port))
                {
                    // Receive returning 0 means the host closed the connection, and no Connected
                    // event was raised for that link.
                    Assert.Equal(0, first.Receive(new byte[1]));
                }
                Assert.Null(link.Primary(PrimaryEventType.Connected));

                using (Socket second = Select(port))
                {
                    // This time the link test is answered, so the host raises Connected; disposing
                    // the socket then ends the link.
                    second.Send(Frame("FF FF 00 00 00 06 00 00 00 02"));
                    WaitUntil(delegate { return link.Primary(PrimaryEventType.Connected) != null; }, "Connected");
                }
                WaitUntil(delegate { return link.Primary(PrimaryEventType.Disconnected) != null; }, "Disconnected");

                // The host accepts a new equipment connection after the previous link has ended.
                using (Socket third = Select(port))
                {
                    third.Send(Frame("FF FF 00 00 00 06 00 00 00 02"));
                    WaitUntil(delegate { return link.Primaries.FindAll(delegate(SECsPrimaryInEventArgs e) { return e.EventId == PrimaryEventType.Connected; }).Count == 2; }, "Connected again");

                    link.Host.Disconnect();

                    // Disconnect from the host sends Separate.req (session type 09) and then
                    // closes the socket.
                    Assert.Equal("09", ReadFrame(third).Substring(15, 2));
                    Assert.Equal(0, third.Receive(new byte[1]));
                }
            }
        }

        /// <summary>
        /// Connects to the passive host as the equipment and sends Select.req; returns once the
        /// host has answered it and sent its Linktest.req.
        /// </summary>
        private static Socket Select(int port)
        {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socket.Connect("127.0.0.1", port);
            socket.Send(Frame("FF FF 00 00 00 01 00 00 00 01"));
            Assert.Equal("FF FF 00 00 00 02 00 00 00 01", ReadFrame(socket));
            Assert.Equal("05", ReadFrame(socket).Substring(15, 2));
            return socket;
        }

        /// <summary>
        /// A compiler built the way SECsBase builds it, in active mode against a started stand-in.
        /// </summary>
        private static Compiler.SECsCompiler CompilerAgainst(string table, out EquipmentStandIn equipment)
        {
            // The equipment listens on a free port with its console output discarded; the compiler
            // is given only the remote address and port.
            int port = FreePort();
            equipment = new EquipmentStandIn(port, table);
            equipment.Output = TextWriter.Null;
            equipment.Start();
            Compiler.Protocols.SECsHSMS hsms = new Compiler.Protocols.SECsHSMS();
            hsms.IPAddressRemote = "127.0.0.1";
            hsms.TCPPortRemote = port;
            // The id string is made unique by the port number.
            return new Compiler.SECsCompiler(Compiler.Protocols.SECsPortType.HSMS, Compiler.Protocols.SECsConnectionMode.Active, hsms, "COMPILER" + port, false, false);
        }

        [Fact]
        public void TheCompilerSendsANullValueInAListAsAnEmptyItem()
        {
            EquipmentStandIn equipment;
            // The equipment sends S1F1 unprompted, and the handler below answers it.
            Compiler.SECsCompiler compiler = CompilerAgainst("send S1F1", out equipment);
            compiler.SECsPrimaryNotification += delegate(object sender, SECsManagerEventArgs e)
            {
                // The reply gets a list holding one ASCII item with no value set; that item goes
                // out as an empty ASCII item rather than being left out.
                SECsItem list = e.Transaction.Secondary.DataItem.Add();
                list.Format = SECsFormat.LIST;
                list.Add().Format = SECsFormat.ASCII;
                compiler.ReplyOutStream(e.Transaction);
            };
            compiler.Connect();

            WaitUntil(delegate { return equipment.Received.Exists(delegate(string m) { return m.StartsWith("S1F2 "); }); }, "S1F2");
            Assert.EndsWith(" " + L(1) + " " + A(""), equipment.Received.Find(delegate(string m) { return m.StartsWith("S1F2 "); }));
            compiler.Disconnect();
            equipment.Stop();
        }

        [Fact]
        public void TheCompilersBlockingSendReturnsTheReplyOrNullOnceTheWaitHasPassed()
        {
            EquipmentStandIn equipment;
            Compiler.SECsCompiler compiler = CompilerAgainst("reply S1F1 " + L(2) + " " + A("ET-100") + " " + A("1.0"), out equipment);
            bool connected = false;
            // The flag is set from the notification callback and polled by WaitUntil.
            compiler.SECsCommNotification += delegate(object sender, SECsManagerEventArgs e) { connected |= e.EventName == "Connected"; };
            compiler.Connect();
            WaitUntil(delegate { return connected; }, "Connected");

            SECsTransaction areYouThere = new SECsTransaction();
            areYouThere.NeedReply = true;
            areYouThere.Primary.Stream = 1;
            areYouThere.Primary.Function = 1;
            // ProcessOutStream blocks for up to the given number of seconds and returns the reply
            // message, whose list holds the two ASCII items.
            SECsMessage reply = compiler.ProcessOutStream(areYouThere, 5);
            Assert.Equal("ET-100", reply.DataItem[0][0].Value);
            Assert.Equal("1.0", reply.DataItem[0][1].Value);

            // The table has no reply for S1F3, so the call waits the full 3 seconds and then
            // returns null; the range allows 2.9 to 4 seconds.
            SECsTransaction unanswered = new SECsTransaction();
            unanswered.NeedReply = true;
            unanswered.Primary.Stream = 1;
            unanswered.Primary.Function = 3;
            DateTime start = DateTime.Now;
            Assert.Null(compiler.ProcessOutStream(unanswered, 3));
            Assert.InRange((DateTime.Now - start).TotalSeconds, 2.9, 4);
            compiler.Disconnect();
            equipment.Stop();
        }
    }

    /// <summary>
    /// The stream 1 requests and their decoded replies.
    /// </summary>
    public class StreamOneTests
    {
        [Fact]
        public void AreYouThereAndTheCommunicationRequestsRaiseTheirReplies()
        {
            string table = "reply S1F1 " + L(2) + " " + A("ET-100") + " " + A("1.0") + "\n"
                + "reply S1F13 " + L(2) + " " + B(0) + " " + L(2) + " " + A("ET-100") + " " + A("1.0") + "\n"
                + "reply S1F15 " + B(0) + "\n"
                + "reply S1F17 " + B(2);
            using (Link link = new Link(table))
            {
                link.Host.AreYouThere();
                SECsItem reply = link.WaitSecondary(SecondaryEventType.AreYouThereReply).Outputs.DataItem["Ln"];
                Assert.Equal("ET-100", reply["MDLN"].Value);
                Assert.Equal("1.0", reply["SOFTREV"].Value);
                Assert.Equal("", link.WaitReceived("S1F1 W"));

                link.Host.EstablishCommunication();
                reply = link.WaitSecondary(SecondaryEventType.EstablishCommunicationReply).Outputs.DataItem["Ln"];
                Assert.Equal((byte)0, reply["COMMACK"].Value);
                Assert.Equal("ET-100", reply["Ln"]["MDLN"].Value);
                Assert.Equal("01 00", link.WaitReceived("S1F13 W"));

                link.Host.RequestOffline();
                Assert.Equal((byte)0, link.WaitSecondary(SecondaryEventType.RequestOfflineReply).Outputs.DataItem["OFLACK"].Value);
                link.Host.RequestOnline();
                // ONLACK 2 is passed through as a byte and is not turned into an error.
                Assert.Equal((byte)2, link.WaitSecondary(SecondaryEventType.RequestOnlineReply).Outputs.DataItem["ONLACK"].Value);
            }
        }

        [Fact]
        public void StatusVariablesComeBackUnderTheirNamesThroughTheMapping()
        {
            // The S1F3 reply is positional; the host names the values ControlState and Temperature
            // by the ids it asked for, 1 and 2.
            string table = "reply S1F3 " + L(2) + " A5 01 05 " + A("21.5") + "\n"
                + "reply S1F11 " + L(2) + " " + L(3) + " " + U4(1) + " " + A("ControlState") + " " + A("") + " "
                + L(3) + " " + U4(2) + " " + A("Temperature") + " " + A("C");
            using (Link link = new Link(table))
            {
                link.Host.EquipmentStatusVariables();
                SECsItem values = link.WaitSecondary(SecondaryEventType.EquipmentStatusVariablesReply).Outputs.DataItem["Ln"];
                // ControlState's raw value maps to Online through the model, while Temperature's
                // text 21.5 stays as sent.
                Assert.Equal("Online", values["ControlState"].Value);
                Assert.Equal("21.5", values["Temperature"].Value);
                // The no-argument form asks for ids 1 and 2, the same body as naming both
                // variables.
                Assert.Equal(L(2) + " " + U4(1) + " " + U4(2), link.WaitReceived("S1F3 W"));

                SECsItem names = new SECsItem();
                names.Add("ControlState");
                names.Add("Temperature");
                link.Host.EquipmentStatusVariables(names);
                values = link.WaitSecondary(SecondaryEventType.EquipmentStatusVariablesReply).Outputs.DataItem["Ln"];
                Assert.Equal("Online", values["ControlState"].Value);
                Assert.Equal(L(2) + " " + U4(1) + " " + U4(2), link.WaitReceived("S1F3 W"));

                link.Host.EquipmentStatusVariableNamelist();
                SECsItem list = link.WaitSecondary(SecondaryEventType.EquipmentStatusVariableNamelistReply).Outputs.DataItem["Ln"];
                // Namelist entries are read by field name; the second entry is Temperature, with
                // units C.
                Assert.Equal("Temperature", list[1]["SVNAME"].Value);
                Assert.Equal("C", list[1]["UNITS"].Value);
                Assert.Equal(L(2) + " " + U4(1) + " " + U4(2), link.WaitReceived("S1F11 W"));
            }
        }

        [Fact]
        public void AReplyOfTheWrongShapeIsReportedAndRaisesNoReply()
        {
            // The reply is a bare ASCII item where a list is expected.
            using (Link link = new Link("reply S1F1 " + A("ET-100")))
            {
                link.Host.AreYouThere();

                // The mismatch is reported through the error event and no secondary is raised; the
                // short pause gives any late event time to appear.
                Assert.Equal("Invalid structure of S1F2 received! Thread is aborted", link.WaitError("Invalid structure"));
                Thread.Sleep(100);
                Assert.Empty(link.Secondaries);
            }
        }

        [Fact]
        public void ANameNotInTheModelIsRefusedBeforeAnythingIsSent()
        {
            using (Link link = new Link(""))
            {
                SECsItem names = new SECsItem();
                names.Add("Pressure");

                // The unknown name is caught while the request is built, so the exception reaches
                // the caller and no S1F3 arrives.
                SECsHostException e = Assert.Throws<SECsHostException>(delegate { link.Host.EquipmentStatusVariables(names); });

                Assert.Equal("Could not find this SV: Pressure in the tool model. Thread is aborted", e.Message);
                Thread.Sleep(100);
                Assert.DoesNotContain(link.Equipment.Received, delegate(string m) { return m.StartsWith("S1F3"); });
            }
        }
    }

    /// <summary>
    /// What the equipment starts, and the host's answers.
    /// </summary>
    public class EquipmentStartsTests
    {
        [Fact]
        public void TheHostAnswersAreYouThereEstablishAndTheClock()
        {
            // Each send line is a primary the equipment sends on its own, which the host must
            // answer.
            string table = "send S1F1\n"
                + "send S1F13 " + L(2) + " " + A("ET-100") + " " + A("1.0") + "\n"
                + "send S2F17";
            using (Link link = new Link(table))
            {
                // The host answers S1F1 with an empty body and S1F13 with an acknowledge of 0.
                Assert.Equal("", link.WaitReceived("S1F2"));
                Assert.Equal(L(1) + " " + B(0), link.WaitReceived("S1F14"));
                string time = link.WaitReceived("S2F18");
                // The clock reply holds the current time, so only its opening bytes are compared.
                Assert.StartsWith("41 10 ", time);

                // Waiting for the last request's event lets the two earlier events be checked
                // directly.
                WaitUntil(delegate { return link.Primary(PrimaryEventType.DateTimeRequest) != null; }, "DateTimeRequest");
                Assert.NotNull(link.Primary(PrimaryEventType.AreYouThereRequest));
                Assert.Equal("ET-100", link.Primary(PrimaryEventType.EstablishCommunicationRequest).Inputs.DataItem["Ln"]["MDLN"].Value);
            }
        }

        [Fact]
        public void AnAlarmReportIsAcknowledgedAndRaisedAsSetOrCleared()
        {
            // The first two alarms set and then clear id 7; the third uses id 99, which the model
            // lacks.
            string table = "send S5F1 " + L(3) + " " + B(0x85) + " " + U4(7) + " " + A("door") + "\n"
                + "send S5F1 " + L(3) + " " + B(0x05) + " " + U4(7) + " " + A("door") + "\n"
                + "send S5F1 " + L(3) + " " + B(0x85) + " " + U4(99) + " " + A("unknown");
            using (Link link = new Link(table))
            {
                Assert.Equal(B(0), link.WaitReceived("S5F2"));
                Assert.Equal(B(0), link.WaitReceived("S5F2"));
                // Known alarms are acknowledged with 0 and the unknown one with 1.
                Assert.Equal(B(1), link.WaitReceived("S5F2"));

                WaitUntil(delegate { return link.Primary(PrimaryEventType.AlarmCleared) != null; }, "AlarmCleared");
                SECsItem alarm = link.Primary(PrimaryEventType.AlarmSet).Inputs.DataItem["Ln"];
                // As raised to the host, the alarm carries names from the model: the code as its
                // description, id 7 as DoorOpen, and the model's text in place of the equipment's
                // door.
                Assert.Equal("Irrecoverable error", alarm["ALCD"].Value);
                Assert.Equal("DoorOpen", alarm["ALID"].Value);
                Assert.Equal("Chamber door open", alarm["ALTX"].Value);
                Assert.Equal("Alarm Id: 99 is not defined in the Tool Model", link.WaitError("Alarm Id"));
                // The unknown alarm raises only an error, so set plus cleared events total 2.
                Assert.Equal(2, link.Primaries.FindAll(delegate(SECsPrimaryInEventArgs e) { return e.EventId == PrimaryEventType.AlarmSet || e.EventId == PrimaryEventType.AlarmCleared; }).Count);
            }
        }

        [Fact]
        public void AnEventReportIsAcknowledgedAndDecodedAgainstTheModel()
        {
            string report = L(3) + " " + U4(1) + " " + U4(200) + " " + L(1) + " " + L(2) + " " + U4(100) + " "
                + L(2) + " A5 01 01 " + A("LOT1");
            // The second report has a different data id and puts report 101 under event 200.
            string wrongReport = L(3) + " " + U4(2) + " " + U4(200) + " " + L(1) + " " + L(2) + " " + U4(101) + " "
                + L(2) + " A5 01 01 " + A("LOT1");
            using (Link link = new Link("send S6F11 " + report + "\nsend S6F11 " + wrongReport))
            {
                Assert.Equal(B(0), link.WaitReceived("S6F12"));
                // The first report is acknowledged with 0 and the second with 1, and the second
                // also raises a Report Id mismatch error.
                Assert.Equal(B(1), link.WaitReceived("S6F12"));

                // The decoded report names the event LotStarted and the report StateReport; its
                // values map ControlState to Offline and keep LotId as LOT1.
                SECsItem decoded = link.Primary(PrimaryEventType.EventReport).Inputs.DataItem["Ln"];
                Assert.Equal("LotStarted", decoded["CEID"].Value);
                Assert.Equal("StateReport", decoded["Ln"][0]["RPTID"].Value);
                Assert.Equal("Offline", decoded["Ln"][0]["Ln"]["ControlState"].Value);
                Assert.Equal("LOT1", decoded["Ln"][0]["Ln"]["LotId"].Value);
                Assert.StartsWith("Report Id mismatch!", link.WaitError("Report Id"));
            }
        }

        [Fact]
        public void StreamNineIsReportedAsAnError()
        {
            // An S9F5 carrying a message header, then an S9F13 naming the expected message and an
            // id.
            using (Link link = new Link("send S9F5 21 0A 00 00 81 63 00 00 00 00 00 05\nsend S9F13 " + L(2) + " " + A("S7F3") + " " + A("RCP-Q")))
            {
                Assert.StartsWith("Unrecognized Function Type\nMHEAD: ", link.WaitError("Unrecognized Function"));
                // The conversation timeout is split into lines, with MEXP and EDID each on its own
                // line, and the error names the equipment as its source.
                SECsHostErrorEventArgs conversation = link.WaitErrorEvent("Conversation Timeout");
                Assert.Equal("Conversation Timeout\nMEXP: S7F3\nEDID: RCP-Q\n", conversation.Message);
                Assert.Equal("Equipment", conversation.Source);
            }
        }
    }

    /// <summary>
    /// The SECS byte log and the SML log, when the model's Logger enables them.
    /// </summary>
    public class LogTests
    {
        [Fact]
        public void TheLogsAreWrittenWhenTheModelEnablesThem()
        {
            // The id names the log files, and the free port number makes it unique so that each
            // run reads its own files.
            string id = "LOG" + FreePort();
            using (Link link = new Link("reply S1F1 " + L(2) + " " + A("ET-100") + " " + A("1.0"), delegate(XmlDocument d)
            {
                Set(d, "Nameable", "id", id);
                Set(d, "Logger", "secsLogEnabled", "true");
                Set(d, "Logger", "smlLogEnabled", "true");
            }, true))
            {
                link.Host.AreYouThere();
                link.WaitSecondary(SecondaryEventType.AreYouThereReply);
            }

            // The files are read only after the link has been disposed.
            string secs = File.ReadAllText(LogFile("SECS-" + id));
            Assert.Contains("SelectReq", secs);
            // The byte log holds session message names and the reply's bytes as hex text; the SML
            // log holds the message header and the item in SML notation.
            Assert.Contains("41 06 45 54 2D 31 30 30", secs);
            string sml = File.ReadAllText(LogFile("SML-" + id));
            Assert.Contains("S1F1 [", sml);
            Assert.Contains("<A[6] 'ET-100'>", sml);
        }

        /// <summary>
        /// Where the compiler puts the log: joined with a backslash, which MONO_IOMAP may turn.
        /// </summary>
        private static string LogFile(string name)
        {
            string path = System.AppDomain.CurrentDomain.BaseDirectory + System.AppDomain.CurrentDomain.RelativeSearchPath + "\\" + name;
            // If the backslash path is not found, the same path with forward slashes is returned
            // without checking that it exists.
            return File.Exists(path) ? path : path.Replace('\\', '/');
        }
    }
}
