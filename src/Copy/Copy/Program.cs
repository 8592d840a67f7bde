/*
 * Mirrors a source directory tree into a target directory every three seconds, taking both roots
 * from the command line. Main loops forever calling CheckAndCopy, which creates any missing target
 * folders first and then copies only files absent from the target, so files already in the target
 * are left untouched.
 */
using System;
using System.IO;
using System.Threading;





namespace Copy
{
    class Program
    {
        static void Main(string[] args)
        {
            string sourcePath = args[0];
            string targetpath = args[1];
            while (true)
            {


                CheckAndCopy(sourcePath, targetpath);

                Thread.Sleep(3000);
            }


        }



        public static void CheckAndCopy(string srcStrDir, string desStrDir) 
        {
            DirectoryInfo srcDir = new DirectoryInfo(srcStrDir);

            DirectoryInfo desDir = new DirectoryInfo(desStrDir);
            if (!srcDir.Exists)
            {
                // A missing source is not an error; the pass just does nothing and the loop tries
                // again later.
                return;
            }
            else
            {
                if (!desDir.Exists) 
                {
                    Directory.CreateDirectory(desStrDir);
                }



                // Folders are created before any file is copied so each file's target folder
                // already exists.
                foreach(string srcDirName in Directory.GetDirectories(srcStrDir, "*", SearchOption.AllDirectories))
                {
                    // Target paths come from text replacement, e.g. roots C:\a and D:\b turn
                    // C:\a\sub into D:\b\sub.
                    string tarDirName = srcDirName.Replace(srcStrDir, desStrDir);
                    DirectoryInfo tarDir = new DirectoryInfo(tarDirName);
                    if (!tarDir.Exists) 
                    {
                        Directory.CreateDirectory(tarDirName);
                    }
                }

                foreach (string srcFileName in Directory.GetFiles(srcStrDir, "*.*", SearchOption.AllDirectories)) 
                {
                    string tarfileName=srcFileName.Replace(srcStrDir, desStrDir);
                    // Existing target files are skipped even if the source file has since changed.
                    if (!File.Exists(tarfileName)) 
                    {
                        try
                        {

                            // Copy failures are swallowed, and the file is tried again on a later
                            // pass while its target is still absent.
                            File.Copy(srcFileName, tarfileName);

                            Console.WriteLine(DateTime.Now);
                            Console.WriteLine("Copy the file " + srcFileName + " to " + tarfileName);
                        }
                        catch { }
                    }
                
                }
            
            }

        }
    }
}
