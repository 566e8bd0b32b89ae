using System;
using System.IO;
using System.Windows.Forms;

namespace WinFormsOCR
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // The path has to be set before reading, and reading has to come before FormMain is
            // built.
            GlobalStatic.XmlConfigPath = Path.Combine(Application.StartupPath, "XmlConfig.xml");
            GlobalStatic.ReadXmlConfig();
            Application.Run(new FormMain());
        }
    }
}
