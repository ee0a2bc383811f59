// Stand-in for the Prinemex server's COM interop library PRINEMEXLib (in-memory server):
// the lifecycle of a document or directory (IWMObject7.aWMLifeCycle).
using System;

namespace PRINEMEXLib.Server
{
    /// <summary>
    /// Editable phase: from the creation for the type's edit period; archive phase: from the end of the editable
    /// phase for the type's archive period. Dates are DateTime values.
    /// </summary>
    internal sealed class LifeCycleImpl : IWMLifeCycle
    {
        private readonly Session session;
        private readonly FsNode node;

        public LifeCycleImpl(Session session, FsNode node)
        {
            this.session = session;
            this.node = node;
        }

        public object aCreationDate
        {
            get { return this.session.Run(() => (object)this.node.Created); }
        }

        public WMLifeCyclePeriodBase GetPeriodBase(WMLifeCycleType type)
        {
            return type == WMLifeCycleType.ArchiveRetention ? WMLifeCyclePeriodBase.EndEditPeriod : WMLifeCyclePeriodBase.Created;
        }

        public WMLifeCyclePeriodUnit GetPeriodUnit(WMLifeCycleType type)
        {
            return this.session.Run(() => type == WMLifeCycleType.ArchiveRetention ? this.Type.ArchiveUnit : this.Type.EditUnit);
        }

        public int GetPeriod(WMLifeCycleType type)
        {
            return this.session.Run(() => type == WMLifeCycleType.ArchiveRetention ? this.Type.ArchivePeriod : this.Type.EditPeriod);
        }

        public WMLifeCyclePeriodNorm GetPeriodNorm(WMLifeCycleType type)
        {
            return WMLifeCyclePeriodNorm.None;
        }

        public object GetPeriodEndDate(WMLifeCycleType type)
        {
            return this.session.Run(() =>
            {
                DateTime editEnd = Add(this.node.Created, this.Type.EditPeriod, this.Type.EditUnit);
                return (object)(type == WMLifeCycleType.ArchiveRetention ? Add(editEnd, this.Type.ArchivePeriod, this.Type.ArchiveUnit) : editEnd);
            });
        }

        public bool IsLifeCycleRuleChanged(WMLifeCycleType type)
        {
            return false;
        }

        public bool IsManualChanged(WMLifeCycleType type)
        {
            return false;
        }

        public bool IsManualEdit(WMLifeCycleType type)
        {
            return false;
        }

        public bool IsManualMove(WMLifeCycleType type)
        {
            return type == WMLifeCycleType.ArchiveRetention && this.session.Run(() => this.node.Archived);
        }

        public bool IsNoAutoMove(WMLifeCycleType type)
        {
            return false;
        }

        public bool IsNoSelfContained(WMLifeCycleType type)
        {
            return false;
        }

        private TypeDef Type
        {
            get { return this.node.Type ?? Store.Instance.DefaultType(this.node.Kind); }
        }

        private static DateTime Add(DateTime start, int period, WMLifeCyclePeriodUnit unit)
        {
            try
            {
                switch (unit)
                {
                    case WMLifeCyclePeriodUnit.Week:
                        return start.AddDays(7.0 * period);
                    case WMLifeCyclePeriodUnit.Month:
                        return start.AddMonths(period);
                    case WMLifeCyclePeriodUnit.Year:
                        return start.AddYears(period);
                    default:
                        return start.AddDays(period);
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                return new DateTime(9998, 12, 31);
            }
        }
    }
}
