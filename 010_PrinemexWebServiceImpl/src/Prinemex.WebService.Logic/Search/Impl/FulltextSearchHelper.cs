/*
 * Converts a search condition's value into database-specific full-text query text. It creates a
 * FulltextParser for the database system reported by a DBHelper, writes the parsed string back
 * into the condition, and may replace the condition's operator with one derived from the legacy
 * search condition.
 */
using Prinemex.WebService;
using System;
using PRINEMEXLib;
using Prinemex.WebService.Common.Impl;
using Prinemex.Database;

namespace Prinemex.WebService.Search.Impl
{
	public class FulltextSearchHelper
	{
		/// <summary>
        /// Adjusts the search value corresponding to the database management system used.
        /// </summary>
        public static string TransformSearchValueDBSpecific(string searchValue, IDBHelper dbHelper, bool defaultAND)
        {
            // A new parser is built on every call, so a change in the reported database system
            // takes effect immediately.
            FulltextParser fulltextParser = new FulltextParser(dbHelper.GetDatabaseManagementSystemInfo());
            return fulltextParser.Parse(searchValue, defaultAND);
        }

        public static  void AdjustSearchConditionForFulltextSearching(WMSearchCondition wdSearchCondition, ref ISearchCondition searchCondition, bool defaultAND)
        {
            IDBHelper dbHelper = new DBHelper();
            // Convert.ToString gives an empty string for a null value. Parse then produces an
            // empty string for either dialect, so Value becomes empty.
            string amendedValue = TransformSearchValueDBSpecific(Convert.ToString(searchCondition.Value), dbHelper, defaultAND);

            searchCondition.Value = amendedValue;

            // The operator is replaced only when exactly one legacy operator is present. With zero
            // or several, the condition keeps its existing SearchOperator.
            if (wdSearchCondition.aWMSearchOperators.Count == 1)
            {
                searchCondition.SearchOperator = Converter.WMSearchOperatorToSearchOperator(wdSearchCondition.aWMSearchOperators.Item(0));
            }
        }
	}
}
