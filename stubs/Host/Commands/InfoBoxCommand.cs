namespace Host
{
	/// <summary>The field program's info box (006): GalleTraCommon.GalleTraInfoBoxManagedUI.</summary>
	class InfoBoxCommand : ICommand
	{
		public string Name => "infobox";
		public string Usage => ManagedUiHost.Usage;
		public int Run(string[] args) => ManagedUiHost.Run(new GalleTraCommon.GalleTraInfoBoxManagedUI(), args);
	}
}
