// Stand-in for the Prinemex server's COM interop library PRINEMEXLib: its interfaces.
// Every version interface derives from the one before; the coclass interfaces (WMObject, WMObjects, ...)
// derive from the highest version the web service uses. One in-memory class stands behind each family.
using System.Collections;

namespace PRINEMEXLib
{
    public interface IWMSession
    {
        bool aLoggedin { get; }
        WMObject aUser { get; }
        void Logout();
        WMObject GetWMObjectById(WMEntity entity, int id);
        WMObject GetWMObjectByIdEx64(WMEntity entity, long id);
        WMObject GetWMObjectByName(WMEntity entity, string name);
        WMObject GetWMObjectByPath(WMEntity entity, string path);
        WMObject GetNewWMObjectFS(WMEntity entity, string path, int flags = 0);
        bool WMObjectExists(WMEntity entity, string path, int flags, int reserved);
        WMObjects GetWMObjectTypes(WMEntity entity);
        WMObjects GetAllObjects(WMEntity entity);
        WMSearch CreateWMSearch(WMEntity entity, bool reserved);
    }

    public interface IWMSession2 : IWMSession
    {
        void SwitchEvents(int events, bool on);
    }

    public interface IWMSession3 : IWMSession2
    {
        string GetSystemInfo(string name);
    }

    public interface IWMSession4 : IWMSession3
    {
        WMObjects GetUsersOrGroups(WMEntity entity, bool includeHidden, string filter, int flags);
    }

    public interface IWMSession5 : IWMSession4
    {
        object PerformAction(string action, int flags, object parameter);
    }

    public interface IWMSession6 : IWMSession5
    {
        void GetLicenceInfo(int licenceId, out bool found, out object info);
    }

    public interface IWMObject
    {
        int aID { get; }
        string aName { get; }
        WMEntity aWMEntity { get; }
        int aWMObjectStatus { get; }
        string aPath { get; set; }
        IWMPropertyDescription GetPropertyDescription(string name);
        object GetValues(object names);
        void SetValues(string[] names, object[] values);
        object GetVariableValue(string name);
        WMObjects GetSubWMObjects(WMEntity entity, string filter);
        WMObjectRelation GetWMObjectRelationByName(string name);
    }

    public interface IWMObject2 : IWMObject
    {
        WMStream OpenStream(string name, WMObjectStreamOpenMode mode);
    }

    public interface IWMObject3 : IWMObject2
    {
    }

    public interface IWMObject4 : IWMObject3
    {
    }

    public interface IWMObject5 : IWMObject4
    {
        int GetAccessRights(int flags, object userOrGroup);
    }

    public interface IWMObject6 : IWMObject5
    {
    }

    public interface IWMObject7 : IWMObject6
    {
        long aIDEx64 { get; }
        WMObject aObjectType { get; set; }
        bool aTypeChangeable { get; }
        bool aLocked { get; }
        WMObjects aVersions { get; }
        WMObjects aHistory { get; }
        IWMLifeCycle aWMLifeCycle { get; }
        bool LockFor(int locking);
        bool IsLockedFor(bool groupBelongs, int locking);
        bool IsEditableFor(int locking);
        void unlock();
        bool LockRights();
        void Save();
        void Save2(bool keepLock, string comment, string reserved);
        WMObject SaveAs(string path);
        void Delete();
        void DeleteEx(int flags);
        WMObject CreateVersion();
        void UndoCheckOut(string comment);
        void UndoCheckOut2(string comment, int flags);
        void MoveToArchivePool();
        void AddHistory(string comment);
        WMObjectVariableNames GetVariableNames(WMAttributeTypeFlag flags, bool includeColumnName);
        object GetSubWMObjects2(WMEntity entity, string filter, int flags);
        bool HasSubWMObjects(WMEntity entity);
    }

    /// <summary>Coclass interface of an object (document, directory, object type, attribute, user, group, history entry).</summary>
    public interface WMObject : IWMObject7
    {
    }

    public interface IWMPropertyDescription
    {
        WMObjectVariableValueType aVariableValueType { get; }
        string aColumnName { get; }
    }

    /// <summary>The lifecycle of an object (reached as IWMObject7.aWMLifeCycle).</summary>
    public interface IWMLifeCycle
    {
        object aCreationDate { get; }
        WMLifeCyclePeriodBase GetPeriodBase(WMLifeCycleType type);
        WMLifeCyclePeriodUnit GetPeriodUnit(WMLifeCycleType type);
        int GetPeriod(WMLifeCycleType type);
        WMLifeCyclePeriodNorm GetPeriodNorm(WMLifeCycleType type);
        object GetPeriodEndDate(WMLifeCycleType type);
        bool IsLifeCycleRuleChanged(WMLifeCycleType type);
        bool IsManualChanged(WMLifeCycleType type);
        bool IsManualEdit(WMLifeCycleType type);
        bool IsManualMove(WMLifeCycleType type);
        bool IsNoAutoMove(WMLifeCycleType type);
        bool IsNoSelfContained(WMLifeCycleType type);
    }

    public interface IWMObjects : IEnumerable
    {
        int Count { get; }
        WMObject Item(int index);
        object GetValues(int count, int offset, object columns);
    }

    public interface IWMObjects2 : IWMObjects
    {
    }

    public interface IWMObjects3 : IWMObjects2
    {
    }

    public interface IWMObjects4 : IWMObjects3
    {
        void Clear();
    }

    public interface IWMObjects5 : IWMObjects4
    {
    }

    /// <summary>Coclass interface of an object collection.</summary>
    public interface WMObjects : IWMObjects5
    {
    }

    public interface WMObjectVariableNames
    {
        int Count { get; }
        string Item(int index);
    }

    public interface IWMObjectRelation
    {
        int Count { get; }
        WMObject Item(int index);
    }

    public interface IWMObjectRelation2 : IWMObjectRelation
    {
    }

    public interface IWMObjectRelation3 : IWMObjectRelation2
    {
    }

    public interface IWMObjectRelation4 : IWMObjectRelation3
    {
        object GetValues(object columns);
        void Insert2(WMObject item, int rights);
        void Update2(WMObject item, int rights);
        void Delete2(WMObject item, int rights);
    }

    /// <summary>Coclass interface of a relation (access rights, groups of a user).</summary>
    public interface WMObjectRelation : IWMObjectRelation4
    {
    }

    public interface IWMSearch
    {
        WMObject aWMObjectType { get; set; }
        IWMSearchConditions aAvailableSearchAttributes { get; }
        void AddSearchCondition(WMSearchCondition condition);
        WMObjects Execute();
    }

    public interface IWMSearch2 : IWMSearch
    {
        WMObjects ExecuteEx(WMSearchMode mode);
    }

    public interface IWMSearch3 : IWMSearch2
    {
    }

    public interface IWMSearch4 : IWMSearch3
    {
        object GetSearchTermInfos(object messageHandler, int flags);
    }

    public interface IWMSearch5 : IWMSearch4
    {
    }

    public interface IWMSearch6 : IWMSearch5
    {
        int aTimeout { get; set; }
        object PerformAction(string action, int value, bool flag);
        void AddOrderByItem2(string column, bool ascending);
    }

    /// <summary>Coclass interface of a search.</summary>
    public interface WMSearch : IWMSearch6
    {
    }

    /// <summary>The search attributes a search offers (reached as IWMSearch.aAvailableSearchAttributes).</summary>
    public interface IWMSearchConditions
    {
        int Count { get; }
        WMSearchCondition ItemByPattern(string pattern);
    }

    public interface IWMSearchCondition
    {
        int aLeftBrackets { get; set; }
        int aRightBrackets { get; set; }
        WMSearchRelation aWMSearchRelation { get; set; }
        WMSearchOperator aWMSearchOperator { get; set; }
        object aValue { get; set; }
        WMSearchValueType aWMSearchValueType { get; }
        IWMSearchOperators aWMSearchOperators { get; }
        void CaseSensitive();
        void CaseInsensitive();
        void AddWMObject(WMObject item);
    }

    /// <summary>Coclass interface of a search condition.</summary>
    public interface WMSearchCondition : IWMSearchCondition
    {
    }

    /// <summary>The operators a search condition allows (reached as WMSearchCondition.aWMSearchOperators).</summary>
    public interface IWMSearchOperators : IEnumerable
    {
        int Count { get; }
        WMSearchOperator Item(int index);
    }

    public interface IWMStream
    {
        long GetPosition();
        object Read(int count);
        void Write(byte[] buffer, int count);
        void SetSize(long size);
        void Flush();
        void Close();
    }

    /// <summary>Coclass interface of an object's content stream.</summary>
    public interface WMStream : IWMStream
    {
    }
}
