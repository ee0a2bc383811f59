namespace Prinemex.WebService.Caching
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// T is limited to reference types. The pool itself is IDisposable, so its owner should dispose
    /// it after use.
    /// </summary>
    public interface IObjectPool<T> : IEnumerable<T>, IDisposable
        where T : class
    {
        /// <summary>
        /// Returns an object pooled within the current pool if available or possibly
        /// creates and pools a new one if no appropriate object could be found using
        /// the predefined <see cref="IObjectPool{T}.PutObject"/>-method.
        /// </summary>
        T GetObject(bool createNew = false);

        /// <summary>
        /// Returns an object pooled within the current pool if available or possibly
        /// creates and pools a new one if no appropriate object could be found using
        /// the predefined <see cref="IObjectPool{T}.PutObject"/>-method.
        /// </summary>
        T GetObject(Predicate<T> predicate, bool createNew = false);

        /// <summary>
        /// Empties the current pool by disposing all available pooled objects
        /// </summary>
        void Clear();

        /// <summary>
        /// Number of objects within the pool
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Explicitly puts an item to the pool
        /// </summary>
        /// <param name="item">object to be stored</param>
        void PutObject(T item);
    }
}
