/*
 * Tests the "main" assembly, which is expected to find an ini file through copy_config.txt in the
 * current folder and carry out its [copy] and [copyfolder] sections. RunMain builds a temporary
 * folder holding data/f.txt and data/docs/sub/x.txt. It writes the ini with DIR replaced by that
 * folder and runs the entry point with that folder as current directory. The tests cover file and
 * folder copies, plus skipping and logging bad entries to error.txt.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace tests
{
    public class MainTests
    {
        static string RunMain(string ini)
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(folder, "data", "docs", "sub"));
            File.WriteAllText(Path.Combine(folder, "data", "f.txt"), "file");
            File.WriteAllText(Path.Combine(folder, "data", "docs", "sub", "x.txt"), "doc");
            // Every DIR becomes the temp folder, giving absolute paths that continue with "/"
            // separators.
            File.WriteAllText(Path.Combine(folder, "copy.ini"), ini.Replace("DIR", folder));
            // copy_config.txt holds nothing but the path of the ini file.
            File.WriteAllText(Path.Combine(folder, "copy_config.txt"), Path.Combine(folder, "copy.ini"));
            string current = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(folder);
            try
            {
                Assembly.Load("main").EntryPoint.Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                Directory.SetCurrentDirectory(current);
            }
            return folder;
        }

        [Fact]
        public void MainCopiesFileAndFolderEntries()
        {
            // The second section lists copyto before copyfrom, so key order within a section must
            // not matter. Neither out nor out2 exists beforehand.
            string folder = RunMain("[copy]\r\ncopyfrom=\"DIR/data/f.txt\"\r\ncopyto=\"DIR/out/g.txt\"\r\n\r\n"
                + "[copyfolder]\r\ncopyto=\"DIR/out2\"\r\ncopyfrom=\"DIR/data/docs\"\r\n");
            Assert.Equal("file", File.ReadAllText(Path.Combine(folder, "out", "g.txt")));
            // The folder itself lands inside copyto, not just its contents: docs/sub/x.txt under
            // out2.
            Assert.Equal("doc", File.ReadAllText(Path.Combine(folder, "out2", "docs", "sub", "x.txt")));
        }

        [Fact]
        public void MainSkipsFolderIntoFileAndLogsFailedEntry()
        {
            // Three sections: a folder copied onto an existing file, a copy with an empty copyto,
            // and a valid copy.
            string folder = RunMain("[copyfolder]\r\ncopyfrom=\"DIR/data/docs\"\r\ncopyto=\"DIR/data/f.txt\"\r\n"
                + "[copy]\r\ncopyfrom=\"DIR/data/f.txt\"\r\ncopyto=\"\"\r\n"
                + "[copy]\r\ncopyfrom=\"DIR/data/f.txt\"\r\ncopyto=\"DIR/out/g.txt\"\r\n");
            Assert.Equal("file", File.ReadAllText(Path.Combine(folder, "data", "f.txt")));
            // Copying a folder onto a file must leave f.txt unchanged and must not create docs
            // inside docs.
            Assert.False(Directory.Exists(Path.Combine(folder, "data", "docs", "docs")));
            string[] errors = File.ReadAllLines(Path.Combine(folder, "error.txt"));
            // Exactly one line is logged, so the folder-onto-file entry is skipped silently. The
            // line holds the f.txt source followed directly by "::", matching the empty copyto.
            Assert.Single(errors);
            Assert.Contains(":" + folder + "/data/f.txt::", errors[0]);
            // A failed entry does not stop the ones after it.
            Assert.Equal("file", File.ReadAllText(Path.Combine(folder, "out", "g.txt")));
        }
    }
}
