using System.Runtime.Serialization;

using Prinemex.WebService.Documents.Lifecycle;

namespace Prinemex.WebService.Impl.Documents.Lifecycle
{
	/// <summary>
	/// 	Implements the interface <see cref="ILifecycleParameter" />.
	/// </summary>
	[DataContract]
	public class LifecycleParameter : ILifecycleParameter
	{
		/// <summary>
		/// 	Gets or set the lifecycle start date.
		/// </summary>
		[DataMember]
		public System.DateTime Start { get; set; }

		/// <summary>
		/// 	Gets or set the lifecycle end date.
		/// </summary>
		[DataMember]
		public System.DateTime End { get; set; }

		/// <summary>
		/// 	The lifecycle property is used to determine the period converted to days that identifies the end of the fixed retention. 
		/// </summary>
		[DataMember]
		public LifecyclePeriodNorms Norm { get; set; }

		/// <summary>
		/// 	The unit property specifies how the value of the lifecycle period property is interpreted. 
		/// </summary>
		[DataMember]
		public LifecyclePeriodUnits Unit { get; set; }

		/// <summary>
		/// 	The value of the lifecycle period property specifies the number of days and hours by which a document is stored fixed. 
		/// </summary>
		[DataMember]
		public int Period { get; set; }

		/// <summary>
		/// 	The lifecycle period property is used to determine how 
		/// 	the period is determined that identifies the end of the fixed retention. 
		/// </summary>
		[DataMember]
		public LifecyclePeriodBases PeriodBase { get; set; }

		/// <summary>
		/// 	Returns if the lifecyclerule has changed.
		/// </summary>
		[DataMember]
		public bool IsLifeCycleRuleChanged { get; set; }

		/// <summary>
		/// 	Returns if the lifecyclerule is manual changed.
		/// </summary>
		[DataMember]
		public bool IsManualChanged { get; set; }

		/// <summary>
		/// 	Returns if the lifecyclerule is manual edit.
		/// </summary>
		[DataMember]
		public bool IsManualEdit { get; set; }

		/// <summary>
		/// 	Returns if the lifecyclerule is manual move.
		/// </summary>
		[DataMember]
		public bool IsManualMove { get; set; }

		/// <summary>
		/// 	Returns if the lifecyclerule is no automove.
		/// </summary>
		[DataMember]
		public bool IsNoAutoMove { get; set; }

		/// <summary>
		/// 	Returns if the lifecyclerule is no selfcontained.
		/// </summary>
		[DataMember]
		public bool IsNoSelfContained { get; set; }
	}
}
