using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Prinemex.WebService.Caching.Impl
{
    /// <summary>
    /// A thread safe pool of objects. <see cref="GetObject(bool)"/> takes an object out of the pool (or creates one
    /// with the factory if asked to); <see cref="PutObject"/> gives it back.
    /// </summary>
    /// <typeparam name="T">The type of the pooled objects.</typeparam>
    public class ObjectPool<T> : IObjectPool<T>
        where T : class
    {
        private readonly Func<T> factory;

        private readonly LinkedList<T> items = new LinkedList<T>();

        private readonly object syncRoot = new object();

        private bool isDisposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectPool{T}"/> class.
        /// </summary>
        /// <param name="factory">Creates a new object when the pool has none to give.</param>
        public ObjectPool(Func<T> factory)
        {
            this.factory = factory ?? throw new ArgumentNullException(nameof(factory));
        }

        /// <summary>
        /// The number of objects in the pool.
        /// </summary>
        public int Count
        {
            get
            {
                lock (this.syncRoot)
                {
                    return this.items.Count;
                }
            }
        }

        /// <summary>
        /// Takes the oldest object out of the pool; if there is none, creates one (createNew) or returns null.
        /// </summary>
        public T GetObject(bool createNew = false)
        {
            return this.GetObject(null, createNew);
        }

        /// <summary>
        /// Takes the oldest object matching the predicate out of the pool; if there is none, creates one (createNew) or returns null.
        /// </summary>
        public T GetObject(Predicate<T> predicate, bool createNew = false)
        {
            lock (this.syncRoot)
            {
                this.ThrowIfDisposed();

                for (LinkedListNode<T> node = this.items.First; node != null; node = node.Next)
                {
                    if (predicate == null || predicate(node.Value))
                    {
                        this.items.Remove(node);
                        return node.Value;
                    }
                }
            }

            return createNew ? this.factory() : null;
        }

        /// <summary>
        /// Puts the object into the pool.
        /// </summary>
        public void PutObject(T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            lock (this.syncRoot)
            {
                this.ThrowIfDisposed();
                if (!this.items.Contains(item))
                {
                    this.items.AddLast(item);
                }
            }
        }

        /// <summary>
        /// Empties the pool, disposing the objects it held.
        /// </summary>
        public void Clear()
        {
            T[] removed;
            lock (this.syncRoot)
            {
                removed = this.items.ToArray();
                this.items.Clear();
            }

            foreach (var item in removed.OfType<IDisposable>())
            {
                item.Dispose();
            }
        }

        /// <summary>
        /// Enumerates a snapshot of the pooled objects (they stay in the pool).
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            T[] snapshot;
            lock (this.syncRoot)
            {
                snapshot = this.items.ToArray();
            }
            return ((IEnumerable<T>)snapshot).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Empties the pool; it can not be used afterwards.
        /// </summary>
        public void Dispose()
        {
            if (this.isDisposed)
            {
                return;
            }
            this.Clear();
            this.isDisposed = true;
        }

        private void ThrowIfDisposed()
        {
            if (this.isDisposed)
            {
                throw new ObjectDisposedException(nameof(ObjectPool<T>));
            }
        }
    }
}
