/*
 * Adds Add and Set overloads that take a System.Runtime.Caching CacheItemPolicy instead of a fixed
 * expiration time.
 */
using System;
using System.Runtime.Caching;

namespace Prinemex.WebService.Caching
{
  public interface IObjectCache2 : IObjectCache
  {
    Boolean Add( String key, Object value, CacheItemPolicy cacheItemPolicy );

    void Set( String key, Object value, CacheItemPolicy cacheItemPolicy );
  }
}
