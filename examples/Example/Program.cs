/*
 * Builds a collection with one mask and two parts, adds four objects, prints them with GetSorted
 * and checks that one of them can be found again.
 */
using System;

using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Model.DDLScripting.Items;

namespace Example
{
    internal static class Program
    {
        /// <summary>Builds a collection, adds a few items and prints them sorted.</summary>
        private static void Main()
        {
            DDLScriptItemCollection collection = new DDLScriptItemCollection(0xFF00);
            collection.AddPart(DDLScriptItemType.Obj, 0x0100);
            // 0x0200 and 0x0300 share one part, so dbo.customers and dbo.orders are sorted
            // together, after the 0x0100 part.
            collection.AddPart(DDLScriptItemType.Obj, 0x0200, 0x0300);

            collection.Add(new DDLScriptItem(new SearchLevels<String>(0x0300, "dbo", "orders"), DDLScriptItemType.Obj));
            collection.Add(new DDLScriptItem(new SearchLevels<String>(0x0100, "sales"), DDLScriptItemType.Obj));
            // 0x0105 has no part of its own; masked with 0xFF00 it gives 0x0100, as the tests
            // expect.
            collection.Add(new DDLScriptItem(new SearchLevels<String>(0x0105, "dbo"), DDLScriptItemType.Obj));
            collection.Add(new DDLScriptItem(new SearchLevels<String>(0x0200, "dbo", "customers"), DDLScriptItemType.Obj));

            foreach (DDLScriptItem item in collection.GetSorted())
            {
                Console.WriteLine(item.Levels);
            }

            Console.WriteLine("Contains dbo.orders: " + collection.ContainsObj(new SearchLevels<String>(0x0300, "dbo", "orders")));
        }
    }
}
