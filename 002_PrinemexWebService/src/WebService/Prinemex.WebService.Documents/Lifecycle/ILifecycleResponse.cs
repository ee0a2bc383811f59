/*
 * Holds an editable and an archived lifecycle period set.
 */
namespace Prinemex.WebService.Documents.Lifecycle
{
	public interface ILifecycleResponse
	{
		ILifecycleParameter Editable { get; set; }
		ILifecycleParameter Archived { get; set; }
	}
}
