/*
 * Identity of an object by id, name, location and entity kind, with a get-only LocationComplete.
 */
namespace Prinemex.WebService.Objects
{
	public interface IWSObjectIdentity : IWSObjectBase
	{
		long Id { get; set; }
		string Name { get; set; }
		string Location { get; set; }
		Entity Entity { get; set; }
		string LocationComplete { get; }
		void ExtractNameFromLocation();
	}
}
