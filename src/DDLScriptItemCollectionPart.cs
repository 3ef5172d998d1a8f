using System;
using System.Collections.Generic;
using System.Linq;

using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Model.DDLScripting.Items
{
    /// <summary>The items of one part, keyed by their levels, in the order added.</summary>
    internal sealed class DDLScriptItemCollectionPart
        : IEnumerable<DDLScriptItem>
    {
        private readonly OrderedDictionary<SearchLevels<String>, DDLScriptItem> m_items =
            new OrderedDictionary<SearchLevels<String>, DDLScriptItem>();


        /// <summary>Gets the item with the levels.</summary>
        public DDLScriptItem this[SearchLevels<String> levels]
        {
            get { return m_items[levels]; }
        }


        /// <summary>Adds the item; throws for levels already held.</summary>
        public void Add(DDLScriptItem item)
        {
            m_items.Add(item.Levels, item);
        }

        /// <summary>Adds the item unless its levels are already held.</summary>
        public void TryAdd(DDLScriptItem item)
        {
            m_items.TryAdd(item.Levels, item);
        }

        public Boolean ContainsKey(SearchLevels<String> levels)
        {
            return m_items.ContainsKey(levels);
        }

        public Boolean TryGetValue(SearchLevels<String> levels, out DDLScriptItem item)
        {
            return m_items.TryGetValue(levels, out item);
        }

        /// <summary>Gets the items ordered by their levels.</summary>
        public IEnumerable<DDLScriptItem> GetSorted()
        {
            return m_items.Values.OrderBy(item => item.Levels.ToString(), StringComparer.Ordinal);
        }

        /// <summary>IEnumerable{DDLScriptItem} members</summary>
        public IEnumerator<DDLScriptItem> GetEnumerator()
        {
            return m_items.Values.GetEnumerator();
        }
        /// <summary>IEnumerable members</summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
