// Stand-in for SharpGIS.NmeaParser's devices: reads NMEA 0183 lines from a serial port or any stream on a
// background thread and raises MessageReceived with each parsed sentence.
using System;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using NmeaParser.Messages;

namespace NmeaParser
{
	public class NmeaMessageReceivedEventArgs : EventArgs
	{
		public NmeaMessageReceivedEventArgs(NmeaMessage message) { Message = message; }
		public NmeaMessage Message { get; }
	}

	public abstract class NmeaDevice : IDisposable
	{
		private Stream stream;
		private Thread reader;
		private volatile bool running;

		public event EventHandler<NmeaMessageReceivedEventArgs> MessageReceived;

		protected abstract Stream OpenStream();

		protected virtual void CloseStream(Stream s) => s.Dispose();

		public Task OpenAsync()
		{
			return Task.Run(() =>
			{
				stream = OpenStream();
				running = true;
				reader = new Thread(ReadLoop) { IsBackground = true, Name = "NMEA reader" };
				reader.Start();
			});
		}

		private void ReadLoop()
		{
			var line = new StringBuilder();
			var buffer = new byte[256];
			while (running)
			{
				int n;
				try { n = stream.Read(buffer, 0, buffer.Length); }
				catch (TimeoutException) { continue; }
				catch (Exception) { break; }
				if (n <= 0) { Thread.Sleep(50); continue; }
				for (int i = 0; i < n; i++)
				{
					char c = (char)buffer[i];
					if (c != '\n' && c != '\r') { line.Append(c); continue; }
					var message = line.Length > 0 ? NmeaMessage.Parse(line.ToString()) : null;
					line.Clear();
					if (message != null)
						MessageReceived?.Invoke(this, new NmeaMessageReceivedEventArgs(message));
				}
			}
		}

		public void Dispose()
		{
			running = false;
			if (stream != null)
				CloseStream(stream);
			reader?.Join(1000);
		}
	}

	public class StreamDevice : NmeaDevice
	{
		private readonly Stream source;
		public StreamDevice(Stream source) { this.source = source; }
		protected override Stream OpenStream() => source;
	}

	public class SerialPortDevice : NmeaDevice
	{
		public SerialPortDevice(SerialPort port) { Port = port; }

		public SerialPort Port { get; }

		/// <summary>
		/// A pseudo-terminal (e.g. one socat feeds) has no modem lines, which Mono's SerialPort sets on
		/// open; such a device is then read as a plain file.
		/// </summary>
		protected override Stream OpenStream()
		{
			Port.ReadTimeout = 500;
			try
			{
				Port.Open();
				return Port.BaseStream;
			}
			catch (IOException) when (Environment.OSVersion.Platform == PlatformID.Unix && File.Exists(Port.PortName))
			{
				return new FileStream(Port.PortName, FileMode.Open, FileAccess.Read);
			}
		}

		protected override void CloseStream(Stream s)
		{
			if (Port.IsOpen)
				Port.Close();
			else
				s.Dispose();
		}
	}
}
