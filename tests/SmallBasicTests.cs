/*
 * Runs the copy_2_ assembly with a temporary folder as current directory, capturing console
 * output. It checks that file1/pertinent.txt was copied into file2 and that a confirmation message
 * was written.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace tests
{
    public class SmallBasicTests
    {
        [Fact]
        public void MainCopiesPertinentIntoFile2()
        {
            string drive = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // Builds C:/Users/Student/Desktop/smallbasic_ex3 under the temp folder. Where "/" is
            // the separator, a path starting with C:\ becomes relative once its "\" turn into "/",
            // and it then resolves here.
            string exercise = Path.Combine(drive, "C:", "Users", "Student", "Desktop", "smallbasic_ex3");
            Directory.CreateDirectory(Path.Combine(exercise, "file1"));
            Directory.CreateDirectory(Path.Combine(exercise, "file2"));
            File.WriteAllText(Path.Combine(exercise, "file1", "pertinent.txt"), "pertinent");
            string current = Directory.GetCurrentDirectory();
            TextWriter output = Console.Out;
            StringWriter written = new StringWriter();
            Directory.SetCurrentDirectory(drive);
            // Output is captured so the message can be checked; finally restores both the writer
            // and the directory even if the entry point throws.
            Console.SetOut(written);
            try
            {
                Assembly.Load("copy_2_").EntryPoint.Invoke(null, null);
            }
            finally
            {
                Console.SetOut(output);
                Directory.SetCurrentDirectory(current);
            }
            Assert.Equal("pertinent", File.ReadAllText(Path.Combine(exercise, "file2", "pertinent.txt")));
            Assert.Contains("A file has been copied into your folder #2", written.ToString());
        }
    }
}
