using System.Runtime.Serialization;

using Prinemex.WebService.Documents.Lifecycle;

namespace Prinemex.WebService.Impl.Documents.Lifecycle
{
	/// <summary>
	/// 	The class implements the interface <see cref="ILifecycleResponse" />.
	/// </summary>
	[DataContract]
	public class LifecycleResponse : ILifecycleResponse
	{
		/// <summary>
		/// 	Gets or sets the editable lifecycle.
		/// </summary>
		/// <value>
		/// 	The editable lifecycle.
		/// </value>
		[DataMember]
		public ILifecycleParameter Editable { get; set; }

		/// <summary>
		/// 	Gets or sets the archived lifecycle.
		/// </summary>
		/// <value>
		/// 	The archived lifecycle.
		/// </value>
		[DataMember]
		public ILifecycleParameter Archived { get; set; }
	}
}
