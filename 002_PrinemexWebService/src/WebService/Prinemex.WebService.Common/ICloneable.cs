/*
 * Declares a typed clone that returns T, so callers need no cast from object.
 */
namespace Prinemex.WebService.Common
{
	using System;

	public interface ICloneable<T>
	{
		T Clone();
	}
}
