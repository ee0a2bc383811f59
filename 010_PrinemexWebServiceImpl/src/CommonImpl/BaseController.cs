/*
 * Shared base for the web-service controllers: it looks up Prinemex objects through Functions,
 * builds item response containers, and wraps repository operations such as detail reads,
 * directory-tree creation, moves and copy-parameter building. CreateTree and the object-type
 * getters open a connection from PrinemexConnectionManager for the span of the call. Failures in
 * CreateTree and Move are logged and turned into response containers instead of being thrown,
 * while GetDetails lets its exceptions propagate. The two object-type dictionaries are loaded
 * lazily and then cached for the life of the instance.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using PRINEMEXLib;
using Prinemex.WebService.Attributes;
using Prinemex.WebService.Attributes.Impl;
using Prinemex.WebService.Connection;
using Prinemex.WebService.Connection.Impl;
using Prinemex.WebService.Errors;
using Prinemex.WebService.Errors.Impl;
using Prinemex.WebService.Logging.Impl;
using Prinemex.WebService.ObjectTypes.Impl;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Objects.Impl;
using Prinemex.WebService.Response;
using Prinemex.WebService.Response.Impl;

#endregion

namespace Prinemex.WebService.Common.Impl
{
    public class BaseController : IControllerBase, Common.ICommonBase
    {
        /// <summary>
        /// Directory object types keyed by aName; null until the first GetObjectTypesFolder call,
        /// then reused by every later call on this instance.
        /// </summary>
        private Dictionary<string, IWSObjectIdentity> objectTypeList;
        /// <summary>
        /// Document object types keyed by aName; filled on the first GetObjectTypesDocument call
        /// and reused afterwards.
        /// </summary>
        private Dictionary<string, IWSObjectIdentity> objectTypeListDoc;

        /// <summary>
        /// get some details of an item (prinemex object)
        /// </summary>
        /// <param name="parameter">DetailParameter</param>
        /// <returns>Response</returns>
        protected IItemResponseContainer GetDetails(IDetailParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }
            Checks.CheckParameter(parameter);

            // Requires an Id above zero, or both Name and Location, before any lookup is
            // attempted.
            Checks.CheckObjectIdentity(parameter.Item);
            IWMObject7 ret = this.GetObject(parameter.Item);
            if (ret == null)
            {
                Exceptions.ObjectNotFoundException(parameter.Item);
            }

            // The flags are read once here; SingleValues, Content and BasicData steer
            // GetAttributes and SetObjectData below.
            bool returnSingleAttributes = parameter.AttributeFlags.HasFlag(WSAttributeFlags.SingleValues);
            bool returnContent = parameter.AttributeFlags.HasFlag(WSAttributeFlags.Content);
            bool returnBasicData = parameter.AttributeFlags.HasFlag(WSAttributeFlags.BasicData);

            // AddAttributes gets the full flag set and runs before the object type is resolved.
            AttributesController.AddAttributes(parameter, ret, parameter.AttributeFlags);

            IWSObject item = new WSObject
            {
                Entity = Converter.ConvertEntity(ret.aWMEntity)
            };

            // With the ObjectType flag, the item's object type is resolved and the names of its
            // attributes are appended to parameter.Values so GetAttributes below also returns
            // them; this changes the caller's parameter, so calling GetDetails twice with the same
            // parameter appends the names again.
            if (parameter.AttributeFlags.HasFlag(WSAttributeFlags.ObjectType))
            {
                var objTypOfItem = Converter.ObjectIdentityFromObjecttype(ret.aObjectType as IWMObject7);
                if (objTypOfItem != null)
                {
                    item.ObjectType = objTypOfItem;
                }

                // add translated attributes
                if (item.ObjectType != null)
                {
                    var objects = ObjectTypesController.ObjectTypes;
                    if (objects != null)
                    {
                        // The match ignores case through ToLower, so 'Invoice' matches 'INVOICE';
                        // the first matching object type wins.
                        var rc = objects.FirstOrDefault(tempObjectType => tempObjectType.Item != null && tempObjectType.Item.Name.ToLower() == item.ObjectType.Name.ToLower());
                        if (rc != null)
                        {
                            // Values may be null when the caller asked for no attributes, so it is
                            // created before the names are added.
                            if (parameter.Values == null)
                                parameter.Values = new Collection<string>();
                            foreach (var translatedAttribute in rc.Item.Attributes)
                                parameter.Values.Add(translatedAttribute.Name);
                        }
                    }
                }
            }

            // add attributes
            item.Attributes = AttributesController.GetAttributes(parameter, ret, returnSingleAttributes, false, item.ObjectType);

            Functions.SetObjectData(item, ret, returnBasicData, false, returnContent);

            // The cast relies on CreateResponseContainer returning an ItemResponseContainer for
            // this generic argument.
            return (ItemResponseContainer)ItemResponseContainerBase<ItemResponseContainer>.CreateResponseContainer(item);
        }

        /// <summary>
        /// get prinemexObject
        /// </summary>
        /// <param name="objectIdentity">IWSObjectIdentity</param>
        /// <returns>IWSObject or null (if not found)</returns>
        protected IWMObject7 GetObject(IWSObjectIdentity objectIdentity)
        {
            if (objectIdentity == null)
            {
                throw new ArgumentNullException("objectIdentity");
            }
            // Per the summary, an identity that matches nothing yields null rather than an
            // exception, and callers test for that.
            return Functions.GetObject(objectIdentity);
        }



        /// <summary>
        /// Create a directory tree 
        /// </summary>
        /// <param name="parameter">IIteParameter with the path-structure in Item.LocationComplete</param>
        /// <returns>the last directory as IItemResponse</returns>
        public IItemResponseContainer CreateTree(ICreationParameter parameter)
        {
            // The connection is held for the whole walk, because every GetWMObjectByPath and
            // GetNewWMObjectFS call goes through its WMSession, and it is disposed on every exit,
            // including the error container return.
            using (PrinemexConnection connection = PrinemexConnectionManager.GetPrinemexConnection())
            {
                // Stays null on success for non-directory items, and on failure when
                // ResponseDetails is neither Detailed nor Default.
                IItemResponseContainer ret = null;

                // Last directory found or created; each iteration ensures the next child under it,
                // and it ends up as the returned item.
                PRINEMEXLib.IWMObject7 dir = null;
                try
                {
                    // Called inside the try, so an empty location ends in the catch below and
                    // becomes an error response rather than an exception.
                    Checks.CheckLocationFilled(parameter.Item);

                    // get dirs
                    var dirs = Functions.GetDirs(parameter.Item.LocationComplete);

                    // no objecttype? > cut last entry, because we dont have enough information (single dir can be a directory or an objecttype), but after WebService.Create it should be that.
                    if (parameter.Item.Entity != Entity.Directory)
                    {
                        // For example, if GetDirs yields [A, B, C] for a document item, only A and
                        // B are ensured; if it yields an empty list, RemoveAt(-1) throws and the
                        // catch produces the error response.
                        dirs.RemoveAt(dirs.Count - 1);
                    }

                    // create or get directories
                    foreach (string dirName in dirs)
                    {
                        // get parent object-information
                        IWSObjectIdentity curLocation = new WSObjectIdentity
                        {
                            Location = @"\" // must definitly be set for root-level!
                        };
                        // On the first iteration the parent is the root \; afterwards it is the
                        // path of the directory found or created in the previous step.
                        if (dir != null)
                        {
                            curLocation.Location = dir.aPath;
                        }
                        curLocation.Entity = Entity.Directory;

                        IWMObject7 obj = null;
                        // if no dir was given, get location
                        if (dir == null)
                        {
                            // The parent is looked up only on the first iteration; later
                            // iterations reuse dir without another round trip.
                            obj = this.GetObject(curLocation);
                            if (obj == null)
                            {
                                Exceptions.ObjectNotFoundException(curLocation); // it should exist!
                            }
                        }
                        else
                        {
                            obj = dir;  // use last dir
                        }

                        // set new dir data
                        curLocation.Name = dirName;

                        if (obj != null)
                        {
                            // Full path of the child to ensure, built from the parent Location set
                            // above and dirName.
                            string newPath = curLocation.LocationComplete;

                            // try to get windreaObject for path
                            try
                            {
                                IWMObject7 tmpObj;
                                // An existing directory becomes the new parent and the loop moves
                                // to the next name without creating anything.
                                if ((tmpObj = connection.WMSession.GetWMObjectByPath(WMEntity.Directory, newPath) as IWMObject7) != null)
                                {
                                    dir = tmpObj;
                                    continue;
                                }
                            }
                            catch (System.Exception ex)
                            {
                                // Only 'object not found' is swallowed, letting control fall
                                // through to creation; any other failure aborts the whole tree and
                                // lands in the outer catch.
                                if (ex.HResult != HResultConstants.OBJECT_NOT_FOUND)
                                {
                                    throw;
                                }
                            }

                            // if it seems not to exist, create it
                            try
                            {
                                // The new directory is saved and then unlocked, so it is not left
                                // locked for the following steps or for other callers.
                                dir = connection.WMSession.GetNewWMObjectFS(WMEntity.Directory, newPath) as IWMObject7;
                                dir.Save();
                                dir.unlock();

                            }
                            catch (System.Exception ex)
                            {
                                // If another caller created the same directory between the lookup
                                // and this create, the existing one is fetched instead and the
                                // walk continues.
                                if (ex.HResult == HResultConstants.OBJECT_ALREADY_EXISTS)
                                {
                                    // this can also happen for multithreaded environment. try to get the object!
                                    dir = Functions.GetDirectory(newPath);
                                }
                                else
                                {
                                    throw;
                                }
                            }
                        }
                    }

                    // Only directory items get a success container; for every other entity
                    // CreateTree returns null after ensuring the parent path.
                    if (parameter.Item.Entity == Entity.Directory)
                    {
                        ret = ItemResponseContainerBase<ItemResponseContainer>.CreateResponseContainer(dir); // the last directory
                    }
                }
                catch (System.Exception ex)
                {
                    // Errors are logged and turned into a response instead of rethrown; dir may be
                    // null or an ancestor already built when the failure happened.
                    GlobalLog.Logger.WriteError(ex);
                    // create response
                    if (parameter.ResponseDetails == ResponseDetailsType.Detailed || parameter.ResponseDetails == ResponseDetailsType.Default)
                    {
                        ret = ItemResponseContainerBase<ItemResponseContainer>.CreateResponseContainer(dir, ex); // return even no dir was found
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Try to lock an object of prinemex
        /// </summary>
        /// <param name="prinemexObject">IWMObject</param>
        /// <param name="lockMode">lockmode</param>
        /// <returns>true, if successful</returns>
        private bool TryLock(IWMObject7 prinemexObject, int lockMode)
        {
            if (prinemexObject == null)
            {
                throw new System.ArgumentNullException("prinemexObject");
            }

            // Any exception from LockFor counts as failure, so TryLock4Move can try another mode
            // instead of aborting.
            try
            {
                prinemexObject.LockFor(lockMode);
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Try to lock an prinemexObject for operation rename
        /// </summary>
        /// <param name="prinemexObject">IWMObject7</param>
        /// <returns>lockmode (-1 if not successful)</returns>
        private int TryLock4Move(IWMObject7 prinemexObject)
        {
            if (prinemexObject == null)
            {
                throw new System.ArgumentNullException("prinemexObject");
            }

            // Documents try lock mode 1 and then 134217728, directories try mode 5; these values
            // are passed unchanged to LockFor.
            Entity prinemexObjectEntity = Converter.ConvertEntity(prinemexObject.aWMEntity);
            int lockMode;
            if (prinemexObjectEntity == Entity.Document)
            {
                lockMode = 1;
                if (this.TryLock(prinemexObject, lockMode))
                {
                    return lockMode;
                }
                lockMode = 134217728;
                if (this.TryLock(prinemexObject, lockMode))
                {
                    return lockMode;
                }
            }
            else if (prinemexObjectEntity == Entity.Directory)
            {
                lockMode = 5;
                if (this.TryLock(prinemexObject, lockMode))
                {
                    return lockMode;
                }
            }
            else
            {
                // Entities other than document and directory are refused before any lock attempt.
                throw new Prinemex.WebService.WebServiceException(
                    string.Format("The object '{0}' of type {1} is not allowed to move.", prinemexObject.aPath, prinemexObjectEntity),
                    Errors.ErrorCodes.E_NOT_IMPLEMENTED);
            }

            // Reached only when every lock attempt for the entity failed, so this method returns
            // only a mode that succeeded and otherwise throws.
            throw new Prinemex.WebService.WebServiceException(
                    string.Format("The object '{0}' could not be locked for moving.", prinemexObject.aPath),
                    Errors.ErrorCodes.E_OBJECT_LOCKED);
        }

        /// <summary>
        /// Rename a document
        /// </summary>
        /// <param name="source">IWSObjectIdentity to get the prinemexObject</param>
        /// <param name="target">IWSObjectIdentity of new location</param>
        /// <returns>IWSObject of the renamed doc</returns>
        internal IItemResponseContainer Move(IWSObjectIdentity source, IWSObjectIdentity target, bool IncludePreVersions = false)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }
            // Holds per-version results from MoveVersions; when it is non-empty the main object is
            // not re-pathed below and these results replace ret.Errors at the end.
            List<IItemResponseContainer> versionReturns = null;
            IItemResponseContainer ret = null;
            IWMObject7 prinemexObject = null;
            // Stays -1 if an exception occurs before TryLock4Move returns; the finally block
            // passes this value to IsLockedFor.
            int lockMode = -1;
            try
            {
                // check target
                IWSObjectIdentity directoryIdentity = new WSObjectIdentity
                {
                    Entity = Entity.Directory,
                    LocationComplete = target.Location
                };

                // The target Location must name an existing directory, and this is checked before
                // the source is loaded or locked.
                if ((IWMObject7)this.GetObject(directoryIdentity) == null)
                {
                    Exceptions.ObjectNotFoundException(directoryIdentity); // directory does not exist.
                }

                // get Document
                prinemexObject = (IWMObject7)this.GetObject(source);
                if (prinemexObject == null)
                {
                    Exceptions.ObjectNotFoundException(source);
                }

                // lock doc and also historic
                lockMode = this.TryLock4Move(prinemexObject);
                if (lockMode == -1)
                {
                    throw new Prinemex.WebService.WebServiceException(
                        string.Format("The entity '{0}' is not allowed to move.",
                        source.Entity),
                        Errors.ErrorCodes.E_NOT_IMPLEMENTED);
                }

                // if document also include preversions -> move them too
                if ((source.Entity == Entity.Document) & IncludePreVersions)
                {
                    // Pre-versions are moved only for documents and only on request; the
                    // non-short-circuit & evaluates both bool operands but gives the same result
                    // as &&.
                    versionReturns = Functions.MoveVersions(target, prinemexObject);
                }
                // Because of linked objects returns may not be set id many of versions are moved threw
                if ((versionReturns == null) || (versionReturns.Count == 0))
                {
                    // and now move/rename it
                    prinemexObject.aPath = target.LocationComplete;
                    // The move itself is an aPath assignment followed by Save, skipped whenever
                    // MoveVersions returned any entries.
                    prinemexObject.Save();
                }

                // create return and return IWSObject
                ret = ItemResponseContainerBase<ItemResponseContainer>.CreateResponseContainer(prinemexObject);
            }
            catch (System.Exception ex)
            {
                // Any failure, including not-found and lock errors, is logged and converted into
                // an error container carrying whatever object was loaded, which may be null.
                GlobalLog.Logger.WriteError(ex);
                IWebServiceErrorFactory wErrFactory = new Prinemex.WebService.Errors.Impl.WebServiceErrorFactory();
                ret = this.CreateErrorResponseContainerFromException<ItemResponseContainer>(wErrFactory, ex, prinemexObject);
            }
            finally
            {
                // Runs on success and on failure, unlocking only when the object was loaded and is
                // locked in the mode obtained above.
                if (prinemexObject != null && prinemexObject.IsLockedFor(false, lockMode))
                    prinemexObject.unlock();
            }
            // Version results overwrite ret.Errors, also on the error container built in the catch
            // when the failure came after MoveVersions.
            if ((versionReturns != null) && (versionReturns.Count > 0))
            {
                ret.Errors = versionReturns;
            }
            return ret;
        }

        /// <summary>
        /// get parameter to copy prinemex object 
        /// (use c1 for target-dir)
        /// </summary>
        /// <param name="parameter">target (directory) and source (document) for copy</param>
        /// <returns>new parameter</returns>
        public Prinemex.WebService.Documents.ICopyDocumentParameter CreateCopyDocumentParameter(Prinemex.WebService.Documents.ICopyDocumentParameter parameter, IWMObject7 version)
        {
            // The source identity is taken from the version (its aIDEx64, a location derived from
            // aPath, its name), while the target keeps the caller's entity and Location but takes
            // the version's name.
            Prinemex.WebService.Documents.ICopyDocumentParameter cdp = new Prinemex.WebService.Documents.Impl.CopyDocumentParameter
            {
                Flags = (parameter.Flags),
                Item = new WSObjectIdentity()
            };

            cdp.Item.Entity = parameter.Item.Entity;
            cdp.Item.Id = version.aIDEx64;
            cdp.Item.Location = Functions.LocationFromWMObjaPath(version.aPath);
            cdp.Item.Name = version.aName;

            cdp.Target = new WSObjectIdentity();
            cdp.Target.Entity = parameter.Target.Entity;
            // With Id -1, Checks.CheckObjectIdentity accepts this target only because Location and
            // Name are both filled.
            cdp.Target.Id = -1;
            cdp.Target.Location = parameter.Target.Location;
            cdp.Target.Name = version.aName;

            return cdp;
        }

        /// <summary>
        /// A connection is opened on every call, even when the cached dictionary is returned
        /// without touching the session.
        /// </summary>
        public Dictionary<string, IWSObjectIdentity> GetObjectTypesFolder()
        {
            using (PrinemexConnection connection = PrinemexConnectionManager.GetPrinemexConnection())
            {
                if (objectTypeList == null)
                {
                    objectTypeList = new Dictionary<string, IWSObjectIdentity>();
                    IWMObjects4 wmObjectTypes = connection.WMSession.GetWMObjectTypes(WMEntity.Directory) as IWMObjects4;
                    for (int i = 0; i < wmObjectTypes.Count; i++)
                    {
                        IWMObject7 obj = (IWMObject7)wmObjectTypes.Item(i);
                        // Dictionary.Add throws on a duplicate aName; objectTypeList is already
                        // assigned by then, so later calls return the partly filled dictionary
                        // instead of reloading.
                        objectTypeList.Add(obj.aName, Converter.ObjectIdentityFromObjecttype(obj));
                    }
                    wmObjectTypes.Clear();
                }
                return objectTypeList;
            }
        }

        /// <summary>
        /// Same loading and caching as GetObjectTypesFolder, but for document object types and
        /// objectTypeListDoc.
        /// </summary>
        public Dictionary<string, IWSObjectIdentity> GetObjectTypesDocument()
        {
            using (PrinemexConnection connection = PrinemexConnectionManager.GetPrinemexConnection())
            {
                if (objectTypeListDoc == null)
                {
                    objectTypeListDoc = new Dictionary<string, IWSObjectIdentity>();
                    IWMObjects4 wmObjectTypes = connection.WMSession.GetWMObjectTypes(WMEntity.Document) as IWMObjects4;
                    for (int i = 0; i < wmObjectTypes.Count; i++)
                    {
                        IWMObject7 obj = (IWMObject7)wmObjectTypes.Item(i);
                        objectTypeListDoc.Add(obj.aName, Converter.ObjectIdentityFromObjecttype(obj));
                    }
                    wmObjectTypes.Clear();
                }
                return objectTypeListDoc;
            }
        }

        #region create error responses from exception

        /// <summary>
        /// Create a ItemResponseContainer with error
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="webServiceErrorFactory"></param>
        /// <param name="exception"></param>
        /// <param name="prinemexObject"></param>
        /// <returns>the error object</returns>
        protected T CreateErrorResponseContainerFromException<T>(IWebServiceErrorFactory webServiceErrorFactory, System.Exception exception, PRINEMEXLib.IWMObject7 prinemexObject
            ) where T : Prinemex.WebService.Response.IItemResponseContainer, new()
        {
            if (exception == null)
            {
                throw new System.ArgumentNullException("exception");
            }

            // The factory first builds a web-service error from the exception and object, then
            // Convert turns it into the response's Error.
            IWebServiceError webServiceError = webServiceErrorFactory.CreateWebServiceError(exception, prinemexObject);

            T returnObject = new T();
            // prinemexObject may be null here, because Move passes whatever it managed to load
            // before failing.
            returnObject.Item = Converter.WMObjectToObject(prinemexObject);
            returnObject.Error = webServiceErrorFactory.Convert(webServiceError);

            return returnObject;
        }

        /// <summary>
        /// Create a ItemResponseContainer with error
        /// </summary>
        /// <param name="webServiceErrorFactory"></param>
        /// <param name="exception"></param>
        /// <param name="item"></param>
        /// <returns>the error object</returns>
        protected T CreateErrorResponseContainerFromException<T>(IWebServiceErrorFactory webServiceErrorFactory, System.Exception exception, IWSObjectIdentity item
            ) where T : Prinemex.WebService.Response.IItemResponseContainer, new()
        {
            if (exception == null)
            {
                throw new System.ArgumentNullException("exception");
            }

            IWebServiceError webServiceError = webServiceErrorFactory.CreateWebServiceError(exception, item);

            T returnObject = new T();
            // The item is built with the WSObject constructor that takes an identity, so no
            // repository lookup is needed for the error response.
            returnObject.Item = new WSObject(item);
            returnObject.Error = webServiceErrorFactory.Convert(webServiceError);

            return returnObject;
        }

        #endregion create error responses from exception

        /// <summary>
        /// executes a method for every parameter and adds the result of this method to the result
        /// </summary>
        /// <typeparam name="TParameter"></typeparam>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="parameters"></param>
        /// <returns></returns>
        protected Collection<TResult> ExecuteMethodForParameters<TParameter, TResult>(Collection<TParameter> parameters, System.Func<TParameter, TResult> method)
        {
            if (parameters == null)
            {
                throw new System.ArgumentNullException("parameters");
            }
            if (method == null)
            {
                throw new System.ArgumentNullException("method");
            }
            Checks.CheckParameter(parameters);

            // needed function-results
            Collection<TResult> ret = new Collection<TResult>();

            // run it all parametes
            foreach (TParameter parameter in parameters)
            {
                // Results keep the order of the parameters, one per parameter; an empty collection
                // gives an empty result, and an exception from method stops the loop and discards
                // earlier results.
                ret.Add(method.Invoke(parameter));
            }

            return ret;
        }

        /// <summary>
        /// Create a complete target incl. entity, id and name from source prinemexObject and target identity
        /// </summary>
        /// <param name="sourcePrinemexObject"></param>
        /// <param name="targetIdentity"></param>
        /// <returns>new target with complete name</returns>
        protected IWSObjectIdentity CreateLocationCompleteTarget(IWMObject7 sourcePrinemexObject, IWSObjectIdentity targetIdentity)
        {            
            if (sourcePrinemexObject == null)
            {
                throw new ArgumentNullException("sourcePrinemexObject");
            }
            if (targetIdentity == null)
            {
                throw new ArgumentNullException("targetIdentity");
            }
            // get target dir
            IWSObjectIdentity targetInfo = new WSObjectIdentity
            {
                Entity = targetIdentity.Entity,
                Id = targetIdentity.Id,
                Location = targetIdentity.Location,
                Name = targetIdentity.Name
            };
            // Three cases: a positive Id is taken as the target directory's id; otherwise a
            // Directory entity is looked up by its identity; any other target is returned as given
            // with only Entity replaced by the source's.
            IWMObject7 dirPrinemexObject = null;
            if (targetIdentity.Id > 0)
            {
                IWSObjectIdentity dirInfo = new WSObjectIdentity
                {
                    Entity = Entity.Directory,
                    Id = targetIdentity.Id
                };
                dirPrinemexObject = this.GetObject(dirInfo);
                if (dirPrinemexObject == null)
                {
                    Exceptions.ObjectNotFoundException(dirInfo);
                }
            }
            // if only name was given, assume it is a directory
            else if (targetIdentity.Entity == Entity.Directory)
            {
                dirPrinemexObject = this.GetObject(targetIdentity);
                if (dirPrinemexObject == null)
                {
                    Exceptions.ObjectNotFoundException(targetIdentity);
                }
            }
            else
            {
                targetInfo.Entity = Converter.ConvertEntity(sourcePrinemexObject.aWMEntity);
            }

            if (dirPrinemexObject != null)
            {
                // For example, directory aPath \Projects and source name a.docx give Location
                // \Projects\a.docx, after which ExtractNameFromLocation runs on targetInfo, Id is
                // reset to 0 and Entity is taken from the source.
                string sTargetPath = string.Format("{0}\\{1}", dirPrinemexObject.aPath, sourcePrinemexObject.aName);
                targetInfo.Location = sTargetPath;
                targetInfo.ExtractNameFromLocation();
                targetInfo.Id = 0;
                targetInfo.Entity = Converter.ConvertEntity(sourcePrinemexObject.aWMEntity);
            }

            return targetInfo;
        }
    }

}
