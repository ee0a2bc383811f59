/*
 * Maps * to % and ? to _, the same substitution OracleParse applies. Null or empty input returns
 * an empty string.
 */
namespace Prinemex.WebService.Search.Impl
{
    public class OracleWildcardHandler : IWildcardHandler
    {
        public string HandleWildcards(string expression)
        {
            if (string.IsNullOrEmpty(expression))
            {
                return string.Empty;
            }

            else
            {
                return expression.Replace("?", "_").Replace("*", "%");
            }
        }
    }
}
