/*
 * Main window that opens a serial device the user picks, shows its firmware version and serial
 * number, and appends upload packets to a tab-separated text file while logging runs. DataHandler
 * is registered as the product's command callback. It writes only while the Done button is
 * enabled, so that button's Enabled state serves as the logging-on flag. fileMutex keeps a file
 * write from overlapping the start and stop handlers.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;
using System.Data;
using System.Data.OleDb;
using EVRAFEN;

namespace PocketHoundControllerSerial
{
    public partial class Form1 : Form
    {
    	/// <summary>
    	/// Reset to −120.0 in every slot at construction and again on each Open.
    	/// </summary>
    	double[] History = new double[50];
        double[] History1 = new double[50];

		short[,] earfcn = new short[15, 1];
		short[,] rxLev = new short[15, 1];
		ushort[,] mcc = new ushort[15, 1];
		ushort[,] mnc = new ushort[15, 1];
		uint[,] phyCellId = new uint[15, 1];
		uint[,] cellId = new uint[15, 1];
		ushort[,] tac = new ushort[15, 1];
		string[,] cellStatus = new string[15, 1];
		short[,] rsrp = new short[15, 1];
		short[,] rsrq = new short[15, 1];
		short[,] bw = new short[15, 1];
		uint[,] frequency = new uint[15, 1];
		short[,] band = new short[15, 1];
		string[,] carrierName = new string[15, 1];
		
        EVRAFEN.Product product;
        bool evrafen;
        short dThres;
        short dThres1;
		System.Threading.Mutex fileMutex;
		EVRAFEN.Product.BandDescription[] bandDescription;
		int nBands;
		byte binqIndicator;
		System.Data.DataTable dt1 = new System.Data.DataTable();
		System.Data.DataTable dt2 = new System.Data.DataTable();
        public Form1()
        {
			this.InitializeComponent();
            product = new EVRAFEN.Product();
            // Set only when the first command-line argument is exactly "evrafen".
            if ((Program.arguments.Length > 0) && (Program.arguments[0] == "evrafen"))
            {
                evrafen = true;
            }
            // Created unowned, so the first WaitOne from any thread gets it immediately.
            fileMutex = new Mutex(false);

			for(int i = 0; i < History.Length; i++) {
				History[i] = -120.0;
			}
			for(int i = 0; i < History1.Length; i++) {
				History1[i] = -120.0;
			}
            product.CommandHandler += new EVRAFEN.SerialProduct.CommandHandlerDelegate(DataHandler);
        }
        ~Form1()
        {
            if (product.IsOpen())
            {
                product.Close();
            }
        }

        private void buttonOpen_Click(object sender, EventArgs e)
        {
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();
            SelectComPortDialog d = new SelectComPortDialog();
            // Any open device is closed and its labels cleared before the dialog opens, so
            // cancelling leaves nothing open.
            if (product.IsOpen())
            {
                product.Close();
            }
            labelComPort.Text = "";
            labelFirmwareVersion.Text = "";
            labelSN.Text = "";
			for(int i = 0; i < History.Length; i++) {
				History[i] = -120.0;
			}
			for(int i = 0; i < History1.Length; i++) {
				History1[i] = -120.0;
			}
            d.AvailableComPorts = ports;
            if(d.ShowDialog() == DialogResult.OK)
            {
                // d.selection indexes the same ports array that was handed to the dialog.
                if (product.Open(ports[d.selection], 57600))
                {
                    labelComPort.Text = ports[d.selection];
                    string s;
                    // Each label is filled only when its query returns true, and stays empty
                    // otherwise.
                    if (product.Get_Version(out s))
                    {
                        labelFirmwareVersion.Text = s;
                    }
                    string id;
                    if (product.Get_Serial_Number(out id))
                    {
                        labelSN.Text = id;
                    }
                }
            }
        }
        private void buttonClose_Click(object sender, EventArgs e)
        {
            if (product.IsOpen())
            {
                product.Close();
                labelComPort.Text = "";
                labelFirmwareVersion.Text = "";
                labelSN.Text = "";
            }
        }
		private delegate void SetControlTextInvokeDelegate(System.Windows.Forms.Control control, string text);
		private void SetControlText(System.Windows.Forms.Control control, string text)
		{
			control.Text = text;
		}
		
		private delegate void SetAlertControlOn(AlertControl control, bool On);
		private void SetAlertControl(AlertControl control, bool On)
		{
			control.On = On;
		}
		
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            SaveFileDialog d = new SaveFileDialog();
            d.FileName = labelFileName.Text;
			d.Filter = "Save Files (*.xls)|*.xls|All Files (*.*)|*.*";
            d.CheckPathExists = true;
            if(d.ShowDialog() == DialogResult.OK)
            {
                labelFileName.Text = d.FileName;
                // Logging can start only after a file has been chosen.
                buttonLoggingOn.Enabled = true;
            }

        }
        private void buttonLoggingOn_Click(object sender, EventArgs e)
        {
            buttonLoggingOn.Enabled = false;
            buttonBrowse.Enabled = false;
            // Enabling Done is what lets DataHandler start writing packets.
            buttonLoggingOff.Enabled = true;
            fileMutex.WaitOne();
            product.Set_Audio_Upload(true);
            fileMutex.ReleaseMutex();
        }
        private void buttonLoggingOff_Click(object sender, EventArgs e)
        {
            // Taking and releasing the mutex waits for any write in progress. Once Done is
            // disabled, later packets are ignored.
            fileMutex.WaitOne();
            fileMutex.ReleaseMutex();
            buttonLoggingOff.Enabled = false;
            buttonLoggingOn.Enabled = true;
            buttonBrowse.Enabled = true;
        }
        private void DataHandler(byte[] packet)
        {
            // Only upload packets longer than two bytes are logged.
            if ((packet[0] == (byte)EVRAFEN.Product.CommandIDs.SET_AUDIO_UPLOAD) && (packet.Length > 2))
            {
                fileMutex.WaitOne();
                try
                {
                    if (buttonLoggingOff.Enabled == true)
                    {
                        // The first and last bytes are dropped: a packet {id, 10, 20, 30, 40, x}
                        // is written as "10\t20\t30\t40".
                        string[] values = new string[packet.Length - 2];
                        for (int i = 0; i < values.Length; i++)
                        {
                            values[i] = packet[i + 1].ToString();
                        }
                        System.IO.File.AppendAllText(labelFileName.Text, String.Join("\t", values) + Environment.NewLine);
                    }
                }
                catch (Exception ex)
                {
                    // On any error logging is stopped; the Done handler takes fileMutex again,
                    // which a Mutex already held by this thread allows.
                    buttonLoggingOff_Click(this, EventArgs.Empty);
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // Released in finally so a failed write cannot leave the mutex held.
                    fileMutex.ReleaseMutex();
                }
            }
        }
    }
}
