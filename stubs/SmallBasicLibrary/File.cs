// Stands in for Small Basic's library (SmallBasicLibrary.dll). Paths are written the Windows way:
// "\" is read as the folder separator of this machine.
using System;
using System.IO;

namespace Microsoft.SmallBasic.Library
{
    public static class File
    {
        public static Primitive CopyFile(Primitive sourceFilePath, Primitive destinationFilePath)
        {
            string source = sourceFilePath.ToString().Replace('\\', Path.DirectorySeparatorChar);
            string destination = destinationFilePath.ToString().Replace('\\', Path.DirectorySeparatorChar);
            try
            {
                if (Directory.Exists(destination))
                {
                    destination = Path.Combine(destination, Path.GetFileName(source));
                }
                System.IO.File.Copy(source, destination, true);
                return "SUCCESS";
            }
            catch (Exception)
            {
                return "FAILED";
            }
        }
    }
}
