using System;
using System.Windows.Forms;

namespace PenTableAdmin
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Visual styles must be enabled before any form is created for them to apply.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // args[0] is the host's root folder (tables in its project, user and sys folders), as the host creates the panel.
            var directories = new weldavik.bridge.Directories(args[0]);
            Application.Run(new PenTablePanel(directories, new weldavik.bridge.classification.Admin(), new weldavik.bridge.definition.Admin(), null,
                directories.projectDirectory(), "PenTable", "ColourTable", "AlphaTable", "LineWidthTable", "LineTypeTable"));
        }
    }
}
