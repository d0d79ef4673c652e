/*
 * Carries framed binary packets over a serial port and pairs each reply with the request waiting
 * for it. Send_Packet wraps a payload between DC1 DC2 and DC1 DC3, adds an XOR checksum and
 * escapes each DC1 as DC1 DC4. ReceiveData runs a byte-at-a-time state machine whose buffer and
 * flags persist between calls, and hands every complete frame to DispatchPacket on the thread
 * pool. A caller registers with SetWaitForEvent, sends, then calls WaitForResponse, which blocks
 * until DispatchPacket signals a packet whose first byte matches. waitMutex guards the waiter list
 * shared by caller threads and dispatch threads.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;
using System.Threading;

namespace EVRAFEN
{
    class SerialProduct
    {
        /// <summary>
        /// Framing control bytes: DC1 starts a control pair, DC2 after it opens a frame, DC3 closes
        /// it, and DC4 stands for a literal 0x11 data byte.
        /// </summary>
        private const byte DC1 = 0x11;
        private const byte DC2 = 0x12;
        private const byte DC3 = 0x13;
        private const byte DC4 = 0x14;
        /// <summary>
        /// Receive buffer capacity; a frame longer than this is dropped.
        /// </summary>
        private const int PACKET_BUFFER_SIZE = 4096;

        public delegate void CommandHandlerDelegate(byte[] packet);
        /// <summary>
        /// Optional callback given every dispatched packet after waiters are served. It runs on a
        /// thread-pool thread, so a handler that touches Windows Forms controls has to marshal back
        /// to the UI thread.
        /// </summary>
        public CommandHandlerDelegate CommandHandler;

        /// <summary>
        /// One pending request: id is the first packet byte to match, waitEvent is a manual-reset
        /// event set on a match, and data receives a private copy of the matched packet, including
        /// the id and the trailing checksum.
        /// </summary>
        public class WaitForObject
        {
            public byte id;
            public EventWaitHandle waitEvent;
            public byte[] data;
        }

        private SerialPort serialPort;
        private byte[] packet;
        private int packetCount;
        /// <summary>
        /// True between DC1 DC2 and the closing DC1 DC3.
        /// </summary>
        private bool packetIP;
        /// <summary>
        /// True when the previous byte was an unconsumed DC1, so the next byte is read as a control
        /// code. It is kept across calls because a pair can be split between two reads.
        /// </summary>
        private bool packetDC1Found;

        private Mutex waitMutex;
        private List<WaitForObject> waitObjects;

        private SerialDataReceivedEventHandler receiveData;
        public SerialProduct()
        {
            receiveData = new SerialDataReceivedEventHandler(ReceiveData);
            packetCount = 0;
            packetIP = false;
            packetDC1Found = false;
            packet = new byte[PACKET_BUFFER_SIZE];
            waitMutex = new Mutex(false);
            waitObjects = new List<WaitForObject>();
        }

        /// <summary>
        /// The finalizer closes the port if Close was never called.
        /// </summary>
        ~SerialProduct()
        {
            if (serialPort != null)
            {
                serialPort.Close();
                serialPort.DataReceived -= receiveData;
                serialPort = null;
            }
        }

        /// <summary>
        /// Closes any previous open port and resets the receive state, so a half-read frame is
        /// dropped, before subscribing and opening the new port. If construction or opening fails,
        /// it shows the error in a message box and returns false.
        /// </summary>
        public bool Open(string portName, int baudrate)
        {
            if (serialPort != null)
            {
                if (serialPort.IsOpen)
                {
                    serialPort.Close();
                }
            }
            try
            {
                serialPort = new SerialPort(portName, baudrate, Parity.None, 8, StopBits.One);
                packetIP = false;
                packetDC1Found = false;
                packetCount = 0;
                serialPort.DataReceived += receiveData;
                serialPort.Open();
                if (Type.GetType("Mono.Runtime") != null)
                {
                    // Mono never raises DataReceived, so poll the port instead
                    SerialPort port = serialPort;
                    Thread receiveThread = new Thread(delegate ()
                    {
                        try
                        {
                            while (port.IsOpen == true)
                            {
                                if (port.BytesToRead > 0)
                                {
                                    ReceiveData(port, null);
                                }
                                else
                                {
                                    Thread.Sleep(5);
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    });
                    // A background thread does not keep the process alive; the loop above ends
                    // once the port closes or any exception is thrown.
                    receiveThread.IsBackground = true;
                    receiveThread.Start();
                }
            }
            catch (Exception ex)
            {
                // With serialPort null, IsOpen reports false and Send_Packet writes nothing.
                serialPort = null;
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        public void Close()
        {
            if (serialPort != null)
            {
                serialPort.Close();
                serialPort.DataReceived -= receiveData;
                serialPort = null;
            }
        }

        public bool IsOpen()
        {
            // Reflects only whether a port object is held, not SerialPort.IsOpen.
            return (serialPort != null);
        }

        /// <summary>
        /// Reads everything currently buffered and feeds it through the state machine. Example: the
        /// bytes 11 12 05 11 14 14 11 13 yield the packet 05 11 14; the DC1 DC4 pair becomes 0x11,
        /// and the checksum 0x14 stays as the last byte.
        /// </summary>
        void ReceiveData(object sender, SerialDataReceivedEventArgs e)
        {
            SerialPort port = sender as SerialPort;
            int len = port.BytesToRead;
            byte[] data = new byte[len];
            port.Read(data, 0, len);
            for (int i = 0; i < len; i++)
            {
                if (packetIP == true)
                {
                    if (packetDC1Found == true)
                    {
                        packetDC1Found = false;
                        switch (data[i])
                        {
                            case DC3:
                                {
                                    // Copies only the filled part, so the shared buffer can be
                                    // reused at once while the pool thread works on its own array.
                                    byte[] buffer = new byte[packetCount];
                                    Array.Copy(packet, buffer, packetCount);
                                    ThreadPool.QueueUserWorkItem(DispatchPacket, buffer);
                                    packetIP = false;
                                    packetCount = 0;
                                }
                                break;

                            // If the buffer is already full, the escaped byte cannot be stored and
                            // the whole frame is discarded.
                            case DC4: // DC1
                                if (packetCount != PACKET_BUFFER_SIZE)
                                {
                                    packet[packetCount++] = DC1;
                                }
                                else
                                {
                                    packetIP = false;
                                    packetCount = 0;
                                }
                                break;

                            default: // Unkown, reset
                                packetIP = false;
                                packetCount = 0;
                                break;
                        }
                    }
                    else
                    {
                        if (data[i] == DC1)
                        {
                            packetDC1Found = true;
                        }
                        else
                        {
                            // When the buffer is full, the frame is discarded and the current byte
                            // is dropped; reception waits for the next DC1 DC2.
                            if (packetCount == PACKET_BUFFER_SIZE)
                            {
                                packetCount = 0;
                                packetIP = false;
                            }
                            else
                            {
                                packet[packetCount++] = data[i];
                            }
                        }
                    }
                }
                else
                {
                    if (packetDC1Found)
                    {
                        packetDC1Found = false;
                        switch (data[i])
                        {
                            // Start of packet
                            case DC2:
                                packetIP = true;
                                packetCount = 0;
                                break;

                            // A repeated DC1 keeps the control flag set, so 11 11 12 still opens a
                            // frame.
                            case DC1:
                                packetDC1Found = true;
                                break;

                            default:
                                break;
                        }
                    }
                    else
                    {
                        if (data[i] == DC1)
                        {
                            packetDC1Found = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread for each frame; an empty frame (DC1 DC2 DC1 DC3) is
        /// ignored. Every waiter whose id equals byte 0 gets its own copy and is signalled, so two
        /// requests for the same id both complete from one reply. CommandHandler then sees every
        /// packet, matched or not, outside the mutex.
        /// </summary>
        protected virtual void DispatchPacket(Object threadcontext)
        {
            byte[] packet = threadcontext as byte[];

            if (packet == null) return;
            if (packet.Length == 0) return;

            waitMutex.WaitOne();
            foreach (WaitForObject obj in waitObjects)
            {
                if (obj.id == packet[0])
                {
                    obj.data = new byte[packet.Length];
                    packet.CopyTo(obj.data, 0);
                    obj.waitEvent.Set();
                }
            }
            waitMutex.ReleaseMutex();

            if (CommandHandler != null)
            {
                CommandHandler(packet);
            }
        }

        /// <summary>
        /// The checksum is the XOR of the raw payload bytes before escaping: {0x05, 0x11} gives
        /// 0x14, and the bytes written are 11 12 05 11 14 14 11 13.
        /// </summary>
        public void Send_Packet(byte[] packet)
        {
            byte checksum = 0;
            // Starts at 4 for the two start and two end bytes, then adds one per payload byte and
            // one per DC1 escape. The +2 below reserves room for the checksum and its possible
            // escape; only j bytes are written, so here 8 of 9 slots are used.
            int packetSize = 4;
            for (int i = 0; i < packet.Length; i++)
            {
                if (packet[i] == DC1)
                {
                    packetSize++;
                }
                packetSize++;
            }
            for (int i = 0; i < packet.Length; i++)
            {
                checksum ^= packet[i];
            }
            byte[] buffer = new byte[packetSize + 2];
            int j = 0;
            buffer[j++] = DC1;
            buffer[j++] = DC2;
            for (int i = 0; i < packet.Length; i++)
            {
                buffer[j++] = packet[i];
                if (packet[i] == DC1)
                {
                    buffer[j++] = DC4;
                }
            }
            buffer[j++] = checksum;
            // A checksum equal to 0x11 is escaped as well; otherwise the receiver would read it as
            // a control byte.
            if (checksum == DC1)
            {
                buffer[j++] = DC4;
            }
            buffer[j++] = DC1;
            buffer[j++] = DC3;
            // With no port the frame is dropped without error, and the caller's wait then times
            // out.
            if (IsOpen() == true)
            {
                serialPort.Write(buffer, 0, j);
            }
        }

        public virtual void ProductCommandHandler(byte[] packet)
        {
        }

        /// <summary>
        /// Must be called before Send_Packet for the same id; the event starts unsignalled.
        /// </summary>
        public WaitForObject SetWaitForEvent(byte id)
        {
            WaitForObject obj = new WaitForObject();
            obj.id = id;
            obj.waitEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
            obj.data = null;
            waitMutex.WaitOne();
            waitObjects.Add(obj);
            waitMutex.ReleaseMutex();
            return obj;
        }

        /// <summary>
        /// Both outcomes remove the waiter, so a reply that arrives after the timeout finds no
        /// waiter and reaches only CommandHandler. After a true result, the reply is in wfo.data.
        /// </summary>
        public bool WaitForResponse(WaitForObject wfo, int timeout)
        {
            bool result = wfo.waitEvent.WaitOne(timeout, false);
            if (result == true)
            {
                waitMutex.WaitOne();
                waitObjects.Remove(wfo);
                waitMutex.ReleaseMutex();
                return true;
            }
            else
            {
                waitMutex.WaitOne();
                waitObjects.Remove(wfo);
                waitMutex.ReleaseMutex();
                return false;
            }
        }
    }
}
