/*
 * Loads users and groups from the WMSession and maps them into IMember objects. Single members are
 * looked up by id or by domain\name through GetUser and GetGroup on the request connection. Full
 * lists are built by GetUsersDictionary and GetGroupsDictionary on the service connection, reading
 * in batches of up to 10000 objects. The full dictionaries live in the request context cache under
 * the two public keys; static locks with double-checked locking make concurrent callers share one
 * load per cache entry. The main user is fetched once into a static field, and users mapped by
 * GetUser and GetUsersDictionary ask IsMainUser, which resolves that user before the first user is
 * mapped.
 */
using System;
using System.Collections.Generic;
using PRINEMEXLib;
using Prinemex.WebService.Connection.Impl;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Context.Impl;
using Prinemex.WebService.Connection;
using System.Diagnostics;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Context;
using Prinemex.WebService.Common;

namespace Prinemex.WebService.Members.Impl
{
    /// <summary>
    /// <see cref="MembersController" /> implements the <see cref="IMembersController" /> that
    /// allows to work with members.
    /// </summary>
    public class MembersController : IMembersController
    {
        #region Private Constants
        /// <summary>
        /// Passed as the last argument of WMSession.GetUsersOrGroups in GetMainUser, which then
        /// expects exactly one object back.
        /// </summary>
        private const int WMUserTypeMain = 1;
        #endregion

        #region Public Constants
        /// <summary>
        /// Keys under which GetGroups and GetUsers store and look up their id-keyed dictionaries in
        /// the request context cache; they are public, so other code can address the same entries.
        /// </summary>
        public const string GROUPS_CACHE_DICT_KEY = "GROUPS_DICTIONARY_CACHE_KEY";
        public const string USERS_CACHE_DICT_KEY = "USERS_DICTIONARY_CACHE_KEY";
        #endregion

        #region Protected Variables
        /// <summary>
        /// The shared lock object for synchronized cache access.
        /// </summary>
        protected static readonly object usersCacheLockObj = new object();

        /// <summary>
        /// The shared lock object for synchronized cache access.
        /// </summary>
        protected static readonly object groupsCacheLockObj = new object();

        /// <summary>
        /// The logger instance.
        /// </summary>
        protected readonly ILogging logger;
        #endregion

        #region Private Variables
        /// <summary>
        /// Guards the one-time load of the static mainUser and is separate from the users and
        /// groups locks, so a main-user load and a list load do not serialize each other.
        /// </summary>
        private static readonly object cacheMainUserLockObj = new object();
        #endregion

        #region Private Variables
        /// <summary>
        /// Per-instance memo of the main user's id, filled by the first IsMainUser call; mainUser
        /// below is static and shared by all instances, so later instances take the id from it
        /// without another backend query.
        /// </summary>
        private long? mainUserId;
        private static IMember3 mainUser;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="MembersController" /> class.
        /// </summary>
        /// <param name="logger">The logger instance.</param>
        public MembersController(ILogging logger)
        {
            // A null logger is rejected here because GetUser, GetGroup and both dictionary loaders
            // write to it without checking.
            this.logger = logger ?? throw new ArgumentNullException("logger");
        }
        #endregion

        #region IController Members
        #region GetMember
        /// <summary>
        /// Gets the member specified by the identifier.
        /// </summary>
        /// <param name="id">The identifier of the member.</param>
        /// <returns>
        /// The member with the specified identifier.
        /// </returns>
        public IMember GetMember(long id)
        {
            // The member kind comes only from the numeric range of the id, with no backend call;
            // an id classified as Unknown falls through to the null return below.
            MemberTypes memberType = GetMemberTypeById(id);
            if (memberType == MemberTypes.User)
            {
                return GetUserById(id);
            }
            else if (memberType == MemberTypes.Group)
            {
                // Group lookups bypass the cache and pass GroupFlags.None, so GetGroup returns
                // null for an inactive group even when the id exists.
                GetGroupParameter getGroupParameter = new GetGroupParameter
                {
                    BypassCache = true,
                    IncludeMembers = false,
                    Flags = GroupFlags.None,
                    Id = id
                };
                return GetGroup(getGroupParameter);
            }

            return null;
        }

        /// <summary>
        /// Gets the member with the specified name and domain.
        /// </summary>
        /// <param name="memberType">Determines the member type.</param>
        /// <param name="name">The member name.</param>
        /// <param name="domain">The member domain.</param>
        /// <returns>
        /// The member.
        /// </returns>
        public IMember GetMember(MemberTypes memberType, string name, string domain = null)
        {
            if (memberType == MemberTypes.User)
            {
                // Flags None means the object status is not requested, so GetUser computes
                // HasAdminAccess against WMObjectStatus.Null instead of the user's real status.
                var getUserParameter = new GetUserParameter
                {
                    Domain = domain,
                    Name = name,
                    Flags = UserDetailFlags.None
                };

                return GetUser(getUserParameter);
            }
            else if (memberType == MemberTypes.Group)
            {
                var getGroupParameter = new GetGroupParameter
                {
                    BypassCache = true,
                    Domain = domain,
                    Name = name,
                    Flags = GroupFlags.None,
                    IncludeMembers = false
                };
                return GetGroup(getGroupParameter);
            }

            return null;
        }
        #endregion

        #region GetUserById
        /// <summary>
        /// Gets the user by the identifier.
        /// </summary>
        /// <param name="id">The identifier of the user.</param>
        /// <returns>
        /// The user with the specified identifier.
        /// </returns>
        public IMember GetUserById(long id)
        {
            // Unlike the name overload of GetMember, the id lookup requests the object status, so
            // HasAdminAccess reflects the status flags; this costs reading the extra
            // ##ObjectStatus## field.
            GetUserParameter getUserParameter = new GetUserParameter
            {
                Id = id,
                Flags = UserDetailFlags.IncludeObjectStatus
            };
            return GetUser(getUserParameter);
        }
        #endregion

        #region GetUsers
        /// <summary>
        /// Gets the users.
        /// </summary>
        /// <param name="filter">An optional filter.</param>
        /// <returns>
        /// The list of users.
        /// </returns>
        public IDictionary<long, IMember> GetUsers(IMember filter = null)
        {
            // These flags matter only when the users cache is empty; if another caller filled it
            // first, the dictionary that caller built is returned regardless of this parameter.
            GetUsersParameter getUsersParameter = new GetUsersParameter
            {
                UserDetailFlags = UserDetailFlags.None
            };

            return GetUsers(filter, getUsersParameter);
        }
        #endregion

        #region GetGroupById
        /// <summary>
        /// Gets the group with the specified identifier.
        /// </summary>
        /// <param name="id">The identifier of the group.</param>
        /// <param name="includeUsers">
        /// <c>true</c> if the members of the group should be loaded;
        /// otherwise, <c>false</c>.
        /// </param>
        /// <returns>
        /// The group with the specified identifier.
        /// </returns>
        public IMember GetGroupById(long id, bool includeUsers = false)
        {
            // includeUsers sets IncludeMembers in both the flags and the property, but neither
            // adds IncludeInactiveGroups, so an inactive group still yields null from GetGroup.
            GroupFlags groupDetailFlags = includeUsers ? GroupFlags.IncludeMembers : GroupFlags.None;

            var parameter = new GetGroupParameter
            {
                BypassCache = true,
                Id = id,
                Flags = groupDetailFlags,
                IncludeMembers = includeUsers
            };
            return GetGroup(parameter);
        }
        #endregion

        #region GetGroups
        /// <summary>
        /// Gets the groups.
        /// </summary>
        /// <param name="filter">An optional filter.</param>
        /// <returns>
        /// The list of groups.
        /// </returns>
        public IDictionary<long, IMember> GetGroups(IMember filter = null)
        {
            // Unlocked fast path: the cached dictionary is handed out as the same instance to
            // every caller, so changing it changes the cache. A filter whose id is present gets a
            // new one-entry dictionary instead, e.g. filter.Id 42 returns just {42: cached
            // member}.
            var result = GetGroupsCache();
            if (result != null)
            {
                if (filter != null && result.ContainsKey(filter.Id))
                {
                    return new Dictionary<long, IMember>() { { filter.Id, result[filter.Id] } };
                }

                return result;
            }
            else
            {
                // Double-checked locking: another thread may have filled the cache while this one
                // waited for the lock, so the cache is read again before the expensive full load;
                // without the recheck every waiting thread would reload all groups.
                lock (groupsCacheLockObj)
                {
                    result = GetGroupsCache();
                    if (result != null)
                    {
                        if (filter != null && result.ContainsKey(filter.Id))
                        {
                            return new Dictionary<long, IMember>() { { filter.Id, result[filter.Id] } };
                        }

                        return result;
                    }

                    // The reload uses GroupFlags.None, so inactive groups never enter the cache.
                    // GetGroupsDictionary logs its errors instead of throwing, so even an empty
                    // dictionary from a failed load is cached here until the entry expires.
                    result = GetGroupsDictionary(GroupFlags.None);
                    UpdateGroupsCache(result);

                    if (filter != null && result.ContainsKey(filter.Id))
                    {
                        return new Dictionary<long, IMember>() { { filter.Id, result[filter.Id] } };
                    }
                }
            }

            return result;
        }
        #endregion

        #region GetMemberTypeById
        /// <summary>
        /// Gets the type of the member by its identifier.
        /// </summary>
        /// <param name="userOrGroupID">The user or group identifier.</param>
        /// <returns>
        /// The corresponding <see cref="MemberTypes" /> value.
        /// </returns>
        public MemberTypes GetMemberTypeById(long userOrGroupID)
        {
            // Classification is purely by range: ids of 1000000 and above are users, 1 through
            // 999999 are groups, zero and negatives are Unknown. For example 1000005 gives User,
            // 42 gives Group and 0 gives Unknown.
            MemberTypes retVal = MemberTypes.Unknown;
            if (userOrGroupID >= 1000000) retVal = MemberTypes.User;
            else if (userOrGroupID > 0) retVal = MemberTypes.Group;
            return retVal;
        }
        #endregion

        #region GetMainUser
        /// <summary>
        /// Gets the permanent anonymous (main) user.
        /// </summary>
        /// <returns>
        /// The permanent anonymous (main) user.
        /// </returns>
        public IMember GetMainUser()
        {
            // Unlocked fast path on the static mainUser; nothing in this class resets it once set,
            // so the first loaded main user serves every instance and request for the life of the
            // process.
            if (mainUser != null)
            {
                return mainUser;
            }
            else
            {
                lock (cacheMainUserLockObj)
                {
                    // Rechecked inside the lock so threads that queued while another thread loaded
                    // the main user reuse that result instead of querying again.
                    if (mainUser != null)
                    {
                        return mainUser;
                    }

                    // Uses the per-request connection. Without a connection or a session a
                    // SessionException is thrown, and the lock statement releases the lock as the
                    // exception leaves.
                    IPrinemexConnection wdc = PrinemexConnectionManager.RequestConnection;
                    if (wdc == null || wdc.WMSession == null)
                    {
                        throw new SessionException();
                    }

                    IWMObjects5 users = null;

                    try
                    {
                        // The query must yield exactly one object; zero or several objects fall
                        // through to the final return null and leave mainUser unset, so the next
                        // call queries again.
                        users = wdc.WMSession.GetUsersOrGroups(WMEntity.WMUserOrGroup, true, string.Empty, WMUserTypeMain) as IWMObjects5;
                        if (users != null && users.Count == 1)
                        {
                            object obj = users.Item(0);

                            IWMObject7 wmObj = obj as IWMObject7;
                            if (wmObj != null)
                            {
                                // The field order fixes the indexes read below: 0 id, 1 name, 2
                                // domain, 3 full name, 4 status. Each TryGetArrayValue call passes
                                // its own default (0L, null or WMObjectStatus.Null).
                                string[] attributeFields = new string[]{
                                    "dwUserID",
                                    "szUserName",
                                    "szNTDomain",
                                    "szUserFullName",
                                    "##ObjectStatus##"
                                };

                                Array valueArray = wmObj.GetValues(attributeFields) as Array;
                                if (valueArray != null)
                                {
                                    // dwUserID, szUserName, szNTDomain, szUserFullName, ##ObjectStatus##
                                    WMObjectStatus status = ArrayHelper.TryGetArrayValue(ref valueArray, 4, WMObjectStatus.Null);

                                    // WMObjectStatus.WMOSAdminARight => has admin access
                                    // WMObjectStatus.WMOSAdminBRight => has admin access
                                    mainUser = new Member3
                                    {
                                        Domain = ArrayHelper.TryGetArrayValue<string>(ref valueArray, 2, null),
                                        FullName = ArrayHelper.TryGetArrayValue<string>(ref valueArray, 3, null),
                                        HasAdminAccess = status.HasFlag(WMObjectStatus.WMOSAdminARight),
                                        Id = ArrayHelper.TryGetArrayValue<long>(ref valueArray, 0, 0L),
                                        IsPrinemexMainUser = true,
                                        MemberType = MemberTypes.User,
                                        Name = ArrayHelper.TryGetArrayValue<string>(ref valueArray, 1, null)
                                    };
                                    return mainUser;
                                }
                            }
                        }
                    }
                    finally
                    {
                        // The result collection is cleared in finally whether the user was found,
                        // not found, or an exception left the block.
                        if (users != null)
                        {
                            users.Clear();
                        }
                    }
                }
            }

            // Reached when the query did not yield exactly one usable object or its values could
            // not be read as an array.
            return null;
        }
        #endregion

        #region IsMainUser
        /// <summary>
        /// Determines whether the user is the main user.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <returns>
        ///   <c>true</c> if the user is the main user; otherwise, <c>false</c>.
        /// </returns>
        public bool IsMainUser(long userId)
        {
            // The id is resolved once per instance on first use. GetUsersDictionary calls this for
            // every row, so only the first row pays for the GetMainUser lookup.
            if (!mainUserId.HasValue)
            {
                IMember prinemexMainUser = GetMainUser();
                mainUserId = prinemexMainUser.Id;
            }

            // Lifted nullable comparison: true only when a cached id is present and equals userId.
            return mainUserId == userId;
        }
        #endregion
        #endregion

        #region Protected Methods
        #region Users
        #region GetUsers
        /// <summary>
        /// Gets the users.
        /// </summary>
        /// <param name="filter">An optional filter.</param>
        /// <param name="getUsersParameter">The get users parameter.</param>
        /// <returns>The list of users.</returns>
        protected IDictionary<long, IMember> GetUsers(IMember filter = null, GetUsersParameter getUsersParameter = null)
        {
            // Same cache pattern as GetGroups, with the users key and usersCacheLockObj.
            // getUsersParameter is read only when the cache is empty, so the flags of whichever
            // caller loads first decide what every later caller receives until the entry expires.
            var result = GetUsersCache();
            if (result != null)
            {
                if (filter != null && result.ContainsKey(filter.Id))
                {
                    return new Dictionary<long, IMember>() { { filter.Id, result[filter.Id] } };
                }

                return result;
            }
            else
            {
                // Rechecked under the lock for the same reason as in GetGroups: a thread that
                // waited finds the dictionary another thread has just stored.
                lock (usersCacheLockObj)
                {
                    result = GetUsersCache();
                    if (result != null)
                    {
                        if (filter != null && result.ContainsKey(filter.Id))
                        {
                            return new Dictionary<long, IMember>() { { filter.Id, result[filter.Id] } };
                        }

                        return result;
                    }

                    // The loaded dictionary is cached even when it is empty because
                    // GetUsersDictionary caught and logged an error.
                    result = GetUsersDictionary(getUsersParameter);
                    UpdateUsersCache(result);

                    if (filter != null && result.ContainsKey(filter.Id))
                    {
                        return new Dictionary<long, IMember>() { { filter.Id, result[filter.Id] } };
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the users dictionary.
        /// </summary>
        /// <param name="getUsersParameter">The get users parameter.</param>
        protected IDictionary<long, IMember> GetUsersDictionary(GetUsersParameter getUsersParameter)
        {
            // The method returns this dictionary in every case, never null. Errors are either
            // logged or end the read loop, and the rows collected so far are returned.
            var usersCollection = new Dictionary<long, IMember>();

            // A null parameter means no status. When status is requested it adds a sixth field,
            // which is read only under this same flag.
            var includeObjectStatus = getUsersParameter != null && getUsersParameter.UserDetailFlags.HasFlag(UserDetailFlags.IncludeObjectStatus);

            IWMObjects5 usersObjects = null;

            try
            {
                Stopwatch sw = null;

                // Timing and the debug messages run only when tracing is enabled; otherwise sw
                // stays null, and that null is what the later check tests.
                if (ServiceContext.TracingEnabled)
                {
                    sw = new Stopwatch();
                    sw.Start();
                    logger.Write("Get users from prinemex: START", LogLevel.Debug);
                }

                // Fetches every user-or-group object over the service connection. If the result is
                // not an IWMObjects5, usersObjects stays null and an empty dictionary is returned.
                usersObjects = GetUsersFromPrinemex() as IWMObjects5;

                if (sw != null)
                {
                    sw.Stop();
                    logger.Write($"Get users from prinemex: DONE [{sw.ElapsedMilliseconds} ms]", LogLevel.Debug);
                }

                if (usersObjects != null)
                {
                    Stopwatch sw2 = null;

                    if (ServiceContext.TracingEnabled)
                    {
                        sw2 = new Stopwatch();
                        sw2.Start();
                        logger.Write("Get values from found users: START", LogLevel.Debug);
                    }

                    // The position of each name is the first index passed to GetValue below, so
                    // reordering or inserting fields requires updating those indexes.
                    var attributeFields = new List<string>(new string[]{
                        "dwUserID",     // 0
                        "szNTDomain",   // 1
                        "szUserName",   // 2
                        "szUserFullName",   // 3
                        "dwFlags"   // 4
                    });

                    // With performance in mind:
                    // Add "##ObjectStatus##" only if really needed!
                    if (includeObjectStatus)
                    {
                        attributeFields.Add("##ObjectStatus##"); // 5
                    }

                    // Upper bound on how many objects a single GetValues call reads.
                    int readSize = 10000;

                    bool thereAreMoreObjectsToRead = true;
                    // The only way out of this loop is an exception, either from GetValues or from
                    // processing a batch. It is caught below and stops further reading, while rows
                    // already added stay in the dictionary.
                    while (thereAreMoreObjectsToRead)
                    {
                        try
                        {
                            Array valueArray = usersObjects.GetValues(readSize, 0, attributeFields.ToArray()) as Array;

                            if (valueArray != null)
                            {
                                // Dimension 0 is the field index and dimension 1 the object within
                                // this batch. For example, 5 fields and 3 users give a 5 by 3
                                // array, read as GetValue(field, i).
                                int numElem = valueArray.GetLength(0);
                                int arraySizeObj = valueArray.GetLength(1);

                                for (int i = 0; i < arraySizeObj; i++)
                                {
                                    // dwUserID, szNTDomain, szUserName, szUserFullName, dwFlags
                                    WMObjectStatus status = WMObjectStatus.Null;

                                    // A dwFlags value with bit value 8 set marks an inactive user,
                                    // who is skipped: flags 10 (8 | 2) is skipped, flags 2 is
                                    // kept. The unboxing cast needs an int; any other type throws
                                    // and ends the loop.
                                    int flags = (int)valueArray.GetValue(4, i);
                                    if ((flags & 8) > 0) // LRU_FLAG_INACTIVE = &H8
                                    {
                                        // Skip inactive users
                                        continue;
                                    }
                                    // The id must arrive as a boxed long for this cast; any other
                                    // type throws and ends reading.
                                    long userId = (long)valueArray.GetValue(0, i); // dwUserID

                                    // Non-positive ids are dropped. An id already seen in an
                                    // earlier row or batch is skipped because Dictionary.Add
                                    // throws on a duplicate key, so the first occurrence wins.
                                    if (userId <= 0) continue;

                                    if (usersCollection.ContainsKey(userId))
                                    {
                                        continue;
                                    }

                                    // Convert.ToString turns a null or DBNull value into an empty
                                    // string instead of throwing.
                                    string domain = Convert.ToString(valueArray.GetValue(1, i));
                                    string name = Convert.ToString(valueArray.GetValue(2, i));
                                    string fullName = Convert.ToString(valueArray.GetValue(3, i));

                                    if (includeObjectStatus)
                                    {
                                        // Index 5 exists only when ##ObjectStatus## was appended
                                        // above, so this read is guarded by the same flag.
                                        status = (WMObjectStatus)valueArray.GetValue(5, i);
                                    }

                                    // WMObjectStatus.WMOSAdminARight => has admin access
                                    // WMObjectStatus.WMOSAdminBRight => has admin access
                                    IMember prinemexMember = new Member3(MemberTypes.User)
                                    {
                                        Id = userId,
                                        Name = name,
                                        Domain = domain,
                                        FullName = fullName,
                                        HasAdminAccess = status.HasFlag(WMObjectStatus.WMOSAdminARight),
                                        IsPrinemexMainUser = IsMainUser(userId),
                                    };
                                    // Safe from duplicate-key exceptions because of the
                                    // ContainsKey check above. The IsMainUser call in the
                                    // initializer loads the main user on the first row only.
                                    usersCollection.Add(userId, prinemexMember);
                                }
                            }
                        }
                        catch (Exception)
                        {
                            thereAreMoreObjectsToRead = false;
                        }
                    }

                    if (sw2 != null)
                    {
                        sw2.Stop();
                        logger.Write($"Get values from found users: DONE [{sw2.ElapsedMilliseconds} ms]", LogLevel.Debug);
                    }
                }
            }
            catch (Exception e)
            {
                // Failures outside the batch loop, such as the fetch itself, are logged and not
                // rethrown, so callers get the dictionary as it stands, possibly empty.
                logger.WriteError(e);
            }
            finally
            {
                if (usersObjects != null)
                {
                    // The backend collection is cleared in every case, including after a logged
                    // error.
                    usersObjects.Clear();
                }
            }

            return usersCollection;
        }
        #endregion

        #region UpdateUsersCache
        /// <summary>
        /// Updates the users cache.
        /// </summary>
        /// <param name="usersDictionary">The prinemex members dictionary.</param>
        private void UpdateUsersCache(IDictionary<long, IMember> usersDictionary)
        {
            // A null dictionary is rejected before anything is written, so this method never
            // stores null under the users key.
            if (usersDictionary == null)
            {
                throw new ArgumentNullException(nameof(usersDictionary));
            }

            // Without an IRequestContext3 there is no cache to write to, so this throws;
            // GetUsersCache would already have thrown the same exception earlier in GetUsers.
            var requestContext = RequestContext.Current as IRequestContext3;
            if (requestContext == null)
            {
                throw new InvalidOperationException("The request context cache object is not available.");
            }

            // The offset passed to Set is an absolute point in time: UTC now plus the configured
            // minutes. For example, 15 configured minutes give an offset 15 minutes after this
            // call.
            var cacheMinutes = ServiceContext.CacheUsersMinutes;
            var offset = DateTimeOffset.UtcNow.AddMinutes(cacheMinutes);

            requestContext.Cache.Set(USERS_CACHE_DICT_KEY, usersDictionary, offset);
        }
        #endregion
        #endregion

        #region Groups
        #region GetGroupsDictionary
        /// <summary>
        /// Gets the groups dictionary.
        /// </summary>
        /// <param name="groupDetailFlags">The group detail flags.</param>
        protected IDictionary<long, IMember> GetGroupsDictionary(GroupFlags groupDetailFlags)
        {
            // Mirrors GetUsersDictionary for groups; groupDetailFlags only decides whether
            // inactive groups are kept. The method returns a dictionary in every case, possibly
            // empty after a logged error.
            var groupsCollection = new Dictionary<long, IMember>();

            IWMObjects5 groupObjects = null;

            try
            {
                Stopwatch sw = null;

                if (ServiceContext.TracingEnabled)
                {
                    sw = new Stopwatch();
                    sw.Start();
                    logger.Write("Get groups from prinemex: START", LogLevel.Debug);
                }

                // Reads all group objects over the service connection, not over the request
                // connection used by GetGroup.
                groupObjects = GetGroupsFromPrinemex() as IWMObjects5;

                if (sw != null)
                {
                    sw.Stop();
                    logger.Write($"Get groups from prinemex: DONE [{sw.ElapsedMilliseconds} ms]", LogLevel.Debug);
                }

                if (groupObjects != null)
                {
                    Stopwatch sw2 = null;

                    if (ServiceContext.TracingEnabled)
                    {
                        sw2 = new Stopwatch();
                        sw2.Start();
                        logger.Write("Get values from found groups: START", LogLevel.Debug);
                    }

                    // Index order is 0 id, 1 name, 2 domain, 3 flags; name and domain are in the
                    // opposite order to the users' field list.
                    string[] attributeFields = {
                        "dwGroupID",    // 0
                        "szGroupName",  // 1
                        "szNTDomain",   // 2
                        "dwFlags"   // 3
                    };

                    int readSize = 10000;

                    bool thereAreMoreObjectsToRead = true;

                    while (thereAreMoreObjectsToRead)
                    {
                        try
                        {
                            // The loop runs until an exception ends it, as for users, with each
                            // batch holding up to readSize objects.
                            Array valueArray = groupObjects.GetValues(readSize, 0, attributeFields) as Array;

                            if (valueArray != null)
                            {
                                int numElements = valueArray.GetLength(0);
                                int arraySizeObj = valueArray.GetLength(1);

                                for (int i = 0; i < arraySizeObj; i++)
                                {
                                    // For groups the inactive bit has value 4, not 8 as for users.
                                    // Flags 6 (4 | 2) is skipped unless IncludeInactiveGroups is
                                    // set, in which case the group is kept with IsInactive true.
                                    int flags = (int)valueArray.GetValue(3, i);
                                    bool isInactive = (flags & 4) > 0; // LRU_FLAG_INACTIVE = &H4

                                    if (!groupDetailFlags.HasFlag(GroupFlags.IncludeInactiveGroups) && isInactive)
                                    {
                                        continue;
                                    }

                                    // The id must be a boxed long. Non-positive and repeated ids
                                    // are skipped, keeping the first row for each id.
                                    long id = (long)valueArray.GetValue(0, i);

                                    if (id <= 0)
                                    {
                                        continue;
                                    }

                                    if (groupsCollection.ContainsKey(id))
                                    {
                                        continue;
                                    }

                                    string name = Convert.ToString(valueArray.GetValue(1, i));
                                    string domain = Convert.ToString(valueArray.GetValue(2, i));

                                    // The following additional fields are in comparison to the prinemex user impl
                                    // %$WMObjectStatus.WM_OS_ADMIN_ACCESS_224%
                                    bool hasAdminAccess = ((flags & 2) == 2); // LRU_FLAG_AA = &H2
                                    // Bit value 2 gives HasAdminAccess and bit value 16 gives
                                    // IsPrinemexAllUsersGroup, both taken from dwFlags rather than
                                    // the object status. Flags 18 sets both, flags 16 only the
                                    // all-users marker.
                                    bool isPrinemexAllUsersGroup = ((flags & 16) == 16); // LRU_FLAG_W98WM = &H10

                                    // FullName repeats the group name because no full-name field
                                    // is read for groups.
                                    IMember prinemexMember = new Member4
                                    {
                                        Id = id,
                                        MemberType = MemberTypes.Group,
                                        Name = name,
                                        Domain = domain,
                                        FullName = name,
                                        HasAdminAccess = hasAdminAccess,
                                        IsPrinemexAllUsersGroup = isPrinemexAllUsersGroup,
                                        IsInactive = isInactive
                                    };
                                    groupsCollection.Add(prinemexMember.Id, prinemexMember);
                                }
                            }
                        }
                        catch (Exception)
                        {
                            thereAreMoreObjectsToRead = false;
                        }
                    }

                    if (sw2 != null)
                    {
                        sw2.Stop();
                        logger.Write($"Get values from found groups: DONE [{sw2.ElapsedMilliseconds} ms]", LogLevel.Debug);
                    }
                }
            }
            catch (Exception e)
            {
                logger.WriteError(e);
            }
            finally
            {
                if (groupObjects != null)
                {
                    groupObjects.Clear();
                }
            }

            return groupsCollection;
        }
        #endregion

        #region UpdateGroupsCache
        /// <summary>
        /// Updates the users groups cache.
        /// </summary>
        /// <param name="groupsDictionary">The prinemex members dictionary.</param>
        protected void UpdateGroupsCache(IDictionary<long, IMember> groupsDictionary)
        {
            // Same rules as UpdateUsersCache: null is rejected and a missing IRequestContext3
            // throws. It uses the groups key and CacheUserGroupsMinutes as the time offset.
            if (groupsDictionary == null)
            {
                throw new ArgumentNullException(nameof(groupsDictionary));
            }

            var requestContext = RequestContext.Current as IRequestContext3;
            if (requestContext == null)
            {
                throw new InvalidOperationException("The request context cache object is not available.");
            }

            var cacheMinutes = ServiceContext.CacheUserGroupsMinutes;
            var offset = DateTimeOffset.UtcNow.AddMinutes(cacheMinutes);

            requestContext.Cache.Set(GROUPS_CACHE_DICT_KEY, groupsDictionary, offset);
        }
        #endregion
        #endregion

        #region Cache
        #region GetUsersCache
        /// <summary>
        /// Gets the cached users dictionary.
        /// </summary>
        private IDictionary<long, IMember> GetUsersCache()
        {
            // Throws when the current request context is not an IRequestContext3. It returns null
            // both when nothing is cached and when the entry is not an IDictionary<long, IMember>,
            // and callers treat both as a cache miss.
            var requestContext = RequestContext.Current as IRequestContext3;
            if (requestContext == null)
            {
                throw new InvalidOperationException("The request context cache object is not available.");
            }

            var dict = requestContext.Cache.Get(USERS_CACHE_DICT_KEY) as IDictionary<long, IMember>;
            return dict;
        }
        #endregion

        #region GetGroupsCache
        /// <summary>
        /// Gets the cached groups dictionary.
        /// </summary>
        private IDictionary<long, IMember> GetGroupsCache()
        {
            // Groups counterpart of GetUsersCache, with the same null and exception behaviour.
            var requestContext = RequestContext.Current as IRequestContext3;
            if (requestContext == null)
            {
                throw new InvalidOperationException("The request context cache object is not available.");
            }

            var dict = requestContext.Cache.Get(GROUPS_CACHE_DICT_KEY) as IDictionary<long, IMember>;
            return dict;
        }
        #endregion
        #endregion

        #region GetUser...
        #region GetUser
        /// <summary>
        /// Gets a <see cref="IMember"/> specified by the given values.
        /// </summary>
        /// <param name="parameter">The required input parameter.</param>
        /// <returns>
        /// The <see cref="IMember"/> which was queried.
        /// </returns>
        protected IMember GetUser(GetUserParameter parameter)
        {
            // Stays null when no identifier is given, when the lookup reports the user missing, or
            // when the values cannot be read as an array.
            IMember retVal = null;

            // The request connection is disposed when the using block ends, on a normal return or
            // on an exception.
            using (IPrinemexConnection connection = RequestContext.Current.RequestConnection)
            {
                WMObject user = null;

                try
                {
                    if (parameter.Id > 0)
                    {
                        user = connection.WMSession.GetWMObjectByIdEx64(WMEntity.WMUserOrGroup, parameter.Id);
                    }
                    else if (!string.IsNullOrWhiteSpace(parameter.Name))
                    {
                        // When calling GetWMObjectByName() on a non-existing user
                        // on prinemex 7.0 the COM exception will be thrown:
                        // 
                        // Exception from HRESULT: 0x86140005 (E_WD_INVALID_MEMBER).
                        user = connection.WMSession.GetWMObjectByName(WMEntity.WMUserOrGroup,
                            $"{parameter.Domain}\\{parameter.Name}");
                    }
                    else
                    {
                        // With neither an id nor a name, only a warning is logged and the method
                        // returns null.
                        logger.Write("MembersController.GetUser(): Invalid parameter: It is " +
                            "required to identify a user via id or domain and name.",
                            LogLevel.Warn);
                    }
                }
                catch (Exception e)
                {
                    // Exception from HRESULT: 0x86140005 (E_WD_INVALID_MEMBER).
                    if (e.HResult != unchecked((int)0x86140005) && e.HResult != HResultConstants.OBJECT_NOT_FOUND)
                    {
                        // Only the two not-found HRESULTs are swallowed, which turns a missing
                        // user into a null result; any other failure reaches the caller after the
                        // connection is disposed.
                        throw;
                    }
                }

                // Decides whether ##ObjectStatus## is requested; without it, HasAdminAccess is
                // computed against WMObjectStatus.Null.
                var includeObjectStatus = parameter != null && parameter.Flags.HasFlag(UserDetailFlags.IncludeObjectStatus);

                // Inactive users are not filtered here, unlike in GetUsersDictionary: they are
                // returned with IsInactive set from bit value 8 of dwFlags, so flags 8 gives
                // IsInactive true.
                if (user != null)
                {
                    var attributeFields = new List<string>(new string[]{
                        "dwUserID", // 0
                        "szNTDomain", // 1
                        "szUserName", // 2
                        "szUserFullName", // 3
                        "dwFlags" // 4
                    });

                    // With performance in mind:
                    // Add "##ObjectStatus##" only if really needed!
                    if (includeObjectStatus)
                    {
                        attributeFields.Add("##ObjectStatus##"); // 5
                    }

                    // The single-object GetValues result is read by field index alone, and index 5
                    // exists only when the status field was added.
                    Array valueArray = user.GetValues(attributeFields.ToArray()) as Array;
                    if (valueArray != null)
                    {
                        // dwUserID, szNTDomain, szUserName, szUserFullName, dwFlags
                        int flags = (int)valueArray.GetValue(4);
                        WMObjectStatus status = WMObjectStatus.Null;

                        if (includeObjectStatus)
                        {
                            status = (WMObjectStatus)valueArray.GetValue(5);
                        }

                        // WMObjectStatus.WMOSAdminARight => has admin access
                        // WMObjectStatus.WMOSAdminBRight => has admin access
                        retVal = new Member4()
                        {
                            Id = (long)valueArray.GetValue(0),
                            MemberType = MemberTypes.User,
                            Name = Convert.ToString(valueArray.GetValue(2)),
                            Domain = Convert.ToString(valueArray.GetValue(1)),
                            FullName = Convert.ToString(valueArray.GetValue(3)),
                            HasAdminAccess =  status.HasFlag(WMObjectStatus.WMOSAdminARight),
                            IsPrinemexMainUser = IsMainUser((long)valueArray.GetValue(0)),
                            IsInactive = (flags & 8) > 0  // LRU_FLAG_INACTIVE = &H8
                        };
                    }
                }
            }

            return retVal;
        }
        #endregion
        #endregion

        #region GetGroup...
        #region GetGroup
        /// <summary>
        /// Gets a <see cref="IMember"/> specified by the given values.
        /// </summary>
        /// <param name="parameter">The required input parameter.</param>
        /// <returns>
        /// The <see cref="IMember"/> which was queried.
        /// </returns>
        protected IMember GetGroup(GetGroupParameter parameter)
        {
            // A null parameter is rejected before any connection is opened.
            if (parameter == null)
            {
                throw new ArgumentNullException(nameof(parameter));
            }

            IMember retVal = null;

            using (IPrinemexConnection connection = RequestContext.Current.RequestConnection)
            {
                WMObject group = null;

                try
                {
                    // The lookup order matches GetUser: id first, then domain\name, otherwise a
                    // warning and a null result.
                    if (parameter.Id > 0)
                    {
                        group = connection.WMSession.GetWMObjectByIdEx64(WMEntity.WMGroup, parameter.Id);
                    }
                    else if (!string.IsNullOrWhiteSpace(parameter.Name))
                    {
                        // When calling GetWMObjectByName() on a non-existing group
                        // on prinemex 7.0 the COM exception will be thrown:
                        // 
                        // Exception from HRESULT: 0x86140005 (E_WD_INVALID_MEMBER).
                        group = connection.WMSession.GetWMObjectByName(WMEntity.WMGroup, $"{parameter.Domain}\\{parameter.Name}");
                    }
                    else
                    {
                        logger.Write("MembersController.GetGroup(): Invalid parameter: It is required to identify a group via id or domain and name.", LogLevel.Warn);
                    }
                }
                catch (Exception e)
                {
                    // Exception from HRESULT: 0x86140005 (E_WD_INVALID_MEMBER).
                    if (e.HResult != unchecked((int)0x86140005) && e.HResult != HResultConstants.OBJECT_NOT_FOUND)
                    {
                        // As in GetUser, only the two not-found codes are swallowed, so a missing
                        // group yields null and any other error propagates.
                        throw;
                    }
                }

                if (group != null)
                {
                    string[] attributeFields = {
                        "dwGroupID",    // 0
                        "szGroupName",  // 1
                        "szNTDomain",   // 2
                        "dwFlags"   // 3
                    };

                    Array valueArray = group.GetValues(attributeFields) as Array;
                    if (valueArray != null)
                    {
                        // Convert.ToInt32 and Convert.ToInt64 accept any convertible numeric type
                        // here, unlike the direct unboxing casts in GetGroupsDictionary.
                        int flags = Convert.ToInt32(valueArray.GetValue(3));

                        // Inactive groups (bit value 4) yield null unless IncludeInactiveGroups is
                        // set. None of the callers in this class sets it, so they get null for an
                        // inactive group.
                        if (!parameter.Flags.HasFlag(GroupFlags.IncludeInactiveGroups) && (flags & 4/*LRU_FLAG_INACTIVE = &H4*/) > 0)
                        {
                            return null;
                        }

                        string name = Convert.ToString(valueArray.GetValue(1));

                        // dwGroupID, szGroupName, szNTDomain, dwFlags
                        // The following additional fields are in comparison to the prinemex user impl
                        // %$WMObjectStatus.WM_OS_ADMIN_ACCESS_224%
                        retVal = new Member4()
                        {
                            Id = Convert.ToInt64(valueArray.GetValue(0)),
                            MemberType = MemberTypes.Group,
                            Name = Convert.ToString(valueArray.GetValue(1)),
                            Domain = Convert.ToString(valueArray.GetValue(2)),
                            FullName = name,
                            HasAdminAccess = (flags & 2) == 2, //LRU_FLAG_AA = &H2
                            IsPrinemexAllUsersGroup = (flags & 16) == 16, // LRU_FLAG_W98WM = &H10
                            IsInactive = (flags & 4/*LRU_FLAG_INACTIVE = &H4*/) > 0
                        };
                    }
                }
            }

            return retVal;
        }
        #endregion

        #region ExtractUsersFromGroup
        /// <summary>
        /// Extractsthe users from the group.
        /// </summary>
        /// <param name="wmGroup">The prinemex group from which to extract the users.</param>
        /// <returns>Returns the extracted users as a list.</returns>
        protected IEnumerable<IMember> ExtractUsersFromGroup(IWMObject7 wmGroup)
        {
            // A null group is rejected before any sub-object query is made.
            if (wmGroup == null)
            {
                throw new ArgumentNullException(nameof(wmGroup));
            }

            IWMObjects5 indirectUsers = null;
            IWMObjects5 users = null;
            ICollection<IMember> userCollection = new System.Collections.ObjectModel.Collection<IMember>();

            try
            {
                // Two sub-object queries fill the same collection. The one with argument 4 runs
                // first and its users are marked indirect; the one with -4 runs second and its
                // users are marked direct, so indirect users come first in the result.
                indirectUsers = wmGroup.GetSubWMObjects2(WMEntity.WMUserOrGroup, "", 4) as IWMObjects5;
                if (indirectUsers != null)
                {
                    ExtractUsersIntoCollection(indirectUsers, userCollection, true);
                }

                users = wmGroup.GetSubWMObjects2(WMEntity.WMUserOrGroup, "", -4) as IWMObjects5;
                if (users != null)
                {
                    ExtractUsersIntoCollection(users, userCollection, false);
                }
            }
            finally
            {
                // Both collections are cleared in finally even if the second query or an
                // extraction throws; the exception itself is not caught here and reaches the
                // caller.
                if (indirectUsers != null)
                {
                    indirectUsers.Clear();
                }
                if (users != null)
                {
                    users.Clear();
                }
            }

            return userCollection;
        }
        #endregion

        #region ExtractGroupsFromGroup
        /// <summary>
        /// Extracts the groups from group.
        /// </summary>
        /// <param name="wmGroup">The prinemex group from which to extract the groups.</param>
        /// <returns>Returns the extracted groups as a list.</returns>
        protected IEnumerable<IMember> ExtractGroupsFromGroup(IWMObject7 wmGroup)
        {
            if (wmGroup == null)
            {
                throw new ArgumentNullException(nameof(wmGroup));
            }

            IWMObjects5 groups = null;
            ICollection<IMember> groupCollection = new System.Collections.ObjectModel.Collection<IMember>();

            try
            {
                // Collects the group sub-objects of the given group, leaving inactive ones (bit
                // value 4) out of the result.
                groups = wmGroup.GetSubWMObjects(WMEntity.WMGroup, null) as IWMObjects5;
                if (groups != null)
                {
                    // Index order here is 0 id, 1 domain, 2 name, 3 flags, unlike
                    // GetGroupsDictionary, where name and domain are swapped.
                    string[] objectsFields = { "dwGroupID", "szNTDomain", "szGroupName", "dwFlags" };

                    // Each element is a two-dimensional value array, field by object, and null
                    // elements are skipped.
                    var groupPropValues = Functions.GetValuesFromWMObjects(groups, objectsFields);
                    foreach (Array propValue in groupPropValues)
                    {
                        if (propValue == null)
                        {
                            continue;
                        }

                        //dwGroupID, szNTDomain, szGroupName, dwFlags
                        var array = propValue;
                        for (int gl = array.GetLength(1), j = 0; j < gl; j++)
                        {
                            // Flags are read with a default of 0. That value passes the inactive
                            // check and sets neither admin access nor the all-users marker.
                            int groupFlags = ArrayHelper.TryGetArrayValue<int>(ref array, 3, j, 0);

                            // Do not consider inactive groups (flag value: LRU_FLAG_INACTIVE = &H4)
                            if ((groupFlags & 4) > 0)
                            {
                                continue;
                            }

                            int id = ArrayHelper.TryGetArrayValue<int>(ref array, 0, j, 0);
                            string domain = ArrayHelper.TryGetArrayValue<string>(ref array, 1, j, null);
                            string groupName = ArrayHelper.TryGetArrayValue<string>(ref array, 2, j, null);
                            bool hasAdminAccess = (groupFlags & 2) == 2;
                            bool isPrinemexAllUsersGroup = ((groupFlags & 16) == 16); // LRU_FLAG_W98WM = &H10

                            // Groups added here get no IsInactive value because inactive ones were
                            // skipped, and no duplicate check is made, unlike in the dictionary
                            // loaders.
                            groupCollection.Add(new Member3()
                            {
                                MemberType = MemberTypes.Group,
                                Id = id,
                                Domain = domain,
                                Name = groupName,
                                HasAdminAccess = hasAdminAccess,
                                FullName = groupName,
                                IsPrinemexAllUsersGroup = isPrinemexAllUsersGroup
                            });
                        }
                    }
                }
            }
            finally
            {
                if (groups != null)
                {
                    groups.Clear();
                }
            }

            return groupCollection;
        }
        #endregion

        #region ExtractUsersIntoCollection
        /// <summary>
        /// Extracts the users into the target collection.
        /// </summary>
        /// <param name="users">The users.</param>
        /// <param name="resultCollection">The target collection in which to place the users.</param>
        /// <param name="indirectUsers">if set to <c>true</c> the users get signed as indirect members of the group.</param>
        private void ExtractUsersIntoCollection(IWMObjects5 users, ICollection<IMember> resultCollection, bool indirectUsers)
        {
            // Both arguments are required, and the users are appended to resultCollection without
            // removing what it already holds.
            if (users == null)
            {
                throw new ArgumentNullException(nameof(users));
            }

            if (resultCollection == null)
            {
                throw new ArgumentNullException(nameof(resultCollection));
            }

            // Index order is 0 id, 1 domain, 2 name, 3 full name, 4 flags, the same as the users
            // field list in GetUsersDictionary.
            string[] objectsFields = { "dwUserID", "szNTDomain", "szUserName", "szUserFullName", "dwFlags" };
            var objectsPropValues = Functions.GetValuesFromWMObjects(users, objectsFields);

            foreach (Array objectsPropValue in objectsPropValues)
            {
                if (objectsPropValue == null)
                {
                    continue;
                }

                var array = objectsPropValue;
                for (int gl = array.GetLength(1), i = 0; i < gl; i++)
                {
                    // Users with bit value 8 in dwFlags are skipped as inactive, and bit value 2
                    // sets HasAdminAccess. Flags 2 gives an active admin; flags 10 is skipped.
                    int userFlags = ArrayHelper.TryGetArrayValue<int>(ref array, 4, i, 0);

                    // Skip inactive users (flag value: &H8 := LRU_FLAG_INACTIVE = &H8)
                    if ((userFlags & 8) > 0)
                    {
                        continue;
                    }

                    int userId = ArrayHelper.TryGetArrayValue<int>(ref array, 0, i, 0);
                    string domain = ArrayHelper.TryGetArrayValue<string>(ref array, 1, i, null);
                    string userName = ArrayHelper.TryGetArrayValue<string>(ref array, 2, i, null);
                    string userFullName = ArrayHelper.TryGetArrayValue<string>(ref array, 3, i, null);
                    bool hasAdminAccess = (userFlags & 2) == 2; // LRU_FLAG_AA = &H2
                    // Every user from one call gets the same IsIndirectMember value, chosen by
                    // which of the two queries in ExtractUsersFromGroup produced the collection;
                    // IsPrinemexMainUser is not set here.
                    bool isIndirectMember = indirectUsers;

                    resultCollection.Add(new Member3()
                    {
                        MemberType = MemberTypes.User,
                        Id = userId,
                        Domain = domain,
                        Name = userName,
                        FullName = userFullName,
                        HasAdminAccess = hasAdminAccess,
                        IsIndirectMember = isIndirectMember
                    });
                }
            }
        }
        #endregion

        #region GetUsersFromPrinemex
        /// <summary>
        /// Gets the raw users from prinemex.
        /// </summary>
        protected WMObjects GetUsersFromPrinemex()
        {
            // Uses the service connection from PrinemexConnectionManager rather than the
            // per-request connection used by GetUser and GetGroup.
            return PrinemexConnectionManager.ServiceConnection.WMSession.GetAllObjects(WMEntity.WMUserOrGroup);
        }
        #endregion

        #region GetGroupsFromPrinemex
        /// <summary>
        /// Gets the raw groups from prinemex.
        /// </summary>
        protected WMObjects GetGroupsFromPrinemex()
        {
            // Uses the same service connection as GetUsersFromPrinemex, but asks for
            // WMEntity.WMGroup objects.
            return PrinemexConnectionManager.ServiceConnection.WMSession.GetAllObjects(WMEntity.WMGroup);
        }
        #endregion

        #region GetUserGroupRelations
        /// <summary>
        /// Gets the raw user group relations from prinemex.
        /// </summary>
        protected WMObjects GetUserGroupRelationsFromPrinemex()
        {
            // Returns all user-to-group relation objects over the service connection.
            return PrinemexConnectionManager.ServiceConnection.WMSession.GetAllObjects(WMEntity.WMUserOrGroup2Group);
        }
        #endregion
        #endregion
        #endregion
    }
}
