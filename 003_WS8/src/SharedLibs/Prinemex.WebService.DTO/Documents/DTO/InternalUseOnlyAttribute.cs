/*
 * Marker attribute that holds no data and may be placed on properties only, as on
 * UpdateDocumentDTO.AllowIntermediateSave.
 */
#region

using System;

#endregion

namespace Prinemex.WebService.Documents.DTO
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class InternalUseOnlyAttribute : Attribute
    {
    }
}
