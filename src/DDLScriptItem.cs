using System;

using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Model.DDLScripting.Items
{
    /// <summary>An item of a DDL script.</summary>
    public sealed class DDLScriptItem
    {
        private readonly SearchLevels<String> m_levels;
        private readonly DDLScriptItemType m_type;


        /// <summary>Initializes new instance of the <see cref="DDLScriptItem"/>.</summary>
        public DDLScriptItem([NotNull] SearchLevels<String> levels, DDLScriptItemType type)
        {
            if (ReferenceEquals(levels, null))
            {
                throw new ArgumentNullException("levels");
            }

            m_levels = levels;
            m_type = type;
        }


        /// <summary>Gets the search levels of the object.</summary>
        [NotNull]
        public SearchLevels<String> Levels
        {
            get { return m_levels; }
        }

        /// <summary>Gets the DDL script item type.</summary>
        public DDLScriptItemType Type
        {
            get { return m_type; }
        }
    }
}
