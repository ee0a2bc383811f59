using System.Collections.Concurrent;

namespace Prinemex.WebService.I18N
{
    /// <summary>
    /// A thread safe cache holding one value per language (LCID).
    /// </summary>
    /// <typeparam name="T">The type of the cached values.</typeparam>
    public class CacheI18N<T>
    {
        private readonly ConcurrentDictionary<int, T> values = new ConcurrentDictionary<int, T>();

        /// <summary>
        /// Tells whether a value is cached for the language.
        /// </summary>
        public bool HasValue(int lcid)
        {
            return values.ContainsKey(lcid);
        }

        /// <summary>
        /// Gets the value cached for the language, or the default value of T if there is none.
        /// </summary>
        public T GetValue(int lcid)
        {
            T value;
            return values.TryGetValue(lcid, out value) ? value : default(T);
        }

        /// <summary>
        /// Caches the value for the language (replacing an earlier one).
        /// </summary>
        public void AddValue(int lcid, T value)
        {
            values[lcid] = value;
        }
    }
}
