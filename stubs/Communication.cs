// Stand-in for TORREBEX.Communication, the T2 message SDK: the field type tags, the packer and
// result-set contracts, and one in-memory record that serves as packer, unpacker and table row.
using System;
using System.Collections.Generic;

namespace TORREBEX.Communication
{
    public enum T2DataType
    {
        intType,
        strType,
        charType
    }

    public interface IT2Packer
    {
        void AddField(string name, sbyte type, object value);
    }

    public interface IT2UnPacker
    {
    }

    public interface IT2ResultSet
    {
        int GetInt(string name);

        string GetStr(string name);

        char GetChar(string name);

        char GetChar(string name, char defaultValue);
    }

    /// <summary>
    /// One message row: its fields by name. A field reads in any of the types, whatever type tag
    /// it was packed with; a missing or blank char field reads as the default, else as a space.
    /// </summary>
    public class T2Record : Dictionary<string, object>, IT2Packer, IT2UnPacker, IT2ResultSet
    {
        public void AddField(string name, sbyte type, object value)
        {
            this[name] = value;
        }

        public int GetInt(string name)
        {
            return int.TryParse(GetStr(name), out var value) ? value : 0;
        }

        public string GetStr(string name)
        {
            return TryGetValue(name, out var value) ? Convert.ToString(value) : "";
        }

        public char GetChar(string name)
        {
            return GetChar(name, ' ');
        }

        public char GetChar(string name, char defaultValue)
        {
            var text = GetStr(name);
            return string.IsNullOrWhiteSpace(text) ? defaultValue : text[0];
        }
    }
}
