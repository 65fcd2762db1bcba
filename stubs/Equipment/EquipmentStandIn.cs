// Stand-in for the equipment, a device that is not rebuilt here. It listens on 127.0.0.1,
// answers HSMS Select.req and Linktest.req, closes the link on Separate.req, prints every data
// message it receives, answers the primaries its table names with the bodies the table gives,
// and sends the primaries its table lists once the link is up. It holds no replies of its own.
//
// The table is a text file, one message a line, the body as the hex bytes of its SECS-II items:
//   reply S1F1 01 02 41 06 45 54 2D 31 30 30 41 03 31 2E 30
//   send S5F1 01 03 21 01 80 B1 04 00 00 00 07 41 04 44 6F 6F 72
// Blank lines and lines starting with # are skipped.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Talratix.Stubs
{
    public class EquipmentStandIn
    {
        private readonly Dictionary<string, byte[]> _replies = new Dictionary<string, byte[]>();
        private readonly List<KeyValuePair<string, byte[]>> _sends = new List<KeyValuePair<string, byte[]>>();
        private readonly TcpListener _listener;
        private Socket _socket;
        private int _systemBytes = 0x1000;

        /// <summary>
        /// What the host sent: each data message as "S1F1 W 00000002 01 02 ...", and the control
        /// requests by name ("Select.req", "Linktest.req", "Separate.req").
        /// </summary>
        public readonly List<string> Received = new List<string>();
        public TextWriter Output = Console.Out;

        public EquipmentStandIn(int port, string table)
        {
            foreach (string raw in table.Split('\n'))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                string[] parts = line.Split(new char[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
                byte[] body = parts.Length > 2 ? ParseHex(parts[2]) : new byte[0];
                if (parts[0] == "reply")
                {
                    _replies[parts[1]] = body;
                }
                else if (parts[0] == "send")
                {
                    _sends.Add(new KeyValuePair<string, byte[]>(parts[1], body));
                }
                else
                {
                    throw new FormatException("Unknown table line: " + line);
                }
            }
            _listener = new TcpListener(IPAddress.Loopback, port);
        }

        public static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: EquipmentStandIn.exe PORT TABLE-FILE");
                Environment.Exit(2);
            }
            EquipmentStandIn equipment = new EquipmentStandIn(int.Parse(args[0]), File.ReadAllText(args[1]));
            equipment.Start();
            Console.WriteLine("Equipment stand-in listening on 127.0.0.1:" + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            _listener.Start();
            Thread thread = new Thread(AcceptLoop);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            _listener.Stop();
            Socket socket = _socket;
            if (socket != null)
            {
                socket.Close();
            }
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    _socket = _listener.AcceptSocket();
                    Print("Host connected");
                    Serve(_socket);
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Serve(Socket socket)
        {
            bool primariesSent = false;
            try
            {
                while (true)
                {
                    byte[] length = ReadExactly(socket, 4);
                    if (length == null)
                    {
                        break;
                    }
                    int size = (length[0] << 24) | (length[1] << 16) | (length[2] << 8) | length[3];
                    byte[] message = ReadExactly(socket, size);
                    if (message == null || size < 10)
                    {
                        break;
                    }
                    byte[] header = new byte[10];
                    Array.Copy(message, header, 10);
                    byte[] body = new byte[size - 10];
                    Array.Copy(message, 10, body, 0, body.Length);

                    switch (header[5])
                    {
                        case 0:
                            OnData(socket, header, body);
                            break;
                        case 1:
                            Record("Select.req");
                            SendControl(socket, header, 2);
                            break;
                        case 5:
                            Record("Linktest.req");
                            SendControl(socket, header, 6);
                            if (!primariesSent)
                            {
                                primariesSent = true;
                                foreach (KeyValuePair<string, byte[]> send in _sends)
                                {
                                    SendPrimary(socket, send.Key, send.Value);
                                }
                            }
                            break;
                        case 9:
                            Record("Separate.req");
                            socket.Close();
                            return;
                        // Deselect.req (session type 3) ends up here and gets no Deselect.rsp,
                        // whereas HSMS equipment answers a Deselect.req with one.
                        default:
                            Print("Control message, session type " + header[5]);
                            break;
                    }
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            socket.Close();
        }

        private void OnData(Socket socket, byte[] header, byte[] body)
        {
            bool wait = (header[2] & 0x80) != 0;
            string name = "S" + (header[2] & 0x7F) + "F" + header[3];
            string text = name + (wait ? " W " : " ") + BitConverter.ToString(header, 6, 4).Replace("-", "")
                + " " + BitConverter.ToString(body).Replace("-", " ");
            Record(text.Trim());

            byte[] reply;
            if (header[3] % 2 == 1 && _replies.TryGetValue(name, out reply))
            {
                byte[] replyHeader = (byte[])header.Clone();
                replyHeader[2] = (byte)(header[2] & 0x7F);
                replyHeader[3] = (byte)(header[3] + 1);
                Write(socket, replyHeader, reply);
                Print("Replied S" + replyHeader[2] + "F" + replyHeader[3]);
            }
        }

        private void SendControl(Socket socket, byte[] header, byte sessionType)
        {
            byte[] reply = (byte[])header.Clone();
            reply[5] = sessionType;
            Write(socket, reply, new byte[0]);
        }

        private void SendPrimary(Socket socket, string name, byte[] body)
        {
            string[] sf = name.Substring(1).Split('F');
            int system = Interlocked.Increment(ref _systemBytes);
            byte[] header = new byte[10];
            header[2] = (byte)(int.Parse(sf[0]) | 0x80);
            header[3] = (byte)int.Parse(sf[1]);
            header[6] = (byte)(system >> 24);
            header[7] = (byte)(system >> 16);
            header[8] = (byte)(system >> 8);
            header[9] = (byte)system;
            Write(socket, header, body);
            Print("Sent " + name + " W " + system.ToString("X8"));
        }

        /// <summary>
        /// Writes length, header and body in one write.
        /// </summary>
        private void Write(Socket socket, byte[] header, byte[] body)
        {
            int size = header.Length + body.Length;
            byte[] frame = new byte[4 + size];
            frame[0] = (byte)(size >> 24);
            frame[1] = (byte)(size >> 16);
            frame[2] = (byte)(size >> 8);
            frame[3] = (byte)size;
            Array.Copy(header, 0, frame, 4, header.Length);
            Array.Copy(body, 0, frame, 14, body.Length);
            lock (this)
            {
                socket.Send(frame);
            }
        }

        private static byte[] ReadExactly(Socket socket, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = socket.Receive(buffer, read, count - read, SocketFlags.None);
                if (n == 0)
                {
                    return null;
                }
                read += n;
            }
            return buffer;
        }

        private static byte[] ParseHex(string text)
        {
            string[] parts = text.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            byte[] bytes = new byte[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                bytes[i] = Convert.ToByte(parts[i], 16);
            }
            return bytes;
        }

        private void Record(string text)
        {
            lock (Received)
            {
                Received.Add(text);
            }
            Print("Received " + text);
        }

        private void Print(string text)
        {
            lock (Output)
            {
                Output.WriteLine(text);
            }
        }
    }
}
