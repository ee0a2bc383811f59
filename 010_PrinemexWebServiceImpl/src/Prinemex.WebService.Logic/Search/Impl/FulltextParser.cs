/*
 * Rewrites user full-text search input into query text for MS SQL or Oracle and pulls out the
 * plain search words, picking the dialect from the database system passed to the constructor.
 * Parse joins free words with AND or OR: MS SQL quotes each word, while Oracle first turns * into
 * % and ? into _. GetChunks returns the searched words as a semicolon-separated list with operator
 * keywords dropped. Both paths split words with SetupWordList. For any other database system, both
 * return the input unchanged, except that GetChunks trims it.
 */
using Prinemex.Database;
using System.Security;
using System.Collections.Generic;

namespace Prinemex.WebService.Search.Impl
{
    public class FulltextParser
    {
        /// <summary>
        /// At most one of these flags is true, and only the constructor sets them. Both stay false
        /// for any other database system, which makes Parse and GetChunks pass input through.
        /// </summary>
        private bool _MSSqlParser;
        private bool _OracleParser;

        public FulltextParser(DatabaseManagementSystem dbSystem)
        {
            if (dbSystem == DatabaseManagementSystem.MSSQL)
            {
                _MSSqlParser = true;
            }
            else if (dbSystem == DatabaseManagementSystem.Oracle)
            {
                _OracleParser = true;
            }
        }

        /// <summary>
        /// Null, empty or all-whitespace input returns an empty string before dispatch, so the
        /// dialect methods only ever see trimmed, non-empty text.
        /// </summary>
        public string GetChunks(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            value = value.Trim();
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            if (_MSSqlParser)
            {
                return MSSqlGetChunks(value);
            }
            else if (_OracleParser)
            {
                return OracleGetChunks(value);
            }
            return value;
        }

        /// <summary>
        /// Unlike GetChunks, this has no null guard. A null value with either dialect reaches a
        /// string call and throws NullReferenceException. For other systems the value is returned
        /// untouched, surrounding whitespace included.
        /// </summary>
        public string Parse(string value, bool defaultAnd)
        {
            if (_MSSqlParser)
            {
                return MSSqlParse(value, defaultAnd);
            }
            else if (_OracleParser)
            {
                return OracleParse(value, defaultAnd);
            }
            return value;
        }

        /// <summary>
        /// Strips leading and trailing brackets only, counts them, quotes the rest and puts the
        /// brackets back outside the quotes. Example: ((foo) gives 2 left and 1 right, so the
        /// result is ( ( "foo" ). Inner brackets and quotes are left as they are.
        /// </summary>
        static string ParseSearchTerm(string value)
        {
            string result = string.Empty;
            int leftBracketCount = 0;
            int rightBracketCount = 0;

            //searchterm without brackets
            while (!string.IsNullOrEmpty(value) && value.StartsWith("(", System.StringComparison.OrdinalIgnoreCase))
            {
                value = value.Remove(0, 1);
                leftBracketCount += 1;
            }

            while (!string.IsNullOrEmpty(value) && value.EndsWith(")", System.StringComparison.OrdinalIgnoreCase))
            {
                value = value.Remove(value.Length - 1, 1);
                rightBracketCount += 1;
            }

            while (leftBracketCount > 0)
            {
                result += "( ";
                leftBracketCount -= 1;
            }
            result += "\"";
            result += value;
            result += "\"";
            while (rightBracketCount > 0)
            {
                result += " )";
                rightBracketCount -= 1;
            }
            return result;
        }

        /// <summary>
        /// Splits on single spaces and drops empty or blank pieces, so "a  b " gives [a, b]. Words
        /// keep their case and any brackets or quotes.
        /// </summary>
        static List<string> SetupWordList(string searchTerm)
        {
            List<string> wordList = new List<string>();
            string[] searchWords = searchTerm.Split(' ');

            foreach (string searchWord in searchWords)
            {
                if (!string.IsNullOrEmpty(searchWord.Trim()))
                {
                    wordList.Add(searchWord.Trim());
                }
            }

            return wordList;
        }

        #region MS-SQL

        /// <summary>
        /// The keyword checks use case-sensitive Contains. If any double quote or NEAR, FORMSOF or
        /// ISABOUT appears, the input is taken as a ready-made MS SQL expression and only trimmed.
        /// A lowercase "near" is not detected, so it gets quoted like any other word.
        /// </summary>
        static string MSSqlParse(string value, bool defaultAnd)
        {
            string result = value;

            if (!result.Contains("\"") && !result.Contains("NEAR") && !result.Contains("FORMSOF") && !result.Contains("ISABOUT"))
            {
                result = MSSqlParseAllParts(result.Trim(), defaultAnd);
            }
            return result.Trim();
        }

        static string MSSqlParseAllParts(string value, bool defaultAnd)
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            List<string> wordList = SetupWordList(value);

            // The explicit-operator branch applies only to upper-case, space-padded operators. "a
            // and b" lacks them and falls to the default join, where "and" is quoted as a search
            // word: with defaultAnd it gives "a" AND "and" AND "b".
            if (value.Contains(" AND ") || value.Contains(" OR ") || value.Contains(" NOT "))
            {
                foreach (string word in wordList)
                {
                    stringBuilder.Append(" ");
                    // The operator test is case-insensitive. Once an upper-case operator has
                    // chosen this branch, a lowercase "or" elsewhere is also kept bare. Example:
                    // cat AND dog gives "cat" AND "dog".
                    if (word.Equals("AND", System.StringComparison.OrdinalIgnoreCase) || word.Equals("OR", System.StringComparison.OrdinalIgnoreCase) || word.Equals("NOT", System.StringComparison.OrdinalIgnoreCase))
                    {
                        stringBuilder.Append(word);
                    }
                    else
                    {
                        stringBuilder.Append(ParseSearchTerm(word));
                    }
                }
            }
            else
            {
                // Counting the words written so far adds a separator only between words, never
                // after the last one. Example: foo bar with defaultAnd false gives "foo" OR "bar".
                int pos = 0;

                foreach (string word in wordList)
                {
                    stringBuilder.Append(ParseSearchTerm(word));
                    pos += 1;
                    if (pos < wordList.Count)
                    {
                        if (defaultAnd)
                        {
                            stringBuilder.Append(" AND ");
                        }
                        else
                        {
                            stringBuilder.Append(" OR ");
                        }
                    }
                }
            }
            return stringBuilder.ToString().Trim();
        }

        /// <summary>
        /// Produces the list of search words for MS SQL. A fully quoted input becomes one chunk.
        /// Otherwise the input is split into words, operator keywords are skipped, and brackets and
        /// quotes are trimmed off each remaining word.
        /// </summary>
        static string MSSqlGetChunks(string value)
        {
            string result = string.Empty;
            List<string> wordList = new List<string>();
            string tmp = value;

            // Example: "red car" with its outer quotes gives the single chunk red car;. An input
            // of just one quote character starts and ends with it, so it trims to empty and the
            // method returns ;.
            if (tmp.StartsWith("\"", System.StringComparison.OrdinalIgnoreCase) && tmp.EndsWith("\"", System.StringComparison.OrdinalIgnoreCase))
            {
                tmp = tmp.TrimStart('\"');
                tmp = tmp.TrimEnd('\"');
                wordList.Add(tmp);
            }
            else
            {
                wordList = SetupWordList(value);
            }

            int wordCount = 0;

            foreach (string word in wordList)
            {
                // Besides AND, OR and NOT, this also skips the MS SQL-only keywords NEAR, FORMSOF
                // and ISABOUT. Skipped words still count towards wordCount.
                if (word.Equals("AND", System.StringComparison.OrdinalIgnoreCase) || word.Equals("OR", System.StringComparison.OrdinalIgnoreCase) || word.Equals("NOT", System.StringComparison.OrdinalIgnoreCase) || word.Equals("NEAR", System.StringComparison.OrdinalIgnoreCase) || word.Equals("FORMSOF", System.StringComparison.OrdinalIgnoreCase) || word.Equals("ISABOUT", System.StringComparison.OrdinalIgnoreCase))
                {
                    wordCount += 1;
                    continue;
                }

                string wordToAdd = word;

                // The loop repeats because each pass trims one character kind at a time in a fixed
                // order. Example: ("x") is cut to "x" on the first pass and to x on the second. It
                // stops once neither end holds a quote or bracket, which includes an empty word.
                while (wordToAdd.StartsWith("\"", System.StringComparison.OrdinalIgnoreCase) || wordToAdd.EndsWith("\"", System.StringComparison.OrdinalIgnoreCase) || wordToAdd.StartsWith("(", System.StringComparison.OrdinalIgnoreCase) || wordToAdd.EndsWith(")", System.StringComparison.OrdinalIgnoreCase))
                {
                    wordToAdd = wordToAdd.TrimStart('\"');
                    wordToAdd = wordToAdd.TrimEnd('\"');
                    wordToAdd = wordToAdd.TrimStart('(');
                    wordToAdd = wordToAdd.TrimEnd(')');
                }
                result += wordToAdd;

                wordCount += 1;

                // wordCount can never exceed the list size, so every kept word, the last included,
                // is followed by a semicolon. Example: red AND (car) gives red;car;.
                if (wordCount <= wordList.Count)
                {
                    result += ";";
                }
            }
            return result.Trim();
        }

        #endregion MS-SQL

        #region Oracle

        /// <summary>
        /// A value wrapped in quotes is treated as an exact phrase: only the outer quotes are
        /// removed. There is no wildcard translation and no AND/OR joining. Example: "big car" with
        /// its quotes gives big car.
        /// </summary>
        private static string OracleParse(string value, bool defaultAnd)
        {
            string result = value;

            if (result.StartsWith("\"", System.StringComparison.OrdinalIgnoreCase) && result.EndsWith("\"", System.StringComparison.OrdinalIgnoreCase))
            {
                result = result.TrimStart('\"');
                result = result.TrimEnd('\"');
            }
            else
            {
                // Wildcards are translated before joining. Example: foo* b?r with defaultAnd true
                // gives foo% AND  b_r, with two spaces before b_r because a leading space is also
                // added to each word.
                result = result.Replace("*", "%");
                result = result.Replace("?", "_");
                result = OracleParseAllParts(result.Trim(), defaultAnd);
            }

            return result.Trim();
        }

        private static string OracleParseAllParts(string value, bool defaultAnd)
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            List<string> wordList = SetupWordList(value);

            // Both inner branches append the word unchanged, so with explicit operators this only
            // rejoins the words with single spaces. Oracle words are never quoted.
            if (value.Contains(" AND ") || value.Contains(" OR ") || value.Contains(" NOT "))
            {
                foreach (string word in wordList)
                {
                    stringBuilder.Append(" ");
                    if (word.Equals("AND", System.StringComparison.OrdinalIgnoreCase) || word.Equals("OR", System.StringComparison.OrdinalIgnoreCase) || word.Equals("NOT", System.StringComparison.OrdinalIgnoreCase))
                    {
                        stringBuilder.Append(word);
                    }
                    else
                    {
                        stringBuilder.Append(word);
                    }
                }
            }
            else
            {
                int pos = 0;

                foreach (string word in wordList)
                {
                    stringBuilder.Append(" ");
                    stringBuilder.Append(word);

                    pos += 1;
                    if (pos < wordList.Count)
                    {
                        if (defaultAnd)
                        {
                            stringBuilder.Append(" AND ");
                        }
                        else
                        {
                            stringBuilder.Append(" OR ");
                        }
                    }
                }
            }
            return stringBuilder.ToString().Trim();
        }

        /// <summary>
        /// Oracle counterpart of MSSqlGetChunks, with a trailing semicolon after every kept word.
        /// It skips only AND, OR and NOT, so NEAR, FORMSOF and ISABOUT are kept as words.
        /// </summary>
        private static string OracleGetChunks(string value)
        {
            string result = string.Empty;
            List<string> wordList = new List<string>();
            string tmp = value;

            if (tmp.StartsWith("\"", System.StringComparison.OrdinalIgnoreCase) && tmp.EndsWith("\"", System.StringComparison.OrdinalIgnoreCase))
            {
                tmp = tmp.TrimStart('\"');
                tmp = tmp.TrimEnd('\"');
                wordList.Add(tmp);
            }
            else
            {
                wordList = SetupWordList(value);
            }

            int wordCount = 0;

            foreach (string word in wordList)
            {
                if (word.Equals("AND", System.StringComparison.OrdinalIgnoreCase) || word.Equals("OR", System.StringComparison.OrdinalIgnoreCase) || word.Equals("NOT", System.StringComparison.OrdinalIgnoreCase))
                {
                    wordCount += 1;
                    continue;
                }

                string wordToAdd = word;

                // Quotes are stripped only when both ends have one, and only once, and brackets
                // are kept. So (car) gives (car); and "car gives "car;.
                if (wordToAdd.StartsWith("\"", System.StringComparison.OrdinalIgnoreCase) && wordToAdd.EndsWith("\"", System.StringComparison.OrdinalIgnoreCase))
                {
                    wordToAdd = wordToAdd.TrimStart('\"');
                    wordToAdd = wordToAdd.TrimEnd('\"');
                }
                result += wordToAdd;

                wordCount += 1;

                if (wordCount <= wordList.Count)
                {
                    result += ";";
                }
            }
            return result.Trim();
        }

        #endregion Oracle

    }
}
