using System;
using System.Linq;

namespace Quest.Schema.Common.Interfaces.Tree.Search
{
    /// <summary>The path to a tree object: the value of each level from the root and the type of the last.</summary>
    public sealed class SearchLevels<T>
    {
        private readonly Int32 m_lastLevelTypeIndex;
        private readonly T[] m_levels;


        /// <summary>Initializes new instance of the <see cref="SearchLevels{T}"/>.</summary>
        public SearchLevels(Int32 lastLevelTypeIndex, params T[] levels)
        {
            m_lastLevelTypeIndex = lastLevelTypeIndex;
            m_levels = levels;
        }


        /// <summary>Gets the object type index of the last level.</summary>
        public Int32 LastLevelTypeIndex
        {
            get { return m_lastLevelTypeIndex; }
        }


        public override Boolean Equals(Object obj)
        {
            SearchLevels<T> other = obj as SearchLevels<T>;
            return !ReferenceEquals(other, null) &&
                m_lastLevelTypeIndex == other.m_lastLevelTypeIndex &&
                m_levels.SequenceEqual(other.m_levels);
        }

        public override Int32 GetHashCode()
        {
            HashCode hash = new HashCode();
            hash.Add(m_lastLevelTypeIndex);
            foreach (T level in m_levels)
            {
                hash.Add(level);
            }

            return hash.ToHashCode();
        }

        /// <summary>Joins the levels with ".".</summary>
        public override String ToString()
        {
            return String.Join(".", m_levels);
        }
    }
}
