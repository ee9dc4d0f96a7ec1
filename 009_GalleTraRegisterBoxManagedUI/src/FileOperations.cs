using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace GalleTraRegisterBoxManagedUI
{
    /// <summary>
    /// Keeps the photos as JPEG files in the attachments folder, named by user and time.
    /// </summary>
    public class FileOperations : IFileOperations
    {
        public string Save(string rootDir, string username, Image image)
        {
            Directory.CreateDirectory(rootDir);
            var filename = Path.Combine(rootDir, username + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".jpg");
            image.Save(filename, ImageFormat.Jpeg);
            return filename;
        }

        public void Delete(string filename)
        {
            File.Delete(filename);
        }
    }
}
