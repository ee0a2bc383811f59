/*
 * Controller that states the lowest server version it requires.
 */
using System;
using Prinemex.WebService.Common;

namespace Prinemex.WebService.PlugIns
{
	public interface IPlugInController : IControllerBase
	{
		Version RequiredMinServerVersion { get; }
	}
}
