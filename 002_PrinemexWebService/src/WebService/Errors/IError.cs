/*
 * Error contracts: IError carries a message, an integer code and an ErrorType, while two
 * data-contract enums list error kinds and numbered error codes grouped by area. Many members are
 * extra names sharing a value with an earlier one, and in these two enums the extra names are
 * marked EnumMember too.
 */
using System;
using System.Runtime.Serialization;
using Prinemex.WebService.Common;

namespace Prinemex.WebService.Errors
{
  /// <summary>
  /// ErrorCode here is an int, so an ErrorCodes value must be cast, e.g.
  /// (int)ErrorCodes.ObjectNotFound gives 10520.
  /// </summary>
  public interface IError : ICommonBase, IParameterBase
	{
		string Message { get; set; }
		int ErrorCode { get; set; }
		ErrorType Type { get; set; }
	}

	[DataContract]
	public enum ErrorType
	{
		/// <summary>
		/// Unknown is 0, so default(ErrorType) is Unknown, while the member named Default is Error
		/// (1).
		/// </summary>
		[EnumMember]
		Unknown = 0,

		// generic errors
		[EnumMember]
		Error = 1,
		[EnumMember]
		Dcom = 2,

		[EnumMember]
		FileNotFound = 3,
		[EnumMember]
		Unauthorized = 4,

		[EnumMember]
		InvalidParameter = 5,

		[EnumMember]
		Forbidden = 6,

		// further kinds of errors
		[EnumMember]
		Validation = 7,
		[EnumMember]
		NoError = 8,
		[EnumMember]
		Warning = 9,
		[EnumMember]
		CustomError = 10,
		[EnumMember]
		WNDError = 11,
		[EnumMember]
		PrinemexRest = 12,

		// aliases of the kinds above
		[EnumMember]
		Undefined = Unknown,
		/// <summary>
		/// Default equals Error and None equals NoError, so a switch can name only one of each
		/// pair, and ToString may return either name; compare values, not text.
		/// </summary>
		[EnumMember]
		Default = Error,
		[EnumMember]
		Parameter = InvalidParameter,
		[EnumMember]
		None = NoError
	}

  /// <summary>
  /// Codes start at 10000 and are grouped by area: object errors 105xx, archiving 111xx, preview
  /// 112xx, directories 12xxx, authentication 13xxx, attributes 14xxx, object types 154xx, search
  /// 16xxx, workflow 165xx; Default (0) lies outside all of them.
  /// </summary>
  [DataContract]
  public enum ErrorCodes
  {
	// general errors

	[EnumMember]
	Default = 0,

	[EnumMember]
	Unknown = 10000,
	[EnumMember]
	WD_E_NO_ERROR_PARSABLE = 10001,
	[EnumMember]
	InternalServiceError = 10030,
	/// <summary>
	/// InternalError also resolves to 10030, so turning 10030 back into a name may yield either
	/// InternalError or InternalServiceError.
	/// </summary>
	[EnumMember]
	InternalError = InternalServiceError,
	[EnumMember]
	E_NOT_IMPLEMENTED = 10040,
	[EnumMember]
	GeneralError = 10050,
	[EnumMember]
	InvalidEntity = 10100,
	[EnumMember]
	WrongEntity = InvalidEntity,
	[EnumMember]
	InvalidServiceConfiguration = 10150,

	[EnumMember]
	GeneralPlugInError = 10200,
	[EnumMember]
	InsufficientPrinemexServerVersion = 10210,
	[EnumMember]
	UnsupportedPrinemexServerVersion = InsufficientPrinemexServerVersion,

	[EnumMember]
	InvalidPrinemexConnection = 10305,
	[EnumMember]
	ConnectionNotAvailable = InvalidPrinemexConnection,
	[EnumMember]
	InvalidPrinemexSession = 10310,

	[EnumMember]
	LicenseExpired = 10405,
	[EnumMember]
	MaxLicensesReached = 10410,

	// object errors - get/create
	[EnumMember]
	InvalidObjectIdentity = 10510,
	[EnumMember]
	ObjectNotFound = 10520,
	[EnumMember]
	DocumentNotFound = ObjectNotFound,

	[EnumMember]
	ObjectNotCreatable = 10530,
	[EnumMember]
	ObjectNotCreated = ObjectNotCreatable,
	[EnumMember]
	DocumentCouldNotBeCreated = ObjectNotCreatable,
	[EnumMember]
	ObjectAlreadyExists = 10531,
	[EnumMember]
	AnotherObjectAlreadyUsesThisObjectName = ObjectAlreadyExists,

	// object errors - checked out
	[EnumMember]
	ObjectAlreadyLocked = 10540,
	/// <summary>
	/// E_OBJECT_LOCKED and FileLocked both equal ObjectAlreadyLocked (10540), so listing them
	/// beside it in a switch fails to compile as a duplicate case label.
	/// </summary>
	[EnumMember]
	E_OBJECT_LOCKED = ObjectAlreadyLocked,
	[EnumMember]
	FileLocked = ObjectAlreadyLocked,
	[EnumMember]
	ObjectNotLockable = 10541,
	[EnumMember]
	CannotLockObject = ObjectNotLockable,
	[EnumMember]
	LockNotPossible = ObjectNotLockable,
	[EnumMember]
	ObjectNotEditable = 10542,
	[EnumMember]
	LockAttributeNotSuccessfull = ObjectNotEditable,
	[EnumMember]
	ObjectNotCheckedOut = 10543,
	[EnumMember]
	CannotCheckInBecauseNotCheckedOut = ObjectNotCheckedOut,
	[EnumMember]
	ObjectComponentNotLocked = 10544,

	[EnumMember]
	EditAttributesNotAllowed = 10545,
	[EnumMember]
	EditAttributeNotAllowed = EditAttributesNotAllowed,

	/// <summary>
	/// Lock and edit codes run 10540 to 10546 in sequence; a new code in this group would take
	/// 10547.
	/// </summary>
	[EnumMember]
	CannotSetLock = 10546,

	// object errors - delete

	[EnumMember]
	ObjectNotDeletable = 10550,

	// archiving errors

	[EnumMember]
	NotManuallyArchivable = 11100,
	[EnumMember]
	ObjectCannotBeArchived = NotManuallyArchivable,
	[EnumMember]
	IsAlreadyArchived = 11101,
	[EnumMember]
	ObjectHasAlreadyBeenArchived = IsAlreadyArchived,

	// html preview errors

	[EnumMember]
	HtmlPreviewTimeout = 11201,
	[EnumMember]
	NoReaction = HtmlPreviewTimeout,
	[EnumMember]
	HtmlPreviewEmptyDocument = 11202,
	[EnumMember]
	NothingToPreview = HtmlPreviewEmptyDocument,
	[EnumMember]
	HtmlPreviewDocumentNotGenerated = 11203,

	[EnumMember]
	InvalidTargetDocumentError = 11300,
	[EnumMember]
	SourceAndTargetAreTheSame = InvalidTargetDocumentError,

	// directory errors

	[EnumMember]
	DirectoryNotEmpty = 12100,

	[EnumMember]
	InvalidTargetDirectoryError = 12200,
	[EnumMember]
	MissingPermissionOnTargetDirectory = InvalidTargetDirectoryError,

	[EnumMember]
	ExecuteWebServiceContainerWorkLocked = 12300,

	// authentication errors
	[EnumMember]
	AuthorizationError = 13050,

	[EnumMember]
	AuthenticationError = 13100,
	[EnumMember]
	E_LOGIN_FAILED = AuthenticationError,
	[EnumMember]
	UnknownUsernameOrPassword = 13101,
	[EnumMember]
	AccessDenied = 13102,
	[EnumMember]
	ACCESS_DENIED = AccessDenied,
	[EnumMember]
	NoReadAccess = AccessDenied,
	/// <summary>
	/// The JWT codes 13103 and 13104 continue the 131xx authentication block after AccessDenied
	/// (13102).
	/// </summary>
	[EnumMember]
	InvalidJwtSigningSecret = 13103,
	[EnumMember]
	InvalidJwtTimeToLive = 13104,
	[EnumMember]
	INVALID_JWT_CONFIGURED_TIME_TO_LIVE_FORMAT = InvalidJwtTimeToLive,

	// access rights errors

	[EnumMember]
	InvalidRights = 13501,
		/// <summary>
		/// ContentNotReadable is 13503; 13502 is unused in the rights block.
		/// </summary>
		[EnumMember]
		ContentNotReadable = 13503,

	// attribute errors

	[EnumMember]
	UnknownAttribute = 14000,
	[EnumMember]
	InvalidAttributeValue = 14100,
	[EnumMember]
	DateValue = 14101,

	// object type errors

	[EnumMember]
	ObjectTypeNotFound = 15400,
	[EnumMember]
	ObjectTypeAlreadySet = 15401,
	[EnumMember]
	ObjectTypeViolated = ObjectTypeAlreadySet,

	// search errors

	[EnumMember]
	GeneralSearchError = 16000,
	[EnumMember]
	SearchTimeOut = 16010,
	[EnumMember]
	SearchTimedOut = SearchTimeOut,
	/// <summary>
	/// Search codes split into 160xx general errors, 161xx operator and value errors, and 162xx
	/// async search errors.
	/// </summary>
	[EnumMember]
	SearchObjectsCollectionWasNull = 16020,

	[EnumMember]
	IllegalSearchOperator = 16100,
	[EnumMember]
	MissingSearchOperator = IllegalSearchOperator,
	[EnumMember]
	InvalidObjectTypeRights = 16101,
	[EnumMember]
	InvalidFulltextSearchValue = 16102,
	[EnumMember]
	InvalidValueSpecified = InvalidFulltextSearchValue,
		
	[EnumMember]
	GeneralAsyncSearchError = 16200,
	[EnumMember]
	AsyncSearchDisposeError = 16201,
	[EnumMember]
	STATUS_SEARCH_DISPOSE_FAILED = AsyncSearchDisposeError,

	/// <summary>
	/// NoAsyncSearchResults is 16204, leaving 16202 and 16203 unused.
	/// </summary>
	[EnumMember]
	NoAsyncSearchResults = 16204,
	[EnumMember]
	STATUS_SEARCH_NO_RESULT_FOUND = NoAsyncSearchResults,

	// workflow errors

	[EnumMember]
	GeneralWorkflowError = 16500,

	[EnumMember]
	WorkflowConnectionError = 16501,

	/// <summary>
	/// Workflow codes 16500 to 16502 are the highest values; WorkflowSessionCouldCreateError is
	/// another name for 16502.
	/// </summary>
	[EnumMember]
	WorkflowSessionError = 16502,
	[EnumMember]
	WorkflowSessionCouldCreateError = WorkflowSessionError
  }
}
