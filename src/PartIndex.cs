using System;

namespace Quest.Schema.Common.Model.DDLScripting.Items
{
    /// <summary>Key of a part: an object type and an item type.</summary>
    internal struct PartIndex
    {
        /// <summary>The default index, which stands for no part.</summary>
        public static readonly PartIndex Empty = new PartIndex();

        private readonly Int32 m_type;
        private readonly DDLScriptItemType m_itemType;


        /// <summary>Initializes new instance of the <see cref="PartIndex"/>.</summary>
        public PartIndex(Int32 type, DDLScriptItemType itemType)
        {
            m_type = type;
            m_itemType = itemType;
        }


        /// <summary>Gets the object type.</summary>
        public Int32 Type
        {
            get { return m_type; }
        }

        /// <summary>Gets the DDL script item type.</summary>
        public DDLScriptItemType ItemType
        {
            get { return m_itemType; }
        }
    }
}
