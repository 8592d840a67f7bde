// Stands in for Small Basic's library (SmallBasicLibrary.dll), with only what src/file2/project calls.
using System.Globalization;

namespace Microsoft.SmallBasic.Library
{
    /// <summary>
    /// This stub only holds text, while the library's Primitive also overloads arithmetic and
    /// comparison operators.
    /// </summary>
    public sealed class Primitive
    {
        private readonly string text;

        private Primitive(string text)
        {
            this.text = text;
        }

        public static implicit operator Primitive(string text)
        {
            return new Primitive(text);
        }

        public static implicit operator Primitive(double number)
        {
            return new Primitive(number.ToString(CultureInfo.InvariantCulture));
        }

        public override string ToString()
        {
            return text;
        }
    }
}
