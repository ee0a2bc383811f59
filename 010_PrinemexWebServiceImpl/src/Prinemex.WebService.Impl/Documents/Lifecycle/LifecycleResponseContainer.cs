using System.Runtime.Serialization;
using Prinemex.WebService.Documents.Lifecycle;
using Prinemex.WebService.Response.Impl;

namespace Prinemex.WebService.Impl.Documents.Lifecycle
{
	/// <summary>
	/// 	Inherits from <see cref="ResponseContainer" /> and implements the interface <see cref="ILifecycleResponseContainer" />. 
	/// </summary>
	[DataContract]
	public class LifecycleResponseContainer : ResponseContainer, ILifecycleResponseContainer
	{
		/// <summary>
		/// 	Gets or sets the lifecycle of the document.
		/// </summary>
		/// <value>
		/// 	The lifecycle of the document.
		/// </value>
		[DataMember]
		public ILifecycleResponse Document { get; set; }

		/// <summary>
		/// 	Gets or sets the lifecycle of the object type.
		/// </summary>
		/// <value>
		/// 	The lifecycle of the object type.
		/// </value>
		[DataMember]
		public ILifecycleResponse ObjectType { get; set; }
	}
}
