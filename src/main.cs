/*
 * Copies files and folders listed in a configuration file. Main first clears console quick-edit
 * mode through kernel32, then reads copy_config.txt from the working directory, whose trimmed text
 * is the path of a second file that holds the copy entries. content_to_copyfs turns that second
 * file's text into source/destination pairs. MainAsync handles the pairs in list order, using
 * check_is_folder to classify paths and CopyFilesRecursively for whole folders. A failure on one
 * pair is appended to error.txt and the loop moves on to the next pair.
 */
using System;
using System.Threading.Tasks;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace copy
{
    /// <summary>
    /// One source/destination pair taken from a copyfrom="..." and copyto="..." entry in the
    /// configuration; both values are the raw text between the quotes, neither checked nor
    /// normalised.
    /// </summary>
    public class copyf
    {
        public string copyfrom { get; set; }
        public string copyto { get; set; }
    }
    class Program
    {
        /// <summary>
        /// Console input mode bit for quick edit; DisableQuickEdit clears only this bit and keeps
        /// the rest of the mode.
        /// </summary>
        const UInt32 ENABLE_QUICK_EDIT = 0x0040;
        const int STD_INPUT_HANDLE = -10;
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern IntPtr GetStdHandle(int nStdHandle);
        [DllImport("kernel32.dll")]
        static extern bool GetConsoleMode(IntPtr hConsoleHandle, out uint lpMode);
        [DllImport("kernel32.dll")]
        static extern bool SetConsoleMode(IntPtr hConsoleHandle, uint dwMode);
        static void Main(string[] args)
        {
            // The Boolean result of DisableQuickEdit is ignored, so when the console mode cannot
            // be read or set (for example with redirected input) the copy still runs.
            Program.DisableQuickEdit(); MainAsync(args).GetAwaiter().GetResult();
        }
        private static async Task MainAsync(string[] args)
        {
            Console.WriteLine("Copy files/folders: v1.6");
            string copy_config_txt = "";
            // Neither configuration read is inside the per-entry try, so a missing copy_config.txt
            // or a missing target file ends the program with an exception instead of writing to
            // error.txt.
            using (StreamReader sr = new StreamReader("copy_config.txt"))
            {
                copy_config_txt = sr.ReadToEnd().Trim();
            }
            string copy_config_ini = "";
            using (StreamReader sr = new StreamReader(copy_config_txt))
            {
                copy_config_ini = sr.ReadToEnd();
            }
            List<copyf> copyf_list = content_to_copyfs(copy_config_ini);
            for (int i = 0; i < copyf_list.Count; i++)
            {
                try
                {
                    bool is_folder_copy_from = false;
                    bool is_folder_copy_to = false;
                    string ext1 = Path.GetExtension(copyf_list[i].copyfrom);
                    string ext2 = Path.GetExtension(copyf_list[i].copyto);
                    // check_is_folder returns true for any path that is not an existing file, so a
                    // missing source counts as a folder here.
                    is_folder_copy_from = check_is_folder(copyf_list[i].copyfrom);
                    is_folder_copy_to = check_is_folder(copyf_list[i].copyto);
                    bool is_copy = true;
                    // A folder or missing source paired with an existing destination file is
                    // skipped without logging anything.
                    if (is_folder_copy_from == true && is_folder_copy_to == false)
                    {
                        is_copy = false;
                    }
                    if (is_copy == true)
                    {
                        // After the next checks this flag is true exactly when the source is an
                        // existing file: the first check covers a destination that is not a file,
                        // and the second covers a destination file that already exists.
                        bool copy_file_to_file = false;
                        if (File.Exists(copyf_list[i].copyfrom) == true && is_folder_copy_to == true)
                        {
                            copy_file_to_file = true;
                        }
                        // When the destination is not yet a file, its parent folder is created so
                        // that a file copy to a new path can succeed.
                        if (File.Exists(copyf_list[i].copyto) == false)
                        {
                            var folder = Path.GetDirectoryName(copyf_list[i].copyto);
                            if (Directory.Exists(folder) == false)
                            {
                                Directory.CreateDirectory(folder);
                            }
                        }
                        if (File.Exists(copyf_list[i].copyfrom) == true && File.Exists(copyf_list[i].copyto) == true)
                        {
                            copy_file_to_file = true;
                        }
                        // A folder or missing source makes the destination a directory, which is
                        // created if needed.
                        if (copy_file_to_file == false)
                        {
                            if (Directory.Exists(copyf_list[i].copyto) == false)
                            {
                                Directory.CreateDirectory(copyf_list[i].copyto);
                            }
                        }
                        if (File.Exists(copyf_list[i].copyfrom))
                        {
                            // An existing destination directory receives the file under its own
                            // name, e.g. C:\a\x.txt to an existing D:\b gives D:\b\x.txt;
                            // otherwise the destination is used as the full file path. Existing
                            // files are overwritten.
                            File.Copy(copyf_list[i].copyfrom, Directory.Exists(copyf_list[i].copyto) ? Path.Combine(copyf_list[i].copyto, Path.GetFileName(copyf_list[i].copyfrom)) : copyf_list[i].copyto, true);
                        }
                        // A missing source passes neither copy branch, so that entry only leaves
                        // behind the destination folder created above.
                        if (Directory.Exists(copyf_list[i].copyfrom))
                        {
                            if (Directory.Exists(copyf_list[i].copyto))
                            {
                                // The source folder's last path segment becomes a subfolder of the
                                // destination, e.g. C:\data\logs into D:\backup gives
                                // D:\backup\logs. A source ending in a separator yields an empty
                                // name, so its contents go straight into the destination.
                                int last_separator = copyf_list[i].copyfrom.LastIndexOf(Path.DirectorySeparatorChar);
                                string folder_name = copyf_list[i].copyfrom.Substring(last_separator + 1, copyf_list[i].copyfrom.Length - last_separator - 1);
                                string new_folder = copyf_list[i].copyto + Path.DirectorySeparatorChar + folder_name;
                                // Collapses the doubled backslash produced when copyto already
                                // ends with one.
                                new_folder = new_folder.Replace(@"\\", "\\");
                                if (Directory.Exists(new_folder) == false)
                                {
                                    Directory.CreateDirectory(new_folder);
                                }
                                CopyFilesRecursively(copyf_list[i].copyfrom, new_folder);
                            }
                        }
                    }
                }
                catch (Exception err)
                {
                    // Each failure adds one line to error.txt in the working directory, with local
                    // time, source, destination and message separated by colons.
                    string error = "";
                    if (err.Message != null)
                    {
                        error = err.Message;
                    }
                    using (StreamWriter sw = File.AppendText("error.txt"))
                    {
                        DateTime datetime = DateTime.Now;
                        sw.WriteLine(datetime.ToString() + ":" + copyf_list[i].copyfrom + ":" + copyf_list[i].copyto + ":" + error);
                    }
                }
            }
        }
        /// <summary>
        /// Mirrors sourcePath under targetPath by text substitution. Every subdirectory is created
        /// first, so the file copies that follow have an existing parent; then every file at any
        /// depth is copied with overwrite. E.g. C:\data\logs\2\a.log with target D:\backup\logs
        /// becomes D:\backup\logs\2\a.log.
        /// </summary>
        private static void CopyFilesRecursively(string sourcePath, string targetPath)
        {
            //Now Create all of the directories
            foreach (string dirPath in Directory.GetDirectories(sourcePath, "*", SearchOption.AllDirectories))
            {
                Directory.CreateDirectory(dirPath.Replace(sourcePath, targetPath));
            }
            //Copy all the files & Replaces any files with the same name
            foreach (string newPath in Directory.GetFiles(sourcePath, "*.*", SearchOption.AllDirectories))
            {
                File.Copy(newPath, newPath.Replace(sourcePath, targetPath), true);
            }
        }
        /// <summary>
        /// Classifies a path by its current state: false only when a file exists there, and true
        /// both for an existing folder and for a path that does not exist.
        /// </summary>
        private static bool check_is_folder(string path)
        {
            var filename = Path.GetFileName(path);
            var _folder = Path.GetDirectoryName(path);
            //check is file
            if (File.Exists(path))
            {
                return false;
            }
            //check is folder
            if (Directory.Exists(path))
            {
                return true;
            }
            return true;
        }
        /// <summary>
        /// Parses the configuration text into pairs in the order found. [copy] and [copyfolder]
        /// headers, matched case-sensitively, both start a section. Within each section two
        /// case-insensitive patterns accept the two keys in either order, with any text between
        /// them, newlines included. E.g. [copy] followed by copyfrom="C:\a" and copyto="D:\b" on
        /// the next lines yields the pair (C:\a, D:\b).
        /// </summary>
        private static List<copyf> content_to_copyfs(string content)
        {
            List<copyf> ret = new List<copyf>();
            copyf t = null;
            // Two passes shrink runs of up to four CRLF line breaks to one; a run of five becomes
            // two.
            content = content.Replace("\r\n\r\n", "\r\n");
            content = content.Replace("\r\n\r\n", "\r\n");
            Regex reg;
            string p;
            content = content.Replace("[copyfolder]", "[copy]");
            string[] a = Regex.Split(content, @"\[copy\]");
            for (int i = 0; i < a.Length; i++)
            {
                content = a[i];
                // The lazy groups stop at the nearest closing quote, so a value cannot contain a
                // double quote.
                p = @"copyfrom=""(.*?)""(.*?)copyto=""(.*?)""";
                reg = new Regex(p, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                if (reg.IsMatch(content))
                {
                    foreach (Match match in reg.Matches(content))
                    {
                        t = new copyf();
                        t.copyfrom = match.Groups[1].Value;
                        t.copyto = match.Groups[3].Value;
                        ret.Add(t);
                    }
                }
                p = @"copyto=""(.*?)""(.*?)copyfrom=""(.*?)""";
                reg = new Regex(p, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                if (reg.IsMatch(content))
                {
                    foreach (Match match in reg.Matches(content))
                    {
                        t = new copyf();
                        t.copyfrom = match.Groups[3].Value;
                        t.copyto = match.Groups[1].Value;
                        ret.Add(t);
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Reads the input console mode and writes it back without the quick-edit bit; returns
        /// false if either call fails.
        /// </summary>
        internal static bool DisableQuickEdit()
        {
            IntPtr ptr = GetStdHandle(STD_INPUT_HANDLE);
            uint mode;
            if (!GetConsoleMode(ptr, out mode))
            {
                return false;
            }
            mode &= ~ENABLE_QUICK_EDIT;
            if (!SetConsoleMode(ptr, mode))
            {
                // ERROR: Unable to set console mode
                return false;
            }
            return true;
        }
    }
}
