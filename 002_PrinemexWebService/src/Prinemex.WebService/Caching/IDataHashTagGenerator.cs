using System;

namespace Prinemex.WebService.Caching
{
  /// <summary>
  /// Generates string tags used to coherently identify a list
  /// of enumerable data entities for caching purposes.
  /// The cache may then be used instead of database / data store
  /// queries to return the expected list of entities.
  /// </summary>
  public interface IDataHashTagGenerator
  {
    /// <summary>
    /// Creates a hash tag based on ambient generator characteristics (depends on
    /// implemented concrete hash tag generator) and the given content.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="content">argbitrary content, maybe a list of enumerable items</param>
    /// <returns>a hash-tag generated upon the cache-content</returns>
    String CreateHash<T>( T content );
  }
}
