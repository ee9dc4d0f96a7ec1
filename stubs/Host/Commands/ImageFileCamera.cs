// Stand-in for the field program's cameras (a device): camera n shows the n-th image file given, handing
// its bytes to the callback as a frame five times a second, the first after 200 ms (the camera box shows its
// window after starting the camera). A file it cannot read is reported once and the camera stops.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using GalleTraCommon;

namespace Host
{
	class ImageFileCamera : ITerCameraProvider
	{
		private Timer timer;

		public ImageFileCamera(string[] images) { Images = images; }

		public string[] Images { get; }

		public int NumberOfCameras => Images.Length;

		public void StartCamera(int cameraIndex, ITerCameraProviderCallback callback)
		{
			StopCamera();
			timer = new Timer(_ =>
			{
				byte[] frame;
				try { frame = File.ReadAllBytes(Images[cameraIndex]); }
				catch (Exception e) { StopCamera(); callback.HandleError(e.Message); return; }
				var data = Marshal.AllocHGlobal(frame.Length);
				try
				{
					Marshal.Copy(frame, 0, data, frame.Length);
					callback.HandleFrame(frame.Length, data);
				}
				finally { Marshal.FreeHGlobal(data); }
			}, null, 200, 200);
		}

		public void StopCamera()
		{
			timer?.Dispose();
			timer = null;
		}
	}
}
