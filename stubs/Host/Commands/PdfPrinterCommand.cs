using weldavik.bridge;

namespace Host
{
	/// <summary>
	/// The host's part for 024_BriroBex's PDF printer choice: [Printer] UserDefined in
	/// root/ini/WeldavikUtil.ini, chosen in a dialog when it is empty or Ctrl is held.
	/// </summary>
	class PdfPrinterCommand : ICommand
	{
		public string Name => "pdfprinter";
		public string Usage => "<root>   (the choice is kept in root/ini/WeldavikUtil.ini)";

		public int Run(string[] args)
		{
			new BriroBex.BriroBexPlugin().vChoosePdfPrinter(new Directories(args[0]));
			return 0;
		}
	}
}
