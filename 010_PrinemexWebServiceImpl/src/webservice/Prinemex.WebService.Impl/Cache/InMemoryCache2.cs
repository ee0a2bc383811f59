using System;
using Runtime = System.Runtime.Caching;
using Prinemex.WebService.Caching;

namespace Prinemex.WebService.Impl.Caching
{
    /// <summary>
    /// Adds CacheItemPolicy-based overloads. They work on the same underlying Cache as the base
    /// methods, so entries from both sets of overloads share one key space.
    /// </summary>
    public class InMemoryCache2 : InMemoryCache, IObjectCache2
    {
        /// <summary>
        /// Stores a specified entry within the cache.
        /// </summary>
        /// <param name="key">Unique key defining the entry to store.</param>
        /// <param name="value">The entry payload.</param>
        /// <param name="cacheItemPolicy">Cache item policy.</param>
        /// <returns>`true` if the entry has been stored within the cache; otherwise, `false`.</returns>
        /// <exception cref="ArgumentNullException">Invalid parameter.</exception>
        /// <exception cref="ArgumentException">Invalid parameter value.</exception>
        /// <exception cref="SystemException">Internal error.</exception>
        public bool Add(string key, object value, Runtime.CacheItemPolicy cacheItemPolicy)
        {
            // Here a null key gives ArgumentException, not the ArgumentNullException the base
            // class throws.
            if (String.IsNullOrEmpty(key))
            {
                throw new ArgumentException("The argument 'key' is null or empty.");
            }

            if (value == null)
            {
                throw new ArgumentException("The value 'null' is not allowed.");
            }

            // The policy is validated after the key and the value.
            if (cacheItemPolicy == null)
            {
                throw new ArgumentNullException("cacheItemPolicy");
            }

            // An existing key keeps its old value and policy, and false is returned.
            if (this.Cache.Contains(key))
            {
                return false;
            }

            return (this.Cache.Add(key, value, cacheItemPolicy));
        }

        /// <summary>
        /// Inserts or updates a specified entry in the cache.
        /// </summary>
        /// <param name="key">Unique key defining the entry to store.</param>
        /// <param name="value">The entry payload.</param>
        /// <param name="cacheItemPolicy">Cache item policy.</param>
        /// <exception cref="ArgumentNullException">Invalid parameter.</exception>
        /// <exception cref="ArgumentException">Invalid parameter value.</exception>
        /// <exception cref="SystemException">Internal error.</exception>
        public void Set(string key, object value, Runtime.CacheItemPolicy cacheItemPolicy)
        {
            if (String.IsNullOrEmpty(key))
            {
                throw new ArgumentException("The argument 'key' is null or empty.");
            }

            if (value == null)
            {
                throw new ArgumentException("The value 'null' is not allowed.");
            }

            if (cacheItemPolicy == null)
            {
                throw new ArgumentNullException("cacheItemPolicy");
            }


            // Overwrites both the value and the policy of an existing entry.
            this.Cache.Set(key, value, cacheItemPolicy);
        }
    }
}
