using System;
using System.Collections.Generic;

namespace Quest.Shared.Memorizing
{
    /// <summary>Keeps the value computed for each key, so the function runs once a key.</summary>
    public sealed class ObjectCache<TKey, TValue>
    {
        private readonly Func<TKey, TValue> m_factory;
        private readonly Dictionary<TKey, TValue> m_values;


        /// <summary>Initializes new instance of the <see cref="ObjectCache{TKey, TValue}"/>.</summary>
        public ObjectCache(Func<TKey, TValue> factory)
        {
            m_factory = factory;
            m_values = new Dictionary<TKey, TValue>();
        }


        /// <summary>Gets the value of the key, computing it on its first request.</summary>
        public TValue GetValue(TKey key)
        {
            TValue value;
            if (!m_values.TryGetValue(key, out value))
            {
                value = m_factory(key);
                m_values.Add(key, value);
            }

            return value;
        }
    }
}
