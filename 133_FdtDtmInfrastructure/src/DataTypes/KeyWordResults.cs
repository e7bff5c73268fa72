/*
 * Holds the hits of a keyword search and steps through them cyclically with a serialized cursor.
 * It can also trim each hit's menu path down to known root entries. A second type carries a
 * keyword and its items without a cursor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Welbetor.Dds.Hart;

namespace Fdt.Dtm.Infrastructure.DataTypes
{
    [DataContract]
    public class KeyWordResult
    {
        [DataMember]
        private int NowPoint;

        public KeyWordResult()
        {
            KeyWord = "";
            Items = new List<KeyWordResultItem>();
            // -1 means nothing shown yet, so the first GetNext returns index 0 and the first
            // GetPrevious wraps to the last item.
            NowPoint = -1;
        }

        [DataMember]
        public List<KeyWordResultItem> Items { get; set; }

        [DataMember]
        public string KeyWord { get; set; }

        public KeyWordResultItem GetNext()
        {
            if (Items.Count == 0)
            {
                return null;
            }

            // Pre-increments, then wraps: with 3 items and the cursor at 2, the cursor becomes 3
            // and resets to 0.
            if (Items.Count <= ++NowPoint)
            {
                NowPoint = 0;
            }
            return Items[NowPoint];
        }

        public KeyWordResultItem GetPrevious()
        {
            if (Items.Count == 0)
            {
                return null;
            }

            // Pre-decrements, then wraps: from 0, or from the initial -1, the cursor drops below
            // zero and jumps to Count - 1.
            if (0 > --NowPoint)
            {
                NowPoint = Items.Count - 1;
            }
            return Items[NowPoint];
        }

        public void CheckRootMenu(string[] rootLabels)
        {
            // All serves only to visit every item; the lambda always returns true, so no item
            // stops the walk.
            Items.All(t =>
            {
                int i = 0;
                // Removes leading path entries until the first one's label is a root label; after
                // that, i just counts to the end. A path with no root label ends empty.
                while (i < t.MenuPath.Count())
                {
                    if (!rootLabels.Contains(t.MenuPath[0].label))
                    {
                        t.MenuPath.RemoveAt(0);
                    }
                    else
                    {
                        i++;
                    }
                }
                return true;
            });
        }
    }

    [DataContract]
    public class KeyWordResults
    {
        [DataMember]
        public string KeyWord { get; set; }

        [DataMember]
        public List<KeyWordResultItem> Items { get; set; }
    }
}
