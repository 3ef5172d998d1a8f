/*
 * Checks how DDLScriptItemCollection finds an item's type index, first exactly and then through
 * each mask in turn. It also covers failures for unknown types or entries, duplicates in Add and
 * TryAdd, the order of GetSorted against plain enumeration, rejected colliding parts and null
 * arguments. Every test starts from the same collection made by Create.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Model.DDLScripting.Items;
using Xunit;

namespace Quest.Schema.Common.Tests
{
    public sealed class DDLScriptItemCollectionTests
    {
        private static DDLScriptItemCollection Create()
        {
            // Masks are tried in the order given; 0x0100 and 0x0200 share the first part, and each
            // later part is enumerated after it.
            DDLScriptItemCollection collection = new DDLScriptItemCollection(0xFF00, 0xF000);
            collection.AddPart(DDLScriptItemType.Obj, 0x0100, 0x0200);
            collection.AddPart(DDLScriptItemType.Obj, 0x1300);
            collection.AddPart(DDLScriptItemType.Obj, 0x1000);
            return collection;
        }

        private static DDLScriptItem Item(Int32 type, params String[] names)
        {
            return new DDLScriptItem(new SearchLevels<String>(type, names), DDLScriptItemType.Obj);
        }

        private static String Names(IEnumerable<DDLScriptItem> items)
        {
            return String.Join(" ", items.Select(item => item.Levels.ToString()));
        }

        [Fact]
        public void AddedItemsAreFoundThroughExactPartAndMasksInOrder()
        {
            DDLScriptItemCollection collection = Create();
            // 0x1405 reaches 0x1000 by the second mask; 0x1305 reaches 0x1300 by the first one.
            foreach (DDLScriptItem item in new[] { Item(0x1405, "c"), Item(0x1305, "b"), Item(0x0200, "a") }.Select(collection.Add).ToArray())
            {
                DDLScriptItem obj;
                Assert.True(collection.ContainsObj(item.Levels));
                Assert.True(collection.TryGetObj(item.Levels, out obj));
                Assert.Same(item, obj);
                Assert.Same(item, collection.GetObj(item.Levels));
            }

            // Added as c, b, a but enumerated part by part: a in the first part, b in 0x1300, c in
            // 0x1000.
            Assert.Equal("a b c", Names(collection));
        }

        [Fact]
        public void MissingPartOrEntryIsNotFound()
        {
            DDLScriptItemCollection collection = Create();
            DDLScriptItem obj;
            // 0x2000 stays 0x2000 under both masks, so no part holds it and even Add throws.
            SearchLevels<String> noPart = new SearchLevels<String>(0x2000, "a");
            Assert.False(collection.ContainsObj(noPart));
            Assert.False(collection.TryGetObj(noPart, out obj));
            Assert.Null(obj);
            Assert.Throws<KeyNotFoundException>(() => collection.GetObj(noPart));
            Assert.Throws<KeyNotFoundException>(() => collection.Add(Item(0x2000, "a")));

            // 0x0100 has a part, but that part holds no entry "a".
            SearchLevels<String> noEntry = new SearchLevels<String>(0x0100, "a");
            Assert.False(collection.ContainsObj(noEntry));
            Assert.False(collection.TryGetObj(noEntry, out obj));
            Assert.Throws<KeyNotFoundException>(() => collection.GetObj(noEntry));
        }

        [Fact]
        public void TryAddKeepsFirstItemWhereAddThrows()
        {
            DDLScriptItemCollection collection = Create();
            DDLScriptItem first = collection.TryAdd(Item(0x0105, "a"));
            DDLScriptItem second = Item(0x0105, "a");
            Assert.Throws<ArgumentException>(() => collection.Add(second));
            // TryAdd returns its argument even when the levels are already held, and the first
            // item is kept.
            Assert.Same(second, collection.TryAdd(second));
            Assert.Same(first, collection.GetObj(second.Levels));
            Assert.Single(collection);
        }

        [Fact]
        public void GetSortedSortsWithinPartsWhileForeachKeepsOrderAdded()
        {
            DDLScriptItemCollection collection = Create();
            collection.Add(Item(0x1000, "A"));
            collection.Add(Item(0x0100, "s", "b"));
            collection.Add(Item(0x0200, "s", "a"));
            collection.Add(Item(0x0100, "Z"));
            // Ordinal sort puts uppercase Z before lowercase s within the first part; A comes last
            // because its part 0x1000 was added last.
            Assert.Equal("Z s.a s.b A", Names(collection.GetSorted()));
            // Plain enumeration keeps add order within a part: s.b, s.a, Z, then A.
            Assert.Equal("s.b s.a Z A", Names(collection));
        }

        [Fact]
        public void AddPartWithCollisionRegistersNoType()
        {
            DDLScriptItemCollection collection = Create();
            // 0x0200 already has a part, so the call throws and 0x0500 is not registered either;
            // the masks turn it into 0x0500 and 0x0000, and neither is a part.
            Assert.Throws<ApplicationException>(() => collection.AddPart(DDLScriptItemType.Obj, 0x0500, 0x0200));
            Assert.Throws<KeyNotFoundException>(() => collection.Add(Item(0x0500, "a")));
        }

        [Fact]
        public void PublicMethodsRejectNull()
        {
            DDLScriptItemCollection collection = Create();
            DDLScriptItem obj;
            Action[] calls =
            {
                () => collection.Add(null), () => collection.TryAdd(null), () => collection.ContainsObj(null),
                () => collection.TryGetObj(null, out obj), () => collection.GetObj(null)
            };
            foreach (Action call in calls)
            {
                // Each call, including lookups that take levels, must name the parameter item.
                Assert.Equal("item", Assert.Throws<ArgumentNullException>(call).ParamName);
            }
        }
    }
}
