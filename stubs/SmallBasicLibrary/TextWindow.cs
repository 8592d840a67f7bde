// Stands in for Small Basic's library (SmallBasicLibrary.dll): the text window is the console.
using System;

namespace Microsoft.SmallBasic.Library
{
    public static class TextWindow
    {
        private static bool shown;

        // A terminal cannot be moved: the position is only kept.
        public static Primitive Top { get; set; }

        public static Primitive Left { get; set; }

        public static Primitive ForegroundColor
        {
            set { Console.ForegroundColor = (ConsoleColor)Enum.Parse(typeof(ConsoleColor), value.ToString(), true); }
        }

        public static Primitive BackgroundColor
        {
            set { Console.BackgroundColor = (ConsoleColor)Enum.Parse(typeof(ConsoleColor), value.ToString(), true); }
        }

        public static Primitive Title
        {
            set { Console.Title = value.ToString(); }
        }

        /// <summary>
        /// This only records a flag that PauseIfVisible checks, whereas the library opens the text
        /// window here.
        /// </summary>
        public static void Show()
        {
            shown = true;
        }

        public static void WriteLine(Primitive data)
        {
            Console.WriteLine(data);
        }

        public static void PauseIfVisible()
        {
            if (shown)
            {
                Console.WriteLine("Press any key to continue...");
                Console.ReadKey(true);
            }
        }
    }
}
