using System.Collections.ObjectModel;
using System.Collections.Generic;
using Prinemex.WebService.Attributes;
using Prinemex.WebService.Errors;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Objects.Impl;
using PRINEMEXLib;

namespace Prinemex.WebService.Response.Impl
{
	public class ToolBox
	{
		/// <summary>
		/// A null collection throws when iterated, and an empty one returns false. The loop stops
		/// at the first container that reports errors.
		/// </summary>
		public static bool HasErrors(Collection<IResponseContainer> inCollection)
		{
			foreach (IResponseContainer lContainer in inCollection)
			{
				if (lContainer.HasErrors)
				{
					return true;
				}
			}

			return false;
		}

		public static bool ShouldReturnResponseDetailsOnFailure(ResponseDetailsType responseDetailsType)
		{
			return (responseDetailsType == ResponseDetailsType.Always
					 || responseDetailsType == ResponseDetailsType.OnError);
		}

		public static bool ShouldReturnResponseDetailsOnSuccess(ResponseDetailsType responseDetailsType)
		{
			return (responseDetailsType == ResponseDetailsType.Always
					 || responseDetailsType == ResponseDetailsType.OnSuccess);
		}

		/// <summary>
		/// When details are not wanted on failure, the error and errors arguments are dropped. The
		/// caller then gets a bare container with a default item and no Error set.
		/// </summary>
		public static IItemResponseContainer CreateFailureItemResponseContainer(ResponseDetailsType responseDetailsType,
																				IWSObjectIdentity objectIdentity, IWMObject7 prinemexObject = null,
																				Collection<IWSAttribute> attributes = null, IError error = null, IList<IItemResponseContainer> errors = null)
		{
			IItemResponseContainer lItemResponseContainerParameter = new Impl.ItemResponseContainer2();
			if (ShouldReturnResponseDetailsOnFailure(responseDetailsType))
			{
				lItemResponseContainerParameter = CreateItemResponseContainer(objectIdentity, prinemexObject, attributes, error,errors);
			}
			return lItemResponseContainerParameter;
		}

		public static IItemResponseContainer CreateSuccessItemResponseContainer(ResponseDetailsType responseDetailsType, IWSObjectIdentity objectIdentity, IWMObject7 prinemexObject = null,
										   Collection<IWSAttribute> attributes = null)
		{
			IItemResponseContainer lItemResponseContainerParameter = new Impl.ItemResponseContainer2();
			if (ShouldReturnResponseDetailsOnSuccess(responseDetailsType))
			{
				// Error is passed as null, so a success container never carries an error.
				lItemResponseContainerParameter = CreateItemResponseContainer(objectIdentity, prinemexObject,
																			  attributes, null);
			}
			return lItemResponseContainerParameter;
		}

		/// <summary>
		/// Id and ObjectType come only from prinemexObject. Without it, Id is 0 and ObjectType is
		/// null, even when objectIdentity has an id. A null objectIdentity gives Entity.None.
		/// </summary>
		public static IItemResponseContainer CreateItemResponseContainer(IWSObjectIdentity objectIdentity, IWMObject7 prinemexObject = null,
										   Collection<IWSAttribute> attributes = null, IError error = null, IList<IItemResponseContainer> errors = null)
		{
			IItemResponseContainer lItemResponseContainerParameter = new Impl.ItemResponseContainer2
			{
				Item = new WSObject
				{
					Attributes = attributes,
					Entity = objectIdentity != null ? objectIdentity.Entity : Entity.None,
					Id = prinemexObject != null ? prinemexObject.aIDEx64 : 0,
					LocationComplete = objectIdentity != null ? objectIdentity.LocationComplete : null,
					ObjectType = prinemexObject != null ? Common.Impl.Converter.ObjectIdentityFromObjecttype(prinemexObject.aObjectType as IWMObject7) : null
				},
				Error = error,
				Errors = errors
			};
			return lItemResponseContainerParameter;
		}
	}
}
