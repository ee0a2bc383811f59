using System;

namespace Prinemex.WebService.Search
{
    /// <summary>
    /// Constants of search wildcard symbols
    /// </summary>
    public sealed class SearchWildcardConstants
    {
        /// <summary>
        /// The character "?" represents one character.
        /// </summary>
        public const String ONE_CHARACTER = "?";

        /// <summary>
        /// The character "*" represents zero or multiple characters.
        /// </summary>
        public const String ZERO_OR_MULTIPLE_CHARACTERS = "*";

        /// <summary>
        /// private constructor to ensure that the class is not instantiable
        /// </summary>
        private SearchWildcardConstants()
        {
        }
    }
}
