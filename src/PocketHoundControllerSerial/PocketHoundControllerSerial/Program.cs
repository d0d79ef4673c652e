using System;
using System.Windows.Forms;

namespace PocketHoundControllerSerial
{
    static class Program
    {
        public static string[] arguments;

        [STAThread]
        static void Main(string[] args)
        {
            arguments = args;
            Application.EnableVisualStyles();
            Application.Run(new Form1());
        }
    }
}
