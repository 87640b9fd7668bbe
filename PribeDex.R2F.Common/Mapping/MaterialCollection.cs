/*
 * Keeps Revit-to-FEM-Design material mappings in five lists, one per material category, and reads
 * and writes them as a UTF-16 text file. After a '!' comment line, each category is a "#<tab>NAME"
 * line followed by its materials as "RevitName<tab>fd1|fd2" lines. Load parses each material line
 * with ProccesString and merges it into the current category with Add, so loading adds to what is
 * already held. The FD.Version overloads pick paths through FD: Save writes to both the new and
 * the old formats folder, and Load tries the new one first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace PribeDex.R2F.Common.Mapping
{
    public class MaterialCollection
    {
        const char TABULATOR = '\t';
        const char SEPARATOR = '|';
        const char COMMENT = '!';
        const char CATEGORY = '#';

        const int NOTFOUND = -1;

        public const string FILE_NAME = "Revit_FEM_Material.cnv";

        public const string UNASSIGNED = "UNASSIGNED";
        public const string CONCRETE = "CONCRETE";
        public const string STEEL = "STEEL";
        public const string GENERIC = "GENERIC";
        public const string WOOD = "WOOD";

        /// <summary>
        /// Index order is fixed as 0 UNASSIGNED, 1 CONCRETE, 2 STEEL, 3 GENERIC, 4 WOOD, and both
        /// indexers and Save rely on it.
        /// </summary>
        private List<MappedMaterial>[] collection = new List<MappedMaterial>[5];

        public MaterialCollection()
        {
            for (int i = 0; i < collection.Length; i++)
                collection[i] = new List<MappedMaterial>();
        }

        public List<MappedMaterial> this[int i]
        {
            get
            {
                // Any index outside 0 to 4 gives null, and Add then changes nothing.
                if (i < 0 || i > 4)
                    return null;

                return collection[i];
            }
        }

        public List<MappedMaterial> this[string type]
        {
            get
            {
                // Matching ignores case, so "steel" read from a file finds the STEEL list; an
                // unknown name gives null.
                type = type.ToUpper();
                switch (type)
                {
                    case UNASSIGNED:
                        return collection[0];
                    case CONCRETE:
                        return collection[1];
                    case STEEL:
                        return collection[2];
                    case GENERIC:
                        return collection[3];
                    case WOOD:
                        return collection[4];
                    default:
                        return null;
                }
            }
        }

        public bool Save(string path)
        {
            List<string> list = new List<string>();

            list.Add(COMMENT + "Revit to FEM-Design Material Map");

            for (int i = 0; i < collection.Length; i++)
            {
                string category = CATEGORY.ToString();

                category += TABULATOR;
                switch (i)
                {
                    case 0:
                        category += UNASSIGNED;
                        break;
                    case 1:
                        category += CONCRETE;
                        break;
                    case 2:
                        category += STEEL;
                        break;
                    case 3:
                        category += GENERIC;
                        break;
                    case 4:
                        category += WOOD;
                        break;
                }

                list.Add(category);

                foreach (MappedMaterial material in this[i])
                {
                    // Reuses category as the line buffer and joins FD names with '|', with no
                    // separator after the last. Example: RevitName A with FDList [x, y] writes
                    // "A<tab>x|y".
                    category = material.RevitName + TABULATOR;
                    for (int j = 0; j < material.FDList.Count; j++)
                    {
                        category += material.FDList[j];
                        if (material.FDList.Count - 1 != j)
                            category += SEPARATOR;
                    }

                    list.Add(category);
                }
            }

            try
            {
                // On failure the error is logged and false is returned instead of throwing.
                File.WriteAllLines(path, list.ToArray(), Encoding.Unicode);
            }
            catch (Exception e)
            {
                Log.NewEntry("Failed to save Material Mapping to " + path + "\t" + e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true whatever the two writes report, so a failed write shows only in the log.
        /// </summary>
        public bool Save(FD.Version version)
        {
            string dir;

            if (FD.GetNewFormatsDirectory(version, out dir))
                Save(Path.Combine(dir, FILE_NAME));

            if (FD.GetOldFormatsDirectory(version, out dir))
                Save(Path.Combine(dir, FILE_NAME));

            return true;
        }

        public bool Load(string path)
        {
            if (!File.Exists(path))
                return false;

            string catName = string.Empty;

            string[] lines = File.ReadAllLines(path, Encoding.Unicode);
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].Trim();

                if (0 == line.Length || COMMENT == line[0])
                    continue;

                if (CATEGORY == line[0])
                {
                    // Takes the raw line from index 2, skipping '#' and the tab after it:
                    // "#<tab>STEEL" gives "STEEL".
                    catName = lines[i].Substring(2);
                    continue;
                }

                // Material lines that come before the first category line are dropped.
                if (string.Empty == catName)
                    continue;

                MappedMaterial m = ProccesString(line);
                if (null != m)
                    Add(m, catName, true);
            }

            return true;
        }

        public bool Load(FD.Version version)
        {
            string dir;

            FD.GetNewFormatsDirectory(version, out dir);

            // Evaluated left to right: true if the new-folder file loads; otherwise true with
            // nothing loaded when no old formats folder exists; otherwise the result of loading
            // the old-folder file.
            return Load(Path.Combine(dir, FILE_NAME)) || !FD.GetOldFormatsDirectory(version, out dir) || Load(Path.Combine(dir, FILE_NAME));
        }

        /// <summary>
        /// Parses "name&lt;tab&gt;a|b|c". A line with no tab is a name with no FD names, as a
        /// mapping without them is saved and then trimmed. An empty field between separators adds
        /// an empty string.
        /// </summary>
        private MappedMaterial ProccesString(string item)
        {
            MappedMaterial m = new MappedMaterial();

            int p = item.IndexOf(TABULATOR);
            if (NOTFOUND == p)
            {
                m.RevitName = item;
                return m;
            }

            m.RevitName = item.Substring(0, p).Trim();
            // Skips a run of tabs. Load has trimmed the line, so a non-tab character always
            // follows the tab and the index stays in range.
            for (; TABULATOR == item[p]; p++) ;

            int q = NOTFOUND;
            // Example: "A<tab>x|y" leaves p at 2. The first pass finds '|' at 3, adds "x" and sets
            // p to 4. The second finds none, uses the length 5, adds "y" and ends.
            do
            {
                if (NOTFOUND == (q = item.IndexOf(SEPARATOR, p)))
                    q = item.Length;

                m.FDList.Add(item.Substring(p, q - p).Trim()); p = q + 1;
            }
            while (q < item.Length);

            return m;
        }

        /// <summary>
        /// Names are compared exactly, including case.
        /// </summary>
        public MappedMaterial Find(string revitName, string type)
        {
            List<MappedMaterial> collection = this[type];
            if (null == collection)
                return null;

            return this[type].Find(x => x.RevitName == revitName);
        }

        /// <summary>
        /// Returns true only when material merges into an existing entry with the same Revit name,
        /// even if AddFD adds nothing new. A new entry is stored as given and returns false. An
        /// unknown type changes nothing.
        /// </summary>
        public bool Add(MappedMaterial material, string type, bool merge)
        {
            bool hasChanged = false;

            if (null != this[type])
            {
                MappedMaterial value = Find(material.RevitName, type);
                if (null == value)
                    this[type].Add(material);
                else if (merge)
                {
                    foreach (string fdName in material.FDList)
                    {
                        value.AddFD(fdName);
                    }
                    hasChanged = true;
                }
            }

            return hasChanged;
        }

        /// <summary>
        /// Follows the same rules as the string overload, with the category given by its index.
        /// </summary>
        public bool Add(MappedMaterial material, int type, bool merge)
        {
            bool hasChanged = false;

            if (null != this[type])
            {
                MappedMaterial value = this[type].Find(x => x.RevitName == material.RevitName);
                if (null == value)
                    this[type].Add(material);
                else if (merge)
                {
                    foreach (string fdName in material.FDList)
                    {
                        value.AddFD(fdName);
                    }
                    hasChanged = true;
                }
            }

            return hasChanged;
        }

        public bool Remove(string revitName, string type)
        {
            MappedMaterial value = Find(revitName, type);
            if (null == value)
                return false;

            this[type].Remove(value);
            return true;

        }

        /// <summary>
        /// Empties the five lists but keeps them, so the indexers still return non-null lists.
        /// </summary>
        public void Clear()
        {
            foreach (List<MappedMaterial> material in collection)
                material.Clear();
        }
    }

    public class MappedMaterial
    {
        public string RevitName;


        /// <summary>
        /// Refuses an exact duplicate and returns false. Writing to FDList directly, as
        /// ProccesString does, skips this check.
        /// </summary>
        public bool AddFD(string item)
        {
            if (null != FDList.Find(x => x == item))
                return false;

            FDList.Add(item);
            return true;
        }

        public List<string> FDList = new List<string>();

    }
}
