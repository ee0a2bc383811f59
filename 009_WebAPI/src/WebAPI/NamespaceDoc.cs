namespace Prinemex.WebService.WebAPI.PlugIns
{
   /// <summary>
   /// Dummy class for CodeDoc-generation.
   /// </summary>
   class NamespaceDoc
   {
      /// <summary>
      /// Dummy class for CodeDoc-generation.
      /// </summary>
      public NamespaceDoc()
      {
      }
   }
}
