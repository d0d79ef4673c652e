using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using EVRAFEN;
using PocketHoundControllerSerial;
using Xunit;

namespace OctopusDataCollectorSerial.Tests
{
    public class DeviceTests
    {
        private static readonly string Stubs = FindStubs();

        private static string FindStubs()
        {
            string directory = AppDomain.CurrentDomain.BaseDirectory;
            while (Directory.Exists(Path.Combine(directory, "stubs")) == false)
            {
                directory = Path.GetDirectoryName(directory.TrimEnd('/'));
            }
            return Path.Combine(directory, "stubs");
        }

        private sealed class Device : IDisposable
        {
            public readonly string Link = Path.Combine(Path.GetTempPath(), "octopus-" + Guid.NewGuid().ToString("N"));
            private readonly Process process;

            public Device(string options = "")
            {
                ProcessStartInfo start = new ProcessStartInfo("python3", String.Format("\"{0}\" \"{1}\" \"{2}\" {3}",
                    Path.Combine(Stubs, "octopus_device.py"), Link, Path.Combine(Stubs, "octopus_sample.txt"), options));
                start.UseShellExecute = false;
                start.RedirectStandardOutput = true;
                process = Process.Start(start);
                process.StandardOutput.ReadLine();
            }

            public void Dispose()
            {
                process.Kill();
                process.WaitForExit();
                File.Delete(Link);
            }
        }

        private static T Member<T>(Form1 form, string name)
        {
            return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void Click(Form1 form, string handler)
        {
            typeof(Form1).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        private static bool CloseErrorBox()
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < 5000)
            {
                foreach (Form box in Application.OpenForms)
                {
                    if (box.Text == "Error")
                    {
                        box.Invoke((MethodInvoker)box.Close);
                        return true;
                    }
                }
                Thread.Sleep(20);
            }
            return false;
        }

        [Fact]
        public void OpenReadsVersionAndSerialNumberAndCloseClosesThePort()
        {
            using (Device device = new Device())
            {
                Product product = new Product();
                Assert.True(product.Open(device.Link, 57600));
                string version;
                string serialNumber;
                Assert.True(product.Get_Version(out version));
                Assert.Equal("1.0.3", version);
                Assert.True(product.Get_Serial_Number(out serialNumber));
                Assert.Equal("OCT00042", serialNumber);
                Assert.True(product.Set_Serial_Number("OCT7"));
                Assert.True(product.Get_Serial_Number(out serialNumber));
                Assert.Equal("OCT7", serialNumber);
                product.Close();
                Assert.False(product.IsOpen());

                Task<bool> closer = Task.Run(() => CloseErrorBox());
                Assert.False(product.Open(device.Link + "-missing", 57600));
                Assert.True(closer.Result);
                Assert.False(product.IsOpen());
                Assert.False(product.Get_Version(out version));
            }
        }

        [Fact]
        public void DownloadWritesEveryUploadedRecordUntilDone()
        {
            string[] expected = File.ReadAllLines(Path.Combine(Stubs, "octopus_sample.txt"))
                .Select(line => String.Join("\t", line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))).ToArray();
            string file = Path.GetTempFileName();
            using (Device device = new Device())
            {
                Program.arguments = new string[0];
                Form1 form = new Form1();
                Product product = Member<Product>(form, "product");
                Assert.True(product.Open(device.Link, 57600));
                Member<Label>(form, "labelFileName").Text = file;

                Click(form, "buttonLoggingOn_Click");
                Stopwatch watch = Stopwatch.StartNew();
                while ((File.ReadAllLines(file).Length < expected.Length) && (watch.ElapsedMilliseconds < 5000))
                {
                    Thread.Sleep(20);
                }
                Click(form, "buttonLoggingOff_Click");
                Assert.Equal(expected.OrderBy(line => line), File.ReadAllLines(file).OrderBy(line => line));

                Assert.True(product.Set_Audio_Upload(true));
                Thread.Sleep(500);
                Assert.Equal(expected.Length, File.ReadAllLines(file).Length);

                Member<Label>(form, "labelFileName").Text = Path.Combine(file + "-missing", "data.xls");
                Click(form, "buttonLoggingOn_Click");
                Assert.True(CloseErrorBox());
                Assert.True(Member<Button>(form, "buttonLoggingOn").Enabled);
                Assert.False(Member<Button>(form, "buttonLoggingOff").Enabled);
                product.Close();
            }
            File.Delete(file);
        }

        [Fact]
        public void ReplyWhoseChecksumIsDC1ComesThroughWhole()
        {
            using (Device device = new Device("--version 1.96"))
            {
                Product product = new Product();
                Assert.True(product.Open(device.Link, 57600));
                string version;
                Assert.True(product.Get_Version(out version));
                Assert.Equal("1.96", version);
                product.Close();
            }
        }

        [Fact]
        public void UnansweredCommandReturnsFalseAfterItsTimeout()
        {
            using (Device device = new Device())
            {
                Product product = new Product();
                Assert.True(product.Open(device.Link, 57600));
                Stopwatch watch = Stopwatch.StartNew();
                byte nBands;
                Assert.False(product.Get_N_Bands(out nBands));
                Assert.True(watch.ElapsedMilliseconds >= 900);
                product.Close();
            }
        }
    }
}
