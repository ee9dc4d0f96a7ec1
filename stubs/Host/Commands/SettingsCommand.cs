namespace Host
{
	/// <summary>The field program's settings window (023): GalleTraSettingsManagedUI.GalleTraSettingsManagedUI.</summary>
	class SettingsCommand : ICommand
	{
		public string Name => "settings";
		public string Usage => ManagedUiHost.Usage;
		public int Run(string[] args) => ManagedUiHost.Run(new GalleTraSettingsManagedUI.GalleTraSettingsManagedUI(), args);
	}
}
