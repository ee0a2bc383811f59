using System;
using System.Runtime.Serialization;
using Prinemex.WebService.Common;

namespace Prinemex.WebService.Errors
{
  public interface IError : ICommonBase, IParameterBase
	{
		string Message { get; set; }
		int ErrorCode { get; set; }
		ErrorType Type { get; set; }
	}

	[DataContract]
	public enum ErrorType
	{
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
		Forbidden = 6
	}

  [DataContract]
  public enum ErrorCodes
  {
	// general errors

	[EnumMember]
	Unknown = 10000,
	[EnumMember]
	InternalServiceError = 10030,
	[EnumMember]
	GeneralError = 10050,
	[EnumMember]
	InvalidEntity = 10100,
	[EnumMember]
	InvalidServiceConfiguration = 10150,

	[EnumMember]
	GeneralPlugInError = 10200,
	[EnumMember]
	InsufficientPrinemexServerVersion = 10210,

	[EnumMember]
	InvalidPrinemexConnection = 10305,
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
	ObjectNotCreatable = 10530,
	[EnumMember]
	ObjectAlreadyExists = 10531,

	// object errors - checked out
	[EnumMember]
	ObjectAlreadyLocked = 10540,
	[EnumMember]
	ObjectNotLockable = 10541,
	[EnumMember]
	ObjectNotEditable = 10542,
	[EnumMember]
	ObjectNotCheckedOut = 10543,
	[EnumMember]
	ObjectComponentNotLocked = 10544,

	[EnumMember]
	EditAttributesNotAllowed = 10545,

	// object errors - delete

	[EnumMember]
	ObjectNotDeletable = 10550,

	// archiving errors

	[EnumMember]
	NotManuallyArchivable = 11100,
	[EnumMember]
	IsAlreadyArchived = 11101,

	// html preview errors

	[EnumMember]
	HtmlPreviewTimeout = 11201,
	[EnumMember]
	HtmlPreviewEmptyDocument = 11202,
	[EnumMember]
	HtmlPreviewDocumentNotGenerated = 11203,

	[EnumMember]
	InvalidTargetDocumentError = 11300,

	// directory errors

	[EnumMember]
	DirectoryNotEmpty = 12100,

	[EnumMember]
	InvalidTargetDirectoryError = 12200,

	// authentication errors
	[EnumMember]
	AuthorizationError = 13050,

	[EnumMember]
	AuthenticationError = 13100,
	[EnumMember]
	UnknownUsernameOrPassword = 13101,
	[EnumMember]
	AccessDenied = 13102,
	[EnumMember]
	InvalidJwtSigningSecret = 13103,
	[EnumMember]
	InvalidJwtTimeToLive = 13104,

	// access rights errors

	[EnumMember]
	InvalidRights = 13501,
		[EnumMember]
		ContentNotReadable = 13503,

	// attribute errors

	[EnumMember]
	UnknownAttribute = 14000,
	[EnumMember]
	InvalidAttributeValue = 14100,

	// object type errors

	[EnumMember]
	ObjectTypeNotFound = 15400,
	[EnumMember]
	ObjectTypeAlreadySet = 15401,

	// search errors

	[EnumMember]
	GeneralSearchError = 16000,
	[EnumMember]
	SearchTimeOut = 16010,

	[EnumMember]
	IllegalSearchOperator = 16100,
	[EnumMember]
	InvalidObjectTypeRights = 16101,
	[EnumMember]
	InvalidFulltextSearchValue = 16102,
		
	[EnumMember]
	GeneralAsyncSearchError = 16200,
	[EnumMember]
	AsyncSearchDisposeError = 16201,

	[EnumMember]
	NoAsyncSearchResults = 16204,

	// workflow errors

	[EnumMember]
	GeneralWorkflowError = 16500,

	[EnumMember]
	WorkflowConnectionError = 16501,

	[EnumMember]
	WorkflowSessionError = 16502
  }
}
