using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Prinemex.WebService.Attributes;
using Prinemex.WebService.Attributes.Impl;
using Prinemex.WebService.Binary;
using Prinemex.WebService.Binary.Impl;
using Prinemex.WebService.Common;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Connection.Impl;
using Prinemex.WebService.Context;
using Prinemex.WebService.Context.Impl;
using Prinemex.WebService.Documents.HtmlPreview;
using Prinemex.WebService.Documents.HtmlPreview.Impl;
using Prinemex.WebService.Documents.Lifecycle;
using Prinemex.WebService.Documents.Thumbnail;
using Prinemex.WebService.Documents.Thumbnail.Impl;
using Prinemex.WebService.Errors;
using Prinemex.WebService.Errors.Impl;
using Prinemex.WebService.Extensions;
using Prinemex.WebService.I18N;
using Prinemex.WebService.Impl.Common;
using Prinemex.WebService.Impl.Context;
using Prinemex.WebService.Impl.Documents.Lifecycle;
using Prinemex.WebService.Indexing;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Logging.Impl;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Objects.Impl;
using Prinemex.WebService.Response;
using Prinemex.WebService.Response.Impl;
using Prinemex.WebService.Rights;
using Prinemex.WebService.Rights.Impl;
using Prinemex.WebService.Search;
using Prinemex.WebService.Search.Impl;
using PRINEMEXLib;
using WMOHTMLLib;
using WMOTHMBLib;
using ItemResponseContainer = Prinemex.WebService.Response.Impl.ItemResponseContainer;

namespace Prinemex.WebService.Documents.Impl
{
    /// <summary>
    /// Represents a prinemex DMS service provides controller operations for documents (HTTP).
    /// </summary>
    public class DocumentsController : BaseController, IDocumentsController, IBinaryController
    {
        #region fields

        /// <summary>
        /// Lazy resource provider for the following history entries under the key HISTORY_[HISTORY_ACTION]
        /// </summary>
        private static readonly Lazy<ILanguageResourcesProvider> languageResourcesProvider = new Lazy<ILanguageResourcesProvider>(() => new LanguageResourcesProvider(GlobalLog.Logger));

        /// <summary>
        /// Passed as the history comment to Save2 during check-in.
        /// </summary>
        private const string HISTORY_Check_In = "CheckIn";

        private const string HISTORY_Check_Out = "CheckOut";

        private const string HISTORY_Work_Lock = "WorkLockSet";

        private const string HISTORY_Undo_WorkLock = "UndoWorkLock";

        /// <summary>
        /// Prefix of the resource keys built in GetHistoryEntries.
        /// </summary>
        private const string HISTORY_I18N_PREFIX = "HISTORY_";

        /// <summary>
        /// An error handling functions object.
        /// </summary>
        private readonly ErrorhandlingFunctions errorhandlingFunctions = new ErrorhandlingFunctions();

        /// <summary>
        /// Process lock objects for the corresponding HTML preview, identified by unique key representing a file.
        /// </summary>
        private static readonly ConcurrentDictionary<string, object> htmlPreviewLockObjects = new ConcurrentDictionary<string, object>();

        private readonly IIndexingController indexingController;

        private readonly IRightsController rightsController;

        private readonly IWSObjectController objectController;

        /// <summary>
        /// An error factory object.
        /// </summary>
        private readonly IWebServiceErrorFactory webServiceErrorFactory;

        /// <summary>
        /// Prinemex stream provider.
        /// </summary>
        private readonly IPrinemexStreamProvider prinemexStreamProvider;

        #endregion

        #region properties

        /// <summary>
        /// Gets the current locale identifier from the request context.
        /// </summary>
        protected static int RequestContextLCID
        {
            get
            {
                int? cultureLCID = null;
                var requestContext = RequestContext.Current;
                if (requestContext != null)
                {
                    cultureLCID = requestContext.LCID;
                }
                // The result is 0 when there is no request context or no LCID; that value goes to
                // GetTranslatedString unchanged.
                var lcid = 0;
                if (cultureLCID != null)
                {
                    lcid = (int) cultureLCID;
                }
                return lcid;
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentsController"/> class.
        /// </summary>
        /// <param name="webServiceErrorFactory">The error factory object.</param>
        /// <param name="indexingController">The indexing controller object.</param>
        /// <param name="rightsController">The rights controller object.</param>
        /// <param name="objectController">The object controller.</param>
        /// <param name="prinemexStreamProvider">The prinemex stream provider.</param>
        /// <exception cref="ArgumentNullException">The errorFactory is null.</exception>
        public DocumentsController(IWebServiceErrorFactory webServiceErrorFactory, IIndexingController indexingController, IRightsController rightsController, IWSObjectController objectController, IPrinemexStreamProvider prinemexStreamProvider)
        {
            // Missing dependencies fail when the controller is constructed, not on first use.
            this.webServiceErrorFactory = webServiceErrorFactory ?? throw new ArgumentNullException("webServiceErrorFactory");
            this.indexingController = indexingController ?? throw new ArgumentNullException("indexingController");
            this.rightsController = rightsController ?? throw new ArgumentNullException("rightsController");
            this.objectController = objectController ?? throw new ArgumentNullException("objectController");
            this.prinemexStreamProvider = prinemexStreamProvider ?? throw new ArgumentNullException("prinemexStreamProvider");
        }

        /// <summary>
        /// Deletes a document from defined user and path.
        /// </summary>
        /// <param name="parameter">The parameter for deletion operations.</param>
        /// <returns>The response container.</returns>
        /// <exception cref="ArgumentNullException">The prinemexSession is null.</exception>
        /// <exception cref="FolderNotFoundException">Folder not found! - Please verify path and session!</exception>
        /// <exception cref="ObjectNotFoundException">Could not create Prinemex Object!</exception>
        /// <exception cref="ArgumentException">Cannot find any object with id: + id</exception>
        /// <exception cref="WMException">e.Message - e.Description</exception>
        public IItemResponseContainer Delete(IDeleteDocumentParameter parameter)
        {
            Checks.CheckParameter(parameter);
            Checks.CheckObjectIdentity(parameter.Item);

            IItemResponseContainer itemResponseContainer;
            // Either flag routes the call to DeleteWithVersions. Without them, only the addressed
            // object is deleted.
            if (parameter.Flags.HasFlag(DeleteDocumentFlags.AllPreVersions) || parameter.Flags.HasFlag(DeleteDocumentFlags.WithPostVersions))
            {
                // If using these flags which imply version handling, the controller method needs to handle this on its own.
                itemResponseContainer = this.DeleteWithVersions(parameter);
            }
            else
            {
                // Go on as usual
                itemResponseContainer = this.objectController.Delete(parameter);
            }

            return itemResponseContainer;
        }

        /// <summary>
        /// Deletes a document from defined user and path.
        /// </summary>
        /// <param name="parameters">The parameter for deletion operations.</param>
        /// <returns>A response container.</returns>
        /// <exception cref="ArgumentNullException">The prinemexSession is null.</exception>
        /// <exception cref="FolderNotFoundException">Folder not found! - Please verify path and session!</exception>
        /// <exception cref="ObjectNotFoundException">Could not create Prinemex Object!</exception>
        /// <exception cref="ArgumentException">Cannot find any object with id: + id</exception>
        /// <exception cref="WMException">e.Message - e.Description</exception>
        public Collection<IItemResponseContainer> Delete(Collection<IDeleteDocumentParameter> parameters)
        {
            return ExecuteMethodForParameters(parameters, Delete);
        }

        /// <summary>
        /// Creates a new document from defined user and path (from file).
        /// </summary>
        /// <remarks>
        /// If the complete folder tree has to be created, the <paramref name="parameter.CreateFolder" /> property should be set to true.
        /// </remarks>
        /// <param name="parameter">The parameter for creation operations.</param>
        /// <returns>The response container.</returns>
        /// <exception cref="ArgumentNullException">The prinemexSession is null.</exception>
        /// <exception cref="ArgumentException">Location parameter is null.</exception>
        /// <exception cref="WMException">e.Message - e.Description</exception>
        public IItemResponseContainer Create(ICreateDocumentParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            IItemResponseContainer itemResponseContainer = null;
            try
            {
                Checks.CheckParameter(parameter);
                parameter.Item.Entity = Entity.Document;
                Checks.CheckObjectIdentity(parameter.Item);
                Checks.CheckObjectTypeAttributes(parameter.ObjectType, parameter.Attributes);

                // Create a new directory which doesn't exist yet. Do not create folders if folders already exist.
                if (parameter.CreateFolder)
                {
                    Checks.CheckLocationFilled(parameter.Item);
                    itemResponseContainer = this.CreateTree(parameter);
                }

                // A non-null container from CreateTree is returned as it is. Only when CreateTree
                // returns null does regular creation run.
                if (itemResponseContainer == null)
                {
                    itemResponseContainer = this.objectController.Create(parameter);
                }
            }
            catch (Exception exception)
            {
                GlobalLog.Logger.WriteError(exception);
                // Apart from a null parameter, exceptions end up in a failure container.
                // TryCreateNewObject relies on this to read error codes.
                var prinemexError = this.webServiceErrorFactory.CreateWebServiceError(exception, parameter.Item);
                var error = this.webServiceErrorFactory.Convert(prinemexError);
                itemResponseContainer = ToolBox.CreateFailureItemResponseContainer(parameter.ResponseDetails, parameter.Item, null, parameter.Attributes, error);
            }

            return itemResponseContainer;
        }

        /// <summary>
        /// Creates new documents from defined user and path (from file).
        /// </summary>
        /// <remarks>
        /// If the complete folder tree has to be created, the <paramref name="parameter.CreateFolder" /> property should be set to true.
        /// </remarks>
        /// <param name="parameters">The parameters for creation operations.</param>
        /// <returns>The response container.</returns>
        /// <exception cref="ArgumentNullException">The prinemexSession is null.</exception>
        /// <exception cref="ArgumentException">Location parameter is null.</exception>
        /// <exception cref="WMException">e.Message - e.Description</exception>
        public Collection<IItemResponseContainer> Create(Collection<ICreateDocumentParameter> parameters)
        {
            return ExecuteMethodForParameters(parameters, Create);
        }

        /// <summary>
        /// Updates the specific file properties.
        /// </summary>
        /// <param name="parameter">The parameter for updating operations.</param>
        /// <returns>The response container.</returns>
        /// <exception cref="ArgumentNullException">The prinemexSession is null.</exception>
        /// <exception cref="ObjectNotFoundException">Object not found.</exception>
        /// <exception cref="ProfileNotFoundException">Profile not found in object.</exception>
        /// <exception cref="ArgumentNullException">Object not found in template.</exception>
        /// <exception cref="WMException">e.Message - e.Description</exception>
        public IItemResponseContainer Update(IUpdateDocumentParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            Checks.CheckParameter(parameter);
            Checks.CheckObjectIdentity(parameter.Item);

            if (parameter.CreateNewVersion)
            {
                var prinemexObject = this.GetObject(parameter.Item);

                // if document does not exist - directly call WebServiceException to create corresponding message
                if (prinemexObject == null)
                {
                    Exceptions.ObjectNotFoundException(parameter.Item);
                }

                // save actual object identity and attributes
                var actualObjectType = parameter.Item.ObjectType;
                // CreateVersion returns the same object reference. WMObjectToObject then replaces
                // parameter.Item, so the saved ObjectType and Attributes are copied back for
                // objectController.Update.
                var actualAttributes = parameter.Item.Attributes;

                // create new version (on prinemex object level)
                prinemexObject = this.CreateVersion(prinemexObject);

                // transform new document (next version to be precise) to an item, which will be provided to the object update method below
                parameter.Item = Converter.WMObjectToObject(prinemexObject);

                // copy preserved object identity and attributes back to new item (version)
                parameter.Item.ObjectType = actualObjectType;
                parameter.Item.Attributes = actualAttributes;
            }

            return this.objectController.Update(parameter);
        }

        /// <summary>
        /// Updates the specific files properties.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>A collection of response containers.</returns>
        public Collection<IItemResponseContainer> Update(Collection<IUpdateDocumentParameter> parameters)
        {
            return ExecuteMethodForParameters(parameters, Update);
        }

        /// <summary>
        /// Gets a file's properties.
        /// </summary>
        /// <param name="id">The id from prinemex.</param>
        /// <returns>The response container.</returns>
        /// <exception cref="ArgumentNullException">The prinemexSession is null.</exception>
        /// <exception cref="ObjectNotFoundException">Object not found.</exception>
        /// <exception cref="ProfileNotFoundException">Profile not found in object.</exception>
        /// <exception cref="WMException">e.Message - e.Description</exception>
        public IItemResponseContainer GetDetails(long id)
        {
            // Only profile attributes are requested for a lookup by id.
            var parameter = new DetailDocumentParameter
            {
                AttributeFlags = WSAttributeFlags.Profile,
                Item = new WSObjectIdentity()
            };

            parameter.Item.Id = id;
            return this.GetDetails(parameter);
        }

        /// <inheritdoc />
        public Collection<IItemResponseContainer> GetDetails(Collection<IDetailDocumentParameter> parameters)
        {
            return ExecuteMethodForParameters(parameters, GetDetails);
        }

        /// <inheritdoc />
        public IItemResponseContainer GetDetails(IDetailDocumentParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            Checks.CheckParameter(parameter);
            Checks.CheckObjectIdentity(parameter.Item);

            try
            {
                return base.GetDetails(parameter);
            }
            catch (Exception ex)
            {
                GlobalLog.Logger.WriteError(ex);

                IWebServiceError webServiceError;
                if (ex is WebServiceException)
                {
                    webServiceError = ((WebServiceException)ex).Error;
                }
                else
                {
                    webServiceError = webServiceErrorFactory.CreateWebServiceError(ex);
                }

                IError error = webServiceErrorFactory.Convert(webServiceError);

                return ToolBox.CreateFailureItemResponseContainer(ResponseDetailsType.Default, parameter.Item, error: error);
            }
        }

        /// <summary>
        /// Moves a file to another location.
        /// </summary>
        /// <param name="parameter">The parameter for move operations.</param>
        /// <returns>The response container.</returns>
        /// <exception cref="ArgumentException">Incorrect ID and/or document path. The format is invalid.</exception>
        public IItemResponseContainer Move(IMoveDocumentParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            Checks.CheckParameter(parameter);
            Checks.CheckObjectIdentity(parameter.Item);
            Checks.CheckObjectIdentity(parameter.Target);

            var prinemexObject = this.GetObject(parameter.Item);

            if (prinemexObject == null)
            {
                Exceptions.ObjectNotFoundException(parameter.Item);
            }

            // Requesting target's complete location to ensure later checks got in the complete path.
            parameter.Target = this.CreateLocationCompleteTarget(prinemexObject, parameter.Target);
            // Validation runs after the target location has been completed, so the comparison uses
            // the full target path.
            this.ValidateSourceTargetRelation(prinemexObject, parameter.Target);

            if (parameter.Flags.HasFlag(MoveDocumentFlags.AllPreVersions) || parameter.Flags.HasFlag(MoveDocumentFlags.WithPostVersions))
            {
                return this.MoveWithVersions(parameter);
            }

            return this.Move(parameter.Item, parameter.Target);
        }

        /// <summary>
        /// Moves a file to another location.
        /// </summary>
        /// <param name="parameters">The parameters for move operations.</param>
        /// <returns>A collection of response containers.</returns>
        public Collection<IItemResponseContainer> Move(Collection<IMoveDocumentParameter> parameters)
        {
            return ExecuteMethodForParameters(parameters, Move);
        }

        /// <summary>
        /// Moves all versions of a document to another location .
        /// </summary>
        /// <param name="parameter">The parameter for move operations.</param>
        /// <returns>The response container.</returns>
        /// <exception cref="ArgumentException">Incorrect ID and/or document path. The format is invalid.</exception>
        /// <exception cref="ArgumentNullException">Argument exception.</exception>
        private IItemResponseContainer MoveWithVersions(IMoveDocumentParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            var prinemexObject = this.GetObject(parameter.Item);

            if (prinemexObject == null)
            {
                Exceptions.ObjectNotFoundException(parameter.Item);
            }

            var itemResponseContainer = ToolBox.CreateItemResponseContainer(parameter.Item, prinemexObject);
            var moveResponseContainers = new List<IItemResponseContainer>();
            var versionNumber = (int) prinemexObject.GetVariableValue("dwVersionNumber");
            foreach (IWMObject7 versionObject in prinemexObject.aVersions)
            {
                if (versionObject != null)
                {
                    var versionItem = Converter.WMObjectToObject(versionObject);
                    try
                    {
                        var versionNumberVersionObject = (int) versionObject.GetVariableValue("dwVersionNumber");

                        // The same selection as in DeleteWithVersions: all versions, or those
                        // numbered at or below the addressed object's version.
                        if (parameter.Flags.HasFlag(MoveDocumentFlags.AllPreVersions) || (parameter.Flags.HasFlag(MoveDocumentFlags.WithPostVersions) && versionNumber >= versionNumberVersionObject))
                        {
                            var source = Converter.WMObjectToObjectIdentity(versionObject);
                            // target is the same instance as parameter.Target. Only its Name
                            // changes per version, so every version goes to one location under its
                            // own name.
                            var target = parameter.Target;
                            target.Name = versionObject.aName;
                            moveResponseContainers.Add(this.Move(source, target));

                            // Check if the processed version number is the actual version number
                            // if this is the case, the target of the processed version is taken as main target of the overall operation
                            if (versionNumberVersionObject == versionNumber)
                            {
                                // The response item takes the location of the version that matches
                                // the addressed object's number, so it points to where the
                                // requested document ended up.
                                itemResponseContainer.Item.Location = target.LocationComplete;
                                itemResponseContainer.Item.ExtractNameFromLocation();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GlobalLog.Logger.WriteError(ex);

                        if (itemResponseContainer.Errors == null)
                        {
                            itemResponseContainer.Errors = new List<IItemResponseContainer>();
                        }

                        var webServiceError = webServiceErrorFactory.CreateWebServiceError(ex, versionObject);
                        itemResponseContainer.Errors.Add(new WebService.Response.Impl.ItemResponseContainer
                        {
                            Item = versionItem,
                            Error = new Error
                            {
                                Message = webServiceError.Message,
                                ErrorCode = (int) webServiceError.ErrorCode
                            }
                        });
                    }
                }
            }

            // Move results are attached only when they carry errors; successful per-version
            // results are dropped.
            if (moveResponseContainers.Count > 0)
            {
                if (itemResponseContainer.Errors == null)
                {
                    itemResponseContainer.Errors = new List<IItemResponseContainer>();
                }

                foreach (var moveResponseContainer in moveResponseContainers)
                {
                    if (moveResponseContainer.HasErrors)
                    {
                        itemResponseContainer.Errors.Add(moveResponseContainer);
                    }
                }
            }

            return itemResponseContainer;
        }

        /// <summary>
        /// Imports a document. Copies a document into the searched directory.
        /// </summary>
        /// <param name="parameter">The parameter for copy process.</param>
        /// <returns>The response container.</returns>
        public IItemResponseContainer Copy(ICopyDocumentParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            Checks.CheckParameter(parameter);
            Checks.CheckObjectIdentity(parameter.Item);
            Checks.CheckObjectIdentity(parameter.Target);
            Checks.CheckLocationFilled(parameter.Target);

            IItemResponseContainer itemResponseContainer;

            try
            {
                var sourcePrinemexObject = this.GetObject(parameter.Item);

                if (sourcePrinemexObject == null)
                {
                    Exceptions.ObjectNotFoundException(parameter.Item);
                }

                // Requesting target's complete location to ensure later checks got in the complete path.
                parameter.Target = this.CreateLocationCompleteTarget(sourcePrinemexObject, parameter.Target);
                this.ValidateSourceTargetRelation(sourcePrinemexObject, parameter.Target);

                if (parameter.Flags.HasFlag(CopyDocumentFlags.WithPreVersions))
                {
                    // This is thrown inside the try block, so the caller receives a failure
                    // container and not an exception.
                    throw new NotImplementedException("The flag 'WithPreVersions' is not supported.");
                }

                // After SaveAs, the target is read again so that the response describes the new
                // copy and not the source.
                sourcePrinemexObject.SaveAs(parameter.Target.LocationComplete);

                var targetPrinemexObject = this.GetObject(parameter.Target);

                // defensive code - it is highly unlikely that the target object is null, because all operation (move, copy, etc.) have finished successfully
                if (targetPrinemexObject == null)
                {
                    Exceptions.ObjectNotFoundException(parameter.Target);
                }

                itemResponseContainer = ToolBox.CreateSuccessItemResponseContainer(parameter.ResponseDetails, parameter.Target, targetPrinemexObject);
            }
            catch (Exception exception)
            {
                GlobalLog.Logger.WriteError(exception);
                var prinemexError = this.webServiceErrorFactory.CreateWebServiceError(exception, parameter.Item);
                var error = this.webServiceErrorFactory.Convert(prinemexError);
                itemResponseContainer = ToolBox.CreateFailureItemResponseContainer(parameter.ResponseDetails, parameter.Item, error: error);
            }

            return itemResponseContainer;
        }

        /// <summary>
        /// Imports a document. Copies a document into the searched directory.
        /// </summary>
        /// <param name="parameters">The parameters for copy process.</param>
        /// <returns>The response container.</returns>
        public Collection<IItemResponseContainer> Copy(Collection<ICopyDocumentParameter> parameters)
        {
            return ExecuteMethodForParameters(parameters, Copy);
        }

        /// <summary>
        /// Cancels a checkout of a given file.
        /// </summary>
        /// <param name="parameter">The parameter of undo checkout process.</param>
        /// <returns>The response container.</returns>
        /// <exception cref="ArgumentNullException">Prinemex session and file id don't have to be null.</exception>
        /// <exception cref="ArgumentException">The file with the specified id does not exists.</exception>
        /// <exception cref="ErrorException">Message from prinemex</exception>
        public IItemResponseContainer UndoCheckOut(IItemParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            Checks.CheckObjectIdentity(parameter.Item);

            IItemResponseContainer itemResponseContainer;

            IWMObject7 prinemexObject = null;
            var lockFlags = (int) WMConstLocking.wmLockingUndoCheckOut;
            try
            {
                prinemexObject = this.GetObject(parameter.Item);
                if (prinemexObject == null)
                {
                    Exceptions.ObjectNotFoundException(parameter.Item);
                }

                // The undo-checkout lock must be held before UndoCheckOut and Save. Failing to get
                // it is reported as CannotLockObject.
                if (!prinemexObject.LockFor(lockFlags))
                {
                    throw new WebServiceException(string.Format("The document '{0}' could not be locked for undoing the checked out state.", parameter.Item), ErrorCodes.CannotLockObject);
                }

                prinemexObject.UndoCheckOut(string.Empty);

                prinemexObject.Save();

                itemResponseContainer = ToolBox.CreateSuccessItemResponseContainer(ResponseDetailsType.Default, parameter.Item, prinemexObject);
            }
            catch (Exception exception)
            {
                GlobalLog.Logger.WriteError(exception);
                var prinemexError = this.webServiceErrorFactory.CreateWebServiceError(exception, parameter.Item);
                var error = this.webServiceErrorFactory.Convert(prinemexError);
                itemResponseContainer = ToolBox.CreateFailureItemResponseContainer(ResponseDetailsType.Default, parameter.Item, prinemexObject, error: error);
            }
            finally
            {
                // The finally block releases only a lock held for undo-checkout, so it also runs
                // after a failed Save without touching other locks.
                if (prinemexObject != null && prinemexObject.IsLockedFor(groupBelongs: false, locking: lockFlags))
                {
                    prinemexObject.unlock();
                }
            }

            return itemResponseContainer;
        }

        /// <summary>
        /// Cancels a checkout of a given collections of files.
        /// </summary>
        /// <param name="parameters">The parameters of undo checkout process.</param>
        /// <returns>A collection of response containers.</returns>
        public Collection<IItemResponseContainer> UndoCheckOut(Collection<IItemParameter> parameters)
        {
            return ExecuteMethodForParameters(parameters, UndoCheckOut);
        }

        /// <summary>
        /// Moves a file into the archive pool.
        /// </summary>
        /// <param name="parameter">The parameter of the archivation process.</param>
        /// <returns>The response container.</returns>
        /// <exception cref="WMException">e.Message - e.Description</exception>
        public IItemResponseContainer Archive(IItemParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            IItemResponseContainer itemResponseContainer = null;

            IWMObject7 prinemexObject = null;
            try
            {
                Checks.CheckObjectIdentity(parameter.Item);

                prinemexObject = this.GetObject(parameter.Item);
                if (prinemexObject == null)
                {
                    Exceptions.ObjectNotFoundException(parameter.Item);
                }

                // The already-archived case is checked before the editability test so that it gets
                // its own error code.
                if (this.HasReachedArchivedLifecycleStep(prinemexObject))
                {
                    this.webServiceErrorFactory.ThrowWebServiceException(ErrorCodes.ObjectHasAlreadyBeenArchived, parameter.Item);
                }

                var lockFlags = (int) WMConstLocking.wmLockingArchive;
                if (!prinemexObject.IsEditableFor(lockFlags))
                {
                    this.webServiceErrorFactory.ThrowWebServiceException(ErrorCodes.ObjectCannotBeArchived, parameter.Item);
                }

                // The return value of LockFor is not checked here. IsEditableFor above is the
                // gate, and the finally block unlocks only if the archive lock is actually held.
                prinemexObject.LockFor(lockFlags);
                prinemexObject.MoveToArchivePool();

                itemResponseContainer = ToolBox.CreateSuccessItemResponseContainer(ResponseDetailsType.Default, parameter.Item, prinemexObject);
            }
            catch (Exception exception)
            {
                GlobalLog.Logger.WriteError(exception);
                var prinemexError = this.webServiceErrorFactory.CreateWebServiceError(exception, parameter.Item);
                var error = this.webServiceErrorFactory.Convert(prinemexError);
                itemResponseContainer = ToolBox.CreateFailureItemResponseContainer(ResponseDetailsType.Default, parameter.Item, prinemexObject, error: error);
            }
            finally
            {
                if (prinemexObject != null && prinemexObject.IsLockedFor(groupBelongs: false, locking: (int) WMConstLocking.wmLockingArchive))
                {
                    prinemexObject.unlock();
                }
            }

            return itemResponseContainer;
        }

        /// <summary>
        /// Moves files into the archive pool.
        /// </summary>
        /// <param name="parameters">The parameters of the archivation process.</param>
        /// <returns>Collection of response containers.</returns>
        public Collection<IItemResponseContainer> Archive(Collection<IItemParameter> parameters)
        {
            return this.ExecuteMethodForParameters(parameters, this.Archive);
        }

        /// <summary>
        /// Gets the size of a file's content.
        /// </summary>
        /// <param name="parameter">The parameter of the binary size operation.</param>
        /// <returns>The response container.</returns>
        /// <exception cref="WMException">e.Message - e.Description</exception>
        public IItemResponseContainer GetBinarySize(IWSObjectIdentity parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            Checks.CheckObjectIdentity(parameter);

            IItemResponseContainer itemResponseContainer;
            try
            {
                var prinemexObject = this.GetObject(parameter);
                if (prinemexObject == null)
                {
                    Exceptions.ObjectNotFoundException(parameter);
                }

                itemResponseContainer = ItemResponseContainer.CreateResponseContainer(prinemexObject);
                itemResponseContainer.Item.Attributes.Add(new WSAttribute("dwSize", this.GetBinarySize(prinemexObject)));
            }
            catch (Exception exception)
            {
                GlobalLog.Logger.WriteError(exception);
                itemResponseContainer = this.CreateErrorResponseContainerFromException<Response.Impl.ItemResponseContainer>(this.webServiceErrorFactory, exception, parameter);
            }

            return itemResponseContainer;
        }

        /// <summary>
        /// Gets the size of a file's binary content.
        /// </summary>
        /// <param name="prinemexObject">The <see cref="IWMObject7" /> representing a prinemex object.</param>
        /// <returns>The long value.</returns>
        /// <exception cref="ArgumentNullException">The fileObject is null.</exception>
        private long GetBinarySize(IWMObject7 prinemexObject)
        {
            if (prinemexObject == null)
            {
                throw new ArgumentNullException("prinemexObject");
            }

            // Only documents have a binary size; any other entity raises WrongEntity.
            if (prinemexObject.aWMEntity != WMEntity.Document)
            {
                this.webServiceErrorFactory.ThrowWebServiceException(ErrorCodes.WrongEntity, prinemexObject);
            }

            // Convert.ToInt64 accepts any numeric boxed dwSize, which makes this independent of
            // the COM value type.
            return Convert.ToInt64(prinemexObject.GetVariableValue("dwSize"));
        }

        /// <inheritdoc />
        public IWorkLockDocumentResponseContainer WorkLock(IWorkLockDocumentParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            IWorkLockDocumentResponseContainer workLockDocumentResponseContainer = new WorkLockDocumentResponseContainer();
            try
            {
                Checks.CheckParameter(parameter);
                Checks.CheckObjectIdentity(parameter.Item);
            }
            catch (Exception exception)
            {
                workLockDocumentResponseContainer = this.CreateErrorResponseContainerFromException<WorkLockDocumentResponseContainer>(this.webServiceErrorFactory, exception, parameter.Item);
                return workLockDocumentResponseContainer;
            }

            // From here on, lookup and lock failures propagate as exceptions. Only validation
            // errors above are turned into an error container.
            var prinemexObject = this.GetObject(parameter.Item);
            if (prinemexObject == null)
            {
                Exceptions.ObjectNotFoundException(parameter.Item);
            }

            workLockDocumentResponseContainer.Item = Converter.WMObjectToObject(prinemexObject);
            this.Lock(prinemexObject, DocumentLockType.Work);

            return workLockDocumentResponseContainer;
        }

        /// <inheritdoc />
        public IWorkLockDocumentResponseContainer UndoWorkLock(IItemParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            IWorkLockDocumentResponseContainer workLockDocumentResponseContainer = new WorkLockDocumentResponseContainer();
            try
            {
                Checks.CheckParameter(parameter);
                Checks.CheckObjectIdentity(parameter.Item);
            }
            catch (Exception exception)
            {
                var identity = parameter.Item;
                workLockDocumentResponseContainer = this.CreateErrorResponseContainerFromException<WorkLockDocumentResponseContainer>(this.webServiceErrorFactory, exception, identity);
                return workLockDocumentResponseContainer;
            }

            var prinemexObject = this.GetObject(parameter.Item);
            if (prinemexObject == null)
            {
                Exceptions.ObjectNotFoundException(parameter.Item);
            }

            workLockDocumentResponseContainer.ItemIdentity = parameter.Item;
            workLockDocumentResponseContainer.Item = Converter.WMObjectToObject(prinemexObject);
            this.UndoWorkLock(prinemexObject);

            return workLockDocumentResponseContainer;
        }

        /// <summary>
        /// Gets a download stream for the specified document.
        /// </summary>
        /// <param name="parameter">The download operation's options.</param>
        /// <returns>The download response container.</returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="parameter"/> is null.
        /// </exception>
        public IDownloadDocumentResponseContainer Download(IDownloadParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            Checks.CheckParameter(parameter);   
            Checks.CheckObjectIdentity(parameter.Item);

            var downloadDocumentResponseContainer = new DownloadDocumentResponseContainer();

            try
            {
                var prinemexObject = this.GetObject(parameter.Item);
                if (prinemexObject == null)
                {
                    Exceptions.ObjectNotFoundException(parameter.Item);
                }

                if (parameter.Flags.HasFlag(DownloadFlags.CheckOut))
                {
                    // The checkout happens before the stream is opened, so a failed checkout gives
                    // an error response without a stream.
                    this.CheckOut(prinemexObject);
                }

                downloadDocumentResponseContainer.Stream = this.prinemexStreamProvider.GetPrinemexStream(prinemexObject);
                downloadDocumentResponseContainer.Item = Converter.WMObjectToObject(prinemexObject);
                // ContentLength comes from dwSize, not from the stream.
                downloadDocumentResponseContainer.ContentLength = this.GetBinarySize(prinemexObject);
            }
            catch (Exception exception)
            {
                GlobalLog.Logger.WriteError(exception);

                if (parameter != null && parameter.Item != null)
                {
                    // The error is stored per identity so that a later GetError call for the same
                    // item can report it.
                    this.errorhandlingFunctions.SaveError(parameter.Item, exception);
                }

                downloadDocumentResponseContainer = this.CreateErrorResponseContainerFromException<DownloadDocumentResponseContainer>(this.webServiceErrorFactory, exception, parameter.Item);
            }

            return downloadDocumentResponseContainer;
        }

        /// <inheritdoc />
        public IItemResponseContainer GetError(IWSObjectIdentity objectIdentity)
        {
            if (objectIdentity == null)
            {
                throw new ArgumentNullException("objectIdentity");
            }

            Checks.CheckParameter(objectIdentity);

            try
            {
                return ItemResponseContainer.CreateResponseContainer(objectIdentity, this.errorhandlingFunctions.GetError(objectIdentity));
            }
            catch (Exception exception)
            {
                return this.CreateErrorResponseContainerFromException<DownloadDocumentResponseContainer>(this.webServiceErrorFactory, exception, objectIdentity);
            }
        }

        /// <summary>
        /// Gets the details of a file's life cycle.
        /// </summary>
        /// <param name="parameter">The parameter of the binary details operation.</param>
        /// <returns>The response container.</returns>
        /// <exception cref="ArgumentNullException">The prinemexSession is null.</exception>
        /// <exception cref="Exceptions.AccessDeniedException">New entity has to be created on the same level as the source entity.</exception>
        /// <exception cref="ObjectNotFoundException">Missing data for move procedure.</exception>
        /// <exception cref="WMException">e.Message - e.Description</exception>
        public ILifecycleResponseContainer GetLifecycleDetails(IItemParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }
            Checks.CheckObjectIdentity(parameter.Item);
            // The lookup and the not-found check happen before the try block, so a missing object
            // throws instead of returning an error container.
            var prinemexObject = this.GetObject(parameter.Item);
            if (prinemexObject == null)
            {
                Exceptions.ObjectNotFoundException(parameter.Item);
            }

            ILifecycleResponseContainer lifecycleResponseContainer = new LifecycleResponseContainer();

            try
            {
                ILifecycleResponse lifecycleDetails = new LifecycleResponse();
                ILifecycleParameter editable = new LifecycleParameter
                {
                    PeriodBase = (LifecyclePeriodBases)prinemexObject.aWMLifeCycle.GetPeriodBase(WMLifeCycleType.InsertRetention),
                    Unit = (LifecyclePeriodUnits)prinemexObject.aWMLifeCycle.GetPeriodUnit(WMLifeCycleType.InsertRetention),
                    Period = prinemexObject.aWMLifeCycle.GetPeriod(WMLifeCycleType.InsertRetention),
                    Norm = (LifecyclePeriodNorms)prinemexObject.aWMLifeCycle.GetPeriodNorm(WMLifeCycleType.InsertRetention),
                    Start = (DateTime) prinemexObject.aWMLifeCycle.aCreationDate,
                    End = (DateTime) prinemexObject.aWMLifeCycle.GetPeriodEndDate(WMLifeCycleType.InsertRetention),
                    IsLifeCycleRuleChanged = prinemexObject.aWMLifeCycle.IsLifeCycleRuleChanged(WMLifeCycleType.InsertRetention),
                    IsManualChanged = prinemexObject.aWMLifeCycle.IsManualChanged(WMLifeCycleType.InsertRetention),
                    IsManualEdit = prinemexObject.aWMLifeCycle.IsManualEdit(WMLifeCycleType.InsertRetention),
                    IsManualMove = prinemexObject.aWMLifeCycle.IsManualMove(WMLifeCycleType.InsertRetention),
                    IsNoAutoMove = prinemexObject.aWMLifeCycle.IsNoAutoMove(WMLifeCycleType.InsertRetention),
                    IsNoSelfContained = prinemexObject.aWMLifeCycle.IsNoSelfContained(WMLifeCycleType.InsertRetention)
                };

                lifecycleDetails.Editable = editable;

                // The archive period starts one second after the editable period ends. For
                // example, an editable end of 23:59:59 gives an archive start of 00:00:00 on the
                // following day.
                ILifecycleParameter archived = new LifecycleParameter
                {
                    PeriodBase = (LifecyclePeriodBases)prinemexObject.aWMLifeCycle.GetPeriodBase(WMLifeCycleType.ArchiveRetention),
                    Unit = (LifecyclePeriodUnits)prinemexObject.aWMLifeCycle.GetPeriodUnit(WMLifeCycleType.ArchiveRetention),
                    Period = prinemexObject.aWMLifeCycle.GetPeriod(WMLifeCycleType.ArchiveRetention),
                    Norm = (LifecyclePeriodNorms)prinemexObject.aWMLifeCycle.GetPeriodNorm(WMLifeCycleType.ArchiveRetention),
                    Start = editable.End.AddSeconds(1),
                    End = (DateTime) prinemexObject.aWMLifeCycle.GetPeriodEndDate(WMLifeCycleType.ArchiveRetention),
                    IsLifeCycleRuleChanged = prinemexObject.aWMLifeCycle.IsLifeCycleRuleChanged(WMLifeCycleType.ArchiveRetention),
                    IsManualChanged = prinemexObject.aWMLifeCycle.IsManualChanged(WMLifeCycleType.ArchiveRetention),
                    IsManualEdit = prinemexObject.aWMLifeCycle.IsManualEdit(WMLifeCycleType.ArchiveRetention),
                    IsManualMove = prinemexObject.aWMLifeCycle.IsManualMove(WMLifeCycleType.ArchiveRetention),
                    IsNoAutoMove = prinemexObject.aWMLifeCycle.IsNoAutoMove(WMLifeCycleType.ArchiveRetention),
                    IsNoSelfContained = prinemexObject.aWMLifeCycle.IsNoSelfContained(WMLifeCycleType.ArchiveRetention)
                };
                // An unknown archive period base is reported as Custom. The editable period base
                // is passed on unchanged.
                archived.PeriodBase = (int) archived.PeriodBase == (int) WMLifeCyclePeriodBase.UnknownPeriodBase
                    ? LifecyclePeriodBases.Custom
                    : archived.PeriodBase;
                lifecycleDetails.Archived = archived;
                lifecycleResponseContainer.Document = lifecycleDetails;
            }
            catch (Exception exception)
            {
                GlobalLog.Logger.WriteError(exception);
                var prinemexError = this.webServiceErrorFactory.CreateWebServiceError(exception, parameter.Item);
                lifecycleResponseContainer = new LifecycleResponseContainer {Error = this.webServiceErrorFactory.Convert(prinemexError)};
            }

            return lifecycleResponseContainer;
        }

        /// <summary>
        /// Uploads content from a stream to a prinemex document.
        /// </summary>
        /// <param name="parameter">The parameter of upload operation.</param>
        /// <returns>The response container.</returns>
        /// <exception cref="ArgumentNullException">The prinemexSession is null or stream is null.</exception>
        /// <exception cref="ObjectNotFoundException">The requested object could not be found.</exception>
        /// <exception cref="ArgumentNullException">File name not found in attribute values.</exception>
        /// <exception cref="ObjectNotFoundException">
        /// <path to object > could not be created because there are more documents with the same name.
        /// </exception>
        /// <exception cref="ArgumentException">Object exists yet, so we should not save a new version.</exception>
        /// <exception cref="ArgumentException">Save New Version yet...</exception>
        /// <exception cref="Exceptions.AccessDeniedException">You do not have the necessary rights. Set an object to work lock or check out.</exception>
        /// <exception cref="WMException">e.Message - e.Description</exception>
        public IUploadDocumentResponseContainer Upload(IUploadParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            // If the identity is not null and the default upload location flag is set, use the configured default upload location
            if (parameter.Item != null && parameter.Flags.HasFlag(UploadFlags.DefaultUploadLocation) && ServiceContext.DefaultUploadLocation != null)
            {
                // The configured default location replaces any location sent by the client.
                // NewName is forced, so the upload goes through TryCreateNewObject and picks a
                // free name instead of looking up an existing object there.
                parameter.Item.Location = ServiceContext.DefaultUploadLocation;

                // Upload under a new name in the default location
                parameter.Flags |= UploadFlags.NewName;
            }

            // The identity check runs after the default-location override, so it validates the
            // location actually used.
            Checks.CheckObjectIdentity(parameter.Item);

            var uploadDocumentResponseContainer = new UploadDocumentResponseContainer();

            try
            {
                // Upload to target
                var prinemexObject = this.GetUploadTarget(parameter.Item, parameter.Flags);

                // write the stream into the prinemex object
                this.prinemexStreamProvider.WriteStreamIntoObject(parameter.Stream, prinemexObject);

                // return prinemex object identity
                uploadDocumentResponseContainer.Item = Converter.WMObjectToObject(prinemexObject);

                // decChangedTime is added as a system attribute so the client receives the change
                // stamp of the object after this write.
                var changedTime = prinemexObject.GetVariableValue("decChangedTime");
                if (changedTime != null)
                {
                    var changedTimeAttribute = new WSAttribute("decChangedTime", changedTime, WSValueType.DateTime) {IsSystem = true};
                    uploadDocumentResponseContainer.Item.Attributes.Add(changedTimeAttribute);
                }

                if (parameter.Flags.HasFlag(UploadFlags.RequestIndexingDetails))
                {
                    uploadDocumentResponseContainer.IndexingDetails = this.indexingController.GetIndexingDetails(uploadDocumentResponseContainer.Item);
                }
            }
            catch (Exception exception)
            {
                GlobalLog.Logger.WriteError(exception);
                var prinemexError = this.webServiceErrorFactory.CreateWebServiceError(exception);
                uploadDocumentResponseContainer.Error = this.webServiceErrorFactory.Convert(prinemexError);
            }

            return uploadDocumentResponseContainer;
        }

        /// <summary>
        /// Creates a new version of a container.
        /// </summary>
        /// <param name="prinemexObject">The WM object.</param>
        /// <returns>The created object.</returns>
        private IWMObject7 CreateVersion(IWMObject7 prinemexObject)
        {
            if (prinemexObject == null)
            {
                throw new ArgumentNullException("prinemexObject");
            }

            prinemexObject.CreateVersion();

            return prinemexObject;
        }

        /// <summary>
        /// Gets the upload target. Uses the passed flags to determine whether to create or create a new version.
        /// </summary>
        /// <param name="prinemexObjectIdentity">The prinemex object identity.</param>
        /// <param name="uploadFlags">The upload flags.</param>
        /// <returns>The target prinemex object.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="prinemexObjectIdentity"/> is null.</exception>
        /// <exception cref="ObjectNotFoundException">The target could not be found.</exception>
        private IWMObject7 GetUploadTarget(IWSObjectIdentity prinemexObjectIdentity, UploadFlags uploadFlags)
        {
            if (prinemexObjectIdentity == null)
            {
                throw new ArgumentNullException("prinemexObjectIdentity");
            }

            IWMObject7 prinemexObject;

            // If the flags are set to create the parent folder if it does not exit, we first perform the create tree operation
            if (uploadFlags.HasFlag(UploadFlags.CreateFolder))
            {
                // Check if the targeted object already exists. If so, we don't have to build the tree.
                var objectIdentity = new WSObjectIdentity {Entity = Entity.Folder, Location = prinemexObjectIdentity.Location};

                // Create the new name based on the paths' location
                objectIdentity.ExtractNameFromLocation();

                var currentObject = this.GetObject(objectIdentity);

                if (currentObject == null)
                {
                    ICreationParameter parameter = new CreationParameter {Item = objectIdentity};

                    var createContainer = this.CreateTree(parameter);

                    // Return null if the tree couldn't be created (maybe crossed a DL boundary)
                    if (createContainer != null && createContainer.HasErrors && createContainer.Error != null)
                    {
                        GlobalLog.Logger.Write(createContainer.Error.Message, LogLevel.Error);
                        // When tree creation reports an error, null is returned, and the caller
                        // receives no target object.
                        return null;
                    }
                }
            }

            // If defined, use newly named upload process
            if (uploadFlags.HasFlag(UploadFlags.NewName))
            {
                // With NewName, the given Location and Name are only a starting point for
                // TryCreateNewObject. The CheckIn and VersionUp flags are not applied on this
                // path.
                prinemexObject = this.TryCreateNewObject(prinemexObjectIdentity, 30);
            }
            else
            {
                // Otherwise, use default upload process
                prinemexObject = this.GetObject(prinemexObjectIdentity);

                if (prinemexObject == null)
                {
                    Exceptions.ObjectNotFoundException(prinemexObjectIdentity);
                }

                // If the check in flag is set, before we upload we have to check in the target file
                if (uploadFlags.HasFlag(UploadFlags.CheckIn))
                {
                    // Check-in comes before VersionUp, so a new version is created from the
                    // checked-in state.
                    this.CheckInDocument(prinemexObject);
                }

                // If the version up flag is set, we have to create a new version of the target object and return the new versions
                if (uploadFlags.HasFlag(UploadFlags.VersionUp))
                {
                    prinemexObject = this.CreateVersion(prinemexObject);
                }
            }

            return prinemexObject;
        }

        /// <summary>
        /// Tries to the prinemex object. In the case of an existing target, the name of the object is being modified internally to create a new object.
        /// </summary>
        /// <param name="prinemexObjectIdentity">The prinemex object identity.</param>
        /// <param name="numberOfRetries">The number of retries.</param>
        /// <returns>The newly created prinemex object.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="prinemexObjectIdentity"/> is null.</exception>
        /// <exception cref="ArgumentException"><paramref name="numberOfRetries"/> is <code>zero or less</code>.</exception>
        /// <exception cref="WebServiceException">Too many retries. -or- The creation of the document failed.</exception>
        /// <exception cref="ObjectNotFoundException">The target could not be found.</exception>
        private IWMObject7 TryCreateNewObject(IWSObjectIdentity prinemexObjectIdentity, int numberOfRetries)
        {
            if (prinemexObjectIdentity == null)
            {
                throw new ArgumentNullException("prinemexObjectIdentity");
            }

            if (numberOfRetries <= 0)
            {
                throw new ArgumentException("The number of retries must be greater than zero.");
            }

            // GetFileNameWithoutExtension and GetExtension split at the last dot only: "a.tar.gz"
            // gives "a.tar" and ".gz". The numbering is therefore inserted before the last
            // extension.
            var fileName = Path.GetFileNameWithoutExtension(prinemexObjectIdentity.Name);
            var fileExtension = Path.GetExtension(prinemexObjectIdentity.Name);
            var isFileExtensionSet = !string.IsNullOrEmpty(fileExtension);

            // Use a create parameter for creation
            ICreateDocumentParameter createParameter = new CreateDocumentParameter
            {
                Item = new WSObjectIdentity
                {
                    Entity = prinemexObjectIdentity.Entity,
                    Id = prinemexObjectIdentity.Id,
                    Location = prinemexObjectIdentity.Location,
                    Name = prinemexObjectIdentity.Name
                },
                CreateFolder = false
            };

            // Create the object
            var numberOfAttempts = numberOfRetries;
            var numberOfTries = 1;
            var createSuccess = false;

            while (numberOfTries <= numberOfAttempts)
            {
                createSuccess = false;

                // Create turns exceptions into a failure container, so a name conflict arrives
                // here as ErrorCodes.AnotherObjectAlreadyUsesThisObjectName in the container and
                // not as an exception.
                var createContainer = this.Create(createParameter);

                // If no error was set, we can stop
                if (createContainer == null || createContainer.Error == null)
                {
                    createSuccess = true;
                    break;
                }

                if (createContainer.Error.ErrorCode == (int) ErrorCodes.AnotherObjectAlreadyUsesThisObjectName)
                {
                    // The first attempt uses the given name. After a name conflict the next names
                    // are "report (2).pdf", "report (3).pdf" and so on. With 30 retries, the last
                    // name tried is "report (30).pdf". A name without an extension gets no suffix,
                    // as in "notes (2)".
                    createParameter.Item.Name = string.Format("{0} ({1})", fileName, ++numberOfTries);
                    if (isFileExtensionSet)
                    {
                        createParameter.Item.Name += fileExtension;
                    }
                }
                else
                {
                    // Any other error also ends the loop. createSuccess only means "stop
                    // retrying"; the lookup below decides whether an object really exists under
                    // the last name tried.
                    createSuccess = true;
                    break;
                }
            }

            IWMObject7 prinemexObject = null;
            if (createSuccess)
            {
                prinemexObject = this.GetObject(createParameter.Item);
            }

            if (prinemexObject == null)
            {
                // numberOfTries is greater than the number of attempts only when the last name
                // tried also conflicted. Every other failure is reported as a plain
                // DocumentCouldNotBeCreated.
                if (numberOfTries > numberOfAttempts)
                {
                    throw new WebServiceException(string.Format("Too many retries to create the document '{0}'.", prinemexObjectIdentity), ErrorCodes.DocumentCouldNotBeCreated);
                }

                this.webServiceErrorFactory.ThrowWebServiceException(ErrorCodes.DocumentCouldNotBeCreated, prinemexObjectIdentity);
            }

            return prinemexObject;
        }

        /// <summary>
        /// Performs a check-in operation on the specified prinemex object.
        /// </summary>
        /// <param name="prinemexObject">The prinemex object.</param>
        /// <exception cref="ArgumentNullException"><paramref name="prinemexObject"/> is null.</exception>
        /// <exception cref="WebServiceException">Object is not checked out.</exception>
        private void CheckInDocument(IWMObject7 prinemexObject)
        {
            if (prinemexObject == null)
            {
                throw new ArgumentNullException("prinemexObject");
            }

            // An object that is not editable for check-in is reported as
            // CannotCheckInBecauseNotCheckedOut.
            if (!prinemexObject.IsEditableFor((int) WMConstLocking.wmLockingCheckIn))
            {
                throw new WebServiceException(string.Format("Can not check in the document '{0}', because it is not checked out.", prinemexObject.aPath), ErrorCodes.CannotCheckInBecauseNotCheckedOut);
            }

            var lockFlags = (int) WMConstLocking.wmLockingCheckIn;
            try
            {
                // If LockFor fails, nothing is saved and no error is raised; the upload continues
                // with the object as it is.
                if (prinemexObject.LockFor(lockFlags))
                {
                    prinemexObject.Save2(false, HISTORY_Check_In, string.Empty);
                }
            }
            finally
            {
                if (prinemexObject != null && prinemexObject.IsLockedFor(true, lockFlags))
                {
                    prinemexObject.unlock();
                }
            }
        }

        /// <summary>
        /// Deletes the given file including its versions related to the provided flags.
        /// </summary>
        /// <param name="parameter">The parameter for deletion operations.</param>
        /// <returns>The response container.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="parameter" /> is null.</exception>
        /// <exception cref="ArgumentException">The session is not avaialble.</exception>
        private IItemResponseContainer DeleteWithVersions(IDeleteDocumentParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            var prinemexObject = this.GetObject(parameter.Item);

            if (prinemexObject == null)
            {
                Exceptions.ObjectNotFoundException(parameter.Item);
            }

            var itemResponseContainer = ItemResponseContainer.CreateResponseContainer(prinemexObject);
            var deleteResponseContainers = new List<IItemResponseContainer>();

            var versionNumber = (int) prinemexObject.GetVariableValue("dwVersionNumber");
            // A failure for one version is collected and does not stop the loop. The outer
            // container describes the addressed object, with the collected failures attached.
            foreach (IWMObject7 versionObject in prinemexObject.aVersions)
            {
                if (versionObject != null)
                {
                    try
                    {
                        // AllPreVersions selects every version. WithPostVersions on its own
                        // selects versions whose number is not above the addressed object's
                        // number. For example, with current version 3, versions 1, 2 and 3 are
                        // deleted and 4 is kept.
                        if (parameter.Flags.HasFlag(DeleteDocumentFlags.AllPreVersions) || (parameter.Flags.HasFlag(DeleteDocumentFlags.WithPostVersions) && versionNumber >= (int) versionObject.GetVariableValue("dwVersionNumber")))
                        {
                            this.objectController.Delete(versionObject);
                        }
                    }
                    catch (Exception ex)
                    {
                        GlobalLog.Logger.WriteError(ex);
                        var error = this.webServiceErrorFactory.CreateWebServiceError(ex, versionObject);
                        // These error containers carry only the error, not the version's item.
                        deleteResponseContainers.Add(ItemResponseContainer.CreateResponseContainer(new Error
                        {
                            Message = error.Message,
                            ErrorCode = (int) error.ErrorCode
                        }));
                    }
                }
            }

            if (deleteResponseContainers.Count > 0)
            {
                itemResponseContainer.Errors = deleteResponseContainers;
            }

            return itemResponseContainer;
        }

        /// <summary>
        /// Locks the document based on the provided lock type.
        /// </summary>
        /// <param name="prinemexObject">The prinemex object.</param>
        /// <param name="lockType">Type of the lock.</param>
        /// <returns>
        /// True, if the lock was set.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="prinemexObject" /> is null.</exception>
        private bool Lock(IWMObject7 prinemexObject, DocumentLockType lockType)
        {
            if (prinemexObject == null)
            {
                throw new ArgumentNullException("prinemexObject");
            }

            // When neither flag is set, lockFlags stays default(WMConstLocking) and the comment
            // stays empty.
            var lockFlags = default(WMConstLocking);
            var comment = string.Empty;
            if (lockType.HasFlag(DocumentLockType.CheckOut))
            {
                lockFlags = WMConstLocking.wmLockingCheckOut;
                comment = HISTORY_Check_Out;
            }
            else if (lockType.HasFlag(DocumentLockType.Work))
            {
                lockFlags = WMConstLocking.wmLockingWorkLockSet;
                comment = HISTORY_Work_Lock;
            }

            // Already holding the lock counts as success. In that case nothing is saved and no
            // history comment is written.
            var lockSuccess = prinemexObject.IsLockedFor(true, (int) lockFlags);
            if (!lockSuccess)
            {
                if (!prinemexObject.LockFor((int) lockFlags))
                {
                    throw new WebServiceException(string.Format("The document '{0}' could not be locked.", prinemexObject.aPath), ErrorCodes.CannotLockObject);
                }

                try
                {
                    // Save2 persists the lock together with the history comment constant, CheckOut
                    // or WorkLockSet.
                    prinemexObject.Save2(false, comment, string.Empty);
                    lockSuccess = true;
                }
                catch (Exception)
                {
                    throw new WebServiceException(string.Format("The document '{0}' could not be locked.", prinemexObject.aPath), ErrorCodes.CannotSetLock);
                }
                finally
                {
                    // A work lock must stay set after this method returns, so only other lock
                    // kinds are released here. The object lock taken for a checkout is released
                    // once Save2 has persisted it.
                    if (prinemexObject.IsLockedFor(true, (int) lockFlags) && lockFlags != WMConstLocking.wmLockingWorkLockSet)
                    {
                        prinemexObject.unlock();
                    }
                }
            }

            return lockSuccess;
        }

        /// <summary>
        /// Reverts the work lock for the provided identity, if the operation was successful.
        /// </summary>
        /// <param name="prinemexObject">The prinemex object.</param>
        /// <exception cref="ArgumentNullException"><paramref name="prinemexObject" /> is null.</exception>
        public void UndoWorkLock(IWMObject7 prinemexObject)
        {
            if (prinemexObject == null)
            {
                throw new ArgumentNullException("prinemexObject");
            }

            // When the object is not editable for undo-checkout, nothing happens and no error is
            // raised.
            if (prinemexObject.IsEditableFor((int) WMConstLocking.wmLockingUndoCheckOut))
            {
                if (prinemexObject.LockFor((int) WMConstLocking.wmLockingUndoCheckOut))
                {
                    var unpublish = (int) WMConstUnpublish.wmUnpublishMakeHidden;
                    prinemexObject.UndoCheckOut2(string.Empty, unpublish);
                    try
                    {
                        prinemexObject.Save2(false, HISTORY_Undo_WorkLock, string.Empty);
                    }
                    catch (Exception)
                    {
                        throw new WebServiceException(string.Format("The document '{0}' could not be saved.", prinemexObject.aPath), ErrorCodes.CannotSetLock);
                    }
                    finally
                    {
                        // The lock taken above is released in every case, including when Save2
                        // fails and its exception is rethrown as CannotSetLock.
                        if (prinemexObject.IsLockedFor(true, (int) WMConstLocking.wmLockingUndoCheckOut))
                        {
                            prinemexObject.unlock();
                        }
                    }
                }
                else
                {
                    throw new WebServiceException(string.Format("The document '{0}' could not be unlocked.", prinemexObject.aPath), ErrorCodes.CannotLockObject);
                }
            }
        }

        /// <summary>
        /// Checks out the provided file.
        /// </summary>
        /// <param name="prinemexObject">The prinemex object (file).</param>
        /// <exception cref="ArgumentNullException"><paramref name="prinemexObject" /> is null.</exception>
        private void CheckOut(IWMObject7 prinemexObject)
        {
            this.Lock(prinemexObject, DocumentLockType.CheckOut);
        }

        /// <summary>
        /// Generates an HTML conversion of the prinemex document based on the provided parameters for the result intented to be used for rendering the document from outside.
        /// </summary>
        /// <remarks>This method differs from CreateHtml as from the execution is not known how the created HTML is being used afterwards. Therefore we have to add a specific process prefix to make the result available to outside of prinemex.</remarks>
        /// <param name="parameter">The html conversion parameter.</param>
        /// <returns>The response container for the operation.</returns>
        public IHtmlPreviewResponseContainer HtmlPreview(IHtmlPreviewParameter parameter)
        {
            Checks.CheckHtmlPreviewParameter(parameter);     
            var parameterWithSyncCreationSupport = parameter as IHtmlPreviewParameter2;

            var prinemexObject = this.GetObject(parameter.Item);
            if (prinemexObject == null)
            {
                Exceptions.ObjectNotFoundException(parameter.Item);
            }

            // Check if we have a document which is not empty
            long size;
            object sizeValue;
            // The empty-document check applies only when dwSize comes back as a boxed long equal
            // to 0. Any other value type skips the check, and the preview is attempted.
            if ((sizeValue = prinemexObject.GetVariableValue("dwSize")) is long && (size = (long) sizeValue) == 0L)
            {
                throw new WebServiceException("The document is empty and therefore a preview can not be generated.", ErrorCodes.NothingToPreview);
            }

            // Worked example for a document named "report.docx": targetFileName is "preview.docx"
            // and targetHtmlFileName is "preview.docx.html". The converter input is written as
            // "preview.docx", and its output is "preview.docx.html". The readiness check and the
            // preview URL both refer to that output file.
            var targetFileName = "preview" + Path.GetExtension(prinemexObject.aName);
            var targetHtmlFileName = targetFileName + ".html";

            // Generate the sub folder name by using the object's path as well as the object's lastchanged time
            var changedTime = prinemexObject.GetVariableValue("decChangedTime");
            // The identifier is the SHA-1 of "<path>_<changed time>". Any save that changes
            // decChangedTime therefore produces a new cache directory, and a preview of an older
            // state is not reused. The "_SYNC" suffix keeps synchronously and asynchronously
            // created previews of the same document state in separate directories.
            var currentDocumentIdentifier = this.CreateHtmlPreviewIdentifier(prinemexObject.aPath, changedTime.ToString());
            if (parameterWithSyncCreationSupport != null && parameterWithSyncCreationSupport.SynchronousCreation)
            {
                currentDocumentIdentifier += "_SYNC";
            }

            // Construct already the result.
            IHtmlPreviewResponseContainer htmlPreviewResponseContainer = ItemResponseContainerBase<HtmlPreviewResponseContainer>.CreateResponseContainer(prinemexObject);
            htmlPreviewResponseContainer.PreviewUrl = this.CreateHtmlPreviewUrl(parameter, currentDocumentIdentifier, targetFileName);

            // The preview directory is <AbsoluteCacheDir>\<identifier>.
            // IsHtmlPreviewReadyForDeployment rebuilds the same combination, so the two must stay
            // in step or a finished preview is never found.
            var htmlPreviewPath = Path.Combine(parameter.AbsoluteCacheDir, currentDocumentIdentifier);

            // If the preview directory exists already, return result because we can assume it has been created properly in a previous request.
            var exists = this.IsHtmlPreviewReadyForDeployment(parameter, currentDocumentIdentifier, targetHtmlFileName);
            if (exists)
            {
                return htmlPreviewResponseContainer;
            }

            // A key in htmlPreviewLockObjects means another request in this process is already
            // creating this preview. This request then polls for the finished file instead of
            // starting a second conversion into the same directory. The dictionary is static, so
            // the rule holds across all controller instances in the process, but not across
            // processes.
            var inCreation = this.IsHtmlPreviewCreationInProcess(currentDocumentIdentifier);

            if (inCreation)
            {
                try
                {
                    // The request polls once per second until the preview is ready or
                    // PreviewGenerationTimeout milliseconds have been counted. With 30000 that is
                    // at most 30 checks. Only the sleep steps are counted, so the real wait also
                    // includes the time each file check takes.
                    var waitingTime = ServiceContext.PreviewGenerationTimeout;
                    var sleepingTime = 1000;

                    while (waitingTime > 0)
                    {
                        Thread.Sleep(sleepingTime);
                        waitingTime -= sleepingTime;

                        exists = this.IsHtmlPreviewReadyForDeployment(parameter, currentDocumentIdentifier, targetHtmlFileName);
                        if (exists)
                        {
                            break;
                        }
                    }

                    // Check whether we somehow failed to wait for the completion of the html preview file creation.
                    if (waitingTime <= 0)
                    {
                        throw new WebServiceException(string.Format("The html preview of the document '{0}' was not generated within a specific amount of time.", parameter.Item), ErrorCodes.NoReaction);
                    }
                }
                catch (Exception exception)
                {
                    GlobalLog.Logger.WriteError(exception);
                    htmlPreviewResponseContainer = ItemResponseContainerBase<HtmlPreviewResponseContainer>.CreateResponseContainer(exception);
                }
            }
            else
            {
                Task creationTask = null;
                try
                {
                    // The check outside the lock avoids the monitor in the common case. The
                    // repeated check inside the lock stops two requests for the same preview
                    // identifier from both adding the key and both starting a creation task. Only
                    // the presence of a key matters here; the stored object is never read.
                    if (!htmlPreviewLockObjects.ContainsKey(currentDocumentIdentifier))
                    {
                        lock (htmlPreviewLockObjects)
                        {
                            if (!htmlPreviewLockObjects.ContainsKey(currentDocumentIdentifier))
                            {
                                // At this point, it is ensured that no other thread or service instance is handling the creation for the specific HTML preview.
                                htmlPreviewLockObjects.TryAdd(currentDocumentIdentifier, new object());

                                // Only parameters that also implement IHtmlPreviewParameter2 start
                                // a creation task. For a plain IHtmlPreviewParameter no task is
                                // started, and the key added above is removed again in the finally
                                // block below.
                                if (parameterWithSyncCreationSupport != null)
                                {
                                    // Just fire and forget, no awaiting here!
                                    creationTask = this.CreateHtmlPreview(parameterWithSyncCreationSupport, htmlPreviewPath, targetFileName, prinemexObject);
                                    // ContinueWith without options runs when the task ends in any
                                    // state: completed, faulted or canceled. A failed conversion
                                    // therefore still releases the identifier, and a later request
                                    // can try again.
                                    creationTask.ContinueWith(t =>
                                    {
                                        object removedLockObject;
                                        htmlPreviewLockObjects.TryRemove(currentDocumentIdentifier, out removedLockObject);
                                    });
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Remove the lock object from the concurrent dictionary, unless the started creation task removes it on completion!
                    if (htmlPreviewLockObjects != null && creationTask == null)
                    {
                        // The key is dropped here only when no creation task was started. Once a
                        // task exists, its continuation owns the removal. Removing the key here as
                        // well would let another request start a second conversion into the same
                        // directory while the first one is still running.
                        object outLockObject;
                        htmlPreviewLockObjects.TryRemove(currentDocumentIdentifier, out outLockObject);
                    }
                }
            }

            return htmlPreviewResponseContainer;
        }

        /// <summary>
        /// Checks whether a file conversion is being processed for a corresponding html preview identifier, meaning the corresponding thread is inside the lock.
        /// </summary>
        /// <param name="documentIdentifier">A document ID corresponding to a file.</param>
        /// <returns>True if a conversion process for a file is taking place on another thread, i.e. the current thread entered the lock.</returns>
        private bool IsHtmlPreviewCreationInProcess(string documentIdentifier)
        {
            return htmlPreviewLockObjects.ContainsKey(documentIdentifier);
        }

        /// <summary>
        /// Checks whether the converter output file is present within the given html preview root directory, indicating the preview files are ready for deployment.
        /// </summary>
        /// <param name="htmlPreviewParameter">The parameter of the preview process.</param>
        /// <param name="documentIdentifier">The document identifier.</param>
        /// <param name="documentName">The document name.</param>
        /// <returns>True whether the output file of WMHTMLConverter exists.</returns>
        private bool IsHtmlPreviewReadyForDeployment(IHtmlPreviewParameter htmlPreviewParameter, string documentIdentifier, string documentName)
        {
            var previewRootPath = Path.Combine(htmlPreviewParameter.AbsoluteCacheDir, documentIdentifier);
            var converterFilePath = this.CreateConverterFilePath(previewRootPath, documentName);

            return Directory.Exists(previewRootPath) && File.Exists(converterFilePath);
        }

        /// <summary>
        /// Combines the path to the file holding the document's stream for conversion.
        /// </summary>
        /// <remarks>This method abstracts the usage of Path.Combine for a given combination of input and output paths.</remarks>
        /// <param name="previewRootPath">The path to the document's cache preview directory.</param>
        /// <param name="documentName">The document name.</param>
        /// <returns>A computed path for the file containing the document's stream to be converted.</returns>
        private string CreateConverterFilePath(string previewRootPath, string documentName)
        {
            return Path.Combine(previewRootPath, documentName);
        }

        /// <summary>
        /// Creates the HTML preview for the given prinemex object.
        /// This method is optimized to be executed as a new task.
        /// </summary>
        /// <param name="parameter">The preview parameter.</param>
        /// <param name="previewRootPath">The path to the preview root directory.</param>
        /// <param name="documentName">The (target) document name, following our convention for the actual prinemex document name with a simplified designation (without extension).</param>
        /// <param name="prinemexObject">The prinemex object.</param>
        private async Task CreateHtmlPreview(IHtmlPreviewParameter2 parameter, string previewRootPath, string documentName, IWMObject7 prinemexObject)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            if (string.IsNullOrEmpty(previewRootPath))
            {
                throw new ArgumentException("The preview root path is null or empty.", "previewRootPath");
            }

            if (string.IsNullOrEmpty(documentName))
            {
                throw new ArgumentException("The document name is null or empty.", "documentName");
            }

            if (prinemexObject == null)
            {
                throw new ArgumentNullException("prinemexObject");
            }

            // Create internal path for converter input/output pre-computing.
            var converterFilePath = this.CreateConverterFilePath(previewRootPath, documentName);
            // Direct export applies only when the object's name ends in ".html", compared after
            // lower-casing. The copied stream is then the final output. Its name gains a second
            // ".html", for example "preview.html.html", which is exactly the name the preview URL
            // and the readiness check expect.
            bool exportDirectly = ServiceContext.PreviewExportHtmlDirectly && prinemexObject.aName.ToLower().EndsWith(".html");
            if (exportDirectly)
            {
                converterFilePath = converterFilePath + ".html";
            }

            try
            {
                // 0. Create preview directory.
                Directory.CreateDirectory(previewRootPath);

                // 1. Get actual document stream and write it into specified folder
                using (var documentStream = await this.GetDocumentStream(prinemexObject))
                {
                    using (var converterFileStream = new FileStream(converterFilePath, FileMode.OpenOrCreate, FileAccess.Write))
                    {
                        this.CopyStream(documentStream, converterFileStream);
                    }
                }
                // This returns early, and the finally block below leaves the written file in place
                // because exportDirectly is true. The copied HTML is the result itself.
                if (exportDirectly == true)
                {
                    // The HTML file was just written, and no further conversion needed.
                    return;
                }

                // 2. Convert actual document to target html structure
                var webViewExporterSucceeded = false;
                if (ServiceContext.UseOldPreview == false)
                {
                    var webViewExporterOutputFile = converterFilePath + ".html";

                    // Run the external web view exporter, which waits for completion only in synchronous mode.
                    var exitCode = this.RunWebViewExporter(converterFilePath, webViewExporterOutputFile, parameter.SynchronousCreation);
                    webViewExporterSucceeded = (exitCode == 0);
                    
                    if (!webViewExporterSucceeded)
                    {
                        throw new Exception(String.Format("Failed to create new preview, exit code:{0}", exitCode));
                    }

                    // Wait until the preview is generated and can be opened successfully.
                    var previewOpened = false;
                    var waitingTime = 0;
                    var sleepTime = 300;
                    var maximumTime = ServiceContext.PreviewGenerationTimeout;
                    var fileInfo = new FileInfo(webViewExporterOutputFile);
                    while (true)
                    {
                        if (fileInfo.Exists && fileInfo.Length > 0)
                        {
                            try
                            {
                                using (fileInfo.OpenRead())
                                {
                                    previewOpened = true;
                                    webViewExporterSucceeded = true;
                                    break;
                                }
                            }
                            catch 
                            {
                                /* Do nothing if file opening fails, try again after waiting */
                            }
                        }
                        if (!previewOpened)
                        {
                            Thread.Sleep(sleepTime);
                            waitingTime += sleepTime;
                            fileInfo.Refresh();
                        }
                        if (previewOpened || waitingTime >= maximumTime)
                        {
                            break;
                        }
                    }
                }

                // A zero exit code leaves webViewExporterSucceeded true even if the poll above
                // ends by timeout, and a non-zero code throws. The WMHTMLConverter branch is
                // therefore reached only when UseOldPreview is set.
                if (!webViewExporterSucceeded)
                {
                    // Create HTML conversion for this path and put the result into the newly generated subfolder.
                    var result = this.CreateHTMLConverter(parameter);
                    result.ConvertFile(converterFilePath, converterFilePath + ".html");
                }
            }
            finally
            {
                // In any 'surmount' case try to delete the used reflection file artifact if it still exists.
                if (File.Exists(converterFilePath) && exportDirectly == false)
                {
                    File.Delete(converterFilePath);
                }
            }
        }

        /// <summary>
        /// Run the web view exporter process and optionally wait for it to exit (non-async converting mode exports assets "in the background" from preview page).
        /// </summary>
        /// <param name="inputFile">input file to convert</param>
        /// <param name="outputFile">output file to write to</param>
        /// <param name="synchronousCreation">wait for process to exit</param>
        /// <returns>0 if the process was run, otherwise -1.</returns>
        private int RunWebViewExporter(string inputFile, string outputFile, bool synchronousCreation)
        {
            if (!String.IsNullOrEmpty(ServiceContext.WebViewExporterFilePath))
            {
                var addonTemplatePath = "..\\..\\assets\\WebViewExporter\\";
                var componentsPath = Path.Combine(ServiceContext.ServiceRootPath, "assets", "WebViewExporter");
                var creationMode = synchronousCreation ? "sync" : "async";
                // The arguments are positional: input, output, application common path, template
                // path, sync/async mode, PreferNativePdfExport, components path. The template
                // path, the mode and the flag are not quoted, so none of them may contain spaces.
                var arguments = string.Format("\"{0}\" \"{1}\" \"{2}\" {3} {4} {5} \"{6}\"",
                    inputFile,
                    outputFile,
                    Prinemex.PrinemexEnvironment.GetCommonPath(CommonDirectory.Application),
                    addonTemplatePath,
                    creationMode,
                    ServiceContext.PreferNativePdfExport,
                    componentsPath
                    );

                // EnableRaisingEvents is needed for the Exited handler below to fire. That handler
                // is the only place the process gets disposed, including in asynchronous mode
                // where nothing waits for it.
                var process = new Process
                {
                    StartInfo = {
                        FileName = ServiceContext.WebViewExporterFilePath,
                        Arguments = arguments,
                        WindowStyle = ProcessWindowStyle.Hidden,
                        UseShellExecute = false,
                        RedirectStandardOutput = ServiceContext.LogLevel >= LogLevel.Debug,
                        RedirectStandardError = ServiceContext.LogLevel >= LogLevel.Debug
                    },
                    EnableRaisingEvents = true,
                };

                var exitCode = -1;
                Stopwatch process_timer = null;
                try
                {
                    process.Start();
                    if (ServiceContext.LogLevel >= LogLevel.Debug)
                    {
                        if (ServiceContext.LogLevel >= LogLevel.Debug)
                        {
                            GlobalLog.Logger.Write(string.Format("Run web view exporter process with ID '{0}': START", process.Id), LogLevel.Debug);

                            process_timer = new Stopwatch();
                            process_timer.Start();
                        }
                        process.OutputDataReceived += OnOutputDataReceivedHandler;
                        process.BeginOutputReadLine();

                        process.ErrorDataReceived += OnErrorDataReceivedHandler;
                        process.BeginErrorReadLine();
                    }

                    // isDisposed keeps the handler from disposing the process twice. process_timer
                    // is created under the same Debug-level condition that the handler checks
                    // before reading ElapsedMilliseconds.
                    var isDisposed = false;
                    process.Exited += (sender, e) =>
                    {
                        if (!isDisposed)
                        {
                            if (ServiceContext.LogLevel >= LogLevel.Debug)
                            {
                                GlobalLog.Logger.Write(string.Format("Run web view exporter process with ID '{0}': DONE [{1} ms]", process.Id, process_timer.ElapsedMilliseconds), LogLevel.Debug);
                                process.OutputDataReceived -= OnOutputDataReceivedHandler;
                                process.ErrorDataReceived -= OnErrorDataReceivedHandler;
                            }
                            process.Dispose();
                            isDisposed = true;
                        }                        
                    };
                    if (synchronousCreation)
                    {
                        process.WaitForExit();
                    }

                    // This is reached once Start has returned and, in sync mode, after
                    // WaitForExit. The process's own exit code is never read, so 0 means the
                    // process could be run.
                    exitCode = 0;
                }
                catch (Exception e)
                {
                    GlobalLog.Logger.WriteError(e);
                }

                return exitCode;
            }
            // -1 when no exporter path is configured. The caller treats that like a failed
            // exporter run and throws.
            return -1;
        }

        private void OnOutputDataReceivedHandler(object sender, DataReceivedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(e.Data))
            {
                GlobalLog.Logger.Write(string.Format("Web view exporter: {0}", e.Data), LogLevel.Debug);
            }
        }

        private void OnErrorDataReceivedHandler(object sender, DataReceivedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(e.Data))
            {
                GlobalLog.Logger.Write(string.Format("Web view exporter: {0}", e.Data), LogLevel.Error);
            }
        }

        /// <summary>
        /// Gets the stream for the document using a prinemex extension or prinemex. Make sure to access the stream in one block, because it keeps the prinemex object locked.
        /// </summary>
        /// <param name="prinemexObject">The prinemex object.</param>
        /// <returns>The document stream.</returns>
        private async Task<Stream> GetDocumentStream(IWMObject7 prinemexObject)
        {
            if (prinemexObject == null)
            {
                throw new ArgumentNullException("prinemexObject");
            }
            
            Stream result = null;
            WrapperImpersonationContext wrapperImpersonationContext = null;

            try
            {
                // A registered IPrinemexObjectsProviderServiceExtension takes precedence over the
                // stream provider. Its GetStream is called while impersonating the current
                // authenticated user.
                var extension = await ServiceContext.ServiceExtensionLoader.GetServiceExtension<IPrinemexObjectsProviderServiceExtension>();
                if (extension != null)
                {
                    var documentId = prinemexObject.aIDEx64;
                    var type = extension.GetType();
                    GlobalLog.Logger.Write($"Impersonated extension call: {type.Name}.GetStream(dwDocID={documentId})", LogLevel.Trace);

                    wrapperImpersonationContext = new WrapperImpersonationContext(WebService.Authentication.Impl.AuthenticationContext.Current);
                    wrapperImpersonationContext.Enter();

                    result = extension.GetStream(documentId);

                    // On success the context is left here. The finally block covers the case where
                    // GetStream throws while still inside the context, so a thread never stays
                    // impersonated.
                    wrapperImpersonationContext.Leave();
                }
            }
            finally
            {
                if (wrapperImpersonationContext != null && wrapperImpersonationContext.IsInContext)
                {
                    wrapperImpersonationContext.Leave();
                }
            }

            // The stream provider is the fallback when no extension is registered or the extension
            // returned null.
            if (result == null)
            {
                result = this.prinemexStreamProvider.GetPrinemexStream(prinemexObject);
            }

            return result;
        }

        /// <summary>
        /// Creates a hash from the provided document id and document changed time, which is used as the session identifier and also as the cache directory name.
        /// </summary>
        /// <param name="documentId">The document id, the file path.</param>
        /// <param name="documentChangedTime">The document changed time.</param>
        /// <returns>The hashed string.</returns>
        private string CreateHtmlPreviewIdentifier(string documentId, string documentChangedTime)
        {
            return this.CalculateSHA1Hash(string.Format("{0}_{1}", documentId, documentChangedTime));
        }

        /// <summary>
        /// Calculates the SHA1 hash of the provided string.
        /// </summary>
        /// <param name="input">The input string.</param>
        /// <returns>The hashed string.</returns>
        private string CalculateSHA1Hash(string input)
        {
            using (SHA1 sha1CryptoService = CryptoServiceTools.GetSHA1CryptoService())
            {
                var hash = sha1CryptoService.ComputeHash(Encoding.UTF8.GetBytes(input));
                // The 20-byte SHA-1 digest becomes 40 uppercase hex characters; for example, the
                // byte 0x0A becomes "0A". The result uses only 0-9 and A-F, so it fits as a
                // directory name and as a URL segment.
                var builder = new StringBuilder(hash.Length*2);
                foreach (var b in hash)
                {
                    builder.Append(b.ToString("X2"));
                }

                return builder.ToString();
            }
        }

        /// <summary>
        /// Creates the HTML preview URL from a computed URL prefix and preview name (name of the HTML file).
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="previewId">The preview id to be used.</param>
        /// <param name="documentName">The document name (not the prinemex document).</param>
        /// <returns>The full preview URL.</returns>
        private string CreateHtmlPreviewUrl(IHtmlPreviewParameter parameter, string previewId, string documentName)
        {
            // Example: prefix "/cache", preview id "<id>" and document name "preview.docx" give
            // "/cache/<id>/preview.docx.html".
            return string.Format("{0}/{1}/{2}", parameter.HttpUrlPrefix, previewId, documentName + ".html");
        }

        /// <summary>
        /// Copies the stream.
        /// </summary>
        /// <param name="sourceStream">The source stream.</param>
        /// <param name="targetStream">The target stream.</param>
        protected void CopyStream(Stream sourceStream, Stream targetStream)
        {
            if (sourceStream == null)
            {
                throw new ArgumentNullException("sourceStream");
            }

            if (targetStream == null)
            {
                throw new ArgumentNullException("targetStream");
            }

            // CopyTo copies from the source's current position to its end. The target is neither
            // rewound nor flushed here.
            sourceStream.CopyTo(targetStream);
        }

        /// <summary>
        /// Creates the HTML converter.
        /// </summary>
        /// <param name="htmlPreviewParam">The html preview parameter.</param>
        /// <returns>The converter.</returns>
        protected WMHTMLConverter CreateHTMLConverter(IHtmlPreviewParameter htmlPreviewParam)
        {
            var templatePath = htmlPreviewParam.AbsoluteTemplatePath;
            var htmlType = Converter.GraphicTypeToGType(htmlPreviewParam.GraphicType);
            var imageQuality = htmlPreviewParam.JpegQuality;
            var dpi = htmlPreviewParam.FontDpi;
            var defaultFont = htmlPreviewParam.DefaultFont;

            // Construct internal HTML converter.
            WMHTMLConverter htmlConverter = new WMHTMLConverterClass();
            htmlConverter.Flavor = WMHTML_Flavors.WMHTML_HTML40 | WMHTML_Flavors.WMHTML_ResourceSetOff | WMHTML_Flavors.WMHTML_ReferToFiles;

            htmlConverter.Template = templatePath;
            htmlConverter.GraphicsType = htmlType;
            htmlConverter.StrictDTD = false;
            htmlConverter.JPEGQual = imageQuality;
            htmlConverter.Charset = WMHTML_Charsets.WMCharSetUTF8;
            htmlConverter.CharByteOrder = WMHTML_CharByteOrder.WMHTML_CharByte_UnKnown;
            htmlConverter.SizingOpts = WMHTML_SizingOpts.WMHTML_ScaleHTMLFile;
            htmlConverter.FallBackFormat = WMHTML_FallBackFormat.WMHTML_GRF_FORMAT_PNG;
            htmlConverter.NoSourceFormatting = false;
            htmlConverter.GraphicOutputDpi = dpi;
            htmlConverter.FallbackFont = defaultFont;

            return htmlConverter;
        }

        /// <summary>
        /// Gets the versions of a given document or folder.
        /// </summary>
        /// <param name="parameter">The prinemex object identity parameter.</param>
        /// <returns>A collection of response container.</returns>
        public Collection<IItemResponseContainer> GetVersions(IItemParameter parameter)
        {
            Collection<IItemResponseContainer> versions = new Collection<IItemResponseContainer>();
            try
            {
                IWMObject7 prinemexObject = this.GetObject(parameter.Item);
                if (prinemexObject == null)
                {
                    Exceptions.ObjectNotFoundException(parameter.Item);
                }

                object[] variableNames = new object[] {"dwVersionID"};
                Array values;
                if ((values = prinemexObject.GetValues(variableNames) as Array) == null)
                {
                    return versions;
                }

                // -1 marks a missing dwVersionID, and then an empty collection is returned.
                var versionType = ArrayHelper.TryGetArrayValue(ref values, 0, -1L);

                if (versionType != -1)
                {
                    var result = new Collection<string> { "dwDocID", "szLongName", "dwVersionID", "dwVersionNumber", "szCreatorName", "dwSize", "decCreationTime" };

                    var searchResultContainer = SearchFunctions.CreateSearchResultContainer(SearchState.New);
                    // The search returns every document sharing this version ID, including the
                    // requested one.
                    searchResultContainer.ExecuteSearch(new SearchParameters
                        {
                            Entity = Entity.Document,
                            AttributeFlags = WSAttributeFlags.None,
                            Conditions = new Collection<ISearchCondition>()
                            {
                                new SearchCondition()
                                {
                                    Column = "dwVersionID",
                                    SearchOperator = SearchOperator.Equal,
                                    Value = versionType
                                }
                            },
                            Values = result
                        }
                    );

                    if (searchResultContainer.ResultList == null)
                    {
                        return versions;
                    }

                    foreach (var versionItem in searchResultContainer.ResultList)
                    {
                        versionItem.Entity = Entity.Document;
                        // Id and Name are read from the dwDocID and szLongName columns, so both
                        // must stay in the requested column list above.
                        versionItem.Id = Convert.ToInt64(versionItem.Attributes.FirstOrDefault(a => (a as IWSAttribute4) != null && (a as IWSAttribute4).Column == "dwDocID").Value);
                        versionItem.Name = Convert.ToString(versionItem.Attributes.FirstOrDefault(a => (a as IWSAttribute4) != null && (a as IWSAttribute4).Column == "szLongName").Value);
                        versions.Add(new ItemResponseContainer {Item = versionItem});
                    }
                }
            }
            catch (Exception e)
            {
                GlobalLog.Logger.Write(e.Message, LogLevel.Error);
                // A failure is returned as an extra element of the collection, not as an
                // exception.
                versions.Add(ItemResponseContainerBase<HtmlPreviewResponseContainer>.CreateResponseContainer(e));
            }

            return versions;
        }

        /// <summary>
        /// Gets the history of the given prinemex object (document or folder)
        /// </summary>
        /// <param name="parameter">The parameter which contains the object identity..</param>
        /// <returns>The history response container.</returns>
        public IHistoryResponseContainer GetHistory(IItemParameter parameter)
        {
            var response = new HistoryResponseContainer();
            try
            {
                // Anything that is not a folder is treated as a document. A null Item stays null.
                if (parameter.Item != null && parameter.Item.Entity != Entity.Folder)
                {
                    parameter.Item.Entity = Entity.Document;
                }

                var prinemexObject = this.GetObject(parameter.Item);
                if (prinemexObject == null)
                {
                    Exceptions.ObjectNotFoundException(parameter.Item);
                }

                const int checkFlags = (int) WMConstLocking.wmLockingCreateHistory;

                response.Item = Converter.WMObjectToObject(prinemexObject);
                // This reads all entries, from index 0 up to Count - 1.
                response.History = this.GetHistoryEntries(prinemexObject, 0, prinemexObject.aHistory.Count);
                // CanAddNewEntries reflects editability for history entries; no lock is taken for
                // this check.
                response.CanAddNewEntries = prinemexObject.IsEditableFor(checkFlags);
            }
            catch (Exception ex)
            {
                GlobalLog.Logger.Write(ex.Message, LogLevel.Error);
                return new HistoryResponseContainer {Error = new Error(ex.Message, ex.HResult)};
            }

            return response;
        }

        /// <summary>
        /// Checks the source and target relation.
        /// </summary>
        /// <param name="sourceDocument">The document which represents the source.</param>
        /// <param name="targetDocument">The document which represents the target.</param>
        protected void ValidateSourceTargetRelation(IWMObject7 sourceDocument, IWSObjectIdentity targetDocument)
        {
            if (sourceDocument == null)
            {
                throw new ArgumentNullException("sourceDocument");
            }

            if (targetDocument == null)
            {
                throw new ArgumentNullException("targetDocument");
            }

            // If both are the same, we have to throw something else (POSSIBLE REASONS?: same filename and location or different location but due to windows-style equality ignoring case also equal, etc.)
            if (sourceDocument.aIDEx64 == targetDocument.Id || sourceDocument.aPath == targetDocument.LocationComplete)
            {
                throw new WebServiceException("Source document and target document are the same.", ErrorCodes.SourceAndTargetAreTheSame);
            }
        }

        /// <summary>
        /// Gets specific entries from a prinemex object's history.
        /// </summary>
        /// <param name="wmObj">The prinemex object.</param>
        /// <param name="from">From index value.</param>
        /// <param name="to">To index value.</param>
        /// <returns>A collection of the history items.</returns>
        private Collection<IHistoryItem> GetHistoryEntries(IWMObject7 wmObj, int from, int to)
        {
            Collection<IHistoryItem> result = new Collection<IHistoryItem>();
            WMObjects historyObjects = wmObj.aHistory;
            if (historyObjects == null)
            {
                return result;
            }

            object columns = new object[] { "decTimeStamp", "szUserName", "szAction", "szComment" };
            Array values;
            // The values come back as a two-dimensional array indexed [column, row]. Row i holds
            // time stamp, user, action and comment in columns 0 to 3. from is inclusive and to is
            // exclusive.
            if ((values = historyObjects.GetValues(historyObjects.Count, 0, columns) as Array) == null)
            {
                return result;
            }

            for (var i = from; i < to; i++)
            {
                var timeStamp = ArrayHelper.TryGetArrayValue(ref values, 0, i, default(DateTime));
                var userName = ArrayHelper.TryGetArrayValue(ref values, 1, i, string.Empty);
                var action = ArrayHelper.TryGetArrayValue(ref values, 2, i, string.Empty);
                var comment = ArrayHelper.TryGetArrayValue(ref values, 3, i, string.Empty);

                // if the action is set, which is supposed, determine the translated action from the resources
                var translatedAction = languageResourcesProvider.Value.GetTranslatedString(RequestContextLCID, HISTORY_I18N_PREFIX + action);

                if (translatedAction == null)
                {
                    // The archive history entries are in the format of: [ARCHIVE_STAGENAME]Old value [New value], e.g. [Extern archive]WORM/WORM->Vault/WORM, we want only the extern archive part.
                    var outerResourceKeyPattern = @"\[.*?\]";
                    if (Regex.IsMatch(action, outerResourceKeyPattern))
                    {
                        // The bracketed part is removed to form the generic key. The content of
                        // the first bracket is inserted as {0} of the translation.
                        var genericResourceKey = Regex.Replace(action, outerResourceKeyPattern, "").Trim();
                        translatedAction = languageResourcesProvider.Value.GetTranslatedString(RequestContextLCID, HISTORY_I18N_PREFIX + genericResourceKey);

                        if (!string.IsNullOrEmpty(translatedAction))
                        {
                            // check if placeholder exist and copy the value
                            var resourcePlaceholder = Regex.Match(action, outerResourceKeyPattern);
                            try
                            {
                                // A pattern without capture groups always yields exactly one
                                // group, the whole match.
                                if (resourcePlaceholder.Groups.Count == 1)
                                {
                                    var placeholder = resourcePlaceholder.Groups[0].Value;
                                    placeholder = placeholder.Trim('[', ']');
                                    translatedAction = string.Format(translatedAction, placeholder);
                                }
                            }
                            catch (Exception)
                            {
                                // If formatting fails, translatedAction keeps the unformatted
                                // translation.
                                GlobalLog.Logger.Write($"Can't find translation for {action}", LogLevel.Warning);
                            }
                        }
                    }
                }

                // The last fallback is the raw action text.
                if (string.IsNullOrEmpty(translatedAction))
                {
                    GlobalLog.Logger.Write($"Can't find translation for {action}", LogLevel.Warning);
                    translatedAction = action;
                }

                result.Add(new HistoryItem(timeStamp, userName, translatedAction, comment));
            }
            return result;
        }

        /// <summary>
        /// Adds a new history entry to the prinemex document object.
        /// </summary>
        /// <param name="parameter">The parameter for the history entry.</param>
        /// <returns>The history response container which returns historic entries.</returns>
        public IHistoryResponseContainer AddHistoryEntry(IHistoryItemParameter parameter)
        {
            var response = new HistoryResponseContainer();

            IWMObject7 wmObject = null;
            try
            {
                if (parameter.Item != null && parameter.Item.Entity != Entity.Folder)
                {
                    parameter.Item.Entity = Entity.Document;
                }

                wmObject = this.GetObject(parameter.Item);
                if (wmObject == null)
                {
                    Exceptions.ObjectNotFoundException(parameter.Item);
                }

                var lockFlags = (int) WMConstLocking.wmLockingCreateHistory;
                response.Item = Converter.WMObjectToObject(wmObject);

                if (wmObject.LockFor(lockFlags))
                {
                    wmObject.AddHistory(parameter.HistoryComment);
                    wmObject.Save();
                    int increment = wmObject.aHistory.Count;
                    // With from inclusive and to exclusive, this returns a single entry at index
                    // Count - 2. With 5 entries after saving, that is index 3.
                    response.History = this.GetHistoryEntries(wmObject, increment - 2, increment - 1);
                    response.CanAddNewEntries = true;
                }
                else
                {
                    // A failed history lock is reported as a warning container, not as an
                    // exception.
                    var prinemexError = this.webServiceErrorFactory.CreateWebServiceError(HResultConstants.OBJECT_ALREADY_LOCKED, parameter.Item);
                    return new HistoryResponseContainer {Error = new Error {Message = prinemexError.Message, ErrorCode = (int) prinemexError.ErrorCode, Type = ErrorType.Warning}};
                }
            }
            catch (Exception ex)
            {
                GlobalLog.Logger.Write(ex.Message, LogLevel.Error);
                return new HistoryResponseContainer {Error = new Error(ex.Message, ex.HResult)};
            }

            finally
            {
                // The history lock is released on every path, including the early returns above.
                if (wmObject != null && wmObject.IsLockedFor(groupBelongs: false, locking: (int) WMConstLocking.wmLockingCreateHistory))
                {
                    wmObject.unlock();
                }
            }

            return response;
        }

        /// <summary>
        /// Handles a request to access content of a previously generated document thumbnail.
        /// </summary>
        /// <param name="parameter">The thumbnail parameter.</param>
        /// <returns>The response container.</returns>
        public IThumbnailResponseContainer Thumbnail(IThumbnailParameter parameter)
        {
            IThumbnailResponseContainer thumbnailResponseContainer = new ThumbnailResponseContainer();

            try
            {
                Checks.CheckThumbnailParameter(parameter);

                var prinemexObject = this.GetObject(parameter.Item);
                if (prinemexObject == null)
                {
                    Exceptions.ObjectNotFoundException(parameter.Item);
                }

                using (PrinemexConnection prinemexConnection = PrinemexConnectionManager.GetPrinemexConnection())
                {
                    var session = prinemexConnection.WMSession;
                    // Without a session the empty container is returned, with no stream and no
                    // error.
                    if (session != null)
                    {
                        IWMThumb prinemexThumbComponent = new WMThumbClass {Session = session};

                        var path = prinemexThumbComponent.BuildThumbPath(prinemexObject, (int) WMConstThumbs.wmNativeThumb);
                        if (session.WMObjectExists(WMEntity.Document, path, 0, 0))
                        {
                            var thumbObject = session.GetWMObjectByPath(WMEntity.Document, path) as IWMObject7;
                            var contentLength = this.GetBinarySize(thumbObject);
                            // A zero-length thumbnail also falls through to the empty container,
                            // with no stream and no error.
                            if (contentLength > 0)
                            {
                                thumbnailResponseContainer.Stream = this.prinemexStreamProvider.GetPrinemexStream(thumbObject);
                                thumbnailResponseContainer.Item = Converter.WMObjectToObject(prinemexObject);
                                thumbnailResponseContainer.ContentLength = contentLength;
                                return thumbnailResponseContainer;
                            }
                        }
                        else
                        {
                            throw new Objects.Impl.ObjectNotFoundException(string.Format("The thumbnail '{0}' could not be found.", path));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalLog.Logger.Write(ex.Message, LogLevel.Error);

                if (parameter != null && parameter.Item != null)
                {
                    // A failure is stored per identity so that GetError can report it later.
                    this.errorhandlingFunctions.SaveError(parameter.Item, ex);
                }

                thumbnailResponseContainer = ItemResponseContainerBase<ThumbnailResponseContainer>.CreateResponseContainer(ex);
            }

            return thumbnailResponseContainer;
        }

        /// <inheritdoc />
        public IFileRightsResponseContainer GetDocumentRights(IGetFileRightsParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }
            return this.rightsController.GetFileRights(parameter);
        }

        /// <inheritdoc />
        public IFileRightsResponseContainer UpdateDocumentRights(IUpdateFileRightsParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            IFileRightsResponseContainer response;
            try
            {
                var itemResponseContainer = this.rightsController.UpdateFileRights(parameter);

                var getFileRightsParameter = new GetFileRightsParameter
                {
                    Item = itemResponseContainer.Item
                };
                response = this.rightsController.GetFileRights(getFileRightsParameter);
            }
            catch (Exception ex)
            {
                IWebServiceError webServiceError = this.webServiceErrorFactory.CreateWebServiceError(ex, parameter.Item);
                response = new FileRightsResponseContainer()
                {
                    Error = this.webServiceErrorFactory.Convert(webServiceError),
                    Item = parameter.Item
                };
            }
            return response;
        }

        /// <summary>
        /// Determines whether the prinemex object has reached the archived status of its life cycle pattern by evaluating the bit-field parsed lifecyclestatus property.
        /// </summary>
        /// <param name="prinemexObject">The prinemex object.</param>
        /// <returns>True if the lifecycle pattern of the object has the corresponding flag encoded, else False.</returns>
        /// <exception cref="ArgumentNullException">The fileObject is null.</exception>
        private bool HasReachedArchivedLifecycleStep(IWMObject7 prinemexObject)
        {
            if (prinemexObject == null)
            {
                throw new ArgumentNullException("prinemexObject");
            }

            const WMObjectStatus prinemexObjectArchivedStatus = WMObjectStatus.WMOBJ_STATUS_LIFECYCLE_ARCHIVED;
            var result = ((WMObjectStatus) prinemexObject.aWMObjectStatus).HasFlag(prinemexObjectArchivedStatus);
            return result;
        }

        public IZipResponseContainer DownloadBulk(ICreateZipParameter parameter)
        {
            IZipResponseContainer result = Functions.CreateZip(parameter.Items, parameter.IgnoreErrors);
            if (result.Stream != null)
            {
                // The whole zip is buffered in memory, and Base64 then grows it by 4/3. For
                // example, 3,000,000 bytes become a string of 4,000,000 characters.
                using (var memoryStream = new MemoryStream())
                {
                    result.Stream.CopyTo(memoryStream);
                    result.Base64String = Convert.ToBase64String(memoryStream.ToArray());
                }
                result.Stream.Dispose();
                // The stream is disposed and cleared, so the response carries only Base64String.
                result.Stream = null;
            }

            return result;
        }
    }
}
