/*
 * Keeps Revit-to-FEM-Design profile mappings in one list and stores them as a UTF-16 text file,
 * where each mapping gives an FD type and size for a Revit name. After a '!' comment line, each
 * profile is one "RevitName<tab>FDType<tab>FDSize" line. Load parses lines with ProccesString and
 * merges them through Add, so it adds to what is already held. The FD.Version overloads use the
 * same new and old formats folders as the material map, and the nested enumerator lets foreach
 * walk the list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Collections;

namespace PribeDex.R2F.Common.Mapping
{
    public class ProfileCollection : IEnumerable
    {
        const char TABULATOR = '\t';
        const char COMMENT = '!';

        const int NOTFOUND = -1;

        public const string FILE_NAME = "Revit_FEM_Profile.cnv";

        private List<MappedProfile> collection = new List<MappedProfile>();

        public ProfileCollection()
        {
        }

        public MappedProfile Find(string revitName)
        {
            return collection.Find(x => x.RevitName == revitName);
        }

        /// <summary>
        /// Merging overwrites the stored type or size only with a non-empty value, so a line with
        /// an empty field keeps the earlier value. Returns true only on a merge; a newly added
        /// profile returns false.
        /// </summary>
        public bool Add(MappedProfile profile, bool merge)
        {
            bool hasChanged = false;

            MappedProfile value = Find(profile.RevitName);
            if (null == value)
            {
                collection.Add(profile);
            }
            else if (merge)
            {
                if (!string.IsNullOrEmpty(profile.FDType))
                    value.FDType = profile.FDType;
                if (!string.IsNullOrEmpty(profile.FDSize))
                    value.FDSize = profile.FDSize;

                hasChanged = true;
            }
            return hasChanged;
        }

        public bool Remove(string revitName)
        {
            MappedProfile profile = Find(revitName);
            if (null == profile)
                return false;

            collection.Remove(profile);
            return true;
        }

        public bool Save(string path)
        {
            List<string> list = new List<string>();

            list.Add(COMMENT + "Revit to FEM-Design Profile Map");

            // Empty or null type and size still get their tab, so every line has two tabs and
            // ProccesString can read it back.
            foreach (MappedProfile item in collection)
                list.Add(item.RevitName + TABULATOR + item.FDType + TABULATOR + item.FDSize);

            try
            {
                File.WriteAllLines(path, list.ToArray(), Encoding.Unicode);
                }
                catch (Exception e)
                {
                    Log.NewEntry("Failed to save Profile Mapping to " + path + "\t" + e.Message);
                    return false;
                }
                return true;
        }

        /// <summary>
        /// Returns true whatever the writes report.
        /// </summary>
        public bool Save(FD.Version version)
        {
            string dir;
            if (FD.GetNewFormatsDirectory(version, out dir))
                Save(dir + @"\" + FILE_NAME);

            if (FD.GetOldFormatsDirectory(version, out dir))
                Save(dir + @"\" + FILE_NAME);

            return true; ;
        }

        public bool Load(string path)
        {
            if (!File.Exists(path))
                return false;

            string[] lines = File.ReadAllLines(path, Encoding.Unicode);
            foreach (string item in lines)
            {
                // Only spaces are trimmed: the tabs that end an empty type or size stay.
                string lItem = item.Trim(' ');
                if (0 == lItem.Length || COMMENT == lItem[0])
                    continue;

               MappedProfile p = ProccesString(lItem);
               if (null != p)
                   Add(p, true);
            }

           
            return true;
        }

        public bool Load(FD.Version version)
        {
            string dir;

            FD.GetNewFormatsDirectory(version, out dir);

            // Uses the same fallback as the material map: true if the new-folder file loads, true
            // if there is no old formats folder, else the result of the old-folder load.
            return Load(Path.Combine(dir,FILE_NAME)) || !FD.GetOldFormatsDirectory(version, out dir) || Load(Path.Combine(dir, FILE_NAME));
        }

        private MappedProfile ProccesString(string item)
        {
            MappedProfile p = new MappedProfile();

            int pos = item.IndexOf(TABULATOR);
            // A line with fewer than two tabs yields null, and Load skips it.
            if (NOTFOUND == pos)
                return null;

            p.RevitName = item.Substring(0, pos).Trim();
            // One tab ends each field, so an empty type or size keeps its place.
            pos++;

            int p2 = item.IndexOf(TABULATOR, pos);
            if (NOTFOUND == p2)
                return null;

            p.FDType = item.Substring(pos, p2 - pos).Trim();

            // Everything after the second tab is the size. Example: "A<tab>B<tab>C" gives name
            // "A", type "B" and size "C"; any further tab would stay inside the size.
            pos = p2 + 1;

            p2 = item.Length;
            p.FDSize = item.Substring(pos, p2 - pos).Trim();

            return p;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new ProfileEnumerator(this);
        }

        public void Clear()
        {
            collection.Clear();
        }

        /// <summary>
        /// Reads the outer collection's private list directly. Current reads the list on every
        /// call, so changes made during enumeration show up.
        /// </summary>
        public class ProfileEnumerator : IEnumerator
        {
            ProfileCollection collection;
            /// <summary>
            /// A position of -1 puts the cursor before the first item, as IEnumerator expects after
            /// creation and Reset.
            /// </summary>
            int position = -1;

            public ProfileEnumerator(ProfileCollection c)
            {
                collection = c;
            }

            object IEnumerator.Current
            {
                get { return collection.collection[position]; }
            }

            bool IEnumerator.MoveNext()
            {
                // Stops at the last index, so an empty collection returns false at once.
                if (position < collection.collection.Count - 1)
                {
                    position++;
                    return true;
                }
                return false;
            }

            void IEnumerator.Reset()
            {
                position = -1;
            }
        }
    }

    public class MappedProfile
    {
        public string RevitName;
        public string FDType;
        public string FDSize;
    }
    
}
