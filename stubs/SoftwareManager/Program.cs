// Stand-in for the installed Brarivik Software Manager (not here): only shows that it was
// started, and in which folder.
using System;
using System.Windows.Forms;

namespace BrarivikSoftwareManager
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Form form = new Form();
            Label label = new Label();
            label.Dock = DockStyle.Fill;
            label.Text = "Software Manager (stand-in) started in " + Environment.CurrentDirectory;
            form.Controls.Add(label);
            form.Text = "Brarivik Software Manager (stand-in)";
            Application.Run(form);
        }
    }
}
