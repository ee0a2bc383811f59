using System;

namespace Prinemex.WebService.Common
{
    /// <summary>
    ///  SPECIAL CONSTANTS OR PRINEMEX .NET EXCEPTION-EXTENSION
    ///  organizes constants used to identify
    ///  prinemex specific error-situations 
    /// </summary>
    public class HResultConstants
    {
        /// <summary>
        /// unknown error within prinemex
        /// </summary>
        public const Int32 UNKNOWN_ERROR = unchecked((Int32)0x80004005);

        /// <summary>
        /// general dot-net framework-exception, no prinemex-object 
        /// was involved when it was thrown 
        /// </summary>     
        public const Int32 GENERAL_DOT_NET_EXCEPTION = unchecked((Int32)0x80131500);

        /// <summary>
        /// the request returned no application data or reported
        /// an unhandled error to the prinemex application-service
        /// </summary>     
        public const Int32 NO_OBJECTS = unchecked((Int32)0x8004159F);

        /// <summary>
        /// maximum number of licenses in use
        /// </summary>     
        public const Int32 MAX_LICENSES_REACHED = unchecked((Int32)0x8004158C);

        /// <summary>
        /// the provided credentials (username or password)
        /// could not be associated with a valid prinemex-user
        /// </summary>     
        public const Int32 UNKNOWN_USERNAME_OR_PASSWORD = unchecked((Int32)0x8007052E);

        /// <summary>
        /// the user has insufficient rights
        /// </summary>      
        public const Int32 INVALID_RIGHTS = unchecked( (Int32)0x80041589 );

        /// <summary>
        /// access to the document within prinemex denied
        /// </summary>      
        public const Int32 ACCESS_DENIED = unchecked((Int32)0x80041588);

        /// <summary>
        /// the stream which provides the document content 
        /// could not be read by the prinemex-service
        /// </summary>        
        public const Int32 CONTENT_NOT_READABLE = unchecked((Int32)0x80070005);

        /// <summary>
        /// the specified object could not be found in prinemex
        /// </summary>     
        public const Int32 OBJECT_NOT_FOUND = unchecked((Int32)0x80041595);

        /// <summary>
        /// the specified object is locked by another user or client-context
        /// </summary>     
        public const Int32 OBJECT_ALREADY_LOCKED = unchecked((Int32)0x8004158F);

        /// <summary>
        /// the object already exists within prinemex
        /// </summary>
        public const Int32 OBJECT_ALREADY_EXISTS = unchecked((Int32)0x80041598);

        /// <summary>
        /// the attribute is unknown
        /// </summary>     
        public const Int32 UNKNOWN_ATTRIBUTE = unchecked((Int32)0x8004158A);

        /// <summary>
        /// object is not editable
        /// </summary>        
        public const Int32 OBJECT_NOT_EDITABLE = unchecked((Int32)0x800415A3);

        /// <summary>
        /// classification to object-type failed, since it is invalid
        /// </summary>        
        public const Int32 INVALID_OBJECT_TYPE = unchecked((Int32)0x8004159C);

        /// <summary>
        /// object is not checked out
        /// </summary>        
        public const Int32 OBJECT_COMPONENT_NOT_LOCKED = unchecked((Int32)0x800415C6);

        /// <summary>
        /// object is checked out to another user
        /// </summary>     
        public const Int32 OBJECT_NOT_LOCKED = unchecked((Int32)0x8004158E);
    }
}
