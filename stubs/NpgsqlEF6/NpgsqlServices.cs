// Stand-in for the DbProviderServices of an Entity Framework 6 provider for PostgreSQL (no such
// provider is served by the package registries): it hands on to Npgsql 4, generates PostgreSQL for
// EF's command trees and creates, checks and drops databases. Registered in the configuration as
// <provider invariantName="Npgsql" type="NpgsqlEF6.NpgsqlServices, NpgsqlEF6" />.
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using System.Text;
using Npgsql;

namespace NpgsqlEF6
{
    public sealed class NpgsqlServices : DbProviderServices
    {
        public static readonly NpgsqlServices Instance = new NpgsqlServices();
        static readonly System.Lazy<NpgsqlManifest> Manifest = new System.Lazy<NpgsqlManifest>(() => new NpgsqlManifest());

        NpgsqlServices() { }

        /// <summary>
        /// This stub always returns "15", whatever the server, whereas a full provider derives the
        /// token from the connected server's version.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection) => "15";
        protected override DbProviderManifest GetDbProviderManifest(string manifestToken) => Manifest.Value;

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest manifest, DbCommandTree tree)
        {
            var sql = SqlGen.Generate(tree, out var parameters);
            return new Definition(sql, parameters);
        }

        class Definition : DbCommandDefinition
        {
            readonly string sql;
            readonly List<NpgsqlParameter> parameters;
            public Definition(string sql, List<NpgsqlParameter> parameters) { this.sql = sql; this.parameters = parameters; }

            public override DbCommand CreateCommand()
            {
                var c = new NpgsqlCommand(sql);
                foreach (var p in parameters) c.Parameters.Add(p.Clone());
                return new TzCommand(c);
            }
        }

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection) =>
            (long)OnServer(connection, commandTimeout, "SELECT count(*) FROM pg_database WHERE datname = @name", true) > 0;

        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            OnServer(connection, commandTimeout, "CREATE DATABASE " + SqlGen.Q(Database(connection)), false);
            using (var c = new NpgsqlConnection(connection.ConnectionString))
            {
                c.Open();
                Execute(c, commandTimeout, DbCreateDatabaseScript(null, storeItemCollection), false, null);
            }
        }

        protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            NpgsqlConnection.ClearAllPools();
            OnServer(connection, commandTimeout, "DROP DATABASE IF EXISTS " + SqlGen.Q(Database(connection)) + " WITH (FORCE)", false);
        }

        static string Database(DbConnection connection) => new NpgsqlConnectionStringBuilder(connection.ConnectionString).Database;

        /// <summary>Runs a command on the maintenance database "postgres" of the connection's server.</summary>
        static object OnServer(DbConnection connection, int? timeout, string sql, bool withName)
        {
            var b = new NpgsqlConnectionStringBuilder(connection.ConnectionString) { Database = "postgres", Pooling = false };
            using (var c = new NpgsqlConnection(b.ToString()))
            {
                c.Open();
                return Execute(c, timeout, sql, withName, Database(connection));
            }
        }

        static object Execute(NpgsqlConnection c, int? timeout, string sql, bool scalar, string name)
        {
            using (var cmd = new NpgsqlCommand(sql, c))
            {
                if (timeout.HasValue) cmd.CommandTimeout = timeout.Value;
                if (name != null) cmd.Parameters.AddWithValue("name", name);
                return scalar ? cmd.ExecuteScalar() : cmd.ExecuteNonQuery();
            }
        }

        /// <summary>The schemas, tables with keys and identity columns, then the foreign keys.</summary>
        protected override string DbCreateDatabaseScript(string providerManifestToken, StoreItemCollection storeItemCollection)
        {
            var sb = new StringBuilder();
            var container = storeItemCollection.GetItems<EntityContainer>().Single();
            var sets = container.BaseEntitySets.OfType<EntitySet>().ToList();
            foreach (var schema in sets.Select(s => s.Schema ?? "dbo").Distinct())
                sb.Append("CREATE SCHEMA IF NOT EXISTS ").Append(SqlGen.Q(schema)).Append(";\n");
            foreach (var set in sets)
            {
                var cols = set.ElementType.Properties.Select(p => SqlGen.Q(p.Name) + " " + ColumnType(p.TypeUsage)
                    + (p.StoreGeneratedPattern == StoreGeneratedPattern.Identity ? " GENERATED BY DEFAULT AS IDENTITY" : "")
                    + (p.Nullable ? "" : " NOT NULL"));
                var key = "PRIMARY KEY (" + Names(set.ElementType.KeyProperties) + ")";
                sb.Append("CREATE TABLE ").Append(SqlGen.Table(set)).Append(" (").Append(string.Join(", ", cols.Concat(new[] { key }))).Append(");\n");
            }
            foreach (var assoc in container.BaseEntitySets.OfType<AssociationSet>())
            {
                var rc = assoc.ElementType.ReferentialConstraints.Single();
                sb.Append("ALTER TABLE ").Append(SqlGen.Table(assoc.AssociationSetEnds[rc.ToRole.Name].EntitySet))
                    .Append(" ADD FOREIGN KEY (").Append(Names(rc.ToProperties)).Append(") REFERENCES ")
                    .Append(SqlGen.Table(assoc.AssociationSetEnds[rc.FromRole.Name].EntitySet)).Append(" (").Append(Names(rc.FromProperties)).Append(")")
                    .Append(((AssociationEndMember)rc.FromRole).DeleteBehavior == OperationAction.Cascade ? " ON DELETE CASCADE" : "").Append(";\n");
            }
            return sb.ToString();
        }

        static string Names(IEnumerable<EdmProperty> ps) => string.Join(", ", ps.Select(p => SqlGen.Q(p.Name)));

        static string ColumnType(TypeUsage t) =>
            t.EdmType.Name == "varchar" ? "varchar(" + t.Facets["MaxLength"].Value + ")" : t.EdmType.Name;
    }
}
