/*
 * Runs searches synchronously or asynchronously and serves paged results of asynchronous searches
 * from a static cache shared by every controller instance. SearchAsync stores a pending container
 * under a new ID and then awaits the search. GetResult finds the container by that ID, returns a
 * page, and may dispose or remove it. Dispose(Guid) disposes and removes it on request. Entries
 * that leave the cache for any reason other than an explicit Remove are disposed by the removal
 * callback. Errors inside the search and fetch steps are logged and returned as failed results
 * instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Search;
using Prinemex.WebService.Response;
using Prinemex.WebService.Response.Impl;
using System.Collections.ObjectModel;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Errors.Impl;
using Prinemex.WebService.Errors;
using Prinemex.WebService.Caching;
using Prinemex.WebService.Impl.Caching;
using System.Runtime.Caching;
using System.Runtime.InteropServices;
using System.Collections.Concurrent;
using Prinemex.WebService.Logging.Impl;
using Prinemex.WebService.Context.Impl;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Common;

namespace Prinemex.WebService.Search.Impl
{
    public class SearchController : BaseController, ISearchController
    {
        /// <summary>
        /// Static, so a search started through one controller instance can be fetched or disposed
        /// through another.
        /// </summary>
        static readonly IObjectCache2 asyncSearchResultsCache = new InMemoryCache2();

        /// <summary>
        /// Read once in the constructor from ServiceContext, where it defaults to 3. Later changes
        /// affect only controllers created afterwards.
        /// </summary>
        private readonly int cacheAsyncSearchResultsExpirationMinutes;
        
        public SearchController()
            : base()
        {
            cacheAsyncSearchResultsExpirationMinutes = ServiceContext.CacheAsyncSearchResultsMinutes;
        }

        public void Dispose()
        {
        }
        
        public async Task<ISearchResult> SearchAsync(ISearchParameters parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }

            // A mode carrying the synchronous flag is rejected, even if the asynchronous flag is
            // also set. Both checks run outside the try, so callers receive these exceptions.
            if (parameters.Mode.HasFlag(SearchMode.synchronous))
            {
                throw new InvalidOperationException("The specified search should be executed asynchronous but was not marked with the asynchronous flag.");
            }

            SearchResultContainer searchResultContainer = null;

            try
            {
                searchResultContainer = SearchFunctions.CreateSearchResultContainer(SearchState.Pending);
                searchResultContainer.SearchResult.ResultId = Guid.NewGuid();
                // The container is cached before the search is awaited, so GetResult can find it
                // under its ID while the search is still running.
                AddSearchResultToCache(searchResultContainer);                
                await searchResultContainer.ExecuteSearchAsync(parameters);

                // With the exactResultCount flag set, extraction is skipped here. GetResult then
                // relies on the container's CompletelyFetched state and ResultList instead.
                if (!parameters.Mode.HasFlag(SearchMode.exactResultCount))
                {
                    searchResultContainer.ExtractAsyncSearchResults();
                }               
            }
            catch (Exception ex)
            {
                GlobalLog.Logger.Write(ex.Message, LogLevel.ERROR);
                // The partial container is disposed with false and replaced by a new failed
                // container, whose result is what the caller receives.
                if (searchResultContainer != null)
                {
                    searchResultContainer.Dispose(false);
                }
                searchResultContainer = SearchFunctions.CreateSearchResultContainer(SearchState.Failed, ex);
            }

            return searchResultContainer.SearchResult as ISearchResult;
        }

        /// <summary>
        /// Synchronous results are never cached, so GetResult cannot fetch them later by ID.
        /// </summary>
        public ISearchResult Search(ISearchParameters parameters)
        {
             if (parameters == null)
             {
                throw new ArgumentNullException(nameof(parameters));
             }

             if (parameters.Mode.HasFlag(SearchMode.asynchronous))
             {
                throw new InvalidOperationException("The specified search should be executed synchronous but was not marked with the synchronous flag.");
             }


            ISearchResult searchResult = null;
            try
            {
                SearchResultContainer searchResultContainer = SearchFunctions.CreateSearchResultContainer(SearchState.Pending);
                searchResult = searchResultContainer.SearchResult;

                searchResultContainer.ExecuteSearch(parameters);
                searchResult = searchResultContainer.SearchResult;
            }
            catch (Exception ex)
            {
                GlobalLog.Logger.Write(ex.Message, LogLevel.ERROR);
                searchResult = SearchFunctions.CreateSearchResultContainer(SearchState.Failed, ex).SearchResult;
            }

            return searchResult as SearchResult;
        }

        public ISearchResult GetResult(IResultParameters parameters)
        {
            try
            {
                Checks.CheckParameter(parameters);

                SearchResultContainer searchResultContainer = null;

                string searchResultCacheKey = CreateSearchResultCacheKey(parameters.SearchId);

                // A missing entry, whether never added, already removed or expired, is reported as
                // a failed result with STATUS_SEARCH_NO_RESULT_FOUND and the requested ID.
                searchResultContainer = asyncSearchResultsCache.Get(searchResultCacheKey) as SearchResultContainer;

                if (searchResultContainer == null)
                {
                    return CreateMissingSearchResult(parameters.SearchId);
                }

                try
                {
                    // Validate cached search results
                    if (searchResultContainer == null || searchResultContainer.SearchResult == null)
                    {
                        new Exception(string.Format("Found invalid search results for ID '{0}'.", parameters.SearchId));
                    }

                    if (searchResultContainer.SearchResult.State == SearchState.Failed)
                    {
                        new Exception(string.Format("An error occured during search: '{0}'.", searchResultContainer.SearchResult.Error.Message));
                    }

                    // The page is read before any disposal below, so it is still returned even
                    // when DisposeResult disposes the stored search.
                    Collection<IWSObject> result = searchResultContainer.GetResult(parameters.Amount, parameters.Offset);

                    if (parameters.DisposeResult)
                    {
                        Dispose(parameters.SearchId);
                    }

					// For exact-count searches that are completely fetched, a non-empty ResultList
					// drops the cache entry. That uses Remove, so the removal callback does not
					// dispose it. An empty list is reported as a missing result instead.
					if (searchResultContainer != null && searchResultContainer.SearchParameters.Mode.HasFlag(SearchMode.exactResultCount) && searchResultContainer.CompletelyFetched)
					{
						if (searchResultContainer.ResultList.Count > 0)
						{
							// remove all search results from cache, because the results offset is reached
							asyncSearchResultsCache.Remove(searchResultCacheKey);
						}
						else
						{
							// search results are not set yet
							return CreateMissingSearchResult(parameters.SearchId);
						}
					}
                    
					// A new result object is returned rather than the cached one, so Count is the
					// size of this page, not the total number of hits.
					return new SearchResult
					{
						Result = result,
						Count = result.Count,
						Error = searchResultContainer.SearchResult.Error,
						ResultId = searchResultContainer.SearchResult.ResultId,
						State = searchResultContainer.SearchResult.State
					};
				}
                catch (Exception e)
                {
                    // Failures while reading the cached container are passed to
                    // UpdateSearchResultContainer with state Failed together with that same
                    // container. The HResult check only swaps in a clearer message.
                    GlobalLog.Logger.WriteError(e);

                    // 0x8004159F If results already fetched
                    if (e.HResult == HResultConstants.NO_OBJECTS)
                    {
						string message = string.Format("The search results have already been fetched for ID: '{0}'.", parameters.SearchId);

						GlobalLog.Logger.Write(message, LogLevel.ERROR);

						Exception exception = new Exception(message);
						return SearchFunctions.UpdateSearchResultContainer(searchResultContainer, SearchState.Failed, exception).SearchResult;
					}

                    return SearchFunctions.UpdateSearchResultContainer(searchResultContainer, SearchState.Failed, e).SearchResult;
                }
            }
            catch (Exception ex)
            {
                // This outer catch handles failures of the parameter check and the cache lookup,
                // which happen before a container is available.
                GlobalLog.Logger.Write(ex.Message, LogLevel.ERROR);

                return SearchFunctions.CreateSearchResultContainer(SearchState.Failed, ex).SearchResult;
            }
        }

        /// <summary>
        /// An unknown ID returns an empty response with no error. If disposal fails, the error is
        /// returned with STATUS_SEARCH_DISPOSE_FAILED, and the entry is removed from the cache
        /// either way.
        /// </summary>
        public IResponseContainer Dispose(Guid id)
        {
            IResponseContainer disposeResult = new ResponseContainer();

            string searchResultCacheKey = CreateSearchResultCacheKey(id);

            SearchResultContainer searchResultContainer = asyncSearchResultsCache.Get(searchResultCacheKey) as SearchResultContainer;

            if (searchResultContainer != null)
            {
                try
                {
                    searchResultContainer.Dispose(true);                   
                }
                catch (Exception ex)
                {
                    GlobalLog.Logger.WriteError(ex);

                    IWebServiceError webServiceError = new WebServiceError(string.Format("The search with the identifier '{0}' can't be disposed.", id.ToString()), ErrorCodes.STATUS_SEARCH_DISPOSE_FAILED);

                    GlobalLog.Logger.Write(webServiceError.Message);

                    IWebServiceErrorFactory webServiceErrorFactory = new WebServiceErrorFactory();

                    disposeResult.Error = webServiceErrorFactory.Convert(webServiceError);
                }

                // Removal via Remove reports the Removed reason, so the callback does not dispose
                // the container a second time.
                asyncSearchResultsCache.Remove(searchResultCacheKey);
            }

            return disposeResult;
        }

        /// <summary>
        /// The result carries the requested ID, so the caller can match the failure to the search
        /// it asked for.
        /// </summary>
        private SearchResult CreateMissingSearchResult(Guid searchId)
        {
            WebServiceException ex = new WebServiceException(string.Format("No search results for ID '{0}' could be found.", searchId), ErrorCodes.STATUS_SEARCH_NO_RESULT_FOUND);

            SearchResultContainer missingSearchResultContainer = SearchFunctions.CreateSearchResultContainer(SearchState.Failed, ex);
            missingSearchResultContainer.SearchResult.ResultId = searchId;

            return missingSearchResultContainer.SearchResult as SearchResult;
        }

        /// <summary>
        /// Null throws an exception. A container with no result or an empty ResultId is silently
        /// not cached. With the default of 3 minutes, an entry not read for 3 minutes expires under
        /// the sliding policy.
        /// </summary>
        void AddSearchResultToCache(SearchResultContainer searchResultContainer)
        {
            if (searchResultContainer == null)
            {
                throw new ArgumentNullException(nameof(searchResultContainer));
            }

            if (searchResultContainer.SearchResult != null && searchResultContainer.SearchResult.ResultId != Guid.Empty)
            {
                string key = CreateSearchResultCacheKey(searchResultContainer.SearchResult.ResultId);

                CacheItemPolicy policy = new CacheItemPolicy
                {
                    RemovedCallback = new CacheEntryRemovedCallback(RemoveSearchResultFromCacheCallback),
                    SlidingExpiration = TimeSpan.FromMinutes(cacheAsyncSearchResultsExpirationMinutes)
                };

                asyncSearchResultsCache.Add(key, searchResultContainer, policy);
            }
        }

        /// <summary>
        /// The Removed reason means an explicit Remove call, and the callback leaves those
        /// containers alone. Expiry and any other reason dispose the container with true.
        /// </summary>
        static void RemoveSearchResultFromCacheCallback(CacheEntryRemovedArguments arg)
        {
            if (arg == null)
            {
                return;
            }

            if (arg.RemovedReason != CacheEntryRemovedReason.Removed)
            {
                SearchResultContainer searchResultContainer = arg.CacheItem.Value as SearchResultContainer;

                if (searchResultContainer != null)
                {
                    searchResultContainer.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Both caching and lookup build the key the same way: the fixed prefix followed by the
        /// GUID in its default hyphenated form.
        /// </summary>
        string CreateSearchResultCacheKey(Guid resultIdentifier)
        {
            return string.Concat("AsyncSearchResult_", resultIdentifier.ToString());
        }
    }

    public class SearchException : System.Exception
    {
        public SearchException(string message)
            : base(message)
        { }
    }
}
