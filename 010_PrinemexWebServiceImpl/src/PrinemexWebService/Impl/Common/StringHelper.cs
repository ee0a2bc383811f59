/*
 * Replaces every occurrence of a substring under a caller-chosen StringComparison. It copies the
 * text between matches into a StringBuilder in one left-to-right pass.
 */
using System;
using System.Linq;
using System.Text;
namespace Prinemex.WebService.Common.Impl
{
  public static class StringHelper
  {
    /// <summary>
    /// Replaces all occurrences of the search value, using the given comparison type.
    /// </summary>
    /// <param name="originalValue">Original value.</param>
    /// <param name="searchValue">Search value.</param>
    /// <param name="replaceValue">Replace value.</param>
    /// <param name="comparisonType">Comparison type type.</param>
    /// <returns></returns>
    public static string ReplaceWithComparison(string originalValue, string searchValue, string replaceValue, StringComparison comparisonType)
    {
      if (originalValue == null)
      {
        throw new ArgumentNullException("originalValue");
      }

      // An empty input returns before searchValue is checked, so a null or empty search value
      // throws only for non-empty input.
      if (originalValue.Length == 0)
      {
        return originalValue;
      }

      if (searchValue == null)
      {
        throw new ArgumentNullException("searchValue");
      }

      if (searchValue.Length == 0)
      {
        throw new ArgumentException("String cannot be of zero length.");
      }

      var resultBuilder = new StringBuilder(originalValue.Length);
      // A null or empty replacement deletes each match.
      bool isReplacementNullOrEmpty = string.IsNullOrEmpty(replaceValue);

      int lastPosition = 0;
      int nextPosition;
      while ((nextPosition = originalValue.IndexOf(searchValue, lastPosition, comparisonType)) != -1)
      {
        int iterationLength = nextPosition - lastPosition;
        if (iterationLength != 0)
        {
          resultBuilder.Append(originalValue, lastPosition, iterationLength);
        }

        if (!isReplacementNullOrEmpty)
        {
          resultBuilder.Append(replaceValue);
        }

        // Search resumes after the whole match, so matches never overlap: replacing "aa" in "aaa"
        // gives the replacement followed by the leftover "a".
        lastPosition = nextPosition + searchValue.Length;
        // A match that ends the string finishes early, since nothing remains to copy.
        if (lastPosition == originalValue.Length)
        {
          return resultBuilder.ToString();
        }
      }

      int remainingLength = originalValue.Length - lastPosition;
      resultBuilder.Append(originalValue, lastPosition, remainingLength);

      return resultBuilder.ToString();
    }
  }
}
