using Prinemex.WebService.Objects;

namespace Prinemex.WebService.Indexing
{
  /// <summary>
  /// Provides functionality to return indexing details.
  /// </summary>
  public interface IIndexingProvider
  {
	  /// <summary>
	  /// Same signature as IIndexingController.GetIndexingDetails, so a controller can pass the
	  /// call straight through.
	  /// </summary>
	  IIndexingDetails GetIndexingDetails(IWSObjectIdentity objectIdentity);
	}
}
