using System.Runtime.Serialization;

namespace Prinemex.WebService.Authentication.DTO.Impl
{
	/// <summary>
	/// Defines the DTO of <see cref="IUserIdentity"/>.
	/// </summary>
	[DataContract]
	public class UserIdentityDTO
	{
		/// <summary>
		/// Gets or sets the domain.
		/// </summary>
		[DataMember]
		public string Domain { get; set; }

		/// <summary>
		/// Gets or sets the name of the user.
		/// </summary>
		[DataMember]
		public string Name { get; set; }
	}
}
