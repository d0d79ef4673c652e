/*
 * Exposes each device command as a blocking method over the framed serial link that SerialProduct
 * provides. Every method follows the same sequence: build a payload whose first byte is a
 * CommandIDs value, register a waiter for that byte with SetWaitForEvent, send it with
 * Send_Packet, then block in WaitForResponse for up to 1000 ms. On success, getters read their
 * value from the reply's data array, where byte 0 is the echoed id. On timeout every method
 * returns false and leaves its out parameter at the default it set before sending. Setters report
 * only that a reply with the matching id arrived, not what it contains.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace EVRAFEN
{
    /// <summary>
    /// Inherits the port, the framing and the waiter list from SerialProduct and adds no state of
    /// its own, so all calls on one instance share a single port and a single list of pending
    /// replies.
    /// </summary>
    class Product : SerialProduct
    {
        /// <summary>
        /// Command byte values sent as the first payload byte and matched against the first byte of
        /// incoming packets. Some names share a value: REPORT and GET_ATTENUATION are both 0x11,
        /// and GET_RISING_DELAY and SET_AUDIO_UPLOAD are both 0x08. A waiter registered under
        /// either name is completed by any packet that starts with that byte.
        /// </summary>
        public enum CommandIDs : int
        {
            GET_VERSION = 0x01,
            GET_SERIAL_NUMBER = 0x02,
            CHANGE_MODE = 0x03,
            UNLOCK = 0x05,
            GET_LESCAN_THRESHOLD = 0x06,
            SET_LESCAN_THRESHOLD = 0x07,
            GET_RISING_DELAY = 0x08,
            SET_RISING_DELAY = 0x09,
            GET_FALLING_DELAY = 0x0A,
            SET_FALLING_DELAY = 0x0B,
            SET_REPORTING = 0x0C,
            GET_BT_SCAN_MODE = 0x0D,
            SET_BT_SCAN_MODE = 0x0E,
            RESET_CLEAR = 0x0F,
            REPORT = 0x11,
            REPORT1 = 0x12,
            REPORT2 = 0x1E,
            REPORT3 = 0x1F,
            REPORT4 = 0x21,
            REPORT5 = 0x22,
            REPORT_UNKOWN = 0x23,
            REPORT_A = 0x41,
            REPORT_B = 0x42,

            GET_ATTENUATION = 0x11,
            SET_ATTENUATION = 0x12,
            SET_AUTO_THRESHOLD = 0x13,
            GET_AUTO_THRESHOLD = 0x14,
            GET_THRESHOLD_BINQ_DELIST_COUNTER = 0x31,
            SET_THRESHOLD_BINQ_DELIST_COUNTER = 0x32,
            GET_THRESHOLD_LESCAN_DELIST_COUNTER = 0x33,
            SET_THRESHOLD_LESCAN_DELIST_COUNTER = 0x34,

            SET_BINQ_THRESHOLD = 0x37,
            GET_BINQ_THRESHOLD = 0x36,

            GET_THRESHOLD_LESCAN_COUNTER = 0x38,
            SET_THRESHOLD_LESCAN_COUNTER = 0x39,
            GET_THRESHOLD_BINQ_COUNTER = 0x3A,
            SET_THRESHOLD_BINQ_COUNTER = 0x3B,

            GET_SPST_COUNTER = 0x3C,
            SET_SPST_COUNTER = 0x3D,

            GET_N_BANDS = 0x18,
            GET_BAND_DESCRIPTION = 0x19,

            SET_SERIAL_NUMBER = 0x20,
            SET_AUDIO_UPLOAD = 0x08,

            SET_SELF_TEST = 0x40,
        }

        /// <summary>
        /// Result of Get_Band_Description: index is byte 1 of the reply, and name is the trimmed
        /// ASCII text after it, left null when the reply carries no text.
        /// </summary>
        public class BandDescription
        {
            public byte index;
            public string name;
        }

        /// <summary>
        /// Values meant for the byte argument of Change_Mode; that method itself accepts any byte.
        /// </summary>
        public enum Modes : int
        {
            IDLE = 0x00,
            NORMAL = 0x01,
        }

        public Product()
            : base()
        {
        }

        public bool Get_Version(out string version)
        {

            byte[] packet = { (byte)CommandIDs.GET_VERSION };
            WaitForObject wfo;
            version = null;
            // Registered before sending so that a reply dispatched on the thread pool before
            // WaitForResponse starts is still captured in wfo.data.
            wfo = SetWaitForEvent((byte)CommandIDs.GET_VERSION);
            Send_Packet(packet);

            // Blocks the calling thread for up to 1000 ms; the waiter is removed from the shared
            // list whether or not it fires.
            if (WaitForResponse(wfo, 1000) == true)
            {
                ASCIIEncoding ascii = new ASCIIEncoding();
                if (wfo.data.Length > 1)
                {
                    // Skips the echoed id at index 0 and the last byte, which is the checksum slot
                    // under SerialProduct's framing; a 6-byte reply gives a 4-character string. A
                    // 1-byte reply leaves version null but still returns true, and a 2-byte reply
                    // gives an empty string.
                    version = ascii.GetString(wfo.data, 1, wfo.data.Length - 2);
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool Get_Serial_Number(out string serialNumber)
        {
            byte[] packet = { (byte)CommandIDs.GET_SERIAL_NUMBER };
            WaitForObject wfo;
            serialNumber = null;
            wfo = SetWaitForEvent((byte)CommandIDs.GET_SERIAL_NUMBER);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                ASCIIEncoding ascii = new ASCIIEncoding();
                // Requires at least 10 bytes: the id, eight characters and the trailing checksum
                // byte. A shorter reply returns true with serialNumber still null.
                if (wfo.data.Length > 9)
                {
                    // Reads exactly the eight-character field that Set_Serial_Number writes; Trim
                    // removes the spaces added by PadRight, so "AB12" sent comes back as "AB12".
                    serialNumber = ascii.GetString(wfo.data, 1, 8);
                    serialNumber = serialNumber.Trim();
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Sends one mode byte, normally a Modes value; success means only that a reply starting
        /// with CHANGE_MODE arrived within the timeout.
        /// </summary>
        public bool Change_Mode(byte mode)
        {
            byte[] packet = { (byte)CommandIDs.CHANGE_MODE, mode };
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.CHANGE_MODE);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool Unlock(bool unlock)
        {
            // The payload is the id, 1 or 0 for the flag, then four literal 'X' characters, six
            // bytes in all; none of them equals DC1, so Send_Packet escapes nothing here.
            byte[] packet = { (byte)CommandIDs.UNLOCK, (byte)(unlock ? 1 : 0), (byte)'X', (byte)'X', (byte)'X', (byte)'X' };
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.UNLOCK);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool Get_Lescan_Threshold(out short threshold)
        {
            byte[] packet = { (byte)CommandIDs.GET_LESCAN_THRESHOLD };
            threshold = 0;
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.GET_LESCAN_THRESHOLD);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                // Reads bytes 1 and 2 in the host's byte order, which matches the low-byte-first
                // order the setters send on little-endian hosts. A reply shorter than three bytes
                // makes BitConverter throw rather than return false.
                threshold = BitConverter.ToInt16(wfo.data, 1);
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool Set_Lescan_Threshold(short threshold)
        {
            // Splits the value low byte first: -70 (0xFFBA) goes out as 0xBA, 0xFF, and 300
            // (0x012C) as 0x2C, 0x01. Masking after the arithmetic shift keeps negative values in
            // byte range. Any byte equal to 0x11 is escaped later by Send_Packet, not here.
            byte[] packet = { (byte)CommandIDs.SET_LESCAN_THRESHOLD, (byte)(threshold & 0xFF), (byte)((threshold >> 8) & 0xFF) };
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.SET_LESCAN_THRESHOLD);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool Get_Rising_Delay(out byte risingDelay)
        {
            byte[] packet = { (byte)CommandIDs.GET_RISING_DELAY };
            risingDelay = 0;
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.GET_RISING_DELAY);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                // Single-byte values are taken from index 1, right after the echoed id; the same
                // layout holds for every one-byte getter below.
                risingDelay = wfo.data[1];
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool Set_Rising_Delay(byte risingDelay)
        {
            byte[] packet = { (byte)CommandIDs.SET_RISING_DELAY, risingDelay };
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.SET_RISING_DELAY);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool Get_Falling_Delay(out byte fallingDelay)
        {
            byte[] packet = { (byte)CommandIDs.GET_FALLING_DELAY };
            fallingDelay = 0;
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.GET_FALLING_DELAY);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                fallingDelay = wfo.data[1];
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool Set_Falling_Delay(byte fallingDelay)
        {
            byte[] packet = { (byte)CommandIDs.SET_FALLING_DELAY, fallingDelay };
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.SET_FALLING_DELAY);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Uses the same byte as GET_RISING_DELAY (0x08). Any reply starting with 0x08 satisfies
        /// this wait, and a Get_Rising_Delay waiting at the same moment would receive the same
        /// reply.
        /// </summary>
        public bool Set_Audio_Upload(bool On)
        {
            byte[] packet = { (byte)CommandIDs.SET_AUDIO_UPLOAD, (byte)(On ? 1 : 0) };
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.SET_AUDIO_UPLOAD);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The scan mode is passed through as a raw byte in both directions; no value range is
        /// checked on either side.
        /// </summary>
        public bool Get_BT_Scan_Mode(out byte mode)
        {
            byte[] packet = { (byte)CommandIDs.GET_BT_SCAN_MODE };
            mode = 0;
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.GET_BT_SCAN_MODE);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                mode = wfo.data[1];
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool Set_BT_Scan_Mode(byte mode)
        {
            byte[] packet = { (byte)CommandIDs.SET_BT_SCAN_MODE, mode };
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.SET_BT_SCAN_MODE);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// GET_ATTENUATION is 0x11, the DC1 framing byte, so Send_Packet puts this id on the wire
        /// as 0x11 0x14. Any packet starting with 0x11, including one sent under the REPORT name,
        /// completes this wait.
        /// </summary>
        public bool Get_Attenuation(out byte attenuation)
        {
            byte[] packet = { (byte)CommandIDs.GET_ATTENUATION };
            attenuation = 0;
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.GET_ATTENUATION);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                attenuation = wfo.data[1];
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool Set_Attenuation(byte attenuation)
        {
            byte[] packet = { (byte)CommandIDs.SET_ATTENUATION, attenuation };
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.SET_ATTENUATION);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Sends the id alone; the reply's content is not examined.
        /// </summary>
        public bool Reset_Clear()
        {
            byte[] packet = { (byte)CommandIDs.RESET_CLEAR };
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.RESET_CLEAR);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool Get_Auto_Threshold(out bool On)
        {
            byte[] packet = { (byte)CommandIDs.GET_AUTO_THRESHOLD };
            On = false;
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.GET_AUTO_THRESHOLD);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                // Any non-zero byte counts as on.
                On = (wfo.data[1] == 0x00) ? false : true;
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool Set_Auto_Threshold(bool On)
        {
            byte[] packet = { (byte)CommandIDs.SET_AUTO_THRESHOLD, (byte)(On ? 1 : 0)};
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.SET_AUTO_THRESHOLD);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same 16-bit exchange as Get_Lescan_Threshold, using id 0x36; its setter uses 0x37.
        /// </summary>
        public bool Get_Binq_Threshold(out short threshold)
        {
            byte[] packet = { (byte)CommandIDs.GET_BINQ_THRESHOLD };
            threshold = 0;
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.GET_BINQ_THRESHOLD);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                threshold = BitConverter.ToInt16(wfo.data, 1);
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool Set_Binq_Threshold(short threshold)
        {
            byte[] packet = { (byte)CommandIDs.SET_BINQ_THRESHOLD, (byte)(threshold & 0xFF), (byte)((threshold >> 8) & 0xFF) };
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.SET_BINQ_THRESHOLD);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The counter and delist-counter thresholds from here on use the same 16-bit read and
        /// write pattern as Get_Lescan_Threshold and Set_Lescan_Threshold, differing only in
        /// command id.
        /// </summary>
        public bool Get_Binq_Counter_Threshold(out short threshold)
        {
            byte[] packet = { (byte)CommandIDs.GET_THRESHOLD_BINQ_COUNTER };
            threshold = 0;
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.GET_THRESHOLD_BINQ_COUNTER);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                threshold = BitConverter.ToInt16(wfo.data, 1);
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool Set_Binq_Counter_Threshold(short threshold)
        {
            byte[] packet = { (byte)CommandIDs.SET_THRESHOLD_BINQ_COUNTER, (byte)(threshold & 0xFF), (byte)((threshold >> 8) & 0xFF) };
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.SET_THRESHOLD_BINQ_COUNTER);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool Get_Binq_Delist_Counter_Threshold(out short threshold)
        {
            byte[] packet = { (byte)CommandIDs.GET_THRESHOLD_BINQ_DELIST_COUNTER };
            threshold = 0;
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.GET_THRESHOLD_BINQ_DELIST_COUNTER);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                threshold = BitConverter.ToInt16(wfo.data, 1);
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool Set_Binq_Delist_Counter_Threshold(short threshold)
        {
            byte[] packet = { (byte)CommandIDs.SET_THRESHOLD_BINQ_DELIST_COUNTER, (byte)(threshold & 0xFF), (byte)((threshold >> 8) & 0xFF) };
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.SET_THRESHOLD_BINQ_DELIST_COUNTER);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool Get_Lescan_Counter_Threshold(out short threshold)
        {
            byte[] packet = { (byte)CommandIDs.GET_THRESHOLD_LESCAN_COUNTER };
            threshold = 0;
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.GET_THRESHOLD_LESCAN_COUNTER);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                threshold = BitConverter.ToInt16(wfo.data, 1);
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool Set_Lescan_Counter_Threshold(short threshold)
        {
            byte[] packet = { (byte)CommandIDs.SET_THRESHOLD_LESCAN_COUNTER, (byte)(threshold & 0xFF), (byte)((threshold >> 8) & 0xFF) };
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.SET_THRESHOLD_LESCAN_COUNTER);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool Get_Lescan_Delist_Counter_Threshold(out short threshold)
        {
            byte[] packet = { (byte)CommandIDs.GET_THRESHOLD_LESCAN_DELIST_COUNTER };
            threshold = 0;
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.GET_THRESHOLD_LESCAN_DELIST_COUNTER);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                threshold = BitConverter.ToInt16(wfo.data, 1);
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool Set_Lescan_Delist_Counter_Threshold(short threshold)
        {
            byte[] packet = { (byte)CommandIDs.SET_THRESHOLD_LESCAN_DELIST_COUNTER, (byte)(threshold & 0xFF), (byte)((threshold >> 8) & 0xFF) };
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.SET_THRESHOLD_LESCAN_DELIST_COUNTER);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool Get_SPST_Counter_Threshold(out short threshold)
        {
            byte[] packet = { (byte)CommandIDs.GET_SPST_COUNTER };
            threshold = 0;
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.GET_SPST_COUNTER);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                threshold = BitConverter.ToInt16(wfo.data, 1);
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool Set_SPST_Counter_Threshold(short threshold)
        {
            byte[] packet = { (byte)CommandIDs.SET_SPST_COUNTER, (byte)(threshold & 0xFF), (byte)((threshold >> 8) & 0xFF) };
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.SET_SPST_COUNTER);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// A null serialNumber throws before anything is sent.
        /// </summary>
        public bool Set_Serial_Number(string serialNumber)
        {

            ASCIIEncoding ascii = new ASCIIEncoding();
            // PadRight(8) guarantees at least eight characters. ASCIIEncoding writes one byte per
            // character and turns each non-ASCII character into '?', so b always holds at least
            // eight bytes.
            byte[] b = ascii.GetBytes(serialNumber.PadRight(8));
            byte[] packet = new byte[1 + 8];
            int packetIndex = 0;
            packet[packetIndex++] = (byte)CommandIDs.SET_SERIAL_NUMBER;
            // Only the first eight bytes are copied, so "ABCDEFGHIJ" is sent as "ABCDEFGH", and
            // "AB12" is sent as "AB12" followed by four spaces.
            Array.Copy(b, 0, packet, 1, 8);
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.SET_SERIAL_NUMBER);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The count comes from byte 1 of the reply.
        /// </summary>
        public bool Get_N_Bands(out byte nBands)
        {
            byte[] packet = { (byte)CommandIDs.GET_N_BANDS };
            nBands = 0;
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.GET_N_BANDS);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                nBands = wfo.data[1];
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool Get_Band_Description(byte index, out BandDescription description)
        {
            // The requested index travels as the second payload byte.
            byte[] packet = { (byte)CommandIDs.GET_BAND_DESCRIPTION, index };
            description = null;
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.GET_BAND_DESCRIPTION);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                description = new BandDescription();
                // The index is taken from the reply rather than from the argument.
                description.index = wfo.data[1];
                ASCIIEncoding ascii = new ASCIIEncoding();
                if (wfo.data.Length > 3)
                {
                    // The text starts at byte 2 and excludes the trailing checksum byte, so a
                    // 7-byte reply gives 4 characters. A reply of 3 bytes or fewer leaves name
                    // null but still returns true.
                    description.name = ascii.GetString(wfo.data, 2, wfo.data.Length - 3);
                    description.name = description.name.Trim();
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool Set_Self_Test(bool On)
        {
            // Sends 1 or 0; like the other setters, it checks only that a matching reply arrives.
            byte[] packet = { (byte)CommandIDs.SET_SELF_TEST, (byte)(On ? 1 : 0) };
            WaitForObject wfo;
            wfo = SetWaitForEvent((byte)CommandIDs.SET_SELF_TEST);
            Send_Packet(packet);

            if (WaitForResponse(wfo, 1000) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
