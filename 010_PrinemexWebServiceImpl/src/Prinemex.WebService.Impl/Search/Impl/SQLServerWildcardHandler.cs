using System;
using PRINEMEXLib;

namespace Prinemex.WebService.Search.Impl
{
  /// <summary>
  /// Represents sql server wildcard handler class
  /// </summary>
  public class SQLServerWildcardHandler : IWildcardHandler
  {
    /// <summary>
    /// Handles a string which contains wildcard characters. Replaces all valid wildcard characters.
    /// </summary>
    /// <param name="expression">The expression to handle</param>
    /// <returns>Handled version of the expression</returns>
    public string HandleWildcards(string expression)
    {
      // Null input also yields an empty string, so callers never get null back.
      if (string.IsNullOrEmpty(expression))
        return string.Empty;

      // Maps ? to the single-character LIKE wildcard _ and * to %, so "ab?*" becomes "ab_%".
      return expression.Replace("?", "_")
                       .Replace("*", "%");
    }
  }
}
