using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.I18N;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Logging.Impl;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Objects.Impl;
using Prinemex.WebService.ObjectTypes.Impl;
using Prinemex.WebService.ObjectTypes.IndexMask;
using Prinemex.WebService.ObjectTypes.IndexMask.Impl;
using Prinemex.WebService.Response;
using Prinemex.WebService.Response.Impl;

namespace Prinemex.WebService.ChoiceLists.Impl
{
    /// <summary>
    /// Provides the choice lists of the prinemex server: the lists that the descriptions of the object types
    /// hold for their attributes. They are read through the index masks of the object types
    /// (<see cref="ObjectTypesController.GetIndexMaskData"/>, from the object type bulk description).
    /// </summary>
    public class ChoiceListsController : BaseController, IChoiceListsController
    {
        /// <summary>
        /// Gets the choice lists of all object types; a list used by several object types is returned once.
        /// </summary>
        /// <returns>The choice lists; errors of single object types are listed in Errors.</returns>
        public IChoiceListsResponseContainer GetChoiceLists()
        {
            var result = new ChoiceListsResponseContainer();
            var choiceLists = new List<IChoiceList>();
            var errors = new List<IItemResponseContainer>();

            try
            {
                Collection<IItemResponseContainerI18N> objectTypes = ObjectTypesController.ObjectTypes;
                if (objectTypes != null)
                {
                    var seen = new HashSet<string>();
                    foreach (IItemResponseContainerI18N objectTypeContainer in objectTypes)
                    {
                        if (objectTypeContainer == null || objectTypeContainer.Item == null)
                        {
                            continue;
                        }

                        IWSObjectIdentity objectType = new WSObjectIdentity
                        {
                            Entity = Entity.ObjectType,
                            Id = objectTypeContainer.Item.Id,
                            Name = objectTypeContainer.Item.Name
                        };

                        var indexMask = new ObjectTypesController().GetIndexMaskData(new IndexMaskDataParameter
                        {
                            Item = objectType,
                            IndexMaskMode = default(EIndexMaskModes)
                        });

                        if (indexMask == null)
                        {
                            continue;
                        }

                        if (indexMask.Error != null)
                        {
                            errors.Add(new ItemResponseContainer { Item = new WSObject(objectType), Error = indexMask.Error });
                            continue;
                        }

                        foreach (IChoiceList choiceList in GetChoiceLists(indexMask))
                        {
                            if (seen.Add(choiceList.Id + "|" + choiceList.Name))
                            {
                                choiceLists.Add(choiceList);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalLog.Logger.WriteError(ex);
                result.Error = Converter.ExceptionToError(ex);
            }

            result.ChoiceLists = new ReadOnlyCollection<IChoiceList>(choiceLists);
            if (errors.Count > 0)
            {
                result.Errors = errors;
            }
            return result;
        }

        /// <summary>
        /// The choice lists of the elements of an index mask.
        /// </summary>
        private static IEnumerable<IChoiceList> GetChoiceLists(IIndexMaskDataResponseContainer indexMask)
        {
            if (indexMask.TabPages == null)
            {
                return Enumerable.Empty<IChoiceList>();
            }

            return indexMask.TabPages
                .Where(tabPage => tabPage != null && tabPage.Elements != null)
                .SelectMany(tabPage => tabPage.Elements)
                .Where(element => element != null && element.ChoiceList != null)
                .Select(element => element.ChoiceList);
        }
    }
}
