using System.Linq;

namespace Host
{
	/// <summary>The field program's register box (009): GalleTraRegisterBoxManagedUI.GalleTraRegisterBoxManagedUI.</summary>
	class RegisterBoxCommand : ICommand
	{
		public string Name => "registerbox";
		public string Usage => "[--camera image[,image...]] " + ManagedUiHost.Usage;

		public int Run(string[] args)
		{
			var camera = new ImageFileCamera(args.Length > 1 && args[0] == "--camera" ? args[1].Split(',') : new string[0]);
			return ManagedUiHost.Run(new GalleTraRegisterBoxManagedUI.GalleTraRegisterBoxManagedUI(), camera.Images.Length > 0 ? args.Skip(2).ToArray() : args, camera);
		}
	}
}
