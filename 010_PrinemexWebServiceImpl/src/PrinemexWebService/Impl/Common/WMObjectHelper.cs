/*
 * Walks a tree of IWMObject7 items and groups them by relative path. Each non-document object
 * recurses under a key built with Path.Combine from its parent's path and its own name, and
 * document children are listed under their parent's key. Failures during the walk are not
 * rethrown; they are logged and turned into error response containers in Errors, which HasErrors
 * reports. TraverseMap is created on first use and GetRelativePathMap returns that same
 * dictionary, so repeated calls on one instance keep adding to one map.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PRINEMEXLib;
using Prinemex.WebService.Errors;
using Prinemex.WebService.Errors.Impl;
using Prinemex.WebService.I18N;
using Prinemex.WebService.Logging.Impl;
using Prinemex.WebService.Response;
using Prinemex.WebService.Response.Impl;
namespace Prinemex.WebService.Impl.Common
{
    /// <summary>
    /// helper for wmobject
    /// </summary>
    public class WMObjectHelper
    {
        #region members
        #region public
        /// <summary>
        /// collected erros
        /// </summary>
        public List<IItemResponseContainer> Errors { get; private set; }

        /// <summary>
        /// indicating if errors are available
        /// </summary>
        public bool HasErrors
        {
            get { return Errors != null && Errors.Count > 0; }
        }
        #endregion
        #region private
        /// <summary>
        /// Map with filepath, subWmObjectList
        /// </summary>
        private Dictionary<string, List<IWMObject7>> _TraverseObjectMap;

        /// <summary>
        /// gets the map with relative path wmObject for direct archiving
        /// </summary>
        public Dictionary<string, List<IWMObject7>> TraverseMap
        {
            get
            {
                if (_TraverseObjectMap == null)
                {
                    _TraverseObjectMap = new Dictionary<string, List<IWMObject7>>();
                }
                return _TraverseObjectMap;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// collect wmobject for direct archiving recursiv
        /// </summary>
        /// <param name="wmObject"></param>
        /// <param name="relativePath"></param>
        public void CollectWmObjectsResursive(IWMObject7 wmObject, string relativePath)
        {
            try
            {
                List<IWMObject7> wmList = null;
                // A path seen for the first time gets an empty list; wmObject itself is added to
                // the list only when its path key already exists.
                if (!TraverseMap.ContainsKey(relativePath))
                {
                    wmList = new List<IWMObject7>();
                    TraverseMap.Add(relativePath, wmList);
                }
                else
                {
                    wmList = TraverseMap[relativePath];
                    wmList.Add(wmObject);
                }
                // Sub-objects of any entity type are fetched, and each is handled by its entity
                // type.
                if (wmObject.HasSubWMObjects(WMEntity.eWMEntity_Any))
                {
                    IWMObjects5 wmObjects = (IWMObjects5)wmObject.GetSubWMObjects(WMEntity.eWMEntity_Any, "*"); 
                    for (int i = 0; i < wmObjects.Count; i++)
                    {
                        IWMObject7 wmObjectCur = (IWMObject7)wmObjects.Item(i);
                        // Documents end the descent and join the current path's list. Any other
                        // entity recurses with its name appended, e.g. path "a" and child "b" give
                        // "a\b" on Windows.
                        if (wmObjectCur.aWMEntity == WMEntity.eWMEntity_Document)
                        {
                            TraverseMap[relativePath].Add(wmObjectCur);
                        }
                        else
                        {
                            string curRelativePath = Path.Combine(relativePath, wmObjectCur.aName);
                            CollectWmObjectsResursive(wmObjectCur, curRelativePath);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Each recursive call has its own catch, so a failure in a child is recorded there
                // and the parent goes on with the remaining siblings. A failure at this level
                // skips the rest of this object's children.
                GlobalLog.Logger.WriteError(exc);
                IWebServiceError error = new WebServiceErrorFactory().CreateWebServiceError(exc);
                // Errors stays null until the first failure, which is why HasErrors checks for
                // null.
                if (Errors == null)
                {
                    Errors = new List<IItemResponseContainer>();
                }
                // Only the message and the numeric error code of the factory-built error are kept
                // in the response container.
                Errors.Add(ItemResponseContainer.CreateResponseContainer(new Prinemex.WebService.Errors.Impl.Error
                {
                    Message = error.Message,
                    ErrorCode = (int)error.ErrorCode
                }));
            }
        }
        
        /// <summary>
        /// get the relative path wM Object map
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, List<IWMObject7>> GetRelativePathMap()
        {
            return TraverseMap;
        }
    }
}
