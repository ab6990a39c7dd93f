/*
 * Receives and sends WSJT-X UDP protocol messages: StartListening binds a UdpClient on the given
 * port and starts a background thread that hands each datagram to ProcessData. ProcessData checks
 * the leading magic number, remembers the sender in wsjtEndpoints, decodes the header and
 * type-specific fields into a Message, and raises NewMessage on that listener thread. The Decode
 * helpers read big-endian values at a shared position passed by ref. Send goes the other way: it
 * builds a header plus a payload through Encode and Combine and sends it through a separate
 * responder client to every remembered endpoint. The static helpers read the UDP server address
 * and port from WSJT-X's own ini file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.IO;

namespace ZalleDor
{
    public class WSJT
    {
        //UDP Client
        public UdpClient client, responder;
        /// <summary>
        /// Sender address of the datagram most recently received; ListenThread writes it and
        /// ProcessData reads it to add or remove the endpoint, so it is shared between the two.
        /// </summary>
        public IPEndPoint endpoint;
        public Thread thread;
        /// <summary>
        /// Set true only by the listener thread once it starts, and false by StopListening, which
        /// also makes the receive loop end.
        /// </summary>
        public bool Listening;

        public delegate void NewMessageHandler(Message message);
        public event NewMessageHandler NewMessage;

        /// <summary>
        /// Every address that has sent a valid message since listening began, minus those that sent
        /// Close; Send targets all of them and does nothing while it is empty.
        /// </summary>
        public HashSet<IPEndPoint> wsjtEndpoints = new HashSet<IPEndPoint>();

        /// <summary>
        /// Calling this while already listening stops the current listener and restarts it with the
        /// new port and ip.
        /// </summary>
        public void StartListening(int port = 2237, string ip = "")
        {
            if (!Listening)
            {
                IPAddress localAddr;
                // TryParse leaves localAddr null when ip is empty or unparsable, for example the
                // default "", and the next line then falls back to IPAddress.Any.
                IPAddress.TryParse(ip, out localAddr);
                if(localAddr == null)
                    localAddr = IPAddress.Any;

                // Two sockets are created: client is bound and receives, while responder is left
                // unbound and is used only by Send to reply.
                client = new UdpClient();
                responder = new UdpClient();

                // Joining a group fails with a SocketException (under Mono an ArgumentException) for
                // a non-multicast address; that is ignored so plain unicast listening still works.
                try
                {
                    client.JoinMulticastGroup(localAddr);
                    // ReuseAddress is set only when the group join succeeded, and it must be set
                    // before the Bind below to take effect.
                    client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                }
                catch(SocketException) { }
                catch(ArgumentException) { }

                // The socket is always bound to every local interface on the port; the ip argument
                // only selects which multicast group to join.
                client.Client.Bind(new IPEndPoint(IPAddress.Any, port));

                thread = new Thread(ListenThread);
                thread.Start();
            }
            else
            {
                StopListening();
                StartListening(port, ip);
            }
        }

        /// <summary>
        /// Closing the client makes a Receive that is blocked on the listener thread fail with a
        /// SocketException, which ListenThread catches; the Abort is caught there as well.
        /// </summary>
        public void StopListening()
        {
            if (Listening)
            {
                client.Close();
                thread.Abort();
                Listening = false;
            }
        }

        void ListenThread()
        {
            Listening = true;
            try
            {
                while (Listening)
                {
                    // Receive overwrites endpoint with the sender's address, so the field is reset
                    // to an any-address placeholder before each call.
                    endpoint = new IPEndPoint(IPAddress.Any, 0);
                    Console.Write(endpoint);
                    byte[] wsjtRawMessage = client.Receive(ref endpoint);
                    ProcessData(wsjtRawMessage);
                }
            }
            catch(ThreadAbortException) {}
            catch(SocketException) {}
        }

        /// <summary>
        /// Runs on the listener thread, so NewMessage handlers run there too and not on the UI
        /// thread.
        /// </summary>
        void ProcessData(byte[] data)
        {
            if (data.Length < 4)
                return;
            // The raw copy is taken before decoding because the Decode helpers reverse multi-byte
            // fields inside data in place; a copy taken afterwards would hold scrambled bytes.
            Message message = new Message(data);
            int position = 0;
            // The first four bytes must be the protocol magic number in big-endian order; any
            // other datagram is dropped without registering its sender.
            if(DecodeQuint32(data, ref position) != 0xADBCCBDA)
                return;

            // The sender is added before the fields are parsed, so even a message later rejected
            // as malformed makes its sender a target for Send.
            wsjtEndpoints.Add(endpoint);

            try
            {
            /// Common to All Messages
            message.schemaNum = DecodeQuint32(data, ref position);
            // The number on the wire is cast directly to MessageType, so the enum's member order
            // must match the protocol numbers.
            message.type = (MessageType)DecodeQuint32(data, ref position);
            message.id = DecodeUtf8(data, ref position);
            /// Specific Message Type Content
            switch (message.type)
            {
                case MessageType.Heartbeat:
                    // On a heartbeat the fields are read and a heartbeat is answered at once,
                    // announcing maxSchema 2 and this assembly's version; revision is left "" and
                    // goes out as an empty string.
                    message.maxSchema = DecodeQuint32(data, ref position);
                    message.version = DecodeUtf8(data, ref position);
                    message.revision = DecodeUtf8(data, ref position);
                    Message heartbeat = new Message(message.type);
                    heartbeat.maxSchema = 2;
                    heartbeat.version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    Send(heartbeat);
                    break;
                case MessageType.Status:
                    // Status fields are read strictly in wire order; one field read out of order
                    // would shift every later one.
                    message.dialFrequency = DecodeQuint64(data, ref position);
                    message.mode = DecodeUtf8(data, ref position);
                    message.dxCall = DecodeUtf8(data, ref position);
                    message.report = DecodeUtf8(data, ref position);
                    message.txMode = DecodeUtf8(data, ref position);
                    message.txEnabled = DecodeBool(data, ref position);
                    message.transmitting = DecodeBool(data, ref position);
                    message.decoding = DecodeBool(data, ref position);
                    message.rxDF = DecodeQuint32(data, ref position);
                    message.txDF = DecodeQuint32(data, ref position);
                    message.deCall = DecodeUtf8(data, ref position);
                    message.deGrid = DecodeUtf8(data, ref position);
                    message.dxGrid = DecodeUtf8(data, ref position);
                    message.txWatchdog = DecodeBool(data, ref position);
                    message.subMode = DecodeUtf8(data, ref position);
                    message.fastMode = DecodeBool(data, ref position);
                    message.specialOperationMode = (SpecialOperationMode)DecodeQuint8(data, ref position);
                    message.frequencyTolerance = DecodeQuint32(data, ref position);
                    message.trPeriod = DecodeQuint32(data, ref position);
                    message.configurationName = DecodeUtf8(data, ref position);
                    message.txMessage = DecodeUtf8(data, ref position);
                    break;
                case MessageType.Decode:
                    message.newDecode = DecodeBool(data, ref position);
                    message.time = DecodeQTime(data, ref position);
                    message.snr = DecodeQint32(data, ref position);
                    message.deltaTime = DecodeDouble(data, ref position);
                    message.deltaFrequency = DecodeQuint32(data, ref position);
                    message.mode = DecodeUtf8(data, ref position);
                    message.message = DecodeUtf8(data, ref position);
                    message.lowConfidence = DecodeBool(data, ref position);
                    message.offAir = DecodeBool(data, ref position);
                    break;
                case MessageType.QSOLogged:
                    // Both QSO times go through DecodeQDateTime, which reads a 64-bit day, a
                    // 32-bit time, a spec byte and, for spec 2, an extra 32-bit offset, so each
                    // date takes 13 or 17 bytes.
                    message.dateTimeOff = DecodeQDateTime(data, ref position);
                    message.dxCall = DecodeUtf8(data, ref position);
                    message.dxGrid = DecodeUtf8(data, ref position);
                    message.txFrequency = DecodeQuint64(data, ref position);
                    message.mode = DecodeUtf8(data, ref position);
                    message.reportSent = DecodeUtf8(data, ref position);
                    message.reportReceived = DecodeUtf8(data, ref position);
                    message.txPower = DecodeUtf8(data, ref position);
                    message.comments = DecodeUtf8(data, ref position);
                    message.name = DecodeUtf8(data, ref position);
                    message.dateTimeOn = DecodeQDateTime(data, ref position);
                    message.operatorCall = DecodeUtf8(data, ref position);
                    message.myCall = DecodeUtf8(data, ref position);
                    message.myGrid = DecodeUtf8(data, ref position);
                    message.exchangeSent = DecodeUtf8(data, ref position);
                    message.exchangeReceived = DecodeUtf8(data, ref position);
                    message.ADIFPropagationMode = DecodeUtf8(data, ref position);
                    break;
                case MessageType.Close:
                    // A Close from WSJT-X removes its endpoint, so later Send calls no longer
                    // reach that instance.
                    wsjtEndpoints.Remove(endpoint);
                    break;
                case MessageType.WSPRDecode:
                    message.newDecode = DecodeBool(data, ref position);
                    message.time = DecodeQTime(data, ref position);
                    message.snr = DecodeQint32(data, ref position);
                    message.deltaTime = DecodeDouble(data, ref position);
                    message.WSPRfrequency = DecodeQuint64(data, ref position);
                    message.WSPRdrift = DecodeQint32(data, ref position);
                    message.WSPRcallsign = DecodeUtf8(data, ref position);
                    message.WSPRgrid = DecodeUtf8(data, ref position);
                    message.WSPRpower = DecodeQint32(data, ref position);
                    message.offAir = DecodeBool(data, ref position);
                    break;
                case MessageType.LoggedADIF:
                    message.ADIFtext = DecodeUtf8(data, ref position);
                    break;

                //Incoming Messages
                case MessageType.Clear:
                    // These types are ones this program sends; when received only the header is
                    // decoded and the message is still raised through NewMessage.
                    break;
                case MessageType.Reply:
                    break;
                case MessageType.Replay:
                    break;
                case MessageType.HaltTx:
                    break;
                case MessageType.FreeText:
                    break;
                case MessageType.Location:
                    break;
                case MessageType.HighlightCallsignIn:
                    break;
                case MessageType.SwitchConfiguration:
                    break;
                case MessageType.Configure:
                    break;
                default:
                    // Unknown types are logged but not rejected; the message still reaches
                    // NewMessage with only its header filled.
                    Console.WriteLine("Unknown WSJT message type");
                    break;
            }
            }
            catch (ArgumentOutOfRangeException)
            {
                Console.WriteLine("Malformed WSJT message");
                return;
            }

            if (NewMessage != null)
                NewMessage(message);
        }

        /// <summary>
        /// Returns false when no WSJT-X instance has been heard from or when the type has no
        /// payload case here; otherwise it sends to each endpoint and returns true.
        /// </summary>
        public bool Send(Message message)
        {
            if(wsjtEndpoints.Count == 0)
                return false;

            byte[] messageContent = new byte[0];
            switch (message.type)
            {
                case MessageType.Heartbeat:
                    messageContent = Combine(new byte[][] {
                        Encode(message.maxSchema), Encode(message.version), Encode(message.revision)
                    });
                    break;
                case MessageType.Clear:
                    // Clear's payload is only the window value truncated to one byte.
                    messageContent = new byte[] {(byte)message.window};
                    break;
                case MessageType.Reply:
                    messageContent = Combine(new byte[][] {
                        Encode(message.time), Encode(message.snr), Encode(message.deltaTime), Encode(message.deltaFrequency),
                        Encode(message.mode), Encode(message.message), Encode(message.lowConfidence), new byte[] {(byte)message.modifiers}
                    });
                    break;
                case MessageType.HaltTx:
                    messageContent = Encode(message.autoTxOnly);
                    break;
                case MessageType.FreeText:
                    messageContent = Combine(new byte[][] {
                        Encode(message.text), Encode(message.send)
                    });
                    break;
                case MessageType.Location:
                    messageContent = Encode(message.location);
                    break;
                case MessageType.HighlightCallsignIn:
                    messageContent = Combine(new byte[][] {
                        Encode(message.callsign.ToUpper()), Encode(message.backgroundColor), Encode(message.foregroundColor), Encode(message.highlightLast)
                    });
                    break;
                case MessageType.SwitchConfiguration:
                    messageContent = Encode(message.configurationName);
                    break;
                case MessageType.Configure:
                    messageContent = Combine(new byte[][] {
                        Encode(message.mode), Encode(message.frequencyTolerance), Encode(message.subMode), Encode(message.fastMode), Encode(message.trPeriod),
                        Encode(message.rxDF), Encode(message.dxCall), Encode(message.dxGrid), Encode(message.generateMessages)
                    });
                    break;

                // Close and Replay have no payload, so only the common header is sent.
                case MessageType.Close:
                case MessageType.Replay:
                    break;
                default:
                    return false;
            }

            // Every outgoing message starts with the same magic number that ProcessData checks,
            // then schema number 3, the type, and this assembly's name as the id.
            byte[] messageWrapper = new byte[] {0xAD, 0xBC, 0xCB, 0xDA};
            byte[] send = Combine(new byte[][] {
                messageWrapper,
                Encode((uint)3), //schemaNum
                Encode(message.type),
                Encode(Assembly.GetExecutingAssembly().GetName().Name),
                messageContent
            });
            foreach(var ep in wsjtEndpoints)
                responder.Send(send.ToArray(), send.Length, ep);
            return true;
        }

        /// <summary>
        /// Debug helper: prints each byte from start as a decimal followed by "|", then, if
        /// printString is set, the same bytes decoded as UTF-8.
        /// </summary>
        public void PrintBytes(byte[] data, int start = 0, bool printString = false)
        {
            for (int i = start; i < data.Length; i++)
                Console.Write(data[i] + "|");
            Console.WriteLine();
            if (printString)
                Console.WriteLine(Encoding.UTF8.GetString(data, start, data.Length - start));
        }

        private static void CheckRange(byte[] data, int pos, int size)
        {
            // The size is compared with the space left rather than pos + size with the length, so
            // large values cannot overflow; for example a length of 10, pos 8 and size 4 throws
            // because 4 > 2.
            if (pos < 0 || size < 0 || size > data.Length - pos)
                throw new ArgumentOutOfRangeException("pos", "Message is shorter than its content requires.");
        }

        private Int32 DecodeQint32(byte[] data, ref int pos)
        {
            // At exactly the end of data this returns 0 instead of throwing, so a missing trailing
            // 32-bit field reads as 0; any other short read throws.
            if (pos == data.Length)
                return 0;
            int size = 4;
            CheckRange(data, pos, size);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(data, pos, size);
            pos += size;
            return BitConverter.ToInt32(data, pos - size);
        }

        private UInt32 DecodeQuint32(byte[] data, ref int pos)
        {
            // As with DecodeQint32, a read exactly at the end yields 0; since DecodeUtf8 uses this
            // for its length prefix, a missing trailing string yields "".
            if (pos == data.Length)
                return 0;
            int size = 4;
            CheckRange(data, pos, size);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(data, pos, size);
            pos += size;
            return BitConverter.ToUInt32(data, pos - size);
        }

        private UInt64 DecodeQuint64(byte[] data, ref int pos)
        {
            // Unlike the 32-bit readers, this has no end-of-data shortcut, so a missing 64-bit
            // field always throws.
            int size = 8;
            CheckRange(data, pos, size);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(data, pos, size);
            pos += size;
            return BitConverter.ToUInt64(data, pos - size);
        }

        private Int64 DecodeQint64(byte[] data, ref int pos)
        {
            int size = 8;
            CheckRange(data, pos, size);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(data, pos, size);
            pos += size;
            return BitConverter.ToInt64(data, pos - size);
        }

        private string DecodeUtf8(byte[] data, ref int pos)
        {
            // The length prefix is cast to int, so 0 and any prefix above int.MaxValue, such as
            // 0xFFFFFFFF which becomes -1, fail the size check below and return "".
            int size = (int)DecodeQuint32(data, ref pos);
            if (size > 0)
            {
                CheckRange(data, pos, size);
                pos += size;
                return Encoding.UTF8.GetString(data, pos - size, size);
            }
            return "";
        }

        private Boolean DecodeBool(byte[] data, ref int pos)
        {
            int size = 1;
            CheckRange(data, pos, size);
            pos += size;
            // Any nonzero byte is true; there is no end-of-data shortcut, so a missing trailing
            // flag throws.
            return BitConverter.ToBoolean(data, pos - size);
        }

        /// <summary>
        /// Reads one unsigned byte, used for the special operation mode and the QDateTime spec, and
        /// returns it widened to UInt32.
        /// </summary>
        private UInt32 DecodeQuint8(byte[] data, ref int pos)
        {
            CheckRange(data, pos, 1);
            pos += 1;
            return data[pos - 1];
        }

        private TimeSpan DecodeQTime(byte[] data, ref int pos)
        {
            // A QTime is milliseconds since midnight as a 32-bit value; for example 3600000 gives
            // one hour.
            return TimeSpan.FromMilliseconds(DecodeQuint32(data, ref pos));
        }

        private double DecodeDouble(byte[] data, ref int pos)
        {
            int size = 8;
            CheckRange(data, pos, size);
            // The 8 bytes are an IEEE double in big-endian order and are reversed in place like
            // the integer fields.
            if (BitConverter.IsLittleEndian)
                Array.Reverse(data, pos, size);
            pos += size;
            return BitConverter.ToDouble(data, pos - size);
        }

        /// <summary>
        /// QDateTime - with no timezone information.
        /// </summary>
        private DateTime DecodeQDateTime(byte[] data, ref int pos)
        {
            //Date = Whole Date (Year, Month & Day) - Julian day in ISO encoding (zero for an invalid date).
            Int64 howManyDays = DecodeQint64(data, ref pos);
            //Time = Time on Date - Milliseconds since midnight.
            TimeSpan time = DecodeQTime(data, ref pos);
            //Time Specification - Valid enumeration values are:
            //  0 - Local time,  1 - UTC,  2 - Offset from UTC in seconds
            uint specification = DecodeQuint8(data, ref pos);

            //Turn Julian days into a DateTime
            DateTime results = new DateTime((howManyDays - 1721426L) * 864000000000L);
            results = results.AddTicks(time.Ticks);

            // The offset is read so that pos moves past it and later fields line up; the result is
            // returned with unspecified DateTimeKind whatever the spec byte says.
            if (specification == 2) //Offset specified
            {
                //offsetFromUTC = seconds
                Int32 offsetFromUTC = DecodeQint32(data, ref pos);
            }

            return results;
        }

        public static INIFile ReadWSJTConfig()
        {
            // Points to WSJT-X's ini under the local application data folder; INIFile does not
            // touch the file until a value is read.
            return new INIFile(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WSJT-X", "WSJT-X.ini"));
        }

        public static string ReadWSJTUDPServer()
        {
            return ReadWSJTConfig().IniReadValue("Configuration", "UDPServer");
        }

        public static int ReadWSJTUDPServerPort()
        {
            // IniReadValue returns "" when the key or file is missing, and Int32.Parse then throws
            // a FormatException for the caller to handle.
            return Int32.Parse(ReadWSJTConfig().IniReadValue("Configuration", "UDPServerPort"));
        }

        public static byte[] Combine(byte[][] arrays)
        {
            // The result is sized to the sum of all parts, and each part is copied right after the
            // previous one, in the order given.
            byte[] rv = new byte[arrays.Sum(a => a.Length)];
            int offset = 0;
            foreach (byte[] array in arrays)
            {
                Buffer.BlockCopy(array, 0, rv, offset, array.Length);
                offset += array.Length;
            }
            return rv;
        }

        byte[] Encode(object value)
        {
            byte[] results = new byte[0];
            // A null value encodes to nothing; the Message string fields start as "" so they still
            // get a length prefix.
            if (value == null)
                return results;

            if (value is uint)
            {
                // Unsigned 32-bit values go out big-endian, so on little-endian hosts the bytes
                // are reversed; 5 becomes 00 00 00 05.
                results = BitConverter.GetBytes((uint)value);
                if (BitConverter.IsLittleEndian)
                    Array.Reverse(results);
            }
            else if (value is string)
            {
                // Strings are sent as a 32-bit big-endian byte count followed by the UTF-8 bytes;
                // "AB" becomes 00 00 00 02 41 42.
                var encalue = Encoding.UTF8.GetBytes((string)value);
                results = Combine(new byte[][] {
                    Encode((uint)encalue.Length),
                    encalue
                });
            }
            else if (value is MessageType)
            {
                results = Encode((uint)(MessageType)value);
            }
            else if (value is TimeSpan)
            {
                // A TimeSpan is sent as whole milliseconds in a uint, the inverse of DecodeQTime.
                results = Encode((uint)((TimeSpan)value).TotalMilliseconds);
            }
            else if (value is double)
            {
                results = BitConverter.GetBytes((double)value);
                if (BitConverter.IsLittleEndian)
                    Array.Reverse(results);
            }
            else if (value is bool)
            {
                // BitConverter writes a bool as one byte, 1 or 0, which matches what DecodeBool
                // reads.
                results = BitConverter.GetBytes((bool)value);
            }
            else if (value is int)
            {
                results = BitConverter.GetBytes((int)value);
                if (BitConverter.IsLittleEndian)
                    Array.Reverse(results);
            }
            else if (value is QColor)
            {
                // A QColor goes out as its spec byte followed by alpha, red, green, blue and pad,
                // each encoded as a UInt16.
                results = Combine(new byte[][] {
                    new byte[] {((QColor)value).colorSpec},
                    Encode(((QColor)value).alpha),
                    Encode(((QColor)value).red),
                    Encode(((QColor)value).green),
                    Encode(((QColor)value).blue),
                    Encode(((QColor)value).pad)
                });
            }
            else if (value is UInt16)
            {
                results = BitConverter.GetBytes((ushort)value);
            }
            else
            {
                // Any type without a case here throws, so adding a new field type to a Send
                // payload needs a matching branch.
                throw new ApplicationException("No encode handler for type " + value.GetType());
            }
            return results;
        }

        //Message Format Version 3, Released 2.1.0
        public class Message
        {
            /// <summary>
            /// Decoding ProcessData fills only the fields that belong to this type; every other
            /// field keeps its default.
            /// </summary>
            public MessageType type;
            /// <summary>
            /// ProcessData overwrites this with the number that was received; Send ignores it and
            /// always writes 3.
            /// </summary>
            public uint schemaNum = 2;
            public string id = "";

            // HB (Type 0)
            public uint maxSchema;
            public string version = "";
            public string revision = "";

            // Status (Type 1)
            public ulong dialFrequency;
            public string mode = "";
            public string dxCall = "";
            public string report = "";
            public string txMode = ""; // "Same as RX Mode", "JT9", "JT65", "FT8"
            public bool txEnabled;
            public bool transmitting;
            public bool decoding;
            public uint rxDF; //Rx — audio frequency of decodes
            public uint txDF; //Tx — audio frequency
            public string deCall = "";
            public string deGrid = "";
            public string dxGrid = "";
            public bool txWatchdog;
            public string subMode = "";
            public bool fastMode;
            public SpecialOperationMode specialOperationMode;
            public uint frequencyTolerance;
            public uint trPeriod;
            public string configurationName = "";
            public string txMessage = "";

            // Decode (Type 2)
            public bool newDecode;
            public TimeSpan time;
            public int snr;
            public double deltaTime;
            public uint deltaFrequency;
            public string message = "";
            public bool lowConfidence;
            public bool offAir;

            //QSO Logged (Type 5)
            public DateTime dateTimeOff;
            public ulong txFrequency;
            public string reportSent = "";
            public string reportReceived = "";
            public string txPower = "";
            public string comments = "";
            public string name = "";
            public DateTime dateTimeOn;
            public string operatorCall = "";
            public string myCall = "";
            public string myGrid = "";
            public string exchangeSent = "";
            public string exchangeReceived = "";
            public string ADIFPropagationMode = "";

            //WSPR Decode (Type 10)
            public ulong WSPRfrequency;
            public int WSPRdrift;
            public string WSPRcallsign = "";
            public string WSPRgrid = "";
            public int WSPRpower;

            //Logged ADIF (Type 12)
            public string ADIFtext = "";

            //Clear (Type 3) - Incoming
            public uint window;

            //Reply (Type 4) - Incoming
            public uint modifiers;

            //HaltTx (Type 8) - Incoming
            public bool autoTxOnly;

            //FreeText (Type 9) - Incoming
            public string text = "";
            public bool send;

            //Location (Type 11) - Incoming
            public string location = "";

            //HighlightCallsignIn (Type 13) - Incoming
            public string callsign = "";
            public WSJT.QColor foregroundColor;
            public WSJT.QColor backgroundColor;
            public bool highlightLast;

            //Configure (Type 15) - Incoming
            public bool generateMessages;
            /// <summary>
            /// Holds an unaltered copy of the received datagram, taken before decoding reverses
            /// bytes in the original buffer; null for messages built locally.
            /// </summary>
            public byte[] wsjtRawMessage;
           
            public Message() { }
            public Message(byte[] wsjtRawMessage)
            {
                this.wsjtRawMessage = new byte[wsjtRawMessage.Length];
                Array.Copy(wsjtRawMessage, this.wsjtRawMessage, wsjtRawMessage.Length);
            }
            public Message(MessageType type)
            {
                this.type = type;
            }

            /// <summary>
            /// Lists public fields by reflection, skipping null and zero or false values so that
            /// only populated fields show; empty strings are not null and are still printed.
            /// </summary>
            public override string ToString()
            {
                FieldInfo[] fields = this.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
                StringBuilder output = new StringBuilder();
                foreach(FieldInfo field in fields)
                {
                    var value = field.GetValue(this);
                    if(value == null || ((value is bool) && ((bool)value == false)) || ((value is UInt32) && ((UInt32)value == 0)) || ((value is Int32) && ((Int32)value == 0)) ||
                        ((value is double) && ((double)value == 0)) || ((value is ulong) && ((ulong)value == 0)) ||
                        ((value is DateTime) && ((DateTime)value).Ticks == 0) || ((value is TimeSpan) && ((TimeSpan)value).Ticks == 0) ||
                        ((value is SpecialOperationMode) && ((int)value == 0)))
                        continue;
                    output.AppendLine(field.Name + ": " + value);
                }
                return output.ToString();
            }
        }

        //Integer Values
        public enum MessageType
        {
            Heartbeat,

            /// * Name: Status
            /// * Direction: Out
            /// 
            /// This message is sent frequently (~4 Hz) to give an indication that WSJT-X is running and to provide the station 
            /// dial frequency, mode, DX station's callsign, report, Tx mode, Tx enabled flag, transmitting flag, decoding 
            /// flag, and Rx and Tx DF settings.
            Status,

            /// * Name: Decode
            /// * Direction: Out
            /// 
            /// This message type is sent when a new message has been decoded.
            ///
            Decode,
            Clear,
            Reply,
            QSOLogged,
            Close,
            Replay,
            HaltTx,
            FreeText,
            WSPRDecode,
            Location,
            LoggedADIF,
            HighlightCallsignIn,
            SwitchConfiguration,
            Configure,
        }

        public class QColor
        {
            /// <summary>
            /// A spec of 1 with alpha 255 describes a fully opaque RGB color; the constructor sets
            /// only the red, green and blue parts.
            /// </summary>
            public byte colorSpec = 1;
            public ushort alpha = 255;
            public ushort red;
            public ushort green;
            public ushort blue;
            public ushort pad;

            public QColor(ushort red, ushort green, ushort blue)
            {
                this.red = red;
                this.green = green;
                this.blue = blue;
            }
        }

        /// <summary>
        /// Decoded from a single byte by position, so members must stay in wire order starting at
        /// NONE = 0.
        /// </summary>
        public enum SpecialOperationMode
        {
            NONE,
            NA_VHF,
            EU_VHF,
            FIELD_DAY,
            RTTY_RU,
            WW_DIGI,
            FOX,
            HOUND,
        }
    }
}
