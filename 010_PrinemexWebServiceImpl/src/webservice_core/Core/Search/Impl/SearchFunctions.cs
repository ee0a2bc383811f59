/*
 * Turns web-service search requests into PRINEMEXLib search conditions and wraps search outcomes,
 * including failures, into SearchResultContainer objects. ConvertSearchCondition is the main path.
 * It resolves the column, applies name replacements and value converters, converts the value to
 * the attribute's type, adds wildcards, picks the operator and fills one WMSearchCondition.
 * ConvertToRangeSearchCondition instead turns one decimal condition into one or two conditions
 * around a small tolerance band. Both methods share the static replacableColumns and
 * columnValueConverters tables and ConvertSearchValue, and they change the caller's
 * ISearchCondition and type dictionary in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Errors;
using Prinemex.WebService.Logging.Impl;

namespace Prinemex.WebService.Search.Impl
{
    public static class SearchFunctions
    {
        #region public static SearchResultContainer UpdateSearchResultContainer(SearchResultContainer searchResultContainer, SearchState searchState, Exception ex)

        /// <summary>
        /// Updates the search result container.
        /// </summary>
        /// <param name="searchResultContainer">a reference to an existing SearchResultContainer</param>
        /// <param name="searchState">the SearchState to set</param>
        /// <param name="ex">the exception that has occured</param>
        /// <returns>the updated search result container</returns>
        public static SearchResultContainer UpdateSearchResultContainer(
            SearchResultContainer searchResultContainer
          , SearchState searchState
          , Exception ex)
        {
            // The exception is turned into an error object first. A message that contains one of
            // these two markers is cut down to just the marker text, so the client gets a short
            // fixed message. Any other message passes through unchanged.
            var error = ex.ExceptionToError();
            if(error.Message.Contains("Parentheses not balanced"))
            {
                error.Message = "Parentheses not balanced";
            }
            else if(error.Message.Contains("Invalid search-parameters"))
            {
                error.Message = "Invalid search-parameters";
            }

            // Writes into the SearchResult the container already holds and returns the same
            // instance, so every holder of that reference sees the new error and state.
            searchResultContainer.SearchResult.Error = error;
            searchResultContainer.SearchResult.State = searchState;

            return searchResultContainer;
        }

        #endregion

        #region public static SearchResultContainer CreateSearchResultContainer(SearchState searchState, Exception ex)

        /// <summary>
        /// Creates the search result container.
        /// </summary>
        /// <param name="searchState">the search state to be set</param>
        /// <param name="ex">a reference to an occured exception</param>
        /// <returns>the filled search result container</returns>
        public static SearchResultContainer CreateSearchResultContainer(SearchState searchState, Exception ex)
        {
            return CreateSearchResultContainer(searchState, ex.ExceptionToError());
        }

        #endregion

        #region public static SearchResultContainer CreateSearchResultContainer(SearchState searchState)

        /// <summary>
        /// Creates the search result container.
        /// </summary>
        /// <param name="searchState">the search state to be set</param>
        /// <returns>the filled search result container</returns>
        public static SearchResultContainer CreateSearchResultContainer(SearchState searchState)
        {
            // A nested object initializer without `new` sets State on the SearchResult instance
            // the container already has, so this relies on the container's constructor creating
            // it. Error keeps its default value.
            return new SearchResultContainer
            {
                SearchResult = { State = searchState }
            };
        }

        #endregion

        #region public static SearchResultContainer CreateSearchResultContainer(SearchState searchState, IError error)

        /// <summary>
        /// Creates the search result container.
        /// </summary>
        /// <param name="searchState">the search state to be set</param>
        /// <param name="error">the error that shall be set</param>
        /// <returns>the filled search result container</returns>
        public static SearchResultContainer CreateSearchResultContainer(SearchState searchState, IError error)
        {
            // Same nested-initializer pattern as above, here setting both the error and the state
            // on the container's existing SearchResult.
            return new SearchResultContainer
            {
                SearchResult =
                {
                    Error = error,
                    State = searchState
                }
            };
        }

        #endregion

        #region public static int GetFractionalPartsLength(decimal decimalNumber)

        /// <summary>
        /// Determines the length parts of the specified decimal number.
        /// </summary>
        /// <param name="decimalNumber">the decimal number, where you want to get the number of fractional parts from</param>
        /// <returns>
        /// the number of parts to expect from this decimal number
        /// </returns>
        public static int GetFractionalPartsLength(decimal decimalNumber)
        {
            // Stays empty when the number has no fractional digits, so the result is 0.
            string fractionalPart = string.Empty;
            CultureInfo culture = CultureInfo.InvariantCulture;
            // The invariant culture always uses "." as the separator. A decimal keeps its trailing
            // zeros, so 1.50m gives "1.50" and 2 digits, 12m gives "12" and 0 digits, and -3.125m
            // gives 3 digits.
            string[] decimalParts = decimalNumber.ToString(culture).Split(
                new[] {culture.NumberFormat.NumberDecimalSeparator},
                StringSplitOptions.RemoveEmptyEntries);

            // A whole number yields a single part, so the empty default stands.
            if(decimalParts.Count() > 1)
            {
                fractionalPart = decimalParts[1];
            }

            return fractionalPart.Length;
        }

        #endregion

        #region public static List<PRINEMEXLib.WMSearchCondition> ConvertToRangeSearchCondition(PRINEMEXLib.IWMSearch wdSearch, ISearchCondition searchCondition, Dictionary<string, PRINEMEXLib.WMObjectVariableValueType> variableNameValueTypeDict)

        /// <exclude />
        public static List<PRINEMEXLib.WMSearchCondition> ConvertToRangeSearchCondition(
            PRINEMEXLib.IWMSearch wdSearch,
            ISearchCondition searchCondition,
            Dictionary<string, PRINEMEXLib.WMObjectVariableValueType> variableNameValueTypeDict)
        {
            // All three arguments are required; the type dictionary is checked even though only
            // the operator and value drive this method.
            if(wdSearch == null)
            {
                throw new ArgumentNullException("wdSearch");
            }
            if(searchCondition == null)
            {
                throw new ArgumentNullException("searchCondition");
            }
            if(variableNameValueTypeDict == null)
            {
                throw new ArgumentNullException("variableNameValueTypeDict");
            }

            // ReSharper disable once InconsistentNaming
            const PRINEMEXLib.WMObjectVariableValueType WMOVVT_Decimal = (PRINEMEXLib.WMObjectVariableValueType)8;

            // The explicit Column wins; Name is used when Column is null or empty.
            string columnName = searchCondition.Column;
            if(string.IsNullOrEmpty(columnName))
            {
                columnName = searchCondition.Name;
            }

            var searchConditions = new List<PRINEMEXLib.WMSearchCondition>();

            // The attribute is looked up twice, once for the lower-bound clause and once for the
            // upper-bound clause of the two-clause cases.
            PRINEMEXLib.WMSearchCondition greaterEqualCondition = wdSearch.aAvailableSearchAttributes.ItemByPattern(columnName);
            PRINEMEXLib.WMSearchCondition lowerEqualCondition = wdSearch.aAvailableSearchAttributes.ItemByPattern(columnName);

            // Converted with the WMOVVT_Decimal type. A single value comes back as a decimal, and
            // an IEnumerable<object> comes back as an object array.
            var searchValue = ConvertSearchValue(searchCondition.Value, WMOVVT_Decimal);
            decimal lowerRange, higherRange;
            // A single value gives both bounds from the same number, widened in each direction.
            if(searchValue is decimal)
            {
                var searchValueDecimal = Convert.ToDecimal(searchValue);
                lowerRange = ConvertToLowerRangeDecimal(searchValueDecimal);
                higherRange = ConvertToHigherRangeDecimal(searchValueDecimal);
            }
            else
            {
                // Otherwise an array of exactly two entries is expected: the first is the lower
                // bound and the second the upper bound, each widened outward.
                var searchValueArray = (object[])searchValue;
                if(searchValueArray.Length == 2)
                {
                    lowerRange = ConvertToLowerRangeDecimal(Convert.ToDecimal(searchValueArray[0]));
                    higherRange = ConvertToHigherRangeDecimal(Convert.ToDecimal(searchValueArray[1]));
                }
                else
                {
                    throw new WebServiceException(string.Format(
                        "Expected two values for variable {0} but got {1}",
                        columnName,
                        searchValueArray.Length));
                }
            }

            // These defaults copy the caller's brackets and relation, but every case below
            // overwrites them. An operator not listed in the switch reaches the return with an
            // empty list.
            greaterEqualCondition.aLeftBrackets = searchCondition.LeftBrackets;
            greaterEqualCondition.aRightBrackets = searchCondition.RightBrackets;
            greaterEqualCondition.aWMSearchRelation = searchCondition.SearchRelation.SearchRelationToWMSearchRelation();

            switch(searchCondition.SearchOperator)
            {
                // Becomes (x >= lower AND x <= upper). For 12.3 this means 12.295 <= x <= 12.3049,
                // so values that round to 12.30 match.
                case SearchOperator.Range:
                case SearchOperator.EqualTo:
                    greaterEqualCondition.aValue = lowerRange;
                    greaterEqualCondition.aWMSearchOperator = PRINEMEXLib.WMSearchOperator.wmGE;
                    greaterEqualCondition.aWMSearchRelation = PRINEMEXLib.WMSearchRelation.wmAnd;
                    // The pair is wrapped in one extra bracket: the opening side goes on the first
                    // clause and the closing side on the second, keeping the caller's own brackets
                    // around it.
                    greaterEqualCondition.aLeftBrackets = searchCondition.LeftBrackets + 1;
                    greaterEqualCondition.aRightBrackets = 0;

                    lowerEqualCondition.aValue = higherRange;
                    lowerEqualCondition.aWMSearchOperator = PRINEMEXLib.WMSearchOperator.wmLE;
                    // Only the second clause carries the caller's relation, because that relation
                    // links the whole pair to the next condition.
                    lowerEqualCondition.aWMSearchRelation = searchCondition.SearchRelation.SearchRelationToWMSearchRelation();
                    lowerEqualCondition.aLeftBrackets = 0;
                    lowerEqualCondition.aRightBrackets = searchCondition.RightBrackets + 1;

                    searchConditions.Add(greaterEqualCondition);
                    searchConditions.Add(lowerEqualCondition);
                    break;
                // Same bracketed pair, but with strict > and < against the widened bounds.
                case SearchOperator.RangeExclusive:
                    greaterEqualCondition.aValue = lowerRange;
                    greaterEqualCondition.aWMSearchOperator = PRINEMEXLib.WMSearchOperator.wmGT;
                    greaterEqualCondition.aWMSearchRelation = PRINEMEXLib.WMSearchRelation.wmAnd;
                    greaterEqualCondition.aLeftBrackets = searchCondition.LeftBrackets + 1;
                    greaterEqualCondition.aRightBrackets = 0;

                    lowerEqualCondition.aWMSearchOperator = PRINEMEXLib.WMSearchOperator.wmLT;
                    lowerEqualCondition.aValue = higherRange;
                    lowerEqualCondition.aWMSearchRelation = searchCondition.SearchRelation.SearchRelationToWMSearchRelation();
                    lowerEqualCondition.aLeftBrackets = 0;
                    lowerEqualCondition.aRightBrackets = searchCondition.RightBrackets + 1;

                    searchConditions.Add(greaterEqualCondition);
                    searchConditions.Add(lowerEqualCondition);
                    break;
                // A single clause keeps the caller's brackets and relation and uses the mapped
                // operator.
                case SearchOperator.LessThan:
                case SearchOperator.LessThanOrEqualTo:
                    // <= uses the upper bound and < uses the lower bound. For 12.3, x <= 12.3049
                    // includes values that round to 12.30, and x < 12.295 excludes them.
                    greaterEqualCondition.aValue = searchCondition.SearchOperator == SearchOperator.LessThanOrEqualTo ? higherRange : lowerRange;
                    greaterEqualCondition.aWMSearchOperator = searchCondition.SearchOperator.SearchOperatorToWMSearchOperator();
                    greaterEqualCondition.aWMSearchRelation = searchCondition.SearchRelation.SearchRelationToWMSearchRelation();
                    greaterEqualCondition.aLeftBrackets = searchCondition.LeftBrackets;
                    greaterEqualCondition.aRightBrackets = searchCondition.RightBrackets;

                    searchConditions.Add(greaterEqualCondition);
                    break;
                // Mirror of the less-than case, again a single clause.
                case SearchOperator.GreaterThan:
                case SearchOperator.GreaterThanOrEqualTo:
                    // >= uses the lower bound and > the upper bound. For 12.3 these become x >=
                    // 12.295 and x > 12.3049.
                    greaterEqualCondition.aValue = searchCondition.SearchOperator == SearchOperator.GreaterThanOrEqualTo ? lowerRange : higherRange;
                    greaterEqualCondition.aWMSearchOperator = searchCondition.SearchOperator.SearchOperatorToWMSearchOperator();
                    greaterEqualCondition.aWMSearchRelation = searchCondition.SearchRelation.SearchRelationToWMSearchRelation();
                    greaterEqualCondition.aLeftBrackets = searchCondition.LeftBrackets;
                    greaterEqualCondition.aRightBrackets = searchCondition.RightBrackets;

                    searchConditions.Add(greaterEqualCondition);
                    break;
                // Becomes (x <= lower OR x >= upper), the bracketed complement of the equality
                // band.
                case SearchOperator.NotEqualTo:
                    greaterEqualCondition.aValue = lowerRange;
                    greaterEqualCondition.aWMSearchOperator = PRINEMEXLib.WMSearchOperator.wmLE;
                    // OR joins the two clauses inside the added bracket; the caller's relation
                    // goes on the second clause.
                    greaterEqualCondition.aWMSearchRelation = PRINEMEXLib.WMSearchRelation.wmOr;
                    greaterEqualCondition.aLeftBrackets = searchCondition.LeftBrackets + 1;
                    greaterEqualCondition.aRightBrackets = 0;

                    lowerEqualCondition.aValue = higherRange;
                    lowerEqualCondition.aWMSearchOperator = PRINEMEXLib.WMSearchOperator.wmGE;
                    lowerEqualCondition.aWMSearchRelation = searchCondition.SearchRelation.SearchRelationToWMSearchRelation();
                    lowerEqualCondition.aRightBrackets = searchCondition.RightBrackets + 1;

                    searchConditions.Add(greaterEqualCondition);
                    searchConditions.Add(lowerEqualCondition);
                    break;
            }

            return searchConditions;
        }

        /// <summary>
        /// Widens a value downward. Up to two fractional digits: subtract 0.005, so 12.3 gives
        /// 12.295. Three digits, or five or more: first round to two digits, so 12.345 becomes
        /// 12.35 and then 12.345. Exactly four digits: no change.
        /// </summary>
        private static decimal ConvertToLowerRangeDecimal(decimal d)
        {
            var fractionalPartsLength = GetFractionalPartsLength(d);

            // Built from scale 3 and integer 5, that is 0.005.
            decimal diff = new decimal(5, 0, 0, false, 3);

            // A value with exactly four fractional digits is used as is, so equality on it becomes
            // an exact match.
            if(fractionalPartsLength == 4)
            {
                return d;
            }
            // Zero, one or two digits skip this branch and take the plain subtraction below.
            if(fractionalPartsLength > 2)
            {
                return RoundToXDigits(d, 2) - diff;
            }
            return d - diff;
        }

        /// <summary>
        /// Widens a value upward with the same digit rules. 12.3 gives 12.3049, and 12.345 rounds
        /// to 12.35 and gives 12.3549.
        /// </summary>
        private static decimal ConvertToHigherRangeDecimal(decimal d)
        {
            var fractionalPartsLength = GetFractionalPartsLength(d);

            // Built from scale 4 and integer 49, that is 0.0049.
            decimal diff = new decimal(49, 0, 0, false, 4);

            if(fractionalPartsLength == 4)
            {
                return d;
            }
            if(fractionalPartsLength > 2)
            {
                return RoundToXDigits(d, 2) + diff;
            }
            return d + diff;
        }

        /// <summary>
        /// Midpoints round away from zero, so 12.345 becomes 12.35 and -12.345 becomes -12.35.
        /// </summary>
        private static decimal RoundToXDigits(decimal d, int digits)
        {
            return Math.Round(d, digits, MidpointRounding.AwayFromZero);
        }
        #endregion

        #region public static PRINEMEXLib.WMSearchCondition ConvertSearchCondition(PRINEMEXLib.IWMSearch wdSearch, ISearchCondition searchCondition)

        /// <exclude/>
        public static PRINEMEXLib.WMSearchCondition ConvertSearchCondition(
          PRINEMEXLib.IWMSearch wdSearch
        , ISearchCondition searchCondition
        , Dictionary<string, PRINEMEXLib.WMObjectVariableValueType> variableNameValueTypeDict)
        {
            // All three arguments are required; the dictionary supplies each attribute's value
            // type.
            if(wdSearch == null)
            {
                throw new ArgumentNullException("wdSearch");
            }
            if(searchCondition == null)
            {
                throw new ArgumentNullException("searchCondition");
            }
            if(variableNameValueTypeDict == null)
            {
                throw new ArgumentNullException("variableNameValueTypeDict");
            }

            // Column is preferred; Name is the fallback when Column is null or empty.
            string columndName = searchCondition.Column;
            if(string.IsNullOrEmpty(columndName))
            {
                columndName = searchCondition.Name;
            }

            // if there is a column given a search for indexdata and there is a redirection dictionary filled, we may have to rename the column for matching properties (e.g. 0 to szId)
            if(!string.IsNullOrEmpty(searchCondition.Column) && replacableColumns.ContainsKey(columndName))
            {
                // check if there is an entry for the replaced columnName, if not copy the information for type conversion
                if(!variableNameValueTypeDict.ContainsKey(replacableColumns[columndName]))
                {
                    // Copies the original column's value type under the replacement name so the
                    // type lookup below finds it. This adds an entry to the caller's dictionary.
                    variableNameValueTypeDict.Add(replacableColumns[columndName], variableNameValueTypeDict[columndName]);
                }
                // overwrite columnName for the following code
                columndName = replacableColumns[columndName];
            }

            PRINEMEXLib.WMSearchCondition wdsc;
            try
            {
                // A lookup failure is logged, then reported as a WebServiceException that names
                // the attribute.
                wdsc = wdSearch.aAvailableSearchAttributes.ItemByPattern(columndName);
            }
            catch(Exception ex)
            {
                GlobalLog.Logger.WriteError(ex);

                throw new WebServiceException(
                    String.Format("The attribute '{0}' is unknown, not referenced by any object type or is not searchable at all.", columndName));
            }

            // Brackets and relation are copied unchanged from the request.
            wdsc.aLeftBrackets = searchCondition.LeftBrackets;
            wdsc.aRightBrackets = searchCondition.RightBrackets;
            wdsc.aWMSearchRelation = searchCondition.SearchRelation.SearchRelationToWMSearchRelation();

            // Checked after any replacement, so a replaced column must exist under its new name.
            if(!variableNameValueTypeDict.ContainsKey(columndName))
            {
                throw new SearchException($"'{columndName}' is no searchable column or name.");
            }

            PRINEMEXLib.WMObjectVariableValueType valueType = variableNameValueTypeDict[columndName];
            // Conversion is skipped for undefined types and null values, which are left as
            // supplied.
            if(valueType != PRINEMEXLib.WMObjectVariableValueType.wmovvtUndefined && searchCondition.Value != null)
            {
                try
                {
                    // if there is any special value converter use it here
                    if(columnValueConverters.ContainsKey(columndName))
                    {
                        // Converters are keyed by the final column name, so a search on szLongName
                        // for "abc" becomes szUpperLongName with "ABC". This overwrites the
                        // caller's Value.
                        searchCondition.Value = columnValueConverters[columndName](searchCondition.Value);
                    }

                    searchCondition.Value = ConvertSearchValue(
                        searchCondition.Value,
                        valueType);
                }
                catch(Exception ex)
                {
                    GlobalLog.Logger.WriteError(ex);

                    // Any converter or conversion failure ends up here. The message shows Value as
                    // it is now, which may already be uppercased.
                    throw new WebServiceException(
                        String.Format("The value '{0}' could not be converted into the target type of the attribute '{1}'.",
                            searchCondition.Value.ToString(),
                            searchCondition.Column ?? searchCondition.Name),
                        ErrorCodes.DateValue);
                }
            }

            // Wildcards are added after type conversion, so they only take effect when the value
            // is still a string.
            if(searchCondition.AutoWildcards)
            {
                if(searchCondition.Value != null)
                {
                    if(searchCondition.Value is string)
                    {
                        // Wraps each space-separated word, so "foo bar" becomes "*foo* *bar*".
                        searchCondition.Value = (searchCondition.Value as string).TryAddAutoWildcards(new[] { " " });
                    }
                    else if(searchCondition.Value.GetType() == typeof(IEnumerable<string>))
                    {
                        searchCondition.Value = (searchCondition.Value as IEnumerable).Cast<object>().Select(tempEntry => ((tempEntry as string).TryAddAutoWildcards(new[] { " " })).ToArray());
                    }
                }
            }

            // The attribute's search value type decides between full-text handling and ordinary
            // handling.
            var searchValueType = wdsc.aWMSearchValueType;
            if(searchValueType == PRINEMEXLib.WMSearchValueType.wmsvtFullText)
            {
                // A full-text search needs a real term; null or whitespace-only strings are
                // rejected.
                if(searchCondition.Value == null || (searchCondition.Value is string && string.IsNullOrWhiteSpace(searchCondition.Value as string)))
                {
                    throw new WebServiceException("Invalid fulltext search condition value for index: " + columndName, ErrorCodes.InvalidValueSpecified);
                }

                // adjust the existing search condition
                FulltextSearchHelper.AdjustSearchConditionForFulltextSearching(wdsc, ref searchCondition, false);
            }
            else
            {
                // Only string and string-list attributes get the wildcard and case rules below.
                if(valueType == PRINEMEXLib.WMObjectVariableValueType.wmovvtString || valueType == (PRINEMEXLib.WMObjectVariableValueType.wmovvtString | PRINEMEXLib.WMObjectVariableValueType.List))
                {
                    var stringFilter = searchCondition.Value as string;
                    if(stringFilter != null)
                    {
                        // if the wildcards '*' or '?' are used, the search operator is changed to its corresponding LIKE operator.
                        if (stringFilter.Contains("*") || stringFilter.Contains("?"))
                        {
                            // A value containing * or ? turns equality into a LIKE comparison. For
                            // example, EqualTo "ab*" becomes LikeCaseSensitive and NotEqualTo
                            // becomes NotLikeCaseSensitive.
                            if (searchCondition.SearchOperator == SearchOperator.EqualTo)
                            {
                                searchCondition.SearchOperator = SearchOperator.LikeCaseSensitive;
                            }
                            else if (searchCondition.SearchOperator == SearchOperator.NotEqualTo)
                            {
                                searchCondition.SearchOperator = SearchOperator.NotLikeCaseSensitive;
                            }
                            else if (searchCondition.SearchOperator != SearchOperator.LikeCaseSensitive && searchCondition.SearchOperator != SearchOperator.NotLikeCaseSensitive)
                            {
                                // Any other operator, such as GreaterThan, is also replaced by
                                // LikeCaseSensitive once a wildcard appears; the two LIKE
                                // operators themselves are kept.
                                searchCondition.SearchOperator = SearchOperator.LikeCaseSensitive;
                            }
                        }
                    }

                    // Only ISearchCondition2 carries a case flag; every other condition is
                    // searched case-insensitively.
                    var searchCondition2 = searchCondition as ISearchCondition2;
                    if(searchCondition2 != null && searchCondition2.CaseSensitive)
                    {
                        wdsc.CaseSensitive();
                    }
                    else
                    {
                        wdsc.CaseInsensitive();
                    }
                }

                // Runs for LIKE operators set by the request or by the rewrite above.
                if(searchCondition.Value != null && (searchCondition.SearchOperator == SearchOperator.LikeCaseSensitive || searchCondition.SearchOperator == SearchOperator.NotLikeCaseSensitive))
                {
                    // The factory may return null, in which case the value is left as it is.
                    var wildcardHandler = WildcardHandlerFactory.Create(new DBHelper());
                    if(wildcardHandler != null)
                    {
                        if(searchCondition.Value is string)
                        {
                            searchCondition.Value = wildcardHandler.HandleWildcards(searchCondition.Value as string);
                        }
                        else if(searchCondition.Value.GetType() == typeof(IEnumerable<string>))
                        {
                            searchCondition.Value = (searchCondition.Value as IEnumerable).Cast<object>().Select(tempEntry => (wildcardHandler.HandleWildcards(tempEntry as string)).ToArray());
                        }
                    }
                }
            }

            // Checked after the rewrites above, so only a request that never had an operator fails
            // here.
            if(searchCondition.SearchOperator == SearchOperator.Undefined)
            {
                throw new WebServiceException("Missing search operator.", ErrorCodes.MissingSearchOperator);
            }

            // These are the operators the attribute allows; the requested operator is compared
            // against this list.
            var availableOperatorsForVariable = wdsc.aWMSearchOperators.Cast<PRINEMEXLib.WMSearchOperator>().ToList();

            // An empty array searched against an object-valued attribute takes special handling:
            // the operator is inverted and the value cleared.
            bool isEmptyArrayValue = searchValueType == PRINEMEXLib.WMSearchValueType.wmsvtWMObject
                && searchCondition.Value is Array
                && ((Array)searchCondition.Value).Length == 0;

            // ReSharper disable once InconsistentNaming
            PRINEMEXLib.WMSearchOperator wdsco;
            try
            {
                // The operator is checked against the allowed list before any empty-array
                // inversion.
                wdsco = searchCondition.SearchOperator.SearchOperatorToWMSearchOperator();
                if(availableOperatorsForVariable != null && !availableOperatorsForVariable.Contains(wdsco))
                {
                    // This throw lands in the catch below, so the caller receives the "not
                    // supported" message instead.
                    throw new WebServiceException(
                        String.Format("The search operator '{0}' is not valid for the type of the attribute '{1}'.", searchCondition.SearchOperator.ToString(), searchCondition.Column ?? searchCondition.Name),
                        ErrorCodes.MissingSearchOperator);
                }
                else if(isEmptyArrayValue)
                {
                    // Inverting pairs membership operators with their negation, for example
                    // EqualTo on [] becomes NotEqualTo with a null value.
                    switch(searchCondition.SearchOperator)
                    {
                        case SearchOperator.EqualTo:
                        case SearchOperator.Contains:
                        case SearchOperator.InArray:
                        case SearchOperator.ContainsAll:
                            searchCondition.SearchOperator = SearchOperator.NotEqualTo;
                            break;
                        case SearchOperator.NotEqualTo:
                        case SearchOperator.NotContains:
                        case SearchOperator.NotInArray:
                        case SearchOperator.NotContainsAll:
                            searchCondition.SearchOperator = SearchOperator.EqualTo;
                            break;
                        default:
                            break;
                    }
                }

                // Mapped again so that an inverted operator takes effect; the inverted operator is
                // not checked against the allowed list.
                wdsc.aWMSearchOperator = searchCondition.SearchOperator.SearchOperatorToWMSearchOperator();
            }
            catch(Exception ex)
            {
                // Mapping or validation failures are logged and reported with the attribute name.
                GlobalLog.Logger.WriteError(ex);

                throw new WebServiceException(
                    String.Format("The search operator '{0}' is not supported for the attribute '{1}'.", searchCondition.SearchOperator.ToString(), columndName),
                    ErrorCodes.MissingSearchOperator);
            }

            // The column name is compared case-insensitively. For SubObjects, the sub-items become
            // the condition's objects and Value is not used.
            if(!string.IsNullOrEmpty(searchCondition.Column) && searchCondition.Column.ToLower().Equals("SubObjects".ToLower()) && searchCondition.SubItems != null)
            // Can be used to filter the result:
            // Returns only object(s) that references the specified object(s)
            // (which containes the specified object(s) in its XD_SUBOBJECT / XD_SUBDOCUMENT attribute).
            {
                // Each sub-item is resolved to an object; entries that are not WMObject instances
                // are skipped.
                int subItemCount = searchCondition.SubItems.Count;
                for(int i = 0; i < subItemCount; i++)
                {
                    var wmObj = Functions.GetObject(searchCondition.SubItems[i]) as PRINEMEXLib.WMObject;
                    if(wmObj != null)
                    {
                        wdsc.AddWMObject(wmObj);
                    }
                }
            }
            else if(isEmptyArrayValue)
            {
                // The empty array is replaced by null to match the inverted operator.
                wdsc.aValue = null;
            }
            else
            {
                // The converted, wildcarded or full-text-adjusted value is passed to the
                // condition.
                wdsc.aValue = searchCondition.Value;
            }

            return wdsc;
        }
        #endregion

        #region public static bool IsCollectionSearchOperator(SearchOperator searchOperator)

        /// <exclude/>
        public static bool IsCollectionSearchOperator(SearchOperator searchOperator)
        {
            // HasFlag is true when every bit of SearchOperator.Range is also set in the operator,
            // so this covers Range and any operator that includes its bits.
            return searchOperator.HasFlag(SearchOperator.Range);
        }

        #endregion

        #region public static string TryAddAutoWildcards(this string value, string[] separator = null)
        /// <summary>
        /// Tries to add auto wildcards.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="separator">The separator.</param>
        /// <returns></returns>
        public static string TryAddAutoWildcards(this string value, string[] separator = null)
        {
            // Ensure the the value string is not null
            if (string.IsNullOrEmpty(value))
            {
                // Null and empty strings are returned unchanged, so no lone "**" is produced.
                return value;
            }

            if (separator == null)
            {
                // With no separator the whole value is wrapped once: "a b" becomes "*a b*".
                return "*" + value + "*";
            }

            // Empty pieces are dropped, so repeated separators collapse: "foo  bar" gives two
            // parts.
            var valueparts = value.Split(separator,
                StringSplitOptions.RemoveEmptyEntries);
            var builder = new StringBuilder();
            var count = valueparts.Length;

            for (int i = 0; i < count; i++ )
            {
                string val = valueparts[i];

                // Quoted parts and parts already holding * are kept. For example, "foo \"bar\"
                // ba*" becomes "*foo* \"bar\" ba*".
                if ((val.StartsWith("\"") && val.EndsWith("\"")) || val.Contains("*"))
                {
                    builder.Append(val + " ");
                }
                else
                {
                    builder.Append("*" + val + "* ");
                }
            }
            // Trim removes the trailing space left after the last part.
            return builder.ToString().Trim();
        }
        #endregion

        #region public static object ConvertSearchValue(object searchValue, PRINEMEXLib.WMObjectVariableValueType valueType)

        /// <exclude/>
        public static object ConvertSearchValue(
          object searchValue
        , PRINEMEXLib.WMObjectVariableValueType valueType)
        {
            // A null value stays null, but for a List type it becomes a one-element array holding
            // null.
            if(searchValue == null)
            {
                if(valueType.HasFlag(PRINEMEXLib.WMObjectVariableValueType.List))
                {
                    return new object[] { null };
                }
                else
                {
                    return null;
                }
            }

            // The List flag is removed so that only the element type is converted; subtracting is
            // valid because the flag was just checked.
            var valueTypeToUse = valueType;
            if(valueTypeToUse.HasFlag(PRINEMEXLib.WMObjectVariableValueType.List))
            {
                // mask lists
                valueTypeToUse -= PRINEMEXLib.WMObjectVariableValueType.List;
            }

            // Arrays of reference types match through covariance and are converted element by
            // element. A string is IEnumerable<char>, not IEnumerable<object>, so it is converted
            // as a single value, as is an array of value types such as int[].
            var enumerable = searchValue as IEnumerable<object>;
            if(enumerable != null)
            {
                return enumerable.Cast<object>()
                    .Select(tempValue => tempValue.TryChangeType(valueTypeToUse)).ToArray<object>();
            }
            else
            {
                // A single value is converted directly to the element type.
                return searchValue.TryChangeType(valueTypeToUse);
            }
        }

        private static object TryChangeType(this object value, PRINEMEXLib.WMObjectVariableValueType targetValueType)
        {
            // Maps the variable type to a CLR type. The invariant culture means "1.5" parses with
            // a dot, and a failed conversion throws.
            Type type = targetValueType.GetTypeFromVariableValueType();

            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
        #endregion

        #region private static object ConvertToUpperCase(object value)
        /// <summary>
        /// Always returns a string or null, whatever the input type, using culture-independent
        /// uppercasing.
        /// </summary>
        private static object ConvertToUpperCase(object value)
        {
            if (value == null)
                return null;

            return value.ToString().ToUpperInvariant();
        }
        #endregion

        /// <summary>
        /// Applied only when Column is given explicitly, not when the name comes from Name.
        /// </summary>
        private static readonly IDictionary<string, string> replacableColumns = new Dictionary<string, string> {
            { "szLongName", "szUpperLongName" }
        };

        /// <summary>
        /// Keyed by the final column name; each converter runs before the type conversion.
        /// </summary>
        private static readonly IDictionary<string, Func<object,object>> columnValueConverters = new Dictionary<string, Func<object, object>> {
            { "szUpperLongName", ConvertToUpperCase },
            { "szFile_Ext", ConvertToUpperCase }
        };
    }
}
