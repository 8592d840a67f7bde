// Stands in for Small Basic's library (SmallBasicLibrary.dll): the start and end of a program on the console.
using System;

namespace Microsoft.SmallBasic.Library.Internal
{
    public static class SmallBasicApplication
    {
        public static void BeginProgram()
        {
        }

        public static void EndProgram()
        {
            Console.ResetColor();
        }
    }
}
