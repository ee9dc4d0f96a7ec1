namespace Host
{
	/// <summary>The field program's map areas window (019): GalleTraCommon.GalleTraMapAreasManagedUI.</summary>
	class MapAreasCommand : ICommand
	{
		public string Name => "mapareas";
		public string Usage => ManagedUiHost.Usage;
		public int Run(string[] args) => ManagedUiHost.Run(new GalleTraCommon.GalleTraMapAreasManagedUI(), args);
	}
}
