/*
 * Tests the Copy assembly through reflection. Given a source and a target folder, its entry point
 * copies the source tree into the target while the test polls for the result. Its public static
 * CheckAndCopy is expected to keep files the target already has and to do nothing when the source
 * is missing. The assembly-level attribute turns off parallel test runs, since several test
 * classes change the process-wide current directory.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    public class CopyTests
    {
        static string NewFolder()
        {
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        }

        static void CheckAndCopy(string source, string target)
        {
            Assembly.Load("Copy").GetType("Copy.Program").GetMethod("CheckAndCopy").Invoke(null, new object[] { source, target });
        }

        [Fact]
        public void MainCopiesNewFilesOfSourceIntoTarget()
        {
            string source = NewFolder();
            string target = NewFolder();
            Directory.CreateDirectory(Path.Combine(source, "sub"));
            File.WriteAllText(Path.Combine(source, "sub", "a.txt"), "hello");
            // The entry point runs on its own thread and the test polls for the copy rather than
            // waiting for a return. IsBackground lets the test process end while that thread still
            // runs.
            Thread main = new Thread(() => Assembly.Load("Copy").EntryPoint.Invoke(null, new object[] { new[] { source, target } }));
            main.IsBackground = true;
            main.Start();
            string copy = Path.Combine(target, "sub", "a.txt");
            // Polls at most 100 times, 100 ms apart, so it gives up after about 10 seconds.
            for (int i = 0; i < 100 && !File.Exists(copy); i++)
            {
                Thread.Sleep(100);
            }
            // The file can exist before the copy has written into it, so the test waits a little
            // longer before reading.
            Thread.Sleep(200);
            Assert.Equal("hello", File.ReadAllText(copy));
        }

        [Fact]
        public void CheckAndCopyKeepsTargetFilesAndNeedsSource()
        {
            string source = NewFolder();
            string target = NewFolder();
            Directory.CreateDirectory(source);
            Directory.CreateDirectory(target);
            File.WriteAllText(Path.Combine(source, "a.txt"), "new");
            File.WriteAllText(Path.Combine(target, "a.txt"), "old");
            // The target already has a.txt, so reading "old" afterwards shows that existing files
            // are not overwritten.
            CheckAndCopy(source, target);
            Assert.Equal("old", File.ReadAllText(Path.Combine(target, "a.txt")));

            string missingTarget = NewFolder();
            // This source folder is never created, and the test expects CheckAndCopy then not to
            // create the target either.
            CheckAndCopy(NewFolder(), missingTarget);
            Assert.False(Directory.Exists(missingTarget));
        }
    }
}
