using System;
using Prinemex.WebService.Caching;
using Runtime = System.Runtime.Caching;

namespace Prinemex.WebService.Impl.Caching
{
    /// <summary>
    /// Each instance owns a separate MemoryCache under a fresh GUID name, so two instances never
    /// share entries.
    /// </summary>
    public class InMemoryCache : IObjectCache
    {
        #region Protected Members

        /// <summary>
        /// Gets the default cache instance.
        /// </summary>
        protected readonly Runtime.ObjectCache Cache;

        #endregion Protected Members

        #region Constructors

        public InMemoryCache()
        {
            this.Cache = new Runtime.MemoryCache(Guid.NewGuid().ToString());
        }

        #endregion Constructors

        /// <summary>
        /// Stores a specified entry within the cache.
        /// </summary>
        /// <param name="key">Unique key defining the entry to store.</param>
        /// <param name="value">The entry payload.</param>
        /// <param name="expirationDateTimeOffset">Expiration date and time of the entry.</param>
        /// <returns>`true` if the entry has been stored within the cache; otherwise, `false`.</returns>
        /// <exception cref="ArgumentNullException">Invalid parameter.</exception>
        /// <exception cref="ArgumentException">Invalid parameter value.</exception>
        /// <exception cref="SystemException">Internal error.</exception>
        public bool Add(string key, object value, DateTimeOffset expirationDateTimeOffset)
        {
            // A null key gives ArgumentNullException and an empty key gives ArgumentException. A
            // null value also gives ArgumentException, because entries are never allowed to be
            // null.
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            if (key == string.Empty)
            {
                throw new ArgumentException("An empty string is not allowed as key.");
            }

            if (value == null)
            {
                throw new ArgumentException("null is not allowed as value.");
            }

            // An existing key is left untouched, keeping its old value and expiration, and false
            // is returned. MemoryCache.Add also returns false for an existing key.
            if (this.Cache.Contains(key))
            {
                return false;
            }

            return (this.Cache.Add(key, value, expirationDateTimeOffset));
        }

        /// <summary>
        /// Gets the stored value of an entry specified by the key.
        /// </summary>
        /// <param name="key">Unique key defining the entry to get.</param>
        /// <param name="defaultValue">The default value which is returned if the entry was not found.</param>
        /// <returns>The stored entry payload.</returns>
        /// <exception cref="ArgumentNullException">Invalid parameter.</exception>
        /// <exception cref="ArgumentException">Invalid parameter value.</exception>
        /// <exception cref="SystemException">Internal error.</exception>
        public object Get(string key, object defaultValue)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            if (key == string.Empty)
            {
                throw new ArgumentException("An empty string is not allowed as key.");
            }

            // defaultValue is returned for missing or expired keys and is never stored in the
            // cache.
            if (this.Cache.Contains(key))
            {
                return (this.Cache.Get(key));
            }

            return (defaultValue);
        }

        /// <summary>
        /// Inserts or updates a specified entry in the cache.
        /// </summary>
        /// <param name="key">Unique key defining the entry to store.</param>
        /// <param name="value">The entry payload.</param>
        /// <param name="expirationDateTimeOffset">Expiration date and time of the entry.</param>
        /// <exception cref="ArgumentNullException">Invalid parameter.</exception>
        /// <exception cref="ArgumentException">Invalid parameter value.</exception>
        /// <exception cref="SystemException">Internal error.</exception>
        public void Set(string key, object value, DateTimeOffset expirationDateTimeOffset)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            if (key == string.Empty)
            {
                throw new ArgumentException("An empty string is not allowed as key.");
            }

            if (value == null)
            {
                throw new ArgumentException("null is not allowed as value.");
            }

            // Unlike Add, this overwrites both the value and the expiration of an existing entry.
            this.Cache.Set(key, value, expirationDateTimeOffset);
        }

        /// <summary>
        /// Removes entry from cache and returns the removed item.
        /// </summary>
        /// <param name="key"></param>
        /// <exception cref="ArgumentNullException">Invalid parameter.</exception>
        /// <exception cref="ArgumentException">Invalid parameter value.</exception>
        /// <exception cref="SystemException">Internal error.</exception>
        /// <returns>the value that was removed from the cache. If the key was not found, returns null.</returns>
        public object Remove(string key)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            if (key == string.Empty)
            {
                throw new ArgumentException("An empty string is not allowed as key.");
            }

            // Returns null when the key is not present.
            return this.Cache.Remove(key);
        }
    }
}
