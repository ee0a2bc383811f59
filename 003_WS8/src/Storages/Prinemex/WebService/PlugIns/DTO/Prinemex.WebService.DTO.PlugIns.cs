/*
 * Contract exposing the minimum server version a plug-in controller needs.
 */
using System;

using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.PlugIns.DTO
{
    public interface IPlugInControllerDTO
    {
        Version RequiredMinServerVersion { get; }
    }
}
