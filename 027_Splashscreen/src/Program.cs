/*
 * Runs the Splash window with the command-line arguments until it closes.
 */
using System;
using System.Windows.Forms;

namespace Splashscreen
{
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Application.Run(new Splash(args));
		}
	}
}
