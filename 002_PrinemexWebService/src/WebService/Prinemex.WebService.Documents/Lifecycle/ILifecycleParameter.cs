/*
 * Describes one lifecycle period: its start and end dates, a period count with a unit, a norm and
 * a base. It also holds switches marking manual changes, moves, edits and automatic-move
 * behaviour.
 */
namespace Prinemex.WebService.Documents.Lifecycle
{
	using System;
	using System.Xml.Serialization;

	public interface ILifecycleParameter
	{
		DateTime Start { get; set; }
		DateTime End { get; set; }
		LifecyclePeriodNorms Norm { get; set; }
		LifecyclePeriodUnits Unit { get; set; }
		int Period { get; set; }
		LifecyclePeriodBases PeriodBase { get; set; }
		bool IsLifeCycleRuleChanged { get; set; }
		bool IsManualChanged { get; set; }
		bool IsManualEdit { get; set; }
		bool IsManualMove { get; set; }
		bool IsNoAutoMove { get; set; }
		bool IsNoSelfContained { get; set; }
	}
}
