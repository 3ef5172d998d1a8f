/*
 * Groups DDL script items into parts, each part registered under one or more (type index, item
 * type) keys. Adding or looking up an item builds a key from its last level type index and item
 * type, resolves it to a registered key, trying an exact match first and then masked variants, and
 * hands the item to that key's part. Parts must be registered through AddPart before items of
 * their types are added or found. Enumeration and GetSorted both walk the parts in registration
 * order and yield each part's items in turn.
 */
using System;
using System.Collections.Generic;

using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Shared.Memorizing;

namespace Quest.Schema.Common.Model.DDLScripting.Items
{
    public sealed class DDLScriptItemCollection
        : IEnumerable<DDLScriptItem>
    {
        /// <summary>
        /// Masks applied, in this order, to a type index that has no exactly registered part.
        /// </summary>
        private readonly Int32[] m_masks;
        /// <summary>
        /// Parts in the order AddPart created them; this sets the order of enumeration and of
        /// GetSorted.
        /// </summary>
        private readonly List<DDLScriptItemCollectionPart> m_list;
        /// <summary>
        /// Maps every supported key to its part; the keys of one AddPart call share a single part.
        /// </summary>
        private readonly Dictionary<PartIndex, DDLScriptItemCollectionPart> m_dict;

        /// <summary>
        /// Turns a requested key into the registered key that serves it, or PartIndex.Empty when
        /// none does.
        /// </summary>
        private readonly ObjectCache<PartIndex, PartIndex> m_partIndexCache;


        /// <summary>Initializes new instance of the <see cref="DDLScriptItemCollection"/>.</summary>
        /// <param name="masks" type="Int32[]">Collections of masks.</param>
        internal DDLScriptItemCollection(params Int32[] masks)
        {
            m_masks = masks;

            m_list = new List<DDLScriptItemCollectionPart>();
            m_dict = new Dictionary<PartIndex, DDLScriptItemCollectionPart>();

            m_partIndexCache = new ObjectCache<PartIndex, PartIndex>(index =>
                {
                    // An exact registration takes precedence over any masked match.
                    if (m_dict.ContainsKey(index))
                    {
                        return index;
                    }

                    // Each mask is ANDed with the type index and the first registered result wins;
                    // for example, type 0x0103 with mask 0xFF00 gives 0x0100.
                    foreach (Int32 mask in m_masks)
                    {
                        PartIndex maskedIndex = new PartIndex(index.Type & mask, index.ItemType);
                        if (m_dict.ContainsKey(maskedIndex))
                        {
                            return maskedIndex;
                        }
                    }

                    // Empty means no part handles this key; ContainsObj and TryGetObj treat it as
                    // not found.
                    return PartIndex.Empty;
                });
        }


        public DDLScriptItem Add([NotNull] DDLScriptItem item)
        {
            if (ReferenceEquals(item, null))
            {
                throw new ArgumentNullException("item");
            }

            // Resolves the item's key to its part and delegates to that part's Add; if no part
            // resolves, the dictionary indexer throws KeyNotFoundException.
            m_dict[m_partIndexCache.GetValue(new PartIndex(item.Levels.LastLevelTypeIndex, item.Type))]
                .Add(item);

            return item;
        }

        public DDLScriptItem TryAdd([NotNull] DDLScriptItem item)
        {
            if (ReferenceEquals(item, null))
            {
                throw new ArgumentNullException("item");
            }

            // Uses the same resolution as Add but calls the part's TryAdd, and returns the passed
            // item whatever that call does.
            m_dict[m_partIndexCache.GetValue(new PartIndex(item.Levels.LastLevelTypeIndex, item.Type))]
                .TryAdd(item);

            return item;
        }


        public Boolean ContainsObj(
            [NotNull] SearchLevels<String> item)
        {
            if (ReferenceEquals(item, null))
            {
                throw new ArgumentNullException("item");
            }

            PartIndex index = m_partIndexCache.GetValue(new PartIndex(
                    item.LastLevelTypeIndex,
                    DDLScriptItemType.Obj));
            // The Empty check short-circuits, so m_dict is never indexed with an unresolved key.
            return !index.Equals(PartIndex.Empty) &&
                m_dict[index].ContainsKey(item);
        }
        public Boolean TryGetObj(
            [NotNull] SearchLevels<String> item,
            [CanBeNull] out DDLScriptItem obj)
        {
            if (ReferenceEquals(item, null))
            {
                throw new ArgumentNullException("item");
            }

            DDLScriptItemCollectionPart part;
            // An unresolved key misses the dictionary here, so the method reports false with obj
            // set to null.
            if (m_dict.TryGetValue(m_partIndexCache.GetValue(new PartIndex(item.LastLevelTypeIndex, DDLScriptItemType.Obj)), out part))
            {
                return part.TryGetValue(item, out obj);
            }

            obj = null;
            return false;
        }
        public DDLScriptItem GetObj([NotNull] SearchLevels<String> item)
        {
            if (ReferenceEquals(item, null))
            {
                throw new ArgumentNullException("item");
            }

            // Unlike TryGetObj, this indexes directly, so a key that has no part throws
            // KeyNotFoundException from the dictionary.
            return this.m_dict[m_partIndexCache.GetValue(new PartIndex(item.LastLevelTypeIndex, DDLScriptItemType.Obj))][item];
        }


        /// <summary>Gets the rendering sorted collection.</summary>
        /// <returns>Returns the sorted collection.</returns>
        [NotNull, ItemNotNull]
        public IEnumerable<DDLScriptItem> GetSorted()
        {
            // Parts come in AddPart order, and each part's items come in that part's own sorted
            // order.
            foreach (DDLScriptItemCollectionPart part in m_list)
            {
                foreach (DDLScriptItem item in part.GetSorted())
                {
                    yield return item;
                }
            }
        }


        /// <summary>Adds a new part to the <see cref="DDLScriptItemCollection"/>.</summary>
        /// <param name="supportTypes" type="int[]">Collection of object types.</param>
        /// <param name="itemType" type="DDLScriptItemType">DDL script item type.</param>
        internal void AddPart(DDLScriptItemType itemType, params Int32[] supportTypes)
        {
            // Every key is checked against existing registrations before anything is stored, so a
            // collision leaves the collection unchanged.
            foreach (Int32 index in supportTypes)
            {
                PartIndex partIndex = new PartIndex(index, itemType);
                if (m_dict.ContainsKey(partIndex))
                {
                    throw new ApplicationException(string.Format(
                        "Collision found during add new ddl script part. Type:{0} ItemType:{1}",
                        index,
                        itemType));
                }
            }

            // One part object serves all keys in supportTypes.
            DDLScriptItemCollectionPart part = new DDLScriptItemCollectionPart();
            m_list.Add(part);

            foreach (int index in supportTypes)
            {
                m_dict.Add(new PartIndex(index, itemType), part);
            }
        }
        /// <summary>IEnumerable{DDLScriptItem} members</summary>
        public IEnumerator<DDLScriptItem> GetEnumerator()
        {
            // Yields items part by part in registration order, without sorting.
            foreach (DDLScriptItemCollectionPart part in this.m_list)
            {
                foreach (DDLScriptItem item in part)
                {
                    yield return item;
                }
            }
        }
        /// <summary>IEnumerable members</summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator delegates to the generic one.
            return this.GetEnumerator();
        }
    }
}
