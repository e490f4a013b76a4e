// Stand-in for the SQL generator of an Entity Framework 6 provider for PostgreSQL (no such
// provider is served by the package registries). It turns EF's command trees into PostgreSQL:
// every relational node becomes a sub-select aliased by its binding's variable name, whose
// columns are named by their property path ("Extent1.ID" for the rows of a join); every value,
// constants included, goes as a parameter.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using Npgsql;
using NpgsqlTypes;

namespace NpgsqlEF6
{
    class SqlGen
    {
        public readonly List<NpgsqlParameter> Parameters = new List<NpgsqlParameter>();
        readonly Dictionary<string, string> alias = new Dictionary<string, string>();
        int fresh;

        public static string Generate(DbCommandTree tree, out List<NpgsqlParameter> parameters)
        {
            var g = new SqlGen();
            foreach (var p in tree.Parameters) g.Parameters.Add(new NpgsqlParameter(p.Key, TypeOf(p.Value)));
            parameters = g.Parameters;
            switch (tree)
            {
                case DbQueryCommandTree q: return g.Rel(q.Query);
                case DbInsertCommandTree i:
                    var set = i.SetClauses.Cast<DbSetClause>().ToList();
                    return "INSERT INTO " + g.Target(i.Target)
                        + (set.Count == 0 ? " DEFAULT VALUES" : " (" + string.Join(", ", set.Select(s => Q(((DbPropertyExpression)s.Property).Property.Name)))
                            + ") VALUES (" + string.Join(", ", set.Select(s => g.S(s.Value))) + ")")
                        + g.Returning(i.Returning);
                case DbUpdateCommandTree u:
                    return "UPDATE " + g.Target(u.Target) + " SET "
                        + string.Join(", ", u.SetClauses.Cast<DbSetClause>().Select(s => Q(((DbPropertyExpression)s.Property).Property.Name) + " = " + g.S(s.Value)))
                        + " WHERE " + g.S(u.Predicate) + g.Returning(u.Returning);
                case DbDeleteCommandTree d: return "DELETE FROM " + g.Target(d.Target) + " WHERE " + g.S(d.Predicate);
                default: throw new NotSupportedException("PostgreSQL stand-in: command tree " + tree.GetType().Name);
            }
        }

        public static string Q(string id) => "\"" + id.Replace("\"", "\"\"") + "\"";
        public static string Table(EntitySetBase s) => Q(s.Schema ?? "dbo") + "." + Q(s.Table ?? s.Name);
        static string Name(IEnumerable<string> path) => path.Any() ? string.Join(".", path) : "_";
        static PrimitiveTypeKind Kind(TypeUsage t) => ((PrimitiveType)t.EdmType).PrimitiveTypeKind;
        static string StoreName(TypeUsage t) => NpgsqlManifest.StoreName(Kind(t));

        public static NpgsqlDbType TypeOf(TypeUsage t)
        {
            switch (Kind(t))
            {
                case PrimitiveTypeKind.Int32: return NpgsqlDbType.Integer;
                case PrimitiveTypeKind.Int64: return NpgsqlDbType.Bigint;
                case PrimitiveTypeKind.Boolean: return NpgsqlDbType.Boolean;
                case PrimitiveTypeKind.Double: return NpgsqlDbType.Double;
                case PrimitiveTypeKind.Single: return NpgsqlDbType.Real;
                case PrimitiveTypeKind.DateTime: return NpgsqlDbType.Timestamp;
                case PrimitiveTypeKind.DateTimeOffset: return NpgsqlDbType.TimestampTz;
                case PrimitiveTypeKind.Time: return NpgsqlDbType.Interval;
                case PrimitiveTypeKind.Binary: return NpgsqlDbType.Bytea;
                // Decimal, Guid and the other unlisted kinds are typed as text in this stub,
                // whereas a full provider gives them their own types, such as numeric and uuid.
                default: return NpgsqlDbType.Text;
            }
        }

        string Param(object value, TypeUsage type)
        {
            var p = new NpgsqlParameter("ef_c" + Parameters.Count, TypeOf(type)) { Value = value ?? DBNull.Value };
            Parameters.Add(p);
            return "@" + p.ParameterName;
        }

        string Target(DbExpressionBinding b) => Table(((DbScanExpression)b.Expression).Target) + " AS " + Q(b.VariableName);
        string Returning(DbExpression e) => e == null ? "" : " RETURNING " + string.Join(", ", Items(e, new string[0]));
        string From(DbExpressionBinding b) => Source(b.Expression, b.VariableName);
        string Source(DbExpression e, string name) =>
            (e is DbScanExpression s ? Table(s.Target) : "(" + Rel(e) + ")") + " AS " + Q(name);
        string Fresh() => Q("t" + ++fresh);
        string OrderBy(IList<DbSortClause> keys) =>
            " ORDER BY " + string.Join(", ", keys.Select(k => S(k.Expression) + (k.Ascending ? "" : " DESC")));

        /// <summary>The column paths of a row, entity or scalar type: one empty path for a scalar.</summary>
        static IEnumerable<List<string>> Cols(TypeUsage t)
        {
            var members = t.EdmType is RowType r ? r.Properties : t.EdmType is EntityType e ? e.Properties : null;
            if (members == null) return new[] { new List<string>() };
            return members.SelectMany(m => Cols(m.TypeUsage).Select(p => { p.Insert(0, m.Name); return p; }));
        }

        /// <summary>A relational node as a full SELECT.</summary>
        string Rel(DbExpression e)
        {
            switch (e)
            {
                case DbScanExpression s: return "SELECT * FROM " + Table(s.Target);
                case DbFilterExpression f: return "SELECT * FROM " + From(f.Input) + " WHERE " + S(f.Predicate);
                case DbProjectExpression p when p.Input.Expression is DbSortExpression s:
                    // The order goes on the outer select, where PostgreSQL keeps it.
                    alias[s.Input.VariableName] = p.Input.VariableName;
                    return "SELECT " + string.Join(", ", Items(p.Projection, new string[0])) + " FROM "
                        + Source(s.Input.Expression, p.Input.VariableName) + OrderBy(s.SortOrder);
                case DbProjectExpression p: return "SELECT " + string.Join(", ", Items(p.Projection, new string[0])) + " FROM " + From(p.Input);
                case DbSortExpression s: return "SELECT * FROM " + From(s.Input) + OrderBy(s.SortOrder);
                case DbSkipExpression k: return "SELECT * FROM " + From(k.Input) + OrderBy(k.SortOrder) + " OFFSET " + S(k.Count);
                case DbLimitExpression l:
                    return (l.Argument is DbSortExpression || l.Argument is DbSkipExpression ? Rel(l.Argument)
                        : "SELECT * FROM (" + Rel(l.Argument) + ") AS " + Fresh()) + " LIMIT " + S(l.Limit);
                case DbDistinctExpression d: return "SELECT DISTINCT * FROM (" + Rel(d.Argument) + ") AS " + Fresh();
                case DbJoinExpression j:
                    var kind = j.ExpressionKind == DbExpressionKind.InnerJoin ? " INNER JOIN "
                        : j.ExpressionKind == DbExpressionKind.LeftOuterJoin ? " LEFT JOIN " : " FULL JOIN ";
                    return Joined(e, From(j.Left) + kind + From(j.Right) + " ON " + S(j.JoinCondition));
                case DbCrossJoinExpression c: return Joined(e, string.Join(" CROSS JOIN ", c.Inputs.Select(From)));
                case DbApplyExpression a:
                    return Joined(e, From(a.Input) + (a.ExpressionKind == DbExpressionKind.CrossApply
                        ? " CROSS JOIN LATERAL " + From(a.Apply) : " LEFT JOIN LATERAL " + From(a.Apply) + " ON TRUE"));
                case DbGroupByExpression g:
                    alias[g.Input.GroupVariableName] = g.Input.VariableName;
                    var names = ((RowType)((CollectionType)g.ResultType.EdmType).TypeUsage.EdmType).Properties;
                    var keys = g.Keys.Select(S).ToList();
                    var items = keys.Select((k, i) => k + " AS " + Q(names[i].Name))
                        .Concat(g.Aggregates.Select((a, i) => Aggregate(a) + " AS " + Q(names[keys.Count + i].Name)));
                    return "SELECT " + string.Join(", ", items) + " FROM " + Source(g.Input.Expression, g.Input.VariableName)
                        + (keys.Count > 0 ? " GROUP BY " + string.Join(", ", keys) : "");
                case DbNewInstanceExpression n when n.ResultType.EdmType is CollectionType:
                    if (n.Arguments.Count == 0) return "SELECT NULL AS \"_\" WHERE FALSE";
                    return string.Join(" UNION ALL ", n.Arguments.Select(a => "SELECT " + string.Join(", ", Items(a, new string[0]))));
                // Unlisted kinds throw in this stub, including set operations such as UNION ALL of
                // two queries, INTERSECT and EXCEPT. A full provider translates these.
                default: throw new NotSupportedException("PostgreSQL stand-in: " + e.ExpressionKind);
            }
        }

        /// <summary>A join of bindings, each of whose columns is selected under its path.</summary>
        string Joined(DbExpression e, string from) =>
            "SELECT " + string.Join(", ", Cols(((CollectionType)e.ResultType.EdmType).TypeUsage)
                .Select(p => Q(p[0]) + "." + Q(Name(p.Skip(1))) + " AS " + Q(Name(p)))) + " FROM " + from;

        /// <summary>The select items of a projected value, flattened under the given path.</summary>
        IEnumerable<string> Items(DbExpression e, IEnumerable<string> path)
        {
            if (e is DbNewInstanceExpression n && n.ResultType.EdmType is RowType row)
                return n.Arguments.SelectMany((a, i) => Items(a, path.Concat(new[] { row.Properties[i].Name })));
            if (e.ResultType.EdmType is StructuralType)
                return Cols(e.ResultType).Select(p => Ref(e, p) + " AS " + Q(Name(path.Concat(p))));
            return new[] { S(e) + " AS " + Q(Name(path)) };
        }

        /// <summary>A column reached from a variable through properties, plus a tail path.</summary>
        string Ref(DbExpression e, IEnumerable<string> tail)
        {
            var path = tail.ToList();
            while (e is DbPropertyExpression p) { path.Insert(0, p.Property.Name); e = p.Instance; }
            var v = e as DbVariableReferenceExpression ?? throw new NotSupportedException("PostgreSQL stand-in: property of " + e.ExpressionKind);
            return Q(alias.TryGetValue(v.VariableName, out var a) ? a : v.VariableName) + "." + Q(Name(path));
        }

        string Aggregate(DbAggregate a)
        {
            var f = (DbFunctionAggregate)a;
            var name = f.Function.Name == "BigCount" ? "COUNT" : f.Function.Name.ToUpperInvariant();
            return "CAST(" + name + "(" + (f.Distinct ? "DISTINCT " : "") + S(f.Arguments[0]) + ") AS " + StoreName(f.ResultType) + ")";
        }

        static readonly Dictionary<DbExpressionKind, string> Ops = new Dictionary<DbExpressionKind, string>
        {
            { DbExpressionKind.Equals, " = " }, { DbExpressionKind.NotEquals, " <> " },
            { DbExpressionKind.LessThan, " < " }, { DbExpressionKind.LessThanOrEquals, " <= " },
            { DbExpressionKind.GreaterThan, " > " }, { DbExpressionKind.GreaterThanOrEquals, " >= " },
            { DbExpressionKind.And, " AND " }, { DbExpressionKind.Or, " OR " },
            { DbExpressionKind.Plus, " + " }, { DbExpressionKind.Minus, " - " }, { DbExpressionKind.Multiply, " * " },
            { DbExpressionKind.Divide, " / " }, { DbExpressionKind.Modulo, " % " },
        };

        /// <summary>A scalar expression.</summary>
        string S(DbExpression e)
        {
            switch (e)
            {
                case DbConstantExpression c: return Param(c.Value, c.ResultType);
                case DbNullExpression _: return "CAST(NULL AS " + StoreName(e.ResultType) + ")";
                case DbParameterReferenceExpression p: return "@" + p.ParameterName;
                case DbPropertyExpression _:
                case DbVariableReferenceExpression _: return Ref(e, new string[0]);
                case DbBinaryExpression b when Ops.ContainsKey(e.ExpressionKind): return "(" + S(b.Left) + Ops[e.ExpressionKind] + S(b.Right) + ")";
                case DbArithmeticExpression a:
                    return a.ExpressionKind == DbExpressionKind.UnaryMinus ? "(-" + S(a.Arguments[0]) + ")"
                        : "(" + S(a.Arguments[0]) + Ops[e.ExpressionKind] + S(a.Arguments[1]) + ")";
                case DbNotExpression n: return n.Argument is DbIsEmptyExpression ie ? "EXISTS (" + Rel(ie.Argument) + ")" : "(NOT " + S(n.Argument) + ")";
                case DbIsNullExpression n: return "(" + S(n.Argument) + " IS NULL)";
                case DbCastExpression c: return "CAST(" + S(c.Argument) + " AS " + StoreName(c.ResultType) + ")";
                case DbLikeExpression l:
                    return "(" + S(l.Argument) + " LIKE " + S(l.Pattern) + (l.Escape is DbNullExpression ? "" : " ESCAPE " + S(l.Escape)) + ")";
                case DbCaseExpression c:
                    return "CASE" + string.Concat(c.When.Select((w, i) => " WHEN " + S(w) + " THEN " + S(c.Then[i])))
                        + " ELSE " + S(c.Else) + " END";
                case DbIsEmptyExpression x: return "(NOT EXISTS (" + Rel(x.Argument) + "))";
                case DbElementExpression x: return "(" + Rel(x.Argument) + ")";
                case DbFunctionExpression f: return Function(f.Function.Name, f.Arguments.Select(S).ToList());
                // Scalar kinds not listed here throw in this stub, whereas a full provider
                // translates them.
                default: throw new NotSupportedException("PostgreSQL stand-in: " + e.ExpressionKind);
            }
        }

        /// <summary>The canonical (Edm) functions the models' queries use.</summary>
        static string Function(string name, List<string> a)
        {
            switch (name)
            {
                case "StartsWith": return "(left(" + a[0] + ", char_length(" + a[1] + ")) = " + a[1] + ")";
                case "EndsWith": return "(right(" + a[0] + ", char_length(" + a[1] + ")) = " + a[1] + ")";
                case "Contains": return "(strpos(" + a[0] + ", " + a[1] + ") > 0)";
                case "IndexOf": return "strpos(" + a[1] + ", " + a[0] + ")";
                case "Concat": return "(" + a[0] + " || " + a[1] + ")";
                case "Length": return "char_length(" + a[0] + ")";
                case "ToLower": return "lower(" + a[0] + ")";
                case "ToUpper": return "upper(" + a[0] + ")";
                case "Trim": return "btrim(" + a[0] + ")";
                case "Reverse": return "reverse(" + a[0] + ")";
                // Only these ten canonical functions are translated in this stub. Any other, such
                // as the date and math functions, throws here, whereas a full provider translates
                // them.
                default: throw new NotSupportedException("PostgreSQL stand-in: function " + name);
            }
        }
    }
}
