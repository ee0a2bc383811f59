/*
 * Runs one search through the PRINEMEXLib search API and turns its tabular results into
 * web-service objects. CreatePrinemexSearch sets up the search: columns, conditions, an optional
 * top-N limit, a timeout and sorting. ExecuteSearch then runs it and extracts every row at once.
 * ExecuteSearchAsync only runs and counts it on a task, and callers then page through GetResult or
 * ExtractAsyncSearchResults. Extraction reads blocks of up to 10000 rows, maps known columns onto
 * object fields and the rest onto cloned attributes, and can keep the rows in a list cache. The
 * fields wmObjects, wdSearch, searchColumns and stopExtract are shared by these calls, so a search
 * must be created before extraction, and SetFailed or Dispose ends further extraction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Prinemex.WebService.Attributes;
using Prinemex.WebService.Attributes.Impl;
using Prinemex.WebService.Common;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Connection;
using Prinemex.WebService.Context.Impl;
using Prinemex.WebService.Errors;
using Prinemex.WebService.Errors.Impl;
using Prinemex.WebService.Impl;
using Prinemex.WebService.Logging.Impl;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Objects.Impl;
using Prinemex.WebService.ObjectTypes.Impl;
using PRINEMEXLib;

namespace Prinemex.WebService.Search.Impl
{
  public class SearchResultContainer
  {
    #region Private Member

    /// <summary>
    /// Set only by ExecuteSearchAsync, to true unless NoCache is requested. It decides whether
    /// extracted rows are copied into ResultCache and whether GetResult reads that cache first.
    /// </summary>
    private bool useCache;
    /// <summary>
    /// Once true, every extraction loop stops at its next check. It is set by Dispose, by a null or
    /// empty value block, and by a failed GetValues call, and no method here sets it back to false.
    /// </summary>
    private bool stopExtract;
    /// <summary>
    /// Column names passed to GetValues; the position of a name in this list is the first index of
    /// the returned value array, which is how FillResultsWithWMSearchResults names each cell.
    /// </summary>
    private IList<string> searchColumns;
    /// <summary>
    /// Maps each column name to its position in searchColumns, so the object type id of a row can
    /// be read directly. The names are unique because the list is built with Union.
    /// </summary>
    private Dictionary<string, int> searchColumnsIndexDict;
    /// <summary>
    /// The caller's own requested columns; a column listed here always gets an attribute, even when
    /// it is also mapped onto an object field.
    /// </summary>
    private string[] originalRequestColumns;
    private WMObjects wmObjects;
    private WMSearch wdSearch;
    /// <summary>
    /// Set only after the server accepts the top-N action; originalLimit keeps the limit the caller
    /// asked for, one less than the row count requested from the server.
    /// </summary>
    private bool useLimit;
    private int originalLimit;

    #endregion



    #region Properties

    public SearchResult2 SearchResult { get; set; }

    /// <summary>
    /// Reads straight through to SearchResult.Result, so it reflects whatever collection the last
    /// extraction assigned there.
    /// </summary>
    public Collection<IWSObject> ResultList { get { return SearchResult.Result; } }

    /// <summary>
    /// Becomes true when GetValues reports that there are no more objects, which extraction treats
    /// as a normal end and not as a failure.
    /// </summary>
    public bool CompletelyFetched { get; private set; }

    public ISearchParameters SearchParameters { get; set; }

    private List<IWSObject> ResultCache { get; set; }

    /// <summary>
    /// A search counts as failed either by its state or by an attached error, since SetFailed sets
    /// both.
    /// </summary>
    public bool HasError { get { return SearchResult.State == SearchState.Failed || SearchResult.Error != null; } }

    #endregion

#region Member

    private readonly DateTime creationDate;
    private readonly IWebServiceErrorFactory webServiceErrorFactory;

#endregion

  
    #region Constructor
    
    public SearchResultContainer()
    {
      SearchResult = new SearchResult2();
      ResultCache = new List<IWSObject>();
      this.creationDate = DateTime.UtcNow;
      webServiceErrorFactory = new WebServiceErrorFactory();
    }

    #endregion



    /// <summary>
    /// Clears the result collection only when it supports IWMObjects4, then drops the reference.
    /// After this GetResult serves from the cache whenever a cache lookup returns a collection.
    /// </summary>
    public void ClearPrinemexSearchResults()
    {
      if ((wmObjects as IWMObjects4) != null)
        (wmObjects as IWMObjects4).Clear();

      wmObjects = null;
    }



    /// <summary>
    /// Prepares the search on the calling thread and runs only execution and counting on a task;
    /// rows are fetched later through GetResult or ExtractAsyncSearchResults. A failed setup
    /// returns an already completed task with the error on SearchResult.
    /// </summary>
    public Task ExecuteSearchAsync(ISearchParameters searchParameters)
    {
      if (searchParameters == null)
        throw new ArgumentNullException("searchParameters");

      this.SearchParameters = searchParameters;

      // A parameter object without the Asynchronous flag is rejected here, after SearchParameters
      // has already been replaced.
      if (!SearchParameters.Mode.HasFlag(SearchMode.Asynchronous))
        throw new InvalidOperationException("The specified search should be executed asynchronous but was not marked with the asynchronous flag.");

      CreatePrinemexSearch(searchParameters);

      if (SearchResult.State == SearchState.Failed)
        return Task.FromResult<object>(null);

      // The cache choice is made per search from the mode flags and read by every later extraction
      // call on this container.
      useCache = !searchParameters.Mode.HasFlag(SearchMode.NoCache);

      System.Action action = () =>
     {
       try
       {
         SearchResult.State = SearchState.Initializing;

          Stopwatch swExecSearchAsync = TraceExecutionStart("Execute search");
          try
          {
            // Unlike ExecuteSearch, this uses plain Execute, so the server's own count is
            // available to read afterwards.
            wmObjects = wdSearch.Execute();

            TraceExecutionEnd("Execute search", ref swExecSearchAsync);
          }
          catch (Exception ex)
          {
            // Only the unknown-error HResult is examined as a possible timeout; any other error
            // goes to the outer catch and fails the search.
            if (ex.HResult != HResultConstants.UNKNOWN_ERROR)
              throw;

            var sP = searchParameters as ISearchParameters3;
            if (sP != null)
            {
              if (sP.Timeout > 0)
              {
                // With tracing off the stopwatch is null, so any unknown error is taken as a
                // timeout when a timeout is set. Otherwise, with Timeout 30, an error after 31.2 s
                // is a timeout and one after 5 s is rethrown.
                if (swExecSearchAsync == null || swExecSearchAsync.Elapsed.TotalSeconds >= sP.Timeout)
                {
                  GlobalLog.Logger.Write("Execute search: The search has timed out.", Logging.LogLevel.Warning);

                  TraceExecutionEnd("Execute search", ref swExecSearchAsync);

                  // The WebServiceException already carries SearchTimedOut; passing Default keeps
                  // the code derived from it.
                  SetFailed(new WebServiceException("The search has timed out.", ErrorCodes.SearchTimedOut), ErrorCodes.Default);

                  // Leaves the task with the search in the Failed state and skips counting.
                  return;
                }
              }
            }

            //if there is no sP, rethrow
            throw;
          }

          if (SearchResult.State != SearchState.Failed)
          {
            // With NoCount the count stays unset and the limit is not applied, because
            // TryApplyLimit works on Count.
            if (!searchParameters.Mode.HasFlag(SearchMode.NoCount))
            {
              var sw = TraceExecutionStart("Fetch search result count");

              SearchResult.Count = wmObjects.Count;

              TraceExecutionEnd($"Fetch search result count ({SearchResult.Count} objects)", ref sw);

              // Count still includes the extra row requested by the top-N setting, which
              // TryApplyLimit removes from the count.
              TryApplyLimit();
            }
          }
        }
       catch (Exception exception)
       {
          // Catches errors from execution and counting so the task itself completes normally and
          // the failure is seen through SearchResult.
          GlobalLog.Logger.WriteError(exception);
          SetFailed(exception);
       }
     };

     return TaskHelper.RunTask(action);
    }

    /// <summary>
    /// Returns null when tracing is disabled; the START message is written either way, at Trace
    /// level.
    /// </summary>
    private Stopwatch TraceExecutionStart(string message)
    {
      Stopwatch stopwatch = null;
      if (ServiceContext.TracingEnabled)
      {
        stopwatch = new Stopwatch();
        stopwatch.Start();
      }

      GlobalLog.Logger.Write($"{message}: START", Logging.LogLevel.Trace);

      return stopwatch;
    }

    /// <summary>
    /// Takes the stopwatch by ref so it can null the caller's variable after stopping it, which
    /// stops the same measurement being logged twice.
    /// </summary>
    private void TraceExecutionEnd(string message, ref Stopwatch stopwatch)
    {
      if (stopwatch != null)
      {
        stopwatch.Stop();
        GlobalLog.Logger.Write($"{message}: DONE [{stopwatch.ElapsedMilliseconds} ms]", Logging.LogLevel.Trace);
        stopwatch = null;
      }
      else
        GlobalLog.Logger.Write($"{message}: DONE", Logging.LogLevel.Trace);
    }

    /// <summary>
    /// Runs the search and extracts all rows in one call. The count comes from the extracted rows
    /// because execution asks the server to omit counting.
    /// </summary>
    public void ExecuteSearch(ISearchParameters searchParameters)
    {
      if (searchParameters == null)
        throw new ArgumentNullException("searchParameters");

      this.SearchParameters = searchParameters;

      CreatePrinemexSearch(searchParameters);

      if (SearchResult.State == SearchState.Failed)
        return;

      try
      {
        SearchResult.State = SearchState.Initializing;

        Stopwatch swExecSearch = TraceExecutionStart("Execute search");

        try
        {
          wmObjects = wdSearch.ExecuteEx(WMSearchMode.WMSearchModeAsync | WMSearchMode.WMSearchModeOmitCount);

          TraceExecutionEnd("Execute search", ref swExecSearch);
        }
        catch (Exception ex)
        {
          // Same timeout handling as the asynchronous path: only the unknown-error HResult with a
          // positive timeout that has elapsed is turned into a SearchTimedOut failure.
          if (ex.HResult != HResultConstants.UNKNOWN_ERROR)
            throw;

          var sP = searchParameters as ISearchParameters3;
          if (sP != null)
          {
            if (sP.Timeout > 0)
            {
              if (swExecSearch == null || swExecSearch.Elapsed.TotalSeconds >= sP.Timeout)
              {
                GlobalLog.Logger.Write("Execute search: The search has timed out.", Logging.LogLevel.Warning);

                TraceExecutionEnd("Execute search", ref swExecSearch);

                SetFailed(new WebServiceException("The search has timed out.", ErrorCodes.SearchTimedOut), ErrorCodes.Default);

                return;
              }
            }
          }

          //if there is no sP, rethrow
          throw;
        }

        if (SearchResult.State != SearchState.Failed)
        {
          if (wmObjects == null)
            throw new WebServiceException("The prinemex search result objects collection was null.", ErrorCodes.SearchObjectsCollectionWasNull);

          // The Synchronous state marks that extraction is in progress; it becomes Ready only
          // after extraction and limit trimming finish without error.
          SearchResult.State = SearchState.Synchronous;

          SearchResult.Result = ExtractSearchResults();

          var sw = TraceExecutionStart("Fetch search result count");
          // With a limit of 100 and 101 extracted rows this first sets Count to 101; TryApplyLimit
          // then removes the last row and reduces Count to 100.
          SearchResult.Count = SearchResult.Result.Count;
          TraceExecutionEnd($"Fetch search result count ({SearchResult.Count} objects)", ref sw);

          TryApplyLimit();

          if (!HasError)
            SearchResult.State = SearchState.Ready;
        }
      }
      catch (Exception exception)
      {
        GlobalLog.Logger.WriteError(exception);
        SetFailed(exception);
      }
      finally
      {
        // Runs whether or not the search succeeded. It stops extraction, releases the search and
        // empties ResultCache, while the rows stay in SearchResult.Result.
        Dispose(true);
      }

    }



    /// <summary>
    /// Returns amount rows starting at offset, from the cache when possible and otherwise straight
    /// from the result collection. A failed search yields an empty collection, and any other call
    /// marks the state Ready.
    /// </summary>
    public Collection<IWSObject> GetResult(int amount, int offset = 0)
    {
      if (this.SearchResult.State == SearchState.Failed)
        return new Collection<IWSObject>();

      this.SearchResult.State = SearchState.Ready;


      if (useCache)
      {
        //return from cache if possible
        var cachedResult = GetFromCache(offset, amount);
        // An empty cache hit is used only when the result collection is already gone, because
        // nothing more could be fetched from it; otherwise an empty hit falls through to a direct
        // read.
        if (cachedResult != null && (cachedResult.Count > 0 || wmObjects == null))
          return cachedResult;
      }

      // Rows read directly here are not added to the cache.
      return ExtractAsyncSearchValues(amount, offset);
    }

    /// <summary>
    /// Reads SearchResult.Count rows from the start, caches them when caching is on and no error
    /// occurred, then releases the result collection so later GetResult calls rely on the cache.
    /// </summary>
    public Collection<IWSObject> ExtractAsyncSearchResults()
    {
      Stopwatch sw = null;
      if (ServiceContext.TracingEnabled)
        sw = TraceExecutionStart("Extract search results");

      Collection<IWSObject> results = ExtractAsyncSearchValues((int)SearchResult.Count);

      if (ServiceContext.TracingEnabled && sw != null)
        TraceExecutionEnd("Extract search results", ref sw);

      //if no error occurred => save result to cache
      if (useCache && !HasError)
        this.AddToCache(0, results, true);

      //get rid of prinemex only part. result has been extracted => they're not needed anymore.
      ClearPrinemexSearchResults();

      return results;
    }

    /// <summary>
    /// Same as ExtractAsyncSearchResults, but reads until the collection runs out instead of up to
    /// a known count.
    /// </summary>
    public Collection<IWSObject> ExtractSearchResults()
    {
      Stopwatch sw = null;
      if (ServiceContext.TracingEnabled)
        sw = TraceExecutionStart("Extract search results");

      Collection<IWSObject> results = ExtractSearchValues();

      if (ServiceContext.TracingEnabled && sw != null)
        TraceExecutionEnd("Extract search results", ref sw);

      //if no error occurred => save result to cache
      if (useCache && !HasError)
        this.AddToCache(0, results, true);

      //get rid of prinemex only part. result has been extracted => they're not needed anymore.
      ClearPrinemexSearchResults();

      return results;
    }

    /// <summary>
    /// The loop has no row bound. It ends only when GetValues returns null or an empty block or
    /// throws, or when stopExtract is set elsewhere. Block n is read at offset n times 10000, so a
    /// short block does not end the loop.
    /// </summary>
    public Collection<IWSObject> ExtractSearchValues()
    {
      Collection<IWSObject> searchResult = new Collection<IWSObject>();

      //loop to get results from collection. The collection can receive results by prinemex blockwise with up to 10000 at once
      int iBlock = 0;

      while (stopExtract == false)
      {
        if (stopExtract)
          break;

        object[,] values = null;

        try
        {
          values = (object[,])wmObjects.GetValues(10000, iBlock * 10000, searchColumns.ToArray());

          if (values == null)
            stopExtract = true;
        }
        catch (Exception ex)
        {
          stopExtract = true;
          values = null;

          // Running out of objects ends the loop normally. Dispose(!useCache) keeps the cached
          // rows when caching is on and clears them otherwise.
          if (ex.HResult == HResultConstants.NO_OBJECTS)
          {
            CompletelyFetched = true;

            Dispose(!useCache);
            break;
          }

          // Any other error fails the search; SetFailed also empties the cache and sets
          // stopExtract.
          GlobalLog.Logger.WriteError(ex);
          SetFailed(ex);
        }

        if (values != null)
          FillResultsWithWMSearchResults(values, searchResult);

        iBlock++;

      }

      return searchResult;
    }

    public Collection<IWSObject> ExtractAsyncSearchValues(int amount)
    {
      return ExtractAsyncSearchValues(amount, 0);
    }

    /// <summary>
    /// Reads amount rows from offset in blocks of at most 10000. For amount 25000 and offset 50 it
    /// requests 10000 at 50, 10000 at 10050, and 5000 at 20050, then stops as curAmount reaches 0.
    /// </summary>
    private Collection<IWSObject> ExtractAsyncSearchValues(int amount, int offset)
    {
      Collection<IWSObject> searchResult = new Collection<IWSObject>();

      //loop to get results from collection. The collection can receive results by prinemex blockwise with up to 10000 at once.
      //If the amount is bigger than 10000, the last block will last amount - 10000. 
      //If the amount is less or equal 10000, the last block have to be equal the amount.
      int iBlock = 0;
      int curAmount = amount;
      // Being a do-while, an amount of zero still makes one GetValues call, with a block size of
      // zero.
      do
      {
        if (stopExtract)
          break;

        int curBlockAmount = Math.Min(curAmount, 10000);

        object[,] values = null;

        try
        {
          values = (object[,])wmObjects.GetValues(curBlockAmount, offset + iBlock * 10000, searchColumns.ToArray());

          if (values == null)
            stopExtract = true;
        }
        catch (Exception ex)
        {
          stopExtract = true;
          values = null;

          if (ex.HResult == HResultConstants.NO_OBJECTS)
          {
            CompletelyFetched = true;

            Dispose(!useCache);
            break;
          }

          GlobalLog.Logger.WriteError(ex);
          SetFailed(ex);
        }

        if (values != null)
          FillResultsWithWMSearchResults(values, searchResult);

        curAmount = curAmount - curBlockAmount;
        iBlock++;

      } while (curAmount > 0);

      return searchResult;
    }

    /// <summary>
    /// The value array is indexed [column, row], so the first dimension must follow searchColumns
    /// in order. Each row becomes one WSObject, added to ioResults.
    /// </summary>
    private void FillResultsWithWMSearchResults(object[,] wmSearchValues, Collection<IWSObject> ioResults)
    {
      if (wmSearchValues == null)
        throw new ArgumentNullException("wmSearchValues");

      int xMax = wmSearchValues.GetLength(0);
      int yMax = wmSearchValues.GetLength(1);

      // An empty block means no more rows, so extraction stops.
      if (yMax <= 0 || xMax <= 0)
      {
        stopExtract = true;
        return;
      }

      // When object types are requested as a whole, the type columns fill ObjectType and are not
      // repeated as attributes unless the caller named them.
      var flagIncudedInRequest = SearchParameters.AttributeFlags.HasFlag(WSAttributeFlags.ObjectTypes);

      // Holds one identity per object type id within this block, so rows of the same type share
      // one identity object for the attribute lookup.
      var listOfTypes = new Dictionary<long, IWSObjectIdentity>();

      for (int y = 0; y < yMax; y++)
      {
        if (stopExtract)
          break;

        var currentWSObject = new WSObject()
        {
          Attributes = new Collection<IWSAttribute>()
        };

        for (int x = 0; x < xMax; x++)
        {
          if (stopExtract)
            break;

          bool setWSObjectValue = false;

          var colName = this.searchColumns[x].ToString();

          var cval = wmSearchValues[x, y];

          // Known columns are copied onto object fields and marked as set; any other column only
          // becomes an attribute below. dwDocID and dwNodeLeafID both feed Id.
          switch (colName)
          {
            case "dwDocID":
              currentWSObject.Id = Convert.ToInt64(cval);
              setWSObjectValue = true;
              break;

            case "dwNodeLeafID":
              currentWSObject.Id = Convert.ToInt64(cval);
              setWSObjectValue = true;
              break;

            case "szLongName":
              currentWSObject.Name = cval.ToString();
              setWSObjectValue = true;
              break;

            case "##ObjectPath##":
              currentWSObject.Location = cval.ToString();
              // The name taken from the path can replace a name set earlier from szLongName,
              // depending on column order.
              currentWSObject.ExtractNameFromLocation();
              setWSObjectValue = true;
              break;

            case "dwCatalogID":
              currentWSObject.Entity = Converter.ConvertToEnum<Entity>(Convert.ToInt32(cval), Entity.Undefined);
              setWSObjectValue = true;
              break;

            case "dwObjectTypeID":
              if (currentWSObject.ObjectType == null)
              {
                currentWSObject.ObjectType = new WSObjectTypeIdentity();
              }

              currentWSObject.ObjectType.Id = Convert.ToInt64(cval);

              // If the ObjectTypes flag is off, setWSObjectValue stays false, so the type id is
              // also added as an ordinary attribute.
              setWSObjectValue = flagIncudedInRequest;

              break;

            case "##ObjectTypeName##":
              if (currentWSObject.ObjectType == null)
              {
                currentWSObject.ObjectType = new WSObjectTypeIdentity();
              }
              currentWSObject.ObjectType.Name = cval.ToString();

              setWSObjectValue = flagIncudedInRequest;

              break;
            default:
              break;
          }

          IWSObjectIdentity objectType = null;

          // The row's object type is looked up again for each column, so attribute definitions can
          // depend on the type; without that column objectType stays null.
          if (searchColumnsIndexDict.ContainsKey("dwObjectTypeID"))
          {
            var objectTypeId = Convert.ToInt64(wmSearchValues[searchColumnsIndexDict["dwObjectTypeID"], y]);
            if (!listOfTypes.ContainsKey(objectTypeId))
            {
              listOfTypes.Add(objectTypeId, new WSObjectTypeIdentity() { Id = objectTypeId });
            }
            objectType = listOfTypes[objectTypeId];
          }

          WSAttribute3 atr;
          // Columns with no matching WSAttribute3 definition are left out of the attributes.
          if ((atr = AttributesController.GetAttributeByColumn(colName, objectType) as WSAttribute3) != null)
          {
            //if value should not be set or the column was defined in the requested values, skip this section
            if (!setWSObjectValue || (originalRequestColumns != null && originalRequestColumns.Contains(colName)))
            {
              WSAttribute3 clone;
              // Each row gets its own clone, so values are not shared through the shared attribute
              // definition.
              if ((clone = atr.Clone() as WSAttribute3) != null)
              {
                clone.Value = cval;
                currentWSObject.Attributes.Add(clone);
              }
            }
          }
        }

        ioResults.Add(currentWSObject);
      }
    }

    /// <summary>
    /// Clamps the request to what the cache holds past Offset. With 120 cached rows, Offset 100 and
    /// Amount 50 return rows 100 to 119. A negative Amount means all remaining rows.
    /// </summary>
    internal Collection<IWSObject> GetFromCache(int Offset, int Amount)
    {
      if (this.SearchResult.State == SearchState.Failed)
        return new Collection<IWSObject>();

      if (ResultCache == null)
        throw new InvalidOperationException("The cache was not initialized.");

      int ObjsInCache = this.ResultCache.Count;

      if (Offset > 0)
        ObjsInCache = ObjsInCache - Offset;

      if (ObjsInCache < 0)
        ObjsInCache = 0;

      if (Amount < 0 || Amount > ObjsInCache)
        Amount = ObjsInCache;

      List<IWSObject> result = null;

      try
      {
        // An Offset past the end, such as 150 of 120, clamps Amount to 0 but GetRange still
        // throws; the error is logged and an empty collection is returned.
        result = ResultCache.GetRange(Offset, Amount);
      }
      catch (Exception ex)
      {
        GlobalLog.Logger.WriteError(ex);

        result = null;
      }

      if (result == null)
        return new Collection<IWSObject>();

      return new Collection<IWSObject>(result);
    }

    /// <summary>
    /// Not IDisposable; it can be called many times. stopExtract is set first so any running
    /// extraction loop stops at its next check. The result collection is cleared through
    /// IWMObjects5 if it supports that.
    /// </summary>
    internal void Dispose(bool clearCache = false)
    {
      stopExtract = true;

      try
      {
        if ((wmObjects as IWMObjects5) != null)
          (wmObjects as IWMObjects5).Clear();
      }
      catch (Exception ex)
      {
        GlobalLog.Logger.WriteError(ex);
      }

      // Only the search object is released; wmObjects keeps its reference until
      // ClearPrinemexSearchResults.
      wdSearch = null;

      if (clearCache && ResultCache != null)
      {
        ResultCache.Clear();
      }
    }

    /// <summary>
    /// Inserts the rows at index; with clearCache the existing list is emptied first.
    /// </summary>
    private void AddToCache(int index, Collection<IWSObject> results, bool clearCache = false)
    {
      if (ResultCache == null)
        ResultCache = new List<IWSObject>();
      else if (clearCache)
        ResultCache.Clear();

      ResultCache.InsertRange(index, results);
    }





    /// <summary>
    /// Picks the default columns for the entity and adds the columns for the requested attribute
    /// flags and the caller's Values. Union drops duplicates and keeps the first occurrence, so the
    /// defaults keep their positions. Entities with no case start from an empty list.
    /// </summary>
    private IList<string> CreateSearchColumnsList(ISearchParameters parameters)
    {
      IList<string> columns = null;


      switch (parameters.Entity)
      {
        case Entity.Undefined:
        case Entity.Document:
        case Entity.Folder:
          columns = AttributesHelper.GetDefaultColumns();

          columns = columns.Union(AttributesHelper.GetColumns4GetValues(parameters.AttributeFlags)).ToList();
          break;

        case Entity.UserdataType:
          columns = AttributesHelper.GetDefaultCustomDataColumns();
          break;

        case Entity.NodeLeaf:
          //no break;

        case Entity.Node:
          //no break;

        case Entity.Leaf:
          columns = AttributesHelper.GetDefaultNodeLeafColumns();

          columns = columns.Union(AttributesHelper.GetColumns4NodeLeafGetValues(parameters.AttributeFlags)).ToList();
          break;
      }

      if (columns == null)
        columns = new List<string>();

      if (parameters.Values != null)
        columns = columns.Union(parameters.Values).ToList();

      return columns;
    }

    /// <summary>
    /// The calls go through the field wdSearch, not through prinemexSearch, so the search created
    /// in CreatePrinemexSearch must already be stored there.
    /// </summary>
    private void AddSearchTerms(IWMSearch prinemexSearch, Collection<ISearchCondition> searchConditions)
    {
      if (prinemexSearch == null)
        throw new ArgumentNullException("prinemexSearch");

      if (searchConditions == null)
        throw new ArgumentNullException("searchConditions");

      // search terms of search object
      Array searchTermInfo = ((wdSearch as IWMSearch4).GetSearchTermInfos(null, (int)WMCatalogIndex.WMIndexName | (int)WMCatalogIndex.WMIndexVariable)) as Array;

      // get value types of search conditions
      List<string> conditionVariables = new List<string>();

      // A condition is named by Column, or by Name when Column is empty; the build loop below uses
      // the same rule, so names match the dictionary keys.
      foreach (ISearchCondition searchCondition in searchConditions)
      {
        string varName = searchCondition.Column;

        if (string.IsNullOrEmpty(varName))
          varName = searchCondition.Name;

        conditionVariables.Add(varName);
      }

      // For an empty condition list this is null, which does no harm because the build loop below
      // then has nothing to read from it.
      var columnValueTypeDict = GetColumnValueTypeDict(searchTermInfo, conditionVariables);
      //eof get value types of search conditions

      //check for object type search and add search condition
      var typeSearches = searchConditions.Where(condition => condition.Column == "dwObjectTypeID");
      // The object type is set on the search only when exactly one condition targets
      // dwObjectTypeID; with two or more no type is set.
      if (typeSearches != null && typeSearches.Count() == 1)
      {
        PRINEMEXLib.WMObject objectType = null;
        try
        {
          var firstObjectTypeSearchCondition = typeSearches.FirstOrDefault();
          if (firstObjectTypeSearchCondition != null)
          {
            objectType = RequestContext.Current.RequestConnection.WMSession.GetWMObjectByIdEx64(WMEntity.WMEntityObjectType,
              Convert.ToInt64(firstObjectTypeSearchCondition.Value));

            wdSearch.aWMObjectType = objectType;
          }
        }
        catch (Exception ex)
        {
          // Lookup and assignment errors are logged and ignored. objectType is non-null only if
          // the lookup worked, so the rethrow below happens only when assigning the type to the
          // search fails.
          GlobalLog.Logger.WriteError(ex);
          //if the specified object type was not found (e.g. user search and the object type was defined by id)
          //just throws an error only if the message fits the pattern

          //hr = 0x80004005 („Wrong ObjectType Reference-Entity“)
          //The ObjectType reference by this search must match the WMEntity.WMEntityDocument, WMEntity.WMEntityNodeLeaf, ...
          //The objecttype of the main objects is not the same as the given object Type

          if (ex.Message.ToLower().Contains(@"wrong objecttype reference entity") && objectType != null)
          {
            // CreatePrinemexSearch catches this exception and records it as the search failure.
            throw new Exception($"The object type '{objectType.aName}' is not valid for this search.");
          }
        }
      }
      //eof check for object type search and add search condition


      //build search
      foreach (ISearchCondition condition in searchConditions)
      {
        string var = condition.Column;

        if (string.IsNullOrEmpty(var))
          var = condition.Name;

        // Date-time conditions become one or more range conditions; other conditions become one
        // condition, and a null conversion is skipped.
        if (columnValueTypeDict.ContainsKey(var) && columnValueTypeDict[var] == PRINEMEXLib.WMObjectVariableValueType.WMValueDATETIME)
        {
          foreach (WMSearchCondition wscondition in SearchFunctions.ConvertToRangeSearchCondition(wdSearch, condition, columnValueTypeDict))
          {
            wdSearch.AddSearchCondition(wscondition);
          }
        }
        else
        {
          WMSearchCondition wscondition = SearchFunctions.ConvertSearchCondition(wdSearch, condition, columnValueTypeDict);

          if (wscondition != null)
            wdSearch.AddSearchCondition(wscondition);
        }

      }
      //eof build search
    }

    /// <summary>
    /// Maps each required name to its value type, matching either the variable name (row 6) or the
    /// index name (row 0) of each search term. The first match wins, so a name found at term 3 and
    /// again at term 10 keeps the type from term 3.
    /// </summary>
    private Dictionary<string, WMObjectVariableValueType> GetColumnValueTypeDict(Array searchTermInfo, List<string> requiredVariableNames)
    {
      if (requiredVariableNames == null || requiredVariableNames.Count == 0)
        return null;

      Dictionary<string, WMObjectVariableValueType> result = new Dictionary<string, PRINEMEXLib.WMObjectVariableValueType>();

      var numberOfColumns = searchTermInfo.GetLength(0);
      var numberOfVaribales = searchTermInfo.GetLength(1);
      PRINEMEXLib.WMObjectVariableValueType type = PRINEMEXLib.WMObjectVariableValueType.WMValueNONE;
      string varName = string.Empty;
      string indexName = string.Empty;

      //SearchTermInfo is an two dimensional array with all search terms
      //Array indices: SerachTermInfo[XDim, YDim]
      //X Dim contains the following
      //0: IndexName
      //1: VarType
      //2: IndexType
      //3: IndexObjectTypeID
      //4: VariableID
      //5: HandlerType
      //6: VariableName

      for (int searchTermIndex = 0; searchTermIndex < numberOfVaribales; searchTermIndex++)
      {
        type = ArrayHelper.TryGetArrayValue<WMObjectVariableValueType>(ref searchTermInfo, 1, searchTermIndex, WMObjectVariableValueType.WMValueNONE);
        varName = ArrayHelper.TryGetArrayValue<string>(ref searchTermInfo, 6, searchTermIndex, string.Empty);
        indexName = ArrayHelper.TryGetArrayValue<string>(ref searchTermInfo, 0, searchTermIndex, string.Empty);


        //prinemex bug: there are systemvariables with the same name as default variables.
        //the table is ordered by vartype ascending (var, index, system). so we want the min index and skip the rest.
        if (requiredVariableNames.Contains(varName))
        {
          if (!result.ContainsKey(varName))
            result.Add(varName, type);
        }
        else if (requiredVariableNames.Contains(indexName))
        {
          if (!result.ContainsKey(indexName))
            result.Add(indexName, type);
        }
      }

      return result;
    }

    /// <summary>
    /// Needs a session on the current request's connection; a failed session check is thrown, while
    /// errors after it are recorded with SetFailed.
    /// </summary>
    private void CreatePrinemexSearch(ISearchParameters searchParameters)
    {
      if (searchParameters == null)
        throw new ArgumentNullException("searchParameters");

      //Get the connection object from the ConnectionProvider-Method
      IPrinemexConnection connection = RequestContext.Current.RequestConnection;

      //Ensure that a session could be aquired
      Checks.CheckSession(connection);

      try
      {
        IList<string> columns = CreateSearchColumnsList(searchParameters);

        if (columns != null)
        {
          this.searchColumns = columns;
          // IndexOf is safe as the index source because the names in the list are unique.
          this.searchColumnsIndexDict = this.searchColumns.ToDictionary(item => item, item => this.searchColumns.IndexOf(item));
        }

        if (searchParameters.Values != null)
          originalRequestColumns = searchParameters.Values.ToArray();

        //Create a search object
        wdSearch = connection.WMSession.CreateWMSearch(Converter.ConvertEntity(searchParameters.Entity),
                                              false);

        // Conditions, limit, timeout and sorting are applied only when the search supports
        // IWMSearch6; without it the search runs with none of them.
        IWMSearch6 wdSearchInterface = wdSearch as IWMSearch6;
        if (wdSearchInterface != null)
        {
          //add conditions
          if (searchParameters.Conditions != null)
          {
            // The last condition's relation is set to And, which changes the caller's condition
            // object.
            int condCount = searchParameters.Conditions.Count - 1;

            if (condCount >= 0)
              searchParameters.Conditions[condCount].SearchRelation = SearchRelation.And;

            AddSearchTerms(wdSearchInterface, searchParameters.Conditions);
          }

          //apply the limit of the search if its defined
          ISearchParameters2 searchParameters2 = searchParameters as ISearchParameters2;
          if (searchParameters2 != null)
          {
            if (searchParameters2.Limit > 0)
            {
              try
              {
                // One row more than the limit is requested, so a limit of 50 asks for 51; a 51st
                // row shows that more results exist.
                wdSearchInterface.PerformAction("WMSearchSetTopN", searchParameters2.Limit + 1, true);

                useLimit = true;
                originalLimit = searchParameters2.Limit;
              }
              catch (Exception ex)
              {
                // When the server rejects the action, useLimit stays false and the search runs
                // without a limit.
                GlobalLog.Logger.Write("A limited search was requested but the server version does not support search limitations.", Logging.LogLevel.Warning);
                GlobalLog.Logger.WriteError(ex);
              }
            }
          }

          //SearchParameters3 allows setting a timeout for searches.
          ISearchParameters3 searchParameters3 = searchParameters as ISearchParameters3;
          if (searchParameters3 != null)
          {
            if (searchParameters3.Timeout > 0)
            {
              // The same value is compared with elapsed seconds when execution fails, so it is
              // treated as seconds.
              wdSearchInterface.aTimeout = searchParameters3.Timeout;
            }
          }

          //apply sorting
          if (searchParameters.Sorting != null)
          {
            wdSearchInterface.AddOrderByItem2(searchParameters.Sorting.Index, searchParameters.Sorting.Direction == SortDirection.Ascending);
          }
        }
      }
      catch (Exception ex)
      {
        GlobalLog.Logger.WriteError(ex);

        // An invalid object type is reported as ObjectNotFound; other errors keep the code derived
        // from the exception.
        if (ex.HResult == HResultConstants.INVALID_OBJECT_TYPE)
        {
          SetFailed(ex, ErrorCodes.ObjectNotFound);
        }
        else
        {
          SetFailed(ex);
        }
      }
    }


    /// <summary>
    /// Disposes first so extraction stops and the cache is emptied, then marks the search Failed
    /// and attaches the converted error. A forceErrorCode other than Default replaces the converted
    /// error code.
    /// </summary>
    private void SetFailed(Exception exception, ErrorCodes forceErrorCode = ErrorCodes.Default)
    {
      if (exception == null)
        throw new ArgumentNullException("exception");

      Dispose(true);

      SearchResult.State = SearchState.Failed;

      IWebServiceError error = webServiceErrorFactory.CreateWebServiceError(exception);

      SearchResult.Error = webServiceErrorFactory.Convert(error);

      if (forceErrorCode != ErrorCodes.Default)
        SearchResult.Error.ErrorCode = (int)forceErrorCode;
    }

    /// <summary>
    /// Runs only when the limit was accepted. With limit 50 and Count 51, HasMoreResults is set,
    /// Count drops to 50, and an extracted 51st row is removed; with Count 40 nothing changes.
    /// </summary>
    private void TryApplyLimit()
    {
      if (this.useLimit)
      {
        this.SearchResult.HasMoreResults = (this.SearchResult.Count > this.originalLimit);

        if (this.SearchResult.HasMoreResults)
        {
          // The asynchronous path has no extracted rows at this point, so only Count is reduced
          // there.
          if (this.SearchResult.Result != null && this.SearchResult.Result.Count > this.originalLimit)
            this.SearchResult.Result.RemoveAt(this.SearchResult.Result.Count - 1);

          this.SearchResult.Count--;
        }

      }
    }
  }
}
