/*
 * Merges entries from one dictionary into another, adding only keys the destination lacks, so
 * existing destination values are kept and never overwritten.
 */
using System.Collections.Generic;



namespace Welbetor.Dtm.EddlViewControl
{
    public static class DictionaryExtection
    {
        public static void CopyDictionary<T1, T2>(this Dictionary<T1, T2> dest, Dictionary<T1, T2> src)
        {
            foreach (var item in src)
            {
                if (!dest.ContainsKey(item.Key))
                {
                    dest.Add(item.Key, item.Value);
                }
            }
        }
    }
}
