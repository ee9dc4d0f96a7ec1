// Host stand-in command for 026: opens the BIMcollab BCF Manager panel through Starter with the
// host's plug-in interface, pushes one issue with a snapshot of the view, and waits until the
// panel is closed (the panel then calls the host's close()).
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using weldavik.bridge.csharp;
using weldavik.format.external.bimcollab;

namespace Host
{
    public class BimCollabCommand : ICommand
    {
        public string Name => "bimcollab";

        public string Usage => "<Bcp|Bsp|Bua|Ifc> <applicationVersion> <issueTitle> <issueDescription>   (under xvfb-run; close the panel to end)";

        public int Run(string[] args)
        {
            if (args.Length != 4)
            {
                Console.Error.WriteLine("usage: bimcollab " + Usage);
                return 2;
            }
            // The host's model: two components, one of them selected.
            var plugin = new BimCollabPluginNetInterface();
            plugin.IfcTypes["2O2Fr$t4X7Zf8NOew3FLOH"] = "IfcWall";
            plugin.IfcTypes["1hOSvn6df7F8_7GcBWlRGQ"] = "IfcSlab";
            plugin.Selection.Add("2O2Fr$t4X7Zf8NOew3FLOH");

            string assemblies = Path.GetDirectoryName(typeof(Starter).Assembly.Location);
            var starter = new Starter();
            starter.ShowBimCollabPlugin(new InputDTO
            {
                LanguagesSourceDirectory = assemblies,
                AssembliesDirectoryPath = assemblies,
                ApplicationName = args[0],
                ApplicationVersion = args[1],
            }, plugin);

            // The panel takes issues once its window is shown.
            for (int i = 0; i < 100 && !(starter.IsAvailable() && Application.OpenForms.Cast<Form>().Any(f => f.Visible)); i++)
            {
                Thread.Sleep(100);
            }
            if (!starter.IsAvailable())
            {
                Console.WriteLine("the panel did not open");
                return 1;
            }
            Console.WriteLine("panel open");
            starter.AddIssue(args[2], args[3]);
            Console.WriteLine("issue added");
            while (!plugin.Closed)
            {
                Thread.Sleep(200);
            }
            Console.WriteLine("panel closed");
            return 0;
        }
    }
}
