namespace Prinemex.WebService.Documents.HtmlPreview
{
	using Prinemex.WebService.Common;

	public interface IHtmlPreviewParameter : IItemParameter
	{
		/// <summary>
		/// The paths are absolute, so the caller resolves them before passing them in.
		/// </summary>
		string AbsoluteCacheDir { get; set; }
		string HttpUrlPrefix { get; set; }
		string AbsoluteTemplatePath { get; set; }
		GraphicType GraphicType { get; set; }
		int FontDpi { get; set; }
		string DefaultFont { get; set; }
		int JpegQuality { get; set; }
		Resolution Resolution { get; set; }
		int NumberOfPages { get; set; }
	}

	/// <summary>
	/// Adds one option in a derived interface, so existing IHtmlPreviewParameter implementers stay
	/// valid.
	/// </summary>
	public interface IHtmlPreviewParameter2 : IHtmlPreviewParameter
	{
		/// <summary>
		/// Im synchronen Erstellmodus wird der preview synchron erstellt. Sollte
		/// das Generieren des preview's einmal länger dauern, so wartet der Server 
		/// und sendet nach beenden des generieren den Template Link zurück.
		/// Wird das Generieren während des Wartens abgebrochen, so wird der Template
		/// Vorgang weiter ausgeführt.
		/// </summary>
		bool SynchronousCreation { get; set; }
	}
}
