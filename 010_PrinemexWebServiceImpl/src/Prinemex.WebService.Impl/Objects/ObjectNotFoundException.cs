using System;
using System.Runtime.Serialization;
using Prinemex.WebService.Common;
using Prinemex.WebService.Errors;

namespace Prinemex.WebService.Objects.Impl
{
	/// <summary>
	/// Thrown when a prinemex object (document, directory, object type, ...) could not be found
	/// (HRESULT <see cref="HResultConstants.OBJECT_NOT_FOUND"/>).
	/// </summary>
	[Serializable]
	public class ObjectNotFoundException : WebServiceException
	{
		public ObjectNotFoundException() : this("The object could not be found.") { }

		public ObjectNotFoundException(string message) : this(message, null) { }

		public ObjectNotFoundException(string message, Exception innerException)
			: base(message, ErrorCodes.ObjectNotFound, innerException)
		{
			this.HResult = HResultConstants.OBJECT_NOT_FOUND;
		}

		protected ObjectNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
