/*
 * Declares the file storage used to save camera images under a user and delete them.
 */
using System;
using System.Drawing;

namespace GalleTraRegisterBoxManagedUI
{
    public interface IFileOperations
    {
        String Save(String rootDir, String username, Image image);
        void Delete(string filename);
    }
}
