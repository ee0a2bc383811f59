/*
 * Serializable detail request holding an item identity, attribute flags and a list of string
 * values, each stored in a private backing field behind a plain get/set property.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Prinemex.WebService.Attributes;
using Prinemex.WebService.Common;

namespace Prinemex.WebService.Objects.Impl
{
	/// <summary>
	/// 
	/// </summary>
	[DataContract()]
	public class DetailParameter : IDetailParameter, IWSObjectParameter
	{
		/// <summary>
		/// 
		/// </summary>
		public DetailParameter()
		{
		}

		private IWSObjectIdentity _Item;
		/// <summary>
		/// 
		/// </summary>
		[DataMember()]
		public IWSObjectIdentity Item
		{
			get { return _Item; }
			set { _Item = value; }
		}

		private WSAttributeFlags _AttributeFlags;
		/// <summary>
		/// 
		/// </summary>
		[DataMember()]
		public Attributes.WSAttributeFlags AttributeFlags { get { return _AttributeFlags; } set { _AttributeFlags = value; } }

		/// <summary>
		/// Never set by the constructor, so Values is null until assigned and readers must check
		/// before iterating.
		/// </summary>
		private Collection<string> _Values;
		/// <summary>
		/// 
		/// </summary>
		[DataMember()]
		public Collection<string> Values { get { return _Values; } set { _Values = value; } }
 
	
	}
}
