using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;

using Prinemex.WebService.Attributes;
using Prinemex.WebService.Attributes.Impl;
using Prinemex.WebService.Binary;
using Prinemex.WebService.Binary.Impl;
using Prinemex.WebService.Common;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Documents;
using Prinemex.WebService.Documents.Impl;
using Prinemex.WebService.Errors;
using Prinemex.WebService.Errors.Impl;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Objects.Impl;
using Prinemex.WebService.ObjectTypes.Impl;
using Prinemex.WebService.ObjectVersions;
using Prinemex.WebService.ObjectVersions.Impl;
using Prinemex.WebService.Response;
using Prinemex.WebService.Response.Impl;
using Prinemex.WebService.Rights;
using Prinemex.WebService.Rights.Impl;
using Prinemex.WebService.Logging.Impl;

namespace Prinemex.WebService.Directories.Impl
{
   /// <summary>
   /// Implementation of the <see cref="IDirectoriesController3" /> interface.
   /// </summary>
   public class DirectoriesController : BaseController, IDirectoriesController3
   {
      #region Fields

      /// <summary>
      /// Factory used to create web service errors.
      /// </summary>
      protected readonly IWebServiceErrorFactory WebServiceErrorFactory;

      private readonly IDocumentsController documentsController;
      private readonly IRightsController rightsController;
      private readonly IWSObjectController objectController;
      private ErrorhandlingFunctions errorhandlingFunctions = new ErrorhandlingFunctions();

      #endregion Fields

      #region Init

      /// <summary>
      /// Define a new instance of a <see cref="DirectoriesController"/>
      /// </summary>
      /// <param name="documentsController">Used document controller</param>
      /// <param name="rightsController">Used rights controller</param>
      /// <param name="objectController">The object controller to use</param>
      /// <param name="webServiceErrorFactory">The error factory to use</param>
      public DirectoriesController(IDocumentsController documentsController, IRightsController rightsController,
        IWSObjectController objectController, IWebServiceErrorFactory webServiceErrorFactory)
      {
         // All dependencies are required, so a missing one fails at construction time rather than
         // on first use.
         if (documentsController == null)
            throw new ArgumentNullException("documentsController");
         if (rightsController == null)
            throw new ArgumentNullException("rightsController");
         if (objectController == null)
            throw new ArgumentNullException("objectController");
         if (webServiceErrorFactory == null)
            throw new ArgumentNullException("webServiceErrorFactory");

         this.documentsController = documentsController;
         this.rightsController = rightsController;
         this.objectController = objectController;
         this.WebServiceErrorFactory = webServiceErrorFactory;
      }

      #endregion Init

      #region Directory

      #region Create methods

      /// <summary>
      /// Create directory.
      /// </summary>
      /// <param name="parameter">Parameter for create directory</param>      
      /// <response code="200">Request successfull.</response>
      /// <response code="400">Request was not completed as there is an error in the request sent by the client.</response>
      /// <response code="404">Request was not completed as required resources are not available.</response>      
      /// <response code="500">Request was not completed due to a server error</response>
      public IResponseContainer Create(ICreateDirectoryParameter parameter)
      {
         if (parameter == null) throw new ArgumentNullException("parameter");

         Checks.CheckParameter(parameter);
         Checks.CheckObjectIdentity(parameter.Item);
         Checks.CheckObjectTypeAttributes(parameter.ObjectType, parameter.Attributes);

         IResponseContainer result = null;

         // The entity is forced to Folder before either branch, so the caller's value is ignored
         // on both paths.
         parameter.Item.Entity = Entity.Folder;

         // A tree create needs a filled Location.
         if (parameter.CreateTree)
         {
            Checks.CheckLocationFilled(parameter.Item);

            result = CreateTree(parameter);
         }

         // If CreateTree returns null, the request falls through to a plain single-folder create.
         if (result == null)
            result = objectController.Create(parameter);

         return result;
      }

      /// <summary>
      /// Create batch directories.
      /// </summary>
      /// <param name="parameters">Parameter for create directory</param>      
      /// <response code="200">Request successfull.</response>
      /// <response code="400">Request was not completed as there is an error in the request sent by the client.</response>
      /// <response code="404">Request was not completed as required resources are not available.</response>      
      /// <response code="500">Request was not completed due to a server error</response>
      public Collection<IResponseContainer> Create(Collection<ICreateDirectoryParameter> parameters)
      {
         return ExecuteMethodForParameters(parameters, Create);
      }

      #endregion Create methods

      #region Delete methods

      /// <summary>
      /// Delete directory.
      /// </summary>
      /// <param name="parameter">Parameter for delete directory</param>      
      /// <response code="200">Request successfull.</response>
      /// <response code="400">Request was not completed as there is an error in the request sent by the client.</response>
      /// <response code="404">Request was not completed as required resources are not available.</response>
      /// <response code="500">Request was not completed due to a server error</response>
      public IResponseContainer Delete(IDeleteDirectoryParameter parameter)
      {
         if (parameter == null) throw new ArgumentNullException("parameter");

         Checks.CheckParameter(parameter);
         Checks.CheckObjectIdentity(parameter.Item);

         IResponseContainer result = null;

         try
         {
            if (parameter.Recursive)
            {
               ItemResponseContainer itemResponseContainer = new ItemResponseContainer();
               DeleteRecursive(itemResponseContainer, parameter);

               // Failures collected during the recursive delete turn the whole request into a
               // failure that reports both Error and the per-item Errors.
               if (itemResponseContainer.HasErrors)
               {
                  result = ToolBox.CreateFailureItemResponseContainer(parameter.ResponseDetails, parameter.Item, null, null, itemResponseContainer.Error,
                  itemResponseContainer.Errors);
               }
               else
               {
                  result = ToolBox.CreateSuccessItemResponseContainer(parameter.ResponseDetails, parameter.Item, null, null);
               }
            }
            else
            {
               // A non-recursive delete is handed straight to the object controller.
               result = objectController.Delete(parameter);
            }
         }
         catch (Exception ex)
         {
            GlobalLog.Logger.WriteError(ex);

            IWebServiceError webServiceError = WebServiceErrorFactory.CreateWebServiceError(ex);
            IError error = WebServiceErrorFactory.Convert(webServiceError);

            result = ToolBox.CreateFailureItemResponseContainer(parameter.ResponseDetails, parameter.Item, null, null, error);
         }

         return result;
      }

      /// <summary>
      /// Delete batch directories.
      /// </summary>
      /// <param name="parameters">Parameter for delete directory</param>      
      /// <response code="200">Request successfull.</response>
      /// <response code="400">Request was not completed as there is an error in the request sent by the client.</response>
      /// <response code="404">Request was not completed as required resources are not available.</response>
      /// <response code="500">Request was not completed due to a server error</response>
      public Collection<IResponseContainer> Delete(Collection<IDeleteDirectoryParameter> parameters)
      {
         return ExecuteMethodForParameters(parameters, Delete);
      }

      #endregion Delete methods

      #region Update methods

      /// <summary>
      /// Update directory attributes.
      /// </summary>
      /// <param name="parameter">Parameter for update directory</param>      
      /// <response code="200">Request successfull.</response>
      /// <response code="400">Request was not completed as there is an error in the request sent by the client.</response>
      /// <response code="404">Request was not completed as required resources are not available.</response>
      /// <response code="500">Request was not completed due to a server error</response>
      public IResponseContainer Update(IUpdateDirectoryParameter parameter)
      {
         if (parameter == null) throw new ArgumentNullException("parameter");

         Checks.CheckParameter(parameter);
         Checks.CheckObjectIdentity(parameter.Item);

         return objectController.Update(parameter);
      }

      /// <summary>
      /// Update batch directories.
      /// </summary>
      /// <param name="parameters">Parameter for update directory</param>      
      /// <response code="200">Request successfull.</response>
      /// <response code="400">Request was not completed as there is an error in the request sent by the client.</response>
      /// <response code="404">Request was not completed as required resources are not available.</response>
      /// <response code="500">Request was not completed due to a server error</response>
      public Collection<IResponseContainer> Update(Collection<IUpdateDirectoryParameter> parameters)
      {
         return ExecuteMethodForParameters(parameters, Update);
      }

      #endregion Update methods

      #region GetDetails methods

      /// <summary>
      /// Gets the details for the directory by ID.
      /// </summary>
      /// <param name="id">the id in the WSObject, with which the WSDirectory details are requested</param>  
      /// <response code="200">Request successfull.</response>
      /// <response code="400">Request was not completed as there is an error in the request sent by the client.</response>
      /// <response code="404">Request was not completed as required resources are not available.</response>
      /// <response code="500">Request was not completed due to a server error</response>
      public IResponseContainer GetDetails(long id)
      {
         // Requests all attributes for the given id.
         DetailDirectoryParameter parameter = new DetailDirectoryParameter
         {
            AttributeFlags = WSAttributeFlags.All,
            Item = new WSObjectIdentity()
         };

         parameter.Item.Id = id;

         return GetDetails((IDetailDirectoryParameter)parameter);
      }

      /// <summary>
      /// Get the details of the given directory.
      /// </summary>
      /// <param name="parameter">Parameter for get directory details</param>      
      /// <response code="200">Request successfull.</response>
      /// <response code="400">Request was not completed as there is an error in the request sent by the client.</response>
      /// <response code="404">Request was not completed as required resources are not available.</response>
      /// <response code="500">Request was not completed due to a server error</response>
      public IResponseContainer GetDetails(IDetailDirectoryParameter parameter)
      {
         if (parameter == null) throw new ArgumentNullException("parameter");

         Checks.CheckObjectIdentity(parameter.Item);

         IResponseContainer result = null;

         try
         {
            // The entity is forced to Folder so that the base lookup treats the id as a directory.
            parameter.Item.Entity = Entity.Folder;
            result = base.GetDetails(parameter);
         }
         catch (Exception ex)
         {
            GlobalLog.Logger.WriteError(ex);

            result = CreateErrorResponseContainerFromException<ItemResponseContainer>(WebServiceErrorFactory, ex, parameter.Item);
         }

         return result;
      }

      /// <summary>
      /// Get the details of the given directories.
      /// </summary>
      /// <param name="parameters">Parameter for get directory details</param>      
      /// <response code="200">Request successfull.</response>
      /// <response code="400">Request was not completed as there is an error in the request sent by the client.</response>
      /// <response code="404">Request was not completed as required resources are not available.</response>      
      /// <response code="500">Request was not completed due to a server error</response>
      public Collection<IResponseContainer> GetDetails(Collection<IDetailDirectoryParameter> parameters)
      {
         return ExecuteMethodForParameters(parameters, GetDetails);
      }

      /// <summary>
      /// Get subobjects from the given directory.
      /// </summary>
      /// <param name="parameter">Parameter for get sub objects</param>      
      /// <response code="200">Request successfull.</response>
      /// <response code="400">Request was not completed as there is an error in the request sent by the client.</response>
      /// <response code="404">Request was not completed as required resources are not available.</response>      
      /// <response code="500">Request was not completed due to a server error</response>
      private Collection<IResponseContainer> GetSubObjects(ISubObjectsParameter parameter)
      {
         if (parameter == null) throw new ArgumentNullException("parameter");

         Checks.CheckParameter(parameter);
         Checks.CheckObjectIdentity(parameter.Item);

         Collection<IResponseContainer> result = null;

         try
         {
            result = GetSubObjectsDir(parameter);
         }
         catch (Exception ex)
         {
            GlobalLog.Logger.WriteError(ex);

            // Any failure becomes a one-entry collection holding the error. Internal callers skip
            // entries whose HasErrors is set.
            IItemResponseContainer containerException = CreateErrorResponseContainerFromException<ItemResponseContainer>(WebServiceErrorFactory, ex, parameter.Item);

            // Add Exception to response
            result = new Collection<IResponseContainer>()
            {
               containerException
            }; 
         }

         return result;
      }

      #endregion GetDetails methods

      #region Move methods

      /// <summary>
      /// Move a directory to another directory.
      /// </summary>
      /// <param name="parameter">Parameter for move directory</param>      
      /// <response code="200">Request successfull.</response>
      /// <response code="400">Request was not completed as there is an error in the request sent by the client.</response>
      /// <response code="404">Request was not completed as required resources are not available.</response>
      /// <response code="500">Request was not completed due to a server error</response>
      public IResponseContainer Move(IMoveDirectoryParameter parameter)
      {
         if (parameter == null) throw new ArgumentNullException("parameter");

         Checks.CheckParameter(parameter);
         Checks.CheckObjectIdentity(parameter.Item);
         Checks.CheckObjectIdentity(parameter.Target);

         IResponseContainer result = null;

         try
         {
            PRINEMEXLib.IWMObject7 sourceObject = GetObject(parameter.Item);

            if (sourceObject == null)
               Exceptions.ObjectNotFoundException(parameter.Item);

            // The target is replaced by a version with a full location before validation, because
            // validation compares LocationComplete.
            parameter.Target = CreateLocationCompleteTarget(sourceObject, parameter.Target);
            ValidateSourceTargetRelation(sourceObject, parameter.Target);

            result = Move(parameter.Item, parameter.Target, false);

            if (result.HasErrors)
            {
               // A failure is reported against the source item, while success is reported against
               // the resolved target.
               result = ToolBox.CreateFailureItemResponseContainer(parameter.ResponseDetails, parameter.Item, null, null, result.Error, result.Errors);
            }
            else
            {
               result = ToolBox.CreateSuccessItemResponseContainer(parameter.ResponseDetails, parameter.Target, null, null);
            }
         }
         catch (Exception ex)
         {
            GlobalLog.Logger.WriteError(ex);

            // Exceptions are reported against Target, which may already hold the resolved value.
            IWebServiceError webServiceError = WebServiceErrorFactory.CreateWebServiceError(ex, parameter.Target);
            IError error = WebServiceErrorFactory.Convert(webServiceError);

            result = ToolBox.CreateFailureItemResponseContainer(parameter.ResponseDetails, parameter.Target, null, null, error);
         }

         return result;
      }

      /// <summary>
      /// Move batch directories to another directory.
      /// </summary>
      /// <param name="parameters">Parameter for batch move directory</param>      
      /// <response code="200">Request successfull.</response>
      /// <response code="400">Request was not completed as there is an error in the request sent by the client.</response>
      /// <response code="404">Request was not completed as required resources are not available.</response>
      /// <response code="500">Request was not completed due to a server error</response>
      public Collection<IResponseContainer> Move(Collection<IMoveDirectoryParameter> parameters)
      {
         return ExecuteMethodForParameters(parameters, Move);
      }

      #endregion Move methods

      #region GetSubObjects methods

      /// <summary>
      /// Get subobjects from the given directory
      /// </summary>
      /// <param name="parameter">Parameter for get directory sub objects</param>
      /// <response code="200">Request successfull.</response>
      /// <response code="400">Request was not completed as there is an error in the request sent by the client.</response>
      /// <response code="404">Request was not completed as required resources are not available.</response>      
      /// <response code="500">Request was not completed due to a server error</response>
      Collection<IResponseContainer> IDirectoriesController.GetSubObjects(ISubObjectsParameter parameter)
      {
         // This interface entry calls GetSubObjectsDir directly. It therefore skips
         // CheckParameter, CheckObjectIdentity and the wrapping done by the private GetSubObjects.
         return GetSubObjectsDir(parameter);
      }

      /// <summary>
      /// Gets subobject from the given directory
      /// </summary>
      /// <param name="parameters">Parameter for get subobjects</param>
      /// <response code="200">Request successfull.</response>
      /// <response code="400">Request was not completed as there is an error in the request sent by the client.</response>
      /// <response code="404">Request was not completed as required resources are not available.</response>      
      /// <response code="500">Request was not completed due to a server error</response>
      protected Collection<IResponseContainer> GetSubObjectsDir(ISubObjectsParameter parameters)
      {
         if (parameters == null)
            throw new ArgumentNullException("parameters");

         Collection<IResponseContainer> result = new Collection<IResponseContainer>();

         try
         {
            // Get the prinemex object
            PRINEMEXLib.IWMObject prinemexObject = GetObject(parameters.Item);

            // Check if the prinemex object is not null
            if (prinemexObject == null)
               Exceptions.ObjectNotFoundException(parameters.Item);

            // Generate collection with columns which are needed to read from dbs
            Collection<string> columns = AttributesHelper.GetDefaultColumns();
            // The status, type-name and type-id columns feed the version filter and the object
            // type mapping below, so they must be present whatever the caller asks for.
            columns.Add("##ObjectStatus##");
            columns.Add("##ObjectTypeName##");
            columns.Add("dwObjectTypeID");

            // When Values is null, columnsDistinct and columns are the same instance.
            Collection<string> columnsDistinct = columns;

            if (parameters.Values == null)
               columnsDistinct = columns;
            else
               columnsDistinct = new Collection<string>(Enumerable.Union(columns, parameters.Values).ToList());

            // Has to be saved for mapping by values later
            // After union the indices are failing
            int indexObjectStatus = columnsDistinct.IndexOf("##ObjectStatus##");
            // These positions are read from the merged list, not from the default list. IndexOf
            // returns -1 for any name the merged list lacks.
            int indexCatalogId = columnsDistinct.IndexOf("dwCatalogID");
            int indexDocId = columnsDistinct.IndexOf("dwDocID");
            int indexLongName = columnsDistinct.IndexOf("szLongName");
            int indexObjectTypeName = columnsDistinct.IndexOf("##ObjectTypeName##");
            int indexObjectTypeId = columnsDistinct.IndexOf("dwObjectTypeID");        

            string[] columnsDistinctArray = columnsDistinct.ToArray();

            Collection<IWSObjectIdentity> wsObjectsForWithFolders = new Collection<IWSObjectIdentity>();

            bool withFiles = parameters.Flags.HasFlag(SubObjectFlags.WithFiles);
            bool withFolders = parameters.Flags.HasFlag(SubObjectFlags.WithFolders);

            PRINEMEXLib.WMObjects prinemexSubObjects = null;
            Dictionary<long, WSObjectTypeIdentity> objectTypesCache = new Dictionary<long, WSObjectTypeIdentity>();

            // Get the subobjects 
            try
            {
               prinemexSubObjects = prinemexObject.GetSubWMObjects(Converter.ConvertEntity(parameters.Entity), parameters.Filter);

               // Map the wmobjects to webservice objects
               foreach (Array valuesForDbQuery in Functions.GetValuesFromWMObjects(prinemexSubObjects, columnsDistinctArray))
               {
                  if (valuesForDbQuery != null)
                  {
                     Array valuesForDbQueryArray = valuesForDbQuery;

                     // Temporary values
                     IWSObject wsObject = null;

                     // Dimension 1 of each batch counts the rows. The column indices above select
                     // the position in the other dimension.
                     int numberOfRows = valuesForDbQuery.GetLength(1);
                     PRINEMEXLib.WMObjectStatus objectStatus = PRINEMEXLib.WMObjectStatus.WMObjectStatusNone;
                     PRINEMEXLib.WMEntity entity = PRINEMEXLib.WMEntity.WMEntityNone;
                     long objectTypeId = 0;

                     for (int rowNumber = 0; rowNumber < numberOfRows; rowNumber++)
                     {
                        // The entity comes from the dwCatalogID column. A row whose value can't be
                        // read counts as a catalog entry, and a catalog entry never meets the skip
                        // test below.
                        entity = ArrayHelper.TryGetArrayValue(ref valuesForDbQueryArray, indexCatalogId, rowNumber,
                          PRINEMEXLib.WMEntity.WMEntityCatalogEntry);

                        objectStatus = ArrayHelper.TryGetArrayValue(ref valuesForDbQueryArray, indexObjectStatus, rowNumber,
                          PRINEMEXLib.WMObjectStatus.WMObjectStatusNone);

                        // A row is skipped only when it is a document that carries the stub-part
                        // status, the same pair IsVersion tests. Such rows are kept when WithFiles
                        // is set. Folders and all other entities always pass.
                        if (entity != PRINEMEXLib.WMEntity.WMEntityDocument || !objectStatus.HasFlag(PRINEMEXLib.WMObjectStatus.WMObjectStatusStubPart) || withFiles)
                        {
                           wsObject = new WSObject
                           {
                              Id = ArrayHelper.TryGetArrayValue(ref valuesForDbQueryArray, indexDocId, rowNumber, 0L),
                              Name = ArrayHelper.TryGetArrayValue(ref valuesForDbQueryArray, indexLongName, rowNumber, string.Empty),
                              Location = prinemexObject.aPath,
                              Entity = entity.ConvertEntity(),
                           };

                           objectTypeId = ArrayHelper.TryGetArrayValue(ref valuesForDbQueryArray, indexObjectTypeId, rowNumber, 0L);

                           // The cache lives for one call and is keyed by object type id. The
                           // first row of an id supplies the name, and every later row with that
                           // id shares the same instance. Example: three rows of type 7 produce
                           // one WSObjectTypeIdentity used by all three objects.
                           if (objectTypesCache.ContainsKey(objectTypeId))
                           {
                              wsObject.ObjectType = objectTypesCache[objectTypeId];
                           }
                           else
                           {
                              WSObjectTypeIdentity objectTypeIdentity = new WSObjectTypeIdentity
                              {
                                 Name = ArrayHelper.TryGetArrayValue(ref valuesForDbQueryArray, indexObjectTypeName, rowNumber, string.Empty),
                                 Id = objectTypeId
                              };

                              objectTypesCache.Add(objectTypeId, objectTypeIdentity);

                              wsObject.ObjectType = objectTypeIdentity;
                           }                          

                           // Map attributes to object
                           int numberOfAttributes = columnsDistinct.Count;

                           for (int attributeNumber = 0; attributeNumber < numberOfAttributes; attributeNumber++)
                           {
                              string name = columnsDistinct[attributeNumber];

                              // Get only attributes which are defined in the object type
                              WSAttribute3 attributeTemplate = AttributesController.GetAttributeByColumn(name, wsObject.ObjectType) as WSAttribute3;

                              if (attributeTemplate != null)
                              {
                                 // A clone is taken so that setting Value never changes the shared
                                 // template used by other rows.
                                 WSAttribute3 attribute = attributeTemplate.Clone() as WSAttribute3;

                                 // Read attribute from db
                                 attribute.Value = ArrayHelper.TryGetArrayValue(typeof(object),
                                   ref valuesForDbQueryArray, columnsDistinct.IndexOf(name), rowNumber, null);

                                 wsObject.Attributes.Add(attribute);
                              }
                           }

                           result.Add(ItemResponseContainerBase<ItemResponseContainer>.CreateResponseContainer(wsObject));

                           // Folders are remembered for descent only when WithFolders is set.
                           if (withFolders == true)
                           {
                              if (wsObject.Entity == Entity.Folder)
                              {
                                 wsObjectsForWithFolders.Add(wsObject);
                              }
                           }
                        }
                     }

                     // Child folders are walked only after every row of the current batch is
                     // added. The output therefore lists the whole batch first, then each
                     // collected folder's contents depth-first.
                     if (withFolders == true)
                     {
                        foreach (IWSObjectIdentity folderIdentity in wsObjectsForWithFolders)
                        {
                           // The child parameter copies only Entity, Filter and Flags. Deeper
                           // levels therefore read the default columns plus the three helper
                           // columns, without the caller's Values.
                           ISubObjectsParameter subParameter = CreateNewSubObjectsParameter(parameters, folderIdentity);

                           Collection<IResponseContainer> controllerResult = GetSubObjectsDir(subParameter);

                           if (controllerResult == null)
                              continue;

                           foreach (IResponseContainer itemResponseContainerSub in controllerResult)
                           {
                              result.Add(itemResponseContainerSub);
                           }
                        }

                        // Cleared after each batch so that a later batch doesn't walk the same
                        // folders again.
                        wsObjectsForWithFolders.Clear();
                     }
                  }
               }
            }
            finally
            {
               // Runs even when mapping throws. Only collections that expose IWMObjects5 are
               // cleared.
               if (prinemexSubObjects is PRINEMEXLib.IWMObjects5 clearable)
                  clearable.Clear();
            }
         }
         catch (Exception exception)
         {
            // Exception "Object was deleted"
            if (exception.HResult != HResultConstants.NO_OBJECTS)
            {
               GlobalLog.Logger.WriteError(exception);
               result.Add(ItemResponseContainerBase<ItemResponseContainer>.CreateResponseContainer(parameters.Item, exception));
            }
         }

         return result;
      }

      /// <summary>
      /// Creates new instance of a <see cref="ISubObjectsParameter"/> for subobjects.
      /// </summary>
      /// <param name="parameters">Received parameters. Values are needed for new instance.</param>
      /// <param name="objectIdentity">New identity for parameter.</param>
      /// <returns>New instance of a <see cref="ISubObjectsParameter"/> for subobjects.</returns>
      protected static ISubObjectsParameter CreateNewSubObjectsParameter(ISubObjectsParameter parameters, IWSObjectIdentity objectIdentity)
      {
         return new SubObjectsParameter()
         {
            Item = objectIdentity,
            Entity = parameters.Entity,
            Filter = parameters.Filter,
            Flags = parameters.Flags
         };
      }

      #endregion GetSubObjects methods

      #region Private Methods Delete

      /// <summary>
      /// Deletion runs bottom-up: documents first, then subdirectories, then this directory.
      /// Failures are collected in itemResponseContainer.Errors and never stop the walk.
      /// </summary>
      private void DeleteRecursive(IItemResponseContainer itemResponseContainer, IDeleteDirectoryParameter parameter)
      {
         if (parameter == null) throw new ArgumentNullException("parameter");

         // Delete document if exists
         var documentParameter = new SubObjectsParameter
         {
            Entity = Entity.Document,
            Filter = "*",
            Item = parameter.Item,
            Flags = SubObjectFlags.WithFiles
         };

         // WithFiles makes stub-part documents appear in the listing too, so they are deleted here
         // as well.
         Collection<IResponseContainer> resultDoc = GetSubObjects(documentParameter);

         if (resultDoc != null)
         {
            foreach (IItemResponseContainer item in resultDoc)
            {
               // Entries that are errors, such as a failed listing, are skipped and not added to
               // Errors.
               if (!item.HasErrors)
               {
                  var parameterDel = new DeleteDocumentParameter
                  {
                     ResponseDetails = parameter.ResponseDetails,
                     Item = item.Item
                  };

                  IItemResponseContainer sdkResult = objectController.Delete(parameterDel);

                  if (sdkResult != null && sdkResult.HasErrors)
                  {
                     if (itemResponseContainer.Errors == null)
                        itemResponseContainer.Errors = new List<IItemResponseContainer>();

                     itemResponseContainer.Errors.Add(sdkResult);
                  }
               }
            }
         }

         // Delete sub directories if exists
         var subParameter = new SubObjectsParameter
         {
            Entity = Entity.Folder,
            Filter = "*",
            Item = parameter.Item
         };

         Collection<IResponseContainer> resultSub = GetSubObjects(subParameter);

         if (resultSub != null)
         {
            foreach (IItemResponseContainer item in resultSub)
            {
               if (!item.HasErrors)
               {
                  var parameterDel = new DeleteDirectoryParameter
                  {
                     Item = item.Item,
                     Recursive = parameter.Recursive,
                     ResponseDetails = parameter.ResponseDetails
                  };

                  // DeleteRecursive is only ever entered with Recursive set, so this copy is
                  // always true and every subdirectory is descended into.
                  if (parameterDel.Recursive)
                  {
                     DeleteRecursive(itemResponseContainer, parameterDel);
                  }
               }
            }
         }

         // Delete this directory
         IItemResponseContainer resultDir = objectController.Delete(parameter);

         // The directory delete is attempted even if children failed. Its own failure is added
         // next to theirs.
         if (resultDir != null && resultDir.HasErrors)
         {
            if (itemResponseContainer.Errors == null)
               itemResponseContainer.Errors = new List<IItemResponseContainer>();

            itemResponseContainer.Errors.Add(resultDir);
         }
      }

      #endregion Private Methods

      #region Copy methods

      /// <summary>
      /// Copy a directory and create new targetdirectory.
      /// </summary>
      /// <param name="parameter">Parameter for copy directory</param>      
      /// <response code="200">Request successfull.</response>
      /// <response code="400">Request was not completed as there is an error in the request sent by the client.</response>
      /// <response code="404">Request was not completed as required resources are not available.</response>
      /// <response code="500">Request was not completed due to a server error</response>      
      public IResponseContainer Copy(ICopyDirectoryParameter parameter)
      {
         if (parameter == null) throw new ArgumentNullException("parameter");

         Checks.CheckParameter(parameter);
         Checks.CheckObjectIdentity(parameter.Item);
         Checks.CheckObjectIdentity(parameter.Target);

         bool withFiles = parameter.Flags.HasFlag(CopyDirectoryFlags.WithFiles);
         bool withSubTree = parameter.Flags.HasFlag(CopyDirectoryFlags.WithSubtree);

         IItemResponseContainer result;

         try
         {
            PRINEMEXLib.IWMObject7 sourceObject = GetObject(parameter.Item);

            if (sourceObject == null)
               Exceptions.ObjectNotFoundException(parameter.Item);

            // Resolution happens before validation here too, because validation compares the full
            // target path.
            parameter.Target = CreateLocationCompleteTarget(sourceObject, parameter.Target);
            ValidateSourceTargetRelation(sourceObject, parameter.Target);

            result = new ItemResponseContainer();

            // The copy collects errors instead of throwing, so partial copies are reported through
            // result.Errors.
            CopyDirectoryRecursive(result, sourceObject, parameter.Target, withFiles, withSubTree);

            // The target is read back after the copy so that the response can carry its new id.
            PRINEMEXLib.IWMObject7 wmObject = GetObject(parameter.Target);

            if (result.HasErrors)
            {
               result = ToolBox.CreateFailureItemResponseContainer(parameter.ResponseDetails, parameter.Target, wmObject, null, result.Error, result.Errors);
            }
            else
            {
               result.Item.Location = parameter.Target.Location;
               result.Item.Name = parameter.Target.Name;
               result.Item.Id = wmObject.aIDEx64;

               result = ToolBox.CreateSuccessItemResponseContainer(parameter.ResponseDetails, parameter.Target, wmObject, null);
            }
         }
         catch (Exception ex)
         {
            GlobalLog.Logger.WriteError(ex);

            IWebServiceError webServiceError = WebServiceErrorFactory.CreateWebServiceError(ex, parameter.Item);
            IError error = WebServiceErrorFactory.Convert(webServiceError);

            // Unlike Move, an exception here is reported against the source item.
            result = ToolBox.CreateFailureItemResponseContainer(parameter.ResponseDetails, parameter.Item, null, null, error);
         }

         return result;
      }

      /// <summary>
      /// Multiple copy of directory to new target directory.
      /// </summary>
      /// <param name="parameters">Parameter for create a new directory</param>
      /// <response code="200">Request successfull.</response>
      /// <response code="400">Request was not completed as there is an error in the request sent by the client.</response>
      /// <response code="404">Request was not completed as required resources are not available.</response>
      /// <response code="500">Request was not completed due to a server error</response>     
      public Collection<IResponseContainer> Copy(Collection<ICopyDirectoryParameter> parameters)
      {
         return ExecuteMethodForParameters(parameters, Copy);
      }

      #endregion Copy methods

      #region Rights

      /// <summary>
      /// Get the directory rights.
      /// </summary>
      /// <param name="parameter">Parameter.</param>
      /// <response code="200">Request successfull.</response>
      /// <response code="400">Request was not completed as there is an error in the request sent by the client.</response>
      /// <response code="404">Request was not completed as required resources are not available.</response>
      /// <response code="500">Request was not completed due to a server error</response>
      public IDirectoryRightsResponseContainer GetDirectoryRights(IGetDirectoryRightsParameter parameter)
      {
         if (parameter == null) throw new ArgumentNullException("parameter");

         return rightsController.GetDirectoryRights(parameter);
      }

      /// <summary>
      /// Update the directory rights.
      /// </summary>
      /// <param name="parameter">Parameter.</param>
      /// <response code="200">Request successfull.</response>
      /// <response code="400">Request was not completed as there is an error in the request sent by the client.</response>
      /// <response code="404">Request was not completed as required resources are not available.</response>
      /// <response code="500">Request was not completed due to a server error</response>
      public IDirectoryRightsResponseContainer UpdateDirectoryRights(IUpdateDirectoryRightsParameter parameter)
      {
         if (parameter == null) throw new ArgumentNullException("parameter");

         // After the update, rights are read again for the returned item, so the response shows
         // the stored state.
         IItemResponseContainer result = rightsController.UpdateDirectoryRights(parameter);

         var directoryRightsParameter = new GetDirectoryRightsParameter
         {
            Item = result.Item
         };

         return rightsController.GetDirectoryRights(directoryRightsParameter);
      }

      #endregion Rights

      #endregion Directory

      #region HelperMethods

      #region CopyMove

      /// <summary>
      /// There are several cases which shouldn't be allowed
      /// 1. source and target directory are the same
      /// 2. target is a child element of source
      /// </summary>
      /// <param name="sourceDirectory">The source directory which is used for copy or move operations</param>
      /// <param name="targetDirectory">The target directory which is used for copy or move operations</param>
      protected void ValidateSourceTargetRelation(PRINEMEXLib.IWMObject7 sourceDirectory, IWSObjectIdentity targetDirectory)
      {
         #region CheckParameter

         if (sourceDirectory == null)
            throw new ArgumentNullException("sourceDirectory");

         if (targetDirectory == null)
            throw new ArgumentNullException("targetDirectory");

         #endregion CheckParameter

         // A target counts as the same directory if either the id or the full path matches. Both
         // this check and the next use the MissingPermissionOnTargetDirectory code.
         if (sourceDirectory.aIDEx64 == targetDirectory.Id || sourceDirectory.aPath == targetDirectory.LocationComplete)
            throw new WebServiceException("Source directory and target directory are the same.", ErrorCodes.MissingPermissionOnTargetDirectory);

         // The path separator is appended so that only real descendants match. Example: source
         // \A\B rejects target \A\B\C but accepts \A\BC. The match is case-sensitive.
         if (targetDirectory.LocationComplete.StartsWith(sourceDirectory.aPath + "\\"))
            throw new WebServiceException("The target directory is part of the source directory.", ErrorCodes.MissingPermissionOnTargetDirectory);

      }

      /// <summary>
      /// Order matters here: the folder is created first, then its files, then its subfolders. If
      /// the folder copy fails, the method returns so that nothing is placed under a target that
      /// doesn't exist.
      /// </summary>
      private void CopyDirectoryRecursive(IItemResponseContainer itemResponseContainer, PRINEMEXLib.IWMObject7 sourceObj, IWSObjectIdentity targetObj, bool withFiles, bool withSubTree)
      {
         IItemResponseContainer resultFolder = CopyEmptyFolder(sourceObj, targetObj);

         if (resultFolder != null && resultFolder.HasErrors)
         {
            if (itemResponseContainer.Errors == null)
               itemResponseContainer.Errors = new List<IItemResponseContainer>();

            itemResponseContainer.Errors.Add(resultFolder);
            return;
         }

         if (withFiles)
         {
            IItemResponseContainer result = CopySubFiles(sourceObj, targetObj);

            if (result != null && result.Errors != null)
            {
               if (itemResponseContainer.Errors == null)
                  itemResponseContainer.Errors = new List<IItemResponseContainer>();

               foreach (IItemResponseContainer item in result.Errors)
               {
                  itemResponseContainer.Errors.Add(item);
               }
            }
         }

         // GetSubObjectsDir descends only when WithFolders is set, and that flag is not set here,
         // so this lists direct children only. Each deeper level is reached by the recursive call
         // below.
         if (withSubTree)
         {
            ISubObjectsParameter parameter = new SubObjectsParameter()
            {
               Entity = Entity.Folder,
               Filter = "*",
               Item = new WSObjectIdentity()
               {
                  Entity = Entity.Folder,
                  LocationComplete = sourceObj.aPath
               },
               Flags = SubObjectFlags.RecursiveDownSearch
            };

            Collection<IResponseContainer> result = GetSubObjects(parameter);

            // Any error entry in the listing ends the subtree copy at this level. Nothing is added
            // to the collected errors in that case.
            if (result == null || result.Count == 0 || ToolBox.HasErrors(result))
               return;

            foreach (IItemResponseContainer subObject in result)
            {
               PRINEMEXLib.IWMObject7 subPrinemexObject = GetObject(subObject.Item);

               if (subPrinemexObject != null)
               {
                  // The child target is built from the parent target's full location plus the
                  // source child's name.
                  IWSObjectIdentity subTargetObj = new WSObjectIdentity()
                  {
                     Entity = Entity.Folder,
                     Location = targetObj.LocationComplete,
                     Name = subObject.Item.Name
                  };

                  CopyDirectoryRecursive(itemResponseContainer, subPrinemexObject, subTargetObj, withFiles, withSubTree);
               }
            }
         }
      }

      private IItemResponseContainer CopyEmptyFolder(PRINEMEXLib.IWMObject7 prinemexObject, IWSObjectIdentity targetIdentity)
      {
         IItemResponseContainer result = null;
         // The same flag set both takes the lock and tests it in finally, so the two must stay
         // equal.
         const int flags = 1 | 2 | 8 | 16;

         #region Check

         if (targetIdentity == null)
            throw new ArgumentNullException("targetIdentity");

         if (prinemexObject == null)
            throw new ArgumentNullException("prinemexObject");

         #endregion Check

         try
         {
            // The source is locked for the SaveAs.
            prinemexObject.LockFor(flags);
            prinemexObject.SaveAs(targetIdentity.LocationComplete);

            // The target is read back after SaveAs so that the response describes the new folder.
            PRINEMEXLib.IWMObject7 targetObject = GetObject(targetIdentity);

            if (targetObject == null)
            {
               Exceptions.ObjectNotFoundException(targetIdentity);
            }

            result = ItemResponseContainerBase<ItemResponseContainer>.CreateResponseContainer(targetObject, null);
         }
         catch (Exception ex)
         {
            GlobalLog.Logger.WriteError(ex);

            IWebServiceError webServiceError = WebServiceErrorFactory.CreateWebServiceError(ex, prinemexObject);     
            IError error = WebServiceErrorFactory.Convert(webServiceError);

            // An error result carries no Item, only the converted error.
            result = new ItemResponseContainer
            {
               Error = error
            };
         }
         finally
         {
            // The source is unlocked only if it is still locked for these flags. This also covers
            // the case where LockFor itself threw.
            if (prinemexObject != null)
               if (prinemexObject.IsLockedFor(true, flags))
                  prinemexObject.unlock();
         }

         return result;
      }

      private IItemResponseContainer CopySubFiles(PRINEMEXLib.IWMObject7 prinemexObject, IWSObjectIdentity targetDirectoryIdentity)
      {
         #region Check

         if (prinemexObject == null)
            throw new ArgumentNullException("prinemexObject");

         if (targetDirectoryIdentity == null)
            throw new ArgumentNullException("targetDirectoryIdentity");

         #endregion Check

         IItemResponseContainer result = new ItemResponseContainer();

         // Read all Subfiles from directory
         ISubObjectsParameter subObjectParameter = new SubObjectsParameter
         {
            Filter = "*",
            Entity = Entity.Document,
            Item = new WSObjectIdentity
            {
               Entity = Entity.Folder,
               LocationComplete = prinemexObject.aPath
            },
            Flags = SubObjectFlags.WithFiles
         };

         // WithFiles keeps stub-part documents in the listing, so they are copied along with the
         // others.
         Collection<IResponseContainer> subObjectsResponse = GetSubObjects(subObjectParameter);

         // Transfer all documents
         foreach (IItemResponseContainer item in subObjectsResponse)
         {
            ICopyDocumentParameter copyDocumentParameter = new CopyDocumentParameter
            {
               Flags = CopyDocumentFlags.Direct,
               Item = item.Item,
               Target = new WSObjectIdentity
               {
                  Entity = Entity.Document,
                  Location = targetDirectoryIdentity.LocationComplete,
                  Name = item.Item.Name
               }
            };

            IItemResponseContainer response = documentsController.Copy(copyDocumentParameter);

            // Only responses with a non-null Error are recorded. Just the Error is kept, not the
            // failed item's identity.
            if (response != null && response.HasErrors && response.Error != null)
            {
               if (result.Errors == null)
                  result.Errors = new List<IItemResponseContainer>();

               result.Errors.Add(new ItemResponseContainer { Error = response.Error });
            }
         }

         return result;
      }

      /// <summary>
      /// Checks whether <see cref="PRINEMEXLib.IWMObject "/> is a version or not.
      /// </summary>
      /// <param name="wmobject">Object to check.</param>
      /// <returns>True if <see cref="PRINEMEXLib.IWMObject "/> is a version, otherwise false.</returns>
      protected bool IsVersion(PRINEMEXLib.IWMObject wmobject)
      {
         if(wmobject == null)
            return false;

         // The raw status is cast to the enum so the flag test in the overload applies.
         return IsVersion(wmobject.aWMEntity, (PRINEMEXLib.WMObjectStatus)wmobject.aWMObjectStatus);
      }

      /// <summary>
      /// Checks whether values <paramref name="entity"/> and <paramref name="objectStatus"/>  correspond to a version or not.
      /// </summary>
      /// <param name="entity"> <see cref="PRINEMEXLib.WMEntity"/> to check.</param>
      /// <param name="objectStatus"><see cref="PRINEMEXLib.WMObjectStatus"/> to check.</param>
      /// <returns>True if the combination of the values <paramref name="entity"/> and <paramref name="objectStatus"/> corresponds to a version, otherwise false.</returns>
      protected bool IsVersion(PRINEMEXLib.WMEntity entity, PRINEMEXLib.WMObjectStatus objectStatus)
      {
         return entity == PRINEMEXLib.WMEntity.WMEntityDocument &&
            objectStatus.HasFlag(PRINEMEXLib.WMObjectStatus.WMObjectStatusStubPart);
      }

      #endregion CopyMove

      #region Download

      /// <summary>
      /// Requests multiple files as stream.
      /// </summary>
      /// <param name="parameter">Request parameter for get bulk items</param>
      /// <response code="200">Request successfull.</response>
      /// <response code="400">Request was not completed as there is an error in the request sent by the client.</response>
      /// <response code="404">Request was not completed as required resources are not available.</response>
      /// <response code="500">Request was not completed due to a server error</response>
      public IZipResponseContainer DownloadBulk(ICreateZipParameter parameter)
      {
         // The zip stream is fully buffered and returned only as Base64String. The stream is then
         // disposed and nulled, so callers must not expect Stream to be set.
         IZipResponseContainer result = Functions.CreateZip(parameter.Items, parameter.IgnoreErrors);
         if (result.Stream != null)
         {
            // The whole archive is held in memory, once as bytes and once as the Base64 string.
            using (var memoryStream = new MemoryStream())
            {
               result.Stream.CopyTo(memoryStream);
               result.Base64String = Convert.ToBase64String(memoryStream.ToArray());
            }
            result.Stream.Dispose();
            result.Stream = null;
         }

         return result;
      }

      /// <summary>
      /// Downloads the file(s) of a referenced directory.
      /// </summary>
      /// <param name="parameter">Parameter with request parameter for download.</param>
      /// <returns>A response container containing the requested file as Stream</returns>
      /// <response code="200">Request successfull.</response>
      /// <response code="400">Request was not completed as there is an error in the request sent by the client.</response>
      /// <response code="404">Request was not completed as required resources are not available.</response>
      /// <response code="500">Request was not completed due to a server error</response>
      public IDownloadDirectoryResponseContainer Download(IDownloadFolderParameter parameter)
      {
         IDownloadDirectoryResponseContainer result = new DownloadDirectoryResponseContainer();

         if (parameter == null)
            throw new ArgumentNullException("parameter");

         Checks.CheckParameter(parameter);
         Checks.CheckObjectIdentity(parameter.Item);

         try
         {
            PRINEMEXLib.IWMObject7 prinemexObject = GetObject(parameter.Item);

            if (prinemexObject == null)
               Exceptions.ObjectNotFoundException(parameter.Item);

            // ignoreErrors is false, so any failing entry is handled by CreateZip rather than
            // skipped.
            IZipResponseContainer responseContainer = Functions.CreateZip(parameter.Item, false);

            result.Stream = responseContainer.Stream;
            result.Item = Converter.WMObjectToObject(prinemexObject);

            // A non-empty Filename replaces the object's name.
            if (!string.IsNullOrEmpty(parameter.Filename))
            {
               result.Item.Name = parameter.Filename;
            }

            // .zip is appended unless the name already ends with it. The check is case-sensitive,
            // so "a.ZIP" becomes "a.ZIP.zip".
            if (!result.Item.Name.EndsWith(".zip"))
            {
               result.Item.Name += ".zip";
            }

            // Checked after naming so that the message carries the final file name.
            if (result.Stream == null)
               throw new FileNotFoundException("Failed to locate file:" + result.Item.Name);
         }
         catch (Exception ex)
         {
            GlobalLog.Logger.WriteError(ex);

            // The error is also saved against the item whenever an item was given.
            if (parameter != null && parameter.Item != null)
               errorhandlingFunctions.SaveError(parameter.Item, ex);

            result = CreateErrorResponseContainerFromException<DownloadDirectoryResponseContainer>(WebServiceErrorFactory, ex, parameter.Item);
         }

         return result;
      }

      #endregion Download

      #region History and work lock

      /// <summary>
      /// Gets the history of the given directory.
      /// </summary>
      /// <param name="parameter">The parameter which contains the directory identity.</param>
      /// <returns>The history response container.</returns>
      public IHistoryResponseContainer GetHistory(IItemParameter parameter)
      {
         if (parameter == null) throw new ArgumentNullException("parameter");

         // The entity is forced to Folder so that the document controller handles the item as a
         // directory.
         if (parameter.Item != null)
            parameter.Item.Entity = Entity.Folder;

         return documentsController.GetHistory(parameter);
      }

      /// <summary>
      /// Adds a new history entry to the given directory.
      /// </summary>
      /// <param name="parameter">The parameter for the history entry.</param>
      /// <returns>The history response container with the new entry.</returns>
      public IHistoryResponseContainer AddHistoryEntry(IHistoryItemParameter parameter)
      {
         if (parameter == null) throw new ArgumentNullException("parameter");

         // The entity is forced to Folder so that the entry is recorded against a directory.
         if (parameter.Item != null)
            parameter.Item.Entity = Entity.Folder;

         return documentsController.AddHistoryEntry(parameter);
      }

      /// <summary>
      /// Sets the work lock of the given directory.
      /// </summary>
      /// <param name="parameter">The parameter which contains the directory identity.</param>
      /// <returns>The locked directory or the error.</returns>
      public IWorkLockDirectoryResponseContainer WorkLock(IWorkLockDirectoryParameter parameter)
      {
         if (parameter == null) throw new ArgumentNullException("parameter");

         // The entity is forced to Folder before delegating to the document work lock.
         if (parameter.Item != null)
            parameter.Item.Entity = Entity.Folder;

         // Only Item is passed on; all other parameter values are dropped.
         IWorkLockDocumentResponseContainer response = documentsController.WorkLock(new WorkLockDocumentParameter { Item = parameter.Item });

         // The document response is repackaged with the requested identity as ItemIdentity.
         return new WorkLockDirectoryResponseContainer { Item = response.Item, ItemIdentity = parameter.Item, Error = response.Error, Errors = response.Errors };
      }

      /// <summary>
      /// Removes the work lock of the given directory.
      /// </summary>
      /// <param name="parameter">The parameter which contains the directory identity.</param>
      /// <returns>The unlocked directory or the error.</returns>
      public IWorkLockDirectoryResponseContainer UndoWorkLock(IItemParameter parameter)
      {
         if (parameter == null) throw new ArgumentNullException("parameter");

         // The entity is forced to Folder before delegating to the document undo.
         if (parameter.Item != null)
            parameter.Item.Entity = Entity.Folder;

         IWorkLockDocumentResponseContainer response = documentsController.UndoWorkLock(parameter);

         return new WorkLockDirectoryResponseContainer { Item = response.Item, ItemIdentity = parameter.Item, Error = response.Error, Errors = response.Errors };
      }

      #endregion History and work lock

      #endregion HelperMethods
   }

}
