/*
 * Copies the first line of ans.txt in a mathsbotGUI folder to the Windows clipboard, or creates
 * that file when it is missing.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace mathsbot
{
    internal static class Clip
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            string getPath;
            getPath = Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar;
                // Any path containing "mathsbotGUI" is used as is; otherwise the subfolder is
                // appended, so C:\app gives C:\app\mathsbotGUI\.
                if (Directory.GetCurrentDirectory().Contains("mathsbotGUI"))
                {
                 getPath = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar;   
                } else {
                    getPath = Path.Combine(Directory.GetCurrentDirectory(), "mathsbotGUI") + Path.DirectorySeparatorChar;
                }
            

            if (File.Exists(getPath+"ans.txt")) {
                string[] result = File.ReadAllLines(getPath + "ans.txt");
                try
                {
                    // An empty file gives no result[0]; that exception and any clipboard error are
                    // caught and ignored.
                    Clipboard.SetText(result[0]);
                } catch (Exception)
                {

                }
                
            } else
            {
                // On this run the clipboard is left unchanged.
                File.Create(getPath + "ans.txt");
            }

        }
    }
}
