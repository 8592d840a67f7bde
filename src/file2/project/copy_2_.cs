/*
 * Opens a white text window at the screen's top-left corner, copies one fixed file into a fixed
 * folder, reports the copy and waits before the program ends.
 */
using Microsoft.SmallBasic.Library;

    internal sealed class _SmallBasicProgram
    {
        static Primitive srcpath;
        static Primitive dstpath;
        internal static void _Main()
        {
            // The runtime is started before any window or file call and ended only after the
            // pause.
            Microsoft.SmallBasic.Library.Internal.SmallBasicApplication.BeginProgram();
            TextWindow.Top = 0;
            TextWindow.Left = 0;
            TextWindow.BackgroundColor = "white";
            TextWindow.ForegroundColor = "black";
            TextWindow.Title = "CopyFile";
            TextWindow.Show();
            srcpath = "C:\\Users\\Student\\Desktop\\smallbasic_ex3\\file1\\pertinent.txt";
            dstpath = "C:\\Users\\Student\\Desktop\\smallbasic_ex3\\file2";
            File.CopyFile(srcpath,dstpath);
            TextWindow.WriteLine("A file has been copied into your folder #2");
            // The window was shown above, so this waits for a key press.
            TextWindow.PauseIfVisible();
            Microsoft.SmallBasic.Library.Internal.SmallBasicApplication.EndProgram();
        }
    }
