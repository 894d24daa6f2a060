// Stand-in for the host frame program (not here): starts the frame with the add-in assemblies
// named on the command line.
using System;
using System.IO;
using System.Windows.Forms;

namespace Frame
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            frmFrame frame = new frmFrame(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "catalogue.txt"));
            foreach (string file in args)
            {
                frame.LoadAddins(file);
            }
            frame.BuildMenus();
            Application.Run(frame);
        }
    }
}
