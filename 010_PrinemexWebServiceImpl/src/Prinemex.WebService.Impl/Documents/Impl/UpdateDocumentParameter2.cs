/*
 * Extends the update-document request with one flag, AllowIntermediateSave.
 */
namespace Prinemex.WebService.Documents.Impl
{
    public class UpdateDocumentParameter2 : UpdateDocumentParameter, IUpdateDocumentParameter2
    {
        #region IUpdateDocumentParameter

        public bool AllowIntermediateSave { get; set; }

        #endregion
    }
}
