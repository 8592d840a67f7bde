/*
 * Runs the entry point of the MathsBotBackEndGUI assembly with the working directory set to a
 * fresh temporary folder, then checks what it left on the clipboard. RunClip restores the previous
 * directory even if the entry point throws. The tests expect the first line of mathsbotGUI/ans.txt
 * on the clipboard, expect the same when started inside mathsbotGUI itself, and expect a missing
 * ans.txt to be created.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace tests
{
    public class ClipTests
    {
        static string RunClip(string folder)
        {
            string current = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(folder);
            try
            {
                Assembly.Load("MathsBotBackEndGUI").EntryPoint.Invoke(null, null);
            }
            finally
            {
                Directory.SetCurrentDirectory(current);
            }
            // The clipboard is read only after the entry point returns, so it holds whatever the
            // program last put there.
            return Clipboard.GetText();
        }

        static string NewMathsBot()
        {
            string mathsBot = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(mathsBot, "mathsbotGUI"));
            return mathsBot;
        }

        [Fact]
        public void MainPutsFirstAnswerLineOnClipboard()
        {
            string mathsBot = NewMathsBot();
            // Two lines end in \n; only the first, "42", should reach the clipboard.
            File.WriteAllText(Path.Combine(mathsBot, "mathsbotGUI", "ans.txt"), "42\nsecond\n");
            Assert.Equal("42", RunClip(mathsBot));
        }

        [Fact]
        public void MainReadsInsideMathsbotGuiAndCreatesMissingAnswer()
        {
            string gui = Path.Combine(NewMathsBot(), "mathsbotGUI");
            File.WriteAllText(Path.Combine(gui, "ans.txt"), "7");
            // This gui folder has no mathsbotGUI folder of its own, so the answer has to be read
            // from the current folder itself.
            Assert.Equal("7", RunClip(gui));

            string mathsBot = NewMathsBot();
            // No ans.txt exists beforehand, and only its existence is checked afterwards.
            RunClip(mathsBot);
            Assert.True(File.Exists(Path.Combine(mathsBot, "mathsbotGUI", "ans.txt")));
        }
    }
}
