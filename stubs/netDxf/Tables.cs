// Stand-in for netDxf's table objects (netDxf.dll): layers and linetypes, and the document's
// collections of them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace netDxf.Tables
{
    /// <summary>
    /// A named entry of a DXF table. Names are compared without regard to case, as CAD does.
    /// Characters a DXF table name may not hold become '_'.
    /// </summary>
    public abstract class TableObject
    {
        private static readonly char[] invalidCharacters = { '\\', '<', '>', '/', '?', '"', ':', ';', '*', '|', ',', '=', '`' };

        protected TableObject(string name, string emptyName)
        {
            Name = Clean(name, emptyName);
        }

        public string Name { get; }

        public override string ToString() => Name;

        private static string Clean(string name, string emptyName)
        {
            if (string.IsNullOrWhiteSpace(name)) return emptyName;
            char[] chars = name.Trim().ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (Array.IndexOf(invalidCharacters, chars[i]) >= 0 || char.IsControl(chars[i])) chars[i] = '_';
            }
            return new string(chars);
        }
    }

    /// <summary>
    /// A drawing layer: entities on it drawn ByLayer take its colour and linetype. An empty
    /// name is layer "0".
    /// </summary>
    public class Layer : TableObject
    {
        public Layer(string name) : base(name, "0")
        {
        }

        public AciColor Color { get; set; } = AciColor.FromCadIndex(7);

        public Linetype Linetype { get; set; } = Linetype.Continuous;

        /// <summary>
        /// Layer "0", which every drawing has.
        /// </summary>
        public static Layer Default => new Layer("0");
    }

    /// <summary>
    /// A linetype, by name. It carries no dash pattern, so CAD draws it solid. An empty name is
    /// "Continuous".
    /// </summary>
    public class Linetype : TableObject
    {
        public Linetype(string name) : base(name, "Continuous")
        {
        }

        public string Description { get; set; } = string.Empty;

        public bool IsByLayer => string.Equals(Name, "ByLayer", StringComparison.OrdinalIgnoreCase);

        public bool IsByBlock => string.Equals(Name, "ByBlock", StringComparison.OrdinalIgnoreCase);

        public static Linetype ByLayer => new Linetype("ByLayer");

        public static Linetype ByBlock => new Linetype("ByBlock");

        public static Linetype Continuous => new Linetype("Continuous") { Description = "Solid line" };
    }
}

namespace netDxf.Collections
{
    using netDxf.Tables;

    /// <summary>
    /// The entries of one table, one per name (compared without regard to case).
    /// </summary>
    public class TableObjects<T> : IEnumerable<T> where T : TableObject
    {
        private readonly List<T> items = new List<T>();

        public int Count => items.Count;

        public T this[string name] => items.FirstOrDefault(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));

        public bool Contains(string name) => this[name] != null;

        /// <summary>
        /// Whether an entry of the same name is in the table.
        /// </summary>
        public bool Contains(T item) => item != null && Contains(item.Name);

        /// <summary>
        /// Adds an entry and returns it; when one of the same name is there already, that one
        /// is kept and returned.
        /// </summary>
        public T Add(T item)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));
            T existing = this[item.Name];
            if (existing != null) return existing;
            items.Add(item);
            return item;
        }

        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Layers : TableObjects<Layer>
    {
    }

    public class Linetypes : TableObjects<Linetype>
    {
    }
}

namespace netDxf.Header
{
    /// <summary>
    /// The HEADER variables the document writes and reads.
    /// </summary>
    public class HeaderVariables
    {
        /// <summary>
        /// $ACADVER: the DXF version of the file (AC1009, AutoCAD R12, when written here).
        /// </summary>
        public string AcadVer { get; set; } = "AC1009";

        /// <summary>
        /// $LASTSAVEDBY: who saved the drawing.
        /// </summary>
        public string LastSavedBy { get; set; } = Environment.UserName;
    }
}
