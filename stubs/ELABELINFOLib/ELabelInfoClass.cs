// Stand-in for the label engine's ELabelInfo ActiveX control (COM does not exist under Mono).
// A format is a plain text file listing its variable field names, one per line; FormatName is its
// path, or a name relative to the current folder.
using System.IO;
using System.Linq;

namespace ELABELINFOLib
{
    public interface ELabelField
    {
        string Name { get; }
    }

    public class ELabelInfoClass
    {
        private class Field : ELabelField
        {
            public string Name { get; set; }
        }

        private string[] fieldNames = new string[0];

        public string FormatName
        {
            set { fieldNames = ReadFieldNames(value); }
        }

        public int FieldCount
        {
            get { return fieldNames.Length; }
        }

        /// <summary>Fields count from 1.</summary>
        public ELabelField get_Field(int Index)
        {
            return new Field { Name = fieldNames[Index - 1] };
        }

        /// <summary>The field names of a format file; null when there is no such file.</summary>
        internal static string[] ReadFieldNames(string formatName)
        {
            if (!File.Exists(formatName))
                return null;
            return File.ReadAllLines(formatName).Select(line => line.Trim()).Where(line => line != "").ToArray();
        }
    }
}
