// Stand-in for the Prinemex server's COM interop library PRINEMEXLib (in-memory server):
// searches (WMSearch / IWMSearch..IWMSearch6) and their conditions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace PRINEMEXLib.Server
{
    /// <summary>
    /// A search over one entity. Conditions are joined by their relation to the next condition (AND binds before
    /// OR) and grouped by their brackets; the object type, order-by items and top N narrow and order the hits.
    /// </summary>
    internal sealed class SearchImpl : WMSearch
    {
        private readonly Session session;
        private readonly WMEntity entity;
        private readonly List<ConditionImpl> conditions = new List<ConditionImpl>();
        private readonly List<KeyValuePair<string, bool>> order = new List<KeyValuePair<string, bool>>();
        private TypeDef objectType;
        private int topN;

        public SearchImpl(Session session, WMEntity entity)
        {
            this.session = session;
            this.entity = entity;
        }

        public Session Session
        {
            get { return this.session; }
        }

        public WMEntity Entity
        {
            get { return this.entity; }
        }

        public static bool Supports(WMEntity entity)
        {
            switch (entity)
            {
                case WMEntity.WMEntityAttribute:
                case WMEntity.WMEntityObjectType:
                case WMEntity.WMEntUser:
                case WMEntity.WMEntUserGroup:
                case WMEntity.WMUserOrGroup:
                case WMEntity.WMEntityCustomDataDefinition:
                case WMEntity.WMEntityEventSchedule:
                    return true;
                default:
                    return Session.IsFsEntity(entity);
            }
        }

        /// <summary>The columns this search can put conditions on, in the order of GetSearchTermInfos.</summary>
        public List<ColumnDef> Columns
        {
            get
            {
                switch (this.entity)
                {
                    case WMEntity.WMEntityAttribute:
                        return Catalog.AttributeColumns.ToList();
                    case WMEntity.WMEntityObjectType:
                        return Catalog.TypeColumns.ToList();
                    case WMEntity.WMEntUser:
                        return Catalog.UserColumns.ToList();
                    case WMEntity.WMEntUserGroup:
                        return Catalog.GroupColumns.ToList();
                    case WMEntity.WMUserOrGroup:
                        return Catalog.UserColumns.Concat(Catalog.GroupColumns.Where(g => Catalog.Find(Catalog.UserColumns, g.Name) == null)).ToList();
                    case WMEntity.WMEntityCustomDataDefinition:
                    case WMEntity.WMEntityEventSchedule:
                        return new List<ColumnDef>();
                    default:
                        return Store.Instance.IndexAttributes.Select(Store.Instance.ColumnOf)
                            .Concat(Catalog.FsColumns.Where(c => c.Kind == 1))
                            .Concat(Catalog.FsColumns.Where(c => c.Kind == 3))
                            .ToList();
                }
            }
        }

        public WMObject aWMObjectType
        {
            get
            {
                return this.session.Run(() => this.session.Wrap(this.objectType));
            }

            set
            {
                this.session.Run(() =>
                {
                    var impl = value as ObjectImpl;
                    if (value == null)
                    {
                        this.objectType = null;
                        return;
                    }

                    var type = impl == null ? null : impl.Item as TypeDef;
                    if (type == null)
                    {
                        throw Errors.Com(Errors.InvalidObjectType, "aWMObjectType: the value is not an object type.");
                    }

                    if ((this.entity == WMEntity.Document || this.entity == WMEntity.Directory) && type.ReferenceEntity != this.entity)
                    {
                        throw Errors.Com(Errors.Unknown, "Wrong ObjectType Reference Entity: the object type '" + type.TypeName + "' does not fit a search for " + this.entity + ".");
                    }

                    this.objectType = type;
                });
            }
        }

        public IWMSearchConditions aAvailableSearchAttributes
        {
            get { return new SearchAttributesImpl(this); }
        }

        public int aTimeout { get; set; }

        public void AddSearchCondition(WMSearchCondition condition)
        {
            this.session.Run(() =>
            {
                var impl = condition as ConditionImpl;
                if (impl == null || impl.Owner != this)
                {
                    throw Errors.Com(Errors.InvalidArgument, "AddSearchCondition: the condition was not made by this search (aAvailableSearchAttributes.ItemByPattern).");
                }

                this.conditions.Add(impl);
            });
        }

        public WMObjects Execute()
        {
            return this.session.Run(() => (WMObjects)new ObjectsImpl(this.session, this.Run()));
        }

        public WMObjects ExecuteEx(WMSearchMode mode)
        {
            return this.Execute();
        }

        public object GetSearchTermInfos(object messageHandler, int flags)
        {
            return this.session.Run<object>(() =>
            {
                List<ColumnDef> columns = this.Columns;
                var result = new object[7, columns.Count];
                for (int i = 0; i < columns.Count; i++)
                {
                    ColumnDef column = columns[i];
                    result[0, i] = column.Attribute != null ? column.Attribute.AttrName : column.Name;
                    result[1, i] = (int)column.Type;
                    result[2, i] = column.Kind;
                    result[3, i] = this.objectType == null ? 0 : (int)this.objectType.Id;
                    result[4, i] = column.Id;
                    result[5, i] = 0;
                    result[6, i] = column.Name;
                }

                return result;
            });
        }

        public object PerformAction(string action, int value, bool flag)
        {
            return this.session.Run<object>(() =>
            {
                if (!string.Equals(action, "WMSearchSetTopN", StringComparison.OrdinalIgnoreCase))
                {
                    throw Errors.Com(Errors.NotImplemented, "PerformAction: the search action '" + action + "' is not known.");
                }

                this.topN = Math.Max(0, value);
                return null;
            });
        }

        /// <summary>Orders the hits by the column; ascending when the flag is true (as the web service passes it).</summary>
        public void AddOrderByItem2(string column, bool ascending)
        {
            this.session.Run(() =>
            {
                ColumnDef def = this.FindColumn(column);
                if (def == null)
                {
                    throw Errors.Com(Errors.UnknownAttribute, "AddOrderByItem2: the column '" + column + "' is unknown.");
                }

                this.order.Add(new KeyValuePair<string, bool>(def.Name, ascending));
            });
        }

        public ColumnDef FindColumn(string pattern)
        {
            List<ColumnDef> columns = this.Columns;
            return columns.FirstOrDefault(c => string.Equals(c.Name, pattern, StringComparison.OrdinalIgnoreCase))
                ?? columns.FirstOrDefault(c => c.Attribute != null && string.Equals(c.Attribute.AttrName, pattern, StringComparison.OrdinalIgnoreCase));
        }

        private List<Item> Candidates()
        {
            bool versions = this.conditions.Any(c => c.Column.Name.StartsWith("dwVersion", StringComparison.OrdinalIgnoreCase));
            IEnumerable<Item> items;
            switch (this.entity)
            {
                case WMEntity.Document:
                case WMEntity.Directory:
                    items = Store.Instance.AllNodes.Where(n => n.Kind == this.entity && !n.IsRoot && (versions || !n.IsStub));
                    break;
                case WMEntity.WMEntityCustomDataDefinition:
                case WMEntity.WMEntityEventSchedule:
                    items = Enumerable.Empty<Item>();
                    break;
                default:
                    items = Session.IsFsEntity(this.entity)
                        ? Store.Instance.AllNodes.Where(n => !n.IsRoot && (versions || !n.IsStub))
                        : this.session.AllOf(this.entity);
                    break;
            }

            if (this.objectType != null)
            {
                items = items.Where(i => i is FsNode && ((FsNode)i).VisibleType(this.session.User.Id) == this.objectType);
            }

            return items.ToList();
        }

        private List<Item> Run()
        {
            Stopwatch watch = Stopwatch.StartNew();
            var tokens = new List<object>();
            int depth = 0;
            for (int i = 0; i < this.conditions.Count; i++)
            {
                ConditionImpl condition = this.conditions[i];
                if (condition.Operator == WMSearchOperator.wmUndefined)
                {
                    throw Errors.Com(Errors.Unknown, "Invalid search-parameters: the condition on '" + condition.Column.Name + "' has no operator.");
                }

                for (int b = 0; b < condition.LeftBrackets; b++)
                {
                    tokens.Add("(");
                }

                depth += condition.LeftBrackets;
                tokens.Add(condition);
                for (int b = 0; b < condition.RightBrackets; b++)
                {
                    tokens.Add(")");
                }

                depth -= condition.RightBrackets;
                if (depth < 0)
                {
                    throw Errors.Com(Errors.Unknown, "Parentheses not balanced.");
                }

                if (i < this.conditions.Count - 1)
                {
                    tokens.Add(condition.Relation == WMSearchRelation.wmOr ? "OR" : "AND");
                }
            }

            if (depth != 0)
            {
                throw Errors.Com(Errors.Unknown, "Parentheses not balanced.");
            }

            long viewer = this.session.User.Id;
            List<Item> hits = this.Candidates().Where(item => tokens.Count == 0 || new Evaluator(tokens, item, viewer).Evaluate()).ToList();
            hits = this.Sort(hits, viewer);
            if (this.topN > 0 && hits.Count > this.topN)
            {
                hits = hits.Take(this.topN).ToList();
            }

            if (this.aTimeout > 0 && watch.Elapsed.TotalSeconds > this.aTimeout)
            {
                throw Errors.Com(Errors.Unknown, "The search has timed out.");
            }

            return hits;
        }

        private List<Item> Sort(List<Item> hits, long viewer)
        {
            IOrderedEnumerable<Item> sorted = hits.OrderBy(h => 0);
            foreach (var item in this.order)
            {
                string column = item.Key;
                var comparer = Comparer<object>.Create((a, b) => Conv.Compare(a, b, false) ?? 0);
                Func<Item, object> key = h =>
                {
                    object value;
                    h.TryGetValue(column, viewer, out value);
                    var list = value as object[];
                    return list != null ? (list.Length == 0 ? null : list[0]) : value;
                };
                sorted = item.Value ? sorted.ThenBy(key, comparer) : sorted.ThenByDescending(key, comparer);
            }

            return sorted.ThenBy(h => h.Path, StringComparer.OrdinalIgnoreCase).ThenBy(h => h.Id).ToList();
        }

        /// <summary>Recursive descent over ( condition AND/OR ... ); AND binds before OR.</summary>
        private sealed class Evaluator
        {
            private readonly List<object> tokens;
            private readonly Item item;
            private readonly long viewer;
            private int position;

            public Evaluator(List<object> tokens, Item item, long viewer)
            {
                this.tokens = tokens;
                this.item = item;
                this.viewer = viewer;
            }

            public bool Evaluate()
            {
                return this.Or();
            }

            private bool Or()
            {
                bool result = this.And();
                while (this.Peek("OR"))
                {
                    this.position++;
                    bool right = this.And();
                    result = result || right;
                }

                return result;
            }

            private bool And()
            {
                bool result = this.Factor();
                while (this.Peek("AND"))
                {
                    this.position++;
                    bool right = this.Factor();
                    result = result && right;
                }

                return result;
            }

            private bool Factor()
            {
                if (this.Peek("("))
                {
                    this.position++;
                    bool result = this.Or();
                    if (this.Peek(")"))
                    {
                        this.position++;
                    }

                    return result;
                }

                var condition = this.tokens[this.position++] as ConditionImpl;
                if (condition == null)
                {
                    throw Errors.Com(Errors.Unknown, "Invalid search-parameters.");
                }

                return condition.Matches(this.item, this.viewer);
            }

            private bool Peek(string token)
            {
                return this.position < this.tokens.Count && string.Equals(this.tokens[this.position] as string, token, StringComparison.Ordinal);
            }
        }
    }

    internal sealed class SearchAttributesImpl : IWMSearchConditions
    {
        private readonly SearchImpl search;

        public SearchAttributesImpl(SearchImpl search)
        {
            this.search = search;
        }

        public int Count
        {
            get { return this.search.Session.Run(() => this.search.Columns.Count); }
        }

        public WMSearchCondition ItemByPattern(string pattern)
        {
            return this.search.Session.Run(() =>
            {
                ColumnDef column = this.search.FindColumn(pattern);
                if (column == null)
                {
                    throw Errors.Com(Errors.UnknownAttribute, "ItemByPattern: the search attribute '" + pattern + "' is unknown.");
                }

                return (WMSearchCondition)new ConditionImpl(this.search, column);
            });
        }
    }

    internal sealed class OperatorsImpl : IWMSearchOperators
    {
        private readonly List<WMSearchOperator> operators;

        public OperatorsImpl(IEnumerable<WMSearchOperator> operators)
        {
            this.operators = operators.ToList();
        }

        public int Count
        {
            get { return this.operators.Count; }
        }

        public WMSearchOperator Item(int index)
        {
            if (index < 0 || index >= this.operators.Count)
            {
                throw Errors.Com(Errors.InvalidArgument, "Item: the index is out of range.");
            }

            return this.operators[index];
        }

        public IEnumerator GetEnumerator()
        {
            return this.operators.GetEnumerator();
        }
    }

    internal sealed class ConditionImpl : WMSearchCondition
    {
        private readonly List<long> objects = new List<long>();
        private object value;

        public ConditionImpl(SearchImpl owner, ColumnDef column)
        {
            this.Owner = owner;
            this.Column = column;
            this.Relation = WMSearchRelation.wmAnd;
        }

        public SearchImpl Owner { get; private set; }

        public ColumnDef Column { get; private set; }

        public bool IsCaseSensitive { get; private set; }

        public WMSearchRelation Relation { get; private set; }

        public WMSearchOperator Operator { get; private set; }

        public int LeftBrackets { get; private set; }

        public int RightBrackets { get; private set; }

        public int aLeftBrackets
        {
            get { return this.LeftBrackets; }
            set { this.LeftBrackets = Math.Max(0, value); }
        }

        public int aRightBrackets
        {
            get { return this.RightBrackets; }
            set { this.RightBrackets = Math.Max(0, value); }
        }

        public WMSearchRelation aWMSearchRelation
        {
            get { return this.Relation; }
            set { this.Relation = value; }
        }

        public WMSearchOperator aWMSearchOperator
        {
            get
            {
                return this.Operator;
            }

            set
            {
                if (!this.Allowed().Contains(value))
                {
                    throw Errors.Com(Errors.InvalidArgument, "aWMSearchOperator: the operator " + value + " does not fit '" + this.Column.Name + "'.");
                }

                this.Operator = value;
            }
        }

        public object aValue
        {
            get { return this.value; }
            set { this.value = Conv.IsList(value) ? ((IEnumerable)value).Cast<object>().ToArray() : value; }
        }

        public WMSearchValueType aWMSearchValueType
        {
            get
            {
                return this.Column.IsFullText ? WMSearchValueType.wmsvtFullText
                    : this.Column.IsObjectList ? WMSearchValueType.wmsvtWMObject
                    : WMSearchValueType.wmsvtNormal;
            }
        }

        public IWMSearchOperators aWMSearchOperators
        {
            get { return new OperatorsImpl(this.Allowed()); }
        }

        public void CaseSensitive()
        {
            this.IsCaseSensitive = true;
        }

        public void CaseInsensitive()
        {
            this.IsCaseSensitive = false;
        }

        public void AddWMObject(WMObject item)
        {
            this.Owner.Session.Run(() =>
            {
                var impl = item as ObjectImpl;
                if (impl == null)
                {
                    throw Errors.Com(Errors.InvalidArgument, "AddWMObject: the value is not an object of this server.");
                }

                this.objects.Add(impl.Item.Id);
                if (this.Operator == WMSearchOperator.wmUndefined)
                {
                    this.Operator = WMSearchOperator.wmEQ;
                }
            });
        }

        /// <summary>The operators the column's value type allows.</summary>
        private List<WMSearchOperator> Allowed()
        {
            if (this.Column.IsFullText)
            {
                return new List<WMSearchOperator> { WMSearchOperator.wmFulltextSpecial };
            }

            var result = new List<int>();
            WMObjectVariableValueType type = this.Column.Type & WMObjectVariableValueType.WMVPropTypeMask;
            if (this.Column.IsObjectList)
            {
                result.AddRange(new[] { 1, 2, 10, 11, 12, 13 });
            }
            else if (type == WMObjectVariableValueType.WMVPropTypeBoolean)
            {
                result.AddRange(new[] { 1, 2, 10, 11, 12, 13 });
            }
            else if (type == WMObjectVariableValueType.WMVPropTypeString)
            {
                result.AddRange(new[] { 1, 2, 3, 4, 5, 6, 7, 10, 11, 12, 13, 14, 15, 16 });
            }
            else
            {
                result.AddRange(new[] { 1, 2, 3, 4, 5, 6, 10, 11, 12, 13, 24, 25 });
                if (type == WMObjectVariableValueType.WMVPropTypeInteger || type == WMObjectVariableValueType.WMVPropTypeInt64)
                {
                    result.AddRange(new[] { 8, 9 });
                }
            }

            if ((this.Column.Type & WMObjectVariableValueType.WMVPropTypeArray) != 0)
            {
                result.AddRange(new[] { 17, 18, 19, 20, 21, 22 });
            }

            return result.Distinct().OrderBy(o => o).Select(o => (WMSearchOperator)o).ToList();
        }

        public bool Matches(Item item, long viewer)
        {
            if (this.Column.IsFullText)
            {
                return FullText.Matches(item, viewer, this.value);
            }

            object field;
            if (this.Column.IsObjectList)
            {
                if (!item.TryGetValue(Catalog.SubObjectsColumn, viewer, out field))
                {
                    return false;
                }

                var children = ((object[])field).Cast<long>().ToList();
                bool any = this.objects.Count == 0 ? children.Count > 0 : this.objects.Any(children.Contains);
                switch (this.Operator)
                {
                    case WMSearchOperator.wmNE:
                    case WMSearchOperator.wmNotIn:
                    case WMSearchOperator.wmNotExists:
                        return !any;
                    default:
                        return any;
                }
            }

            item.TryGetValue(this.Column.Name, viewer, out field);
            object[] fieldValues = field as object[] ?? (field == null ? new object[0] : new[] { field });
            object[] given = this.value as object[];
            bool sensitive = this.IsCaseSensitive;
            switch (this.Operator)
            {
                case WMSearchOperator.wmEQ:
                    if (given != null)
                    {
                        return fieldValues.Any(f => given.Any(g => Same(f, g, sensitive)));
                    }

                    return this.value == null ? IsEmpty(field) : fieldValues.Any(f => Same(f, this.value, sensitive));
                case WMSearchOperator.wmNE:
                    if (given != null)
                    {
                        return !fieldValues.Any(f => given.Any(g => Same(f, g, sensitive)));
                    }

                    return this.value == null ? !IsEmpty(field) : !fieldValues.Any(f => Same(f, this.value, sensitive));
                case WMSearchOperator.wmLT:
                    return fieldValues.Any(f => Conv.Compare(f, Single(), sensitive) < 0);
                case WMSearchOperator.wmGT:
                    return fieldValues.Any(f => Conv.Compare(f, Single(), sensitive) > 0);
                case WMSearchOperator.wmLE:
                    return fieldValues.Any(f => Conv.Compare(f, Single(), sensitive) <= 0);
                case WMSearchOperator.wmGE:
                    return fieldValues.Any(f => Conv.Compare(f, Single(), sensitive) >= 0);
                case WMSearchOperator.wmLike:
                    return this.Patterns().Any(p => fieldValues.Any(f => Conv.Like(f, p, sensitive)));
                case WMSearchOperator.wmNotLike:
                    return !this.Patterns().Any(p => fieldValues.Any(f => Conv.Like(f, p, sensitive)));
                case WMSearchOperator.wmBitSet:
                    return fieldValues.Any(f => (ToLong(f) & ToLong(Single())) == ToLong(Single()));
                case WMSearchOperator.wmBitNotSet:
                    return fieldValues.All(f => (ToLong(f) & ToLong(Single())) == 0);
                case WMSearchOperator.wmIn:
                    return fieldValues.Any(f => this.Given().Any(g => Same(f, g, sensitive)));
                case WMSearchOperator.wmNotIn:
                    return !fieldValues.Any(f => this.Given().Any(g => Same(f, g, sensitive)));
                case WMSearchOperator.wmExists:
                    return !IsEmpty(field);
                case WMSearchOperator.wmNotExists:
                    return IsEmpty(field);
                case WMSearchOperator.wmInSubTree:
                    return this.InSubTree(item);
                case WMSearchOperator.wmNotInSubTree:
                    return !this.InSubTree(item);
                case WMSearchOperator.wmSetExactMatch:
                    return SetEquals(fieldValues, this.Given(), sensitive);
                case WMSearchOperator.wmNotSetExactMatch:
                    return !SetEquals(fieldValues, this.Given(), sensitive);
                case WMSearchOperator.wmSetMatchesAny:
                    return this.Given().Any(g => fieldValues.Any(f => Same(f, g, sensitive)));
                case WMSearchOperator.wmNotSetMatchesAny:
                    return !this.Given().Any(g => fieldValues.Any(f => Same(f, g, sensitive)));
                case WMSearchOperator.wmSetMatchesAll:
                    return this.Given().All(g => fieldValues.Any(f => Same(f, g, sensitive)));
                case WMSearchOperator.wmNotSetMatchesAll:
                    return !this.Given().All(g => fieldValues.Any(f => Same(f, g, sensitive)));
                case WMSearchOperator.wmFulltextSpecial:
                    return FullText.Matches(item, viewer, this.value);
                case WMSearchOperator.wmBetween:
                case WMSearchOperator.wmBetweenEqual:
                    object[] range = this.Given();
                    if (range.Length != 2)
                    {
                        throw Errors.Com(Errors.Unknown, "Invalid search-parameters: a range on '" + this.Column.Name + "' needs two values.");
                    }

                    bool inclusive = this.Operator == WMSearchOperator.wmBetweenEqual;
                    return fieldValues.Any(f =>
                    {
                        int? low = Conv.Compare(f, range[0], sensitive);
                        int? high = Conv.Compare(f, range[1], sensitive);
                        return inclusive ? low >= 0 && high <= 0 : low > 0 && high < 0;
                    });
                default:
                    throw Errors.Com(Errors.Unknown, "Invalid search-parameters: the operator " + this.Operator + " is not supported.");
            }
        }

        private object Single()
        {
            var given = this.value as object[];
            return given == null ? this.value : given.FirstOrDefault();
        }

        private object[] Given()
        {
            return this.value as object[] ?? (this.value == null ? new object[] { null } : new[] { this.value });
        }

        private IEnumerable<object> Patterns()
        {
            return this.Given().Where(p => p != null);
        }

        private bool InSubTree(Item item)
        {
            string path = item.Path ?? string.Empty;
            foreach (object root in this.Given())
            {
                string rootPath = null;
                if (root is string)
                {
                    rootPath = Store.NormalizePath((string)root);
                }
                else if (root != null)
                {
                    FsNode node = Store.Instance.FindById(ToLong(root));
                    rootPath = node == null ? null : node.Path;
                }

                if (rootPath != null && (rootPath == "\\" || path.StartsWith(rootPath + "\\", StringComparison.OrdinalIgnoreCase)))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool Same(object field, object given, bool caseSensitive)
        {
            if (given == null)
            {
                return field == null;
            }

            return Conv.Compare(field, given, caseSensitive) == 0;
        }

        private static bool IsEmpty(object field)
        {
            var list = field as object[];
            return field == null || (field is string && ((string)field).Length == 0) || (list != null && list.Length == 0);
        }

        private static bool SetEquals(object[] field, object[] given, bool caseSensitive)
        {
            return field.All(f => given.Any(g => Same(f, g, caseSensitive))) && given.All(g => field.Any(f => Same(f, g, caseSensitive)));
        }

        private static long ToLong(object value)
        {
            try
            {
                return value == null ? 0 : Convert.ToInt64(value, CultureInfo.InvariantCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return 0;
            }
        }
    }

    /// <summary>Full-text matching over an object's name, index values and text content.</summary>
    internal static class FullText
    {
        private static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "AND", "OR", "NOT", "NEAR", "FORMSOF", "INFLECTIONAL", "THESAURUS", "ISABOUT", "WEIGHT"
        };

        public static bool Matches(Item item, long viewer, object query)
        {
            string text = Convert.ToString(query is object[] ? Conv.Join((object[])query) : query, CultureInfo.InvariantCulture) ?? string.Empty;
            bool any = Regex.IsMatch(text, @"(\bOR\b|\|)", RegexOptions.IgnoreCase);
            List<string> words = Regex.Matches(text, @"[\p{L}\p{N}_\-\.@]+\*?")
                .Cast<Match>()
                .Select(m => m.Value.Trim('.', '-'))
                .Where(w => w.Length > 0 && w != "*" && !Keywords.Contains(w.TrimEnd('*')))
                .ToList();
            if (words.Count == 0)
            {
                return false;
            }

            string haystack = Haystack(item, viewer);
            List<string> tokens = Regex.Matches(haystack, @"[\p{L}\p{N}_\-\.@]+").Cast<Match>().Select(m => m.Value.Trim('.', '-')).ToList();
            Func<string, bool> found = word => word.EndsWith("*", StringComparison.Ordinal)
                ? tokens.Any(t => t.StartsWith(word.TrimEnd('*'), StringComparison.OrdinalIgnoreCase))
                : haystack.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0;
            return any ? words.Any(found) : words.All(found);
        }

        private static string Haystack(Item item, long viewer)
        {
            var parts = new List<string> { item.Name };
            var node = item as FsNode;
            if (node != null)
            {
                object content;
                node.TryGetValue(Catalog.FullTextColumn, viewer, out content);
                parts.Add(content as string);
                foreach (var pair in node.Values)
                {
                    var list = pair.Value as object[];
                    parts.Add(list != null ? Conv.Join(list) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
                }
            }

            return string.Join("\n", parts.Where(p => !string.IsNullOrEmpty(p)));
        }
    }
}
