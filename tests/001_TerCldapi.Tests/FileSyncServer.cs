using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// The data server stand-in with its blob store: Azurite (azurite-blob, installed by .ci/run) on a
/// free port of 127.0.0.1 with a fresh folder, then stubs/CloudServer using it. Both stop at the end.
/// </summary>
public class FileSyncServer : CloudServerFixture
{
    private static Process _azurite;
    private static string _folder;

    public FileSyncServer() : base(StartAzurite())
    {
    }

    private static string StartAzurite()
    {
        int port = FreePort();
        _folder = Path.Combine(Path.GetTempPath(), "azurite-" + Guid.NewGuid());
        _azurite = Process.Start(new ProcessStartInfo("azurite-blob",
            $"--blobHost 127.0.0.1 --blobPort {port} --location {_folder} --silent --skipApiVersionCheck") { UseShellExecute = false });
        for (int i = 0; ; i++)
        {
            try
            {
                new TcpClient("127.0.0.1", port).Close();
                break;
            }
            catch (SocketException) when (i < 100)
            {
                Thread.Sleep(300);
            }
        }
        return $"--blob-endpoint http://127.0.0.1:{port}/devstoreaccount1";
    }

    public override void Dispose()
    {
        base.Dispose();
        _azurite.Kill();
        _azurite.WaitForExit();
        Directory.Delete(_folder, true);
    }
}
