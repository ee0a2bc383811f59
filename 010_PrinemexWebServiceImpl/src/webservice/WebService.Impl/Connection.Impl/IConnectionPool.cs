/*
 * Defines a pool of connections capped by Limit, handing connections out with GetObject and taking
 * them back with PutObject, and able to evict timed-out or invalid entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Prinemex.WebService.Connection.Impl
{
    public interface IConnectionPool<T> : IDisposable, IEnumerable<T> where T : IConnection
    {
        int Count { get; }
        int Limit { get; set; }
        bool HasReachedTimeout(T prinemexConnection);
        void RemoveAllInvalidConnections();
        void Clear();
        T GetObject(ConnectionPoolRetrieveOptions poolRetrieveOptions);
        void PutObject(T connection);
    }
}
