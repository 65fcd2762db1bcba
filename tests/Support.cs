/*
 * Builds model files and HSMS traffic for the tests and drives a host against an EquipmentStandIn.
 * Support copies model.xml from the test output folder into a new temporary file, applying an
 * optional XmlDocument edit first. It also turns SECS-II items into spaced upper-case hex, frames
 * and reads length-prefixed messages, and polls with a ten-second limit. Link wires the host's
 * three events into locked lists before Initialize, points the model's HSMS port at its own free
 * port, and optionally connects. Its Wait methods block through WaitUntil until a matching entry
 * shows up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using Talratix.SecsToTool.Application;
using Talratix.Stubs;
using Xunit;

namespace Talratix.SecsToTool.Tests
{
    /// <summary>
    /// Model files from the example's model, and the SECS-II items of table bodies as hex.
    /// </summary>
    static class Support
    {
        public static string ModelFile(Action<XmlDocument> edit)
        {
            XmlDocument document = new XmlDocument();
            document.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "model.xml"));
            if (edit != null)
            {
                edit(document);
            }
            // Each call writes to a new GUID-named file, so tests never share or overwrite a
            // model.
            string path = Path.Combine(Path.GetTempPath(), "model-" + Guid.NewGuid().ToString("N") + ".xml");
            document.Save(path);
            return path;
        }

        /// <summary>
        /// Only the first element with that tag name is changed, and a missing element throws an
        /// InvalidCastException or NullReferenceException.
        /// </summary>
        public static void Set(XmlDocument document, string element, string attribute, string value)
        {
            ((XmlElement)document.GetElementsByTagName(element)[0]).SetAttribute(attribute, value);
        }

        public static int FreePort()
        {
            // Port 0 lets the operating system pick an unused port. The listener is stopped again
            // so that only the number is kept.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static void WaitUntil(Func<bool> condition, string what)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                // Polls every 20 ms and fails the test with "Timed out waiting for " plus the
                // description once ten seconds have passed.
                Assert.True(DateTime.Now < end, "Timed out waiting for " + what);
                Thread.Sleep(20);
            }
        }

        public static string L(int count)
        {
            // This is a format byte followed by a one-byte count, so it only holds counts from 0
            // to 255. For example, L(3) gives "01 03".
            return "01 " + count.ToString("X2");
        }

        public static string A(string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            // The length byte counts the ASCII bytes, which limits the text to 255 characters. For
            // example, A("OK") gives "41 02 4F 4B".
            string hex = "41 " + bytes.Length.ToString("X2");
            foreach (byte b in bytes)
            {
                hex += " " + b.ToString("X2");
            }
            return hex;
        }

        public static string B(byte value)
        {
            return "21 01 " + value.ToString("X2");
        }

        /// <summary>
        /// An HSMS message from the hex of its header and body, behind its four length bytes.
        /// </summary>
        public static byte[] Frame(string hex)
        {
            string[] parts = hex.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            byte[] frame = new byte[4 + parts.Length];
            // The length goes in bytes 2 and 3 only, with bytes 0 and 1 left zero, so up to 65535
            // bytes fit. For example, "00 01" becomes 00 00 00 02 00 01.
            frame[2] = (byte)(parts.Length >> 8);
            frame[3] = (byte)parts.Length;
            for (int i = 0; i < parts.Length; i++)
            {
                frame[4 + i] = Convert.ToByte(parts[i], 16);
            }
            return frame;
        }

        /// <summary>
        /// Reads one HSMS message from the socket and gives its header and body as hex.
        /// </summary>
        public static string ReadFrame(Socket socket)
        {
            socket.ReceiveTimeout = 10000;
            byte[] length = Read(socket, 4);
            // The four length bytes are read as a big-endian count. The message bytes then become
            // hex pairs separated by spaces, the same form that Frame accepts.
            byte[] message = Read(socket, (length[0] << 24) | (length[1] << 16) | (length[2] << 8) | length[3]);
            return BitConverter.ToString(message).Replace("-", " ");
        }

        private static byte[] Read(Socket socket, int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0; read < count; )
            {
                // Receive may return fewer bytes than asked, so the loop continues from the
                // current offset. A return of 0 means the peer closed the socket and fails the
                // test.
                int received = socket.Receive(buffer, read, count - read, SocketFlags.None);
                Assert.True(received > 0, "The host closed the link");
                read += received;
            }
            return buffer;
        }

        public static string U4(uint value)
        {
            // The value is written big-endian. For example, 258 gives "B1 04 00 00 01 02".
            return "B1 04 " + BitConverter.ToString(new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }).Replace("-", " ");
        }
    }

    /// <summary>
    /// A host made by SECsFactory.CreateInstance() on a model that points at an equipment stand-in
    /// on a port of its own, with what the host raised collected.
    /// </summary>
    class Link : IDisposable
    {
        public readonly SECsFactory Host = SECsFactory.CreateInstance();
        public readonly EquipmentStandIn Equipment;
        public readonly List<SECsPrimaryInEventArgs> Primaries = new List<SECsPrimaryInEventArgs>();
        public readonly List<SECsSecondaryInEventArgs> Secondaries = new List<SECsSecondaryInEventArgs>();
        public readonly List<SECsHostErrorEventArgs> Errors = new List<SECsHostErrorEventArgs>();
        /// <summary>
        /// Field initializers run before the constructor body, so Host and Port already exist when
        /// the equipment and model are set up.
        /// </summary>
        public readonly int Port = Support.FreePort();

        public Link(string table) : this(table, null, true)
        {
        }

        public Link(string table, Action<XmlDocument> edit, bool connect)
        {
            Equipment = new EquipmentStandIn(Port, table);
            Equipment.Output = TextWriter.Null;
            // The handlers lock each list because the test thread reads it through the Wait
            // methods at the same time.
            Host.SECsPrimaryIn += delegate(object sender, SECsPrimaryInEventArgs e) { lock (Primaries) Primaries.Add(e); };
            Host.SECsSecondaryIn += delegate(object sender, SECsSecondaryInEventArgs e) { lock (Secondaries) Secondaries.Add(e); };
            Host.SECsHostError += delegate(object sender, SECsHostErrorEventArgs e) { lock (Errors) Errors.Add(e); };
            Host.Initialize(Support.ModelFile(delegate(XmlDocument document)
            {
                Support.Set(document, "HSMS", "remotePortNumber", Port.ToString());
                // Any caller edit runs after these two settings and can therefore override them.
                Support.Set(document, "HSMS", "T5Timeout", "1");
                if (edit != null)
                {
                    edit(document);
                }
            }));
            // With connect false, neither side is started, which leaves Connect to the test.
            if (connect)
            {
                Equipment.Start();
                Host.Connect();
                Support.WaitUntil(delegate { return Primary(PrimaryEventType.Connected) != null; }, "Connected");
            }
        }

        public SECsPrimaryInEventArgs Primary(PrimaryEventType type)
        {
            lock (Primaries)
            {
                // Returns the first match without removing it, or null when none has arrived yet.
                return Primaries.Find(delegate(SECsPrimaryInEventArgs e) { return e.EventId == type; });
            }
        }

        public SECsSecondaryInEventArgs WaitSecondary(SecondaryEventType type)
        {
            SECsSecondaryInEventArgs found = null;
            Support.WaitUntil(delegate
            {
                lock (Secondaries)
                {
                    found = Secondaries.Find(delegate(SECsSecondaryInEventArgs e) { return e.EventId == type; });
                }
                return found != null;
            }, type.ToString());
            lock (Secondaries)
            {
                // Removing the match lets a second call for the same type wait for the next one.
                // WaitErrorEvent does not remove its match, so repeated calls return the same
                // event.
                Secondaries.Remove(found);
            }
            return found;
        }

        public string WaitError(string start)
        {
            return WaitErrorEvent(start).Message;
        }

        public SECsHostErrorEventArgs WaitErrorEvent(string start)
        {
            SECsHostErrorEventArgs found = null;
            Support.WaitUntil(delegate
            {
                lock (Errors)
                {
                    found = Errors.Find(delegate(SECsHostErrorEventArgs e) { return e.Message.StartsWith(start); });
                }
                return found != null;
            }, "error " + start);
            return found;
        }

        /// <summary>
        /// The body bytes of the first message the equipment received under that name, such as
        /// "S1F3 W" for a primary or "S1F2" for the host's reply.
        /// </summary>
        public string WaitReceived(string name)
        {
            string found = null;
            Support.WaitUntil(delegate
            {
                lock (Equipment.Received)
                {
                    // The trailing space keeps "S1F1" from matching "S1F13". A bare name such as
                    // "S1F3" still matches entries that begin "S1F3 W".
                    found = Equipment.Received.Find(delegate(string m) { return m.StartsWith(name + " "); });
                    if (found != null)
                    {
                        Equipment.Received.Remove(found);
                    }
                }
                return found != null;
            }, name);
            // Drops the name, then the first word after it, and returns the rest. An entry "S1F2 x
            // 01 00" gives "01 00", and an entry with nothing after that word gives "".
            string[] parts = found.Substring(name.Length + 1).Split(new char[] { ' ' }, 2);
            return parts.Length > 1 ? parts[1] : "";
        }

        public void Dispose()
        {
            // The host is disconnected before the equipment stops.
            Host.Disconnect();
            Equipment.Stop();
        }
    }
}
