using System;

namespace Prinemex.WebService.Caching
{
  /// <summary>
  /// object cache that associates objects with keys 
  /// </summary>
  public interface IObjectCache
  {
    /// <summary>
    /// Expiry is an absolute point in time, not a sliding interval; IObjectCache2 adds
    /// CacheItemPolicy overloads.
    /// </summary>
    Boolean Add( String key, Object value, DateTimeOffset expirationDateTimeOffset );

    void Set( String key, Object value, DateTimeOffset expirationDateTimeOffset );

    Object Get( String key, Object defaultValue = null );

    /// <summary>
    /// removes the cached element identified by <paramref name="key"/> and
    /// returns it. If the cached element could not be found, <c>NULL</c> is returned
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    Object Remove( String key );
  }
}
