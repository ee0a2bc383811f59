/*
 * Serializable request holding five auto-properties, each marked DataMember so the data contract
 * serializer carries it; there is no logic or validation.
 */
namespace Prinemex.WebService.Directories.Impl
{
	using System.Collections.ObjectModel;
	using System.Runtime.Serialization;

	using Prinemex.WebService.Objects;

	[DataContract]
	public class SubObjectsParameter : ISubObjectsParameter
	{
		#region Properties

		[DataMember]
		public Entity Entity
		{
			get;
			set;
		}

		[DataMember]
		public IWSObjectIdentity Item
		{
			get;
			set;
		}

		[DataMember]
		public string Filter
		{
			get;
			set;
		}

		[DataMember]
		public SubObjectFlags Flags
		{
			get;
			set;
		}

		/// <summary>
		/// Values has no default, so it stays null unless set.
		/// </summary>
		[DataMember]
		public Collection<string> Values
		{
			get;
			set;
		}

		#endregion
	}
}
