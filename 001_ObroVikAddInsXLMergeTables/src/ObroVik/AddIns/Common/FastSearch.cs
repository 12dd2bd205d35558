/*
 * Builds a character trie that buckets string keys by up to their first six characters, so that a
 * lookup compares full keys only inside one small bucket. FastSearch wraps a root IndexItem at
 * level 0 and passes every call to it. Each IndexItem either moves down to a child chosen by the
 * key's character at its level, or keeps the entry in its own list of IndexElement objects. Add
 * entries first, then call Sort before FindEquals, because FindEquals stops scanning at the first
 * key that differs after a match and so depends on equal keys sitting next to each other.
 */
using System;
using System.Collections.Generic;

namespace ObroVik.AddIns.Common
{
    internal class FastSearch<T>
    {
        /// <summary>
        /// Depth limit for moving down: nodes at levels 0 to 5 still branch, so a key such as
        /// "abcdefgh" ends in the level-6 node reached by "abcdef", together with every other key
        /// sharing those six characters.
        /// </summary>
        internal const int MaxLevel = 5;
        /// <summary>
        /// Root node at level 0. An empty key is stored directly here because its length is not
        /// greater than 0.
        /// </summary>
        private IndexItem<T> startItem;

        internal FastSearch()
        {
            startItem = new IndexItem<T>(0);
        }

        internal void Add(string key, T value)
        {
            startItem.Add(key, value);
        }

        internal T FindFirst(string key)
        {
            return startItem.FindFirst(key);
        }

        /// <summary>
        /// Needed before FindEquals. FindFirst does not depend on it.
        /// </summary>
        internal void Sort()
        {
            startItem.Sort();
        }

        internal void FindEquals(string key, Func<T,bool> found)
        {
            startItem.FindEquals(key, found);
        }

        internal void Report()
        {
            startItem.Report();
        }
    }

    /// <summary>
    /// One stored entry. Index is the insertion number inside its node, used to break ties when
    /// sorting.
    /// </summary>
    internal class IndexElement<T>
    {
        internal T Value { get; private set; }
        internal string Key { get; private set; }
        internal int Index { get; private set; }

        internal IndexElement(string key, T value, int index = 0)
        {
            Key = key;
            Value = value;
            Index = index;
        }

        public override string ToString()
        {
            return Key;
        }
    }

    /// <summary>
    /// Orders by string.Compare and then by insertion number, so entries with equal keys keep the
    /// order in which they were added even though List.Sort is not stable. For example, two "k"
    /// entries added with Index 1 and 3 sort as 1, 3.
    /// </summary>
    internal class IndexElementComparer<T> : IComparer<IndexElement<T>>
    {
        public int Compare(IndexElement<T> x, IndexElement<T> y)
        {
            int c =  string.Compare(x.Key,y.Key);
            if (c == 0)
                return x.Index - y.Index;
            return c;
        }


    }

    internal class IndexItem<T> 
    {
        /// <summary>
        /// Per-node insertion counter that starts at 1. Only elements stored in this node's items
        /// take numbers from it.
        /// </summary>
        private int index = 1;
        private int level;
        private List<IndexItem<T>> links;
        private List<IndexElement<T>> items;
        /// <summary>
        /// Child used by the previous Add. When keys arrive grouped by prefix, this skips the
        /// linear search through links.
        /// </summary>
        private IndexItem<T> preLink;

        internal char IndexChar { get; private set; }

        internal IndexItem(int indexLevel, char keyChar = '\0') 
        {
            level = indexLevel;
            IndexChar = keyChar;
            links = new List<IndexItem<T>>();
            items = new List<IndexElement<T>>();
        }

        internal void Add(string key, T value)
        {
            // Moves down while the key still has a character at this level and the depth limit
            // allows it. Otherwise the entry belongs in this node. "ab" stops at the level-2 node,
            // and a longer key stops at level 6.
            if (key.Length > level && level <= FastSearch<T>.MaxLevel)
            {   // идём вперед                
                IndexItem<T> link = null;

                char linkChar = key[level];
                if (preLink != null && preLink.IndexChar == linkChar)
                    link = preLink;
                else
                    link = links.Find((c) => c.IndexChar == linkChar);

                if (link == null)
                {
                    // The new child sits one level deeper and is labelled with the character that
                    // leads to it.
                    link = new IndexItem<T>(level + 1, linkChar);
                    links.Add(link);
                }

                link.Add(key, value);
                preLink = link;
            }
            else
                items.Add(new IndexElement<T>(key, value, index++));
        }

        static Action<IndexItem<T>> em;

        public override string ToString()
        {
            return IndexChar.ToString();
        }


        internal T FindFirst(string key)
        {
            T result = default(T);

            // Walks the same path as Add, so a key is searched only in the bucket where Add would
            // have put it. If a child is missing on the way, the result is default(T).
            if (key.Length > level && level <= FastSearch<T>.MaxLevel)
            {   // идём вперед
                char linkChar = key[level];
                IndexItem<T> link = links.Find((c) => c.IndexChar == linkChar);
                if (link != null)
                    result = link.FindFirst(key);
            }
            else
            {
                // Keys are compared in full with ordinal ==, because a bucket can hold different
                // keys that share a prefix.
                IndexElement<T> item = null;
                for (int i = items.Count - 1; i >= 0; i--) // в обратном порядке, чтобы взять последий, если добавлено больше одного
                {
                    IndexElement<T> ie = items[i];
                    if (ie.Key == key)
                    {
                        item = ie;
                        break;
                    }
                }
                result = item == null ? default(T) : item.Value;
            }

            return result;
        }


        internal void FindEquals(string key, Func<T,bool> foundAction)
        {
            // Same descent as FindFirst. If no matching child exists, foundAction is never called.
            if (key.Length > level && level <= FastSearch<T>.MaxLevel)
            {   // выбираем где-то там в глубине
                char linkChar = key[level];
                IndexItem<T> link = links.Find((c) => c.IndexChar == linkChar);
                if (link != null)
                    link.FindEquals(key, foundAction);
            }
            else
            {   // у нас лист конечный
                // foundAction returning true stops the enumeration. After the first match, the
                // first non-matching key ends the scan, which relies on Sort having grouped equal
                // keys together.
                bool wasFound = false;
                for (int i = 0; i < items.Count; i++)
                {
                    IndexElement<T> ie = items[i];
                    if (ie.Key == key)
                   {
                        wasFound = true;
                        if (foundAction(ie.Value))
                            break;
                    }
                    else if (wasFound)
                        break; // дальше бесполезно искать
                }
            }
        }

        internal void Sort()
        {
            // A list of two or fewer items is not sorted. With two items, a single match cannot be
            // split from another by a different key.
            if (items != null && items.Count > 2)
                items.Sort((IComparer<IndexElement<T>>)(new IndexElementComparer<T>()));

            if (links != null)
            {
                links.ForEach((link) =>
                {
                    link.Sort();
                });
            }
        }

        /// <summary>
        /// Visits child nodes depth-first, recursing into every non-null link.
        /// </summary>
        internal void Report()
        {
            string indent = "";
            if (level > 0)
            {
                for (int i = 0; i < level; i++)
                    indent = "    " + indent;
            }


            for (int i = 0; i < links.Count; i++)
            {
                IndexItem<T> item = links[i];
                if (item != null)
                    item.Report();
            }
        }
    }
}
