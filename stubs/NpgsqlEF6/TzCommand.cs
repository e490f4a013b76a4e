// Stand-in for the command and reader wrappers of an Entity Framework 6 provider for PostgreSQL
// (no such provider is served by the package registries). Npgsql 4 reads timestamptz as DateTime,
// while EF's materializer wants DateTimeOffset: these wrappers hand everything on to Npgsql and
// only read timestamptz columns as DateTimeOffset.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using Npgsql;

namespace NpgsqlEF6
{
    class TzCommand : DbCommand
    {
        readonly NpgsqlCommand c;
        public TzCommand(NpgsqlCommand inner) { c = inner; }

        public override string CommandText { get => c.CommandText; set => c.CommandText = value; }
        public override int CommandTimeout { get => c.CommandTimeout; set => c.CommandTimeout = value; }
        public override CommandType CommandType { get => c.CommandType; set => c.CommandType = value; }
        public override bool DesignTimeVisible { get => c.DesignTimeVisible; set => c.DesignTimeVisible = value; }
        public override UpdateRowSource UpdatedRowSource { get => c.UpdatedRowSource; set => c.UpdatedRowSource = value; }
        protected override DbConnection DbConnection { get => c.Connection; set => c.Connection = (NpgsqlConnection)value; }
        protected override DbParameterCollection DbParameterCollection => c.Parameters;
        protected override DbTransaction DbTransaction { get => c.Transaction; set => c.Transaction = (NpgsqlTransaction)value; }
        public override void Cancel() => c.Cancel();
        public override int ExecuteNonQuery() => c.ExecuteNonQuery();
        public override object ExecuteScalar() => c.ExecuteScalar();
        public override void Prepare() => c.Prepare();
        protected override DbParameter CreateDbParameter() => c.CreateParameter();
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => new TzReader(c.ExecuteReader(behavior));
        protected override void Dispose(bool disposing) { if (disposing) c.Dispose(); base.Dispose(disposing); }
    }

    class TzReader : DbDataReader
    {
        readonly DbDataReader r;
        public TzReader(DbDataReader inner) { r = inner; }

        bool Tz(int i) => r.GetDataTypeName(i) == "timestamp with time zone";

        public override object GetValue(int i) => Tz(i) && !r.IsDBNull(i) ? r.GetFieldValue<DateTimeOffset>(i) : r.GetValue(i);
        public override Type GetFieldType(int i) => Tz(i) ? typeof(DateTimeOffset) : r.GetFieldType(i);
        public override int GetValues(object[] values)
        {
            var n = Math.Min(values.Length, r.FieldCount);
            for (var i = 0; i < n; i++) values[i] = GetValue(i);
            return n;
        }
        public override object this[int i] => GetValue(i);
        public override object this[string name] => GetValue(r.GetOrdinal(name));
        public override T GetFieldValue<T>(int i) => r.GetFieldValue<T>(i);
        public override int Depth => r.Depth;
        public override int FieldCount => r.FieldCount;
        public override bool HasRows => r.HasRows;
        public override bool IsClosed => r.IsClosed;
        public override int RecordsAffected => r.RecordsAffected;
        public override bool GetBoolean(int i) => r.GetBoolean(i);
        public override byte GetByte(int i) => r.GetByte(i);
        public override long GetBytes(int i, long o, byte[] b, int bo, int l) => r.GetBytes(i, o, b, bo, l);
        public override char GetChar(int i) => r.GetChar(i);
        public override long GetChars(int i, long o, char[] b, int bo, int l) => r.GetChars(i, o, b, bo, l);
        public override string GetDataTypeName(int i) => r.GetDataTypeName(i);
        public override DateTime GetDateTime(int i) => r.GetDateTime(i);
        public override decimal GetDecimal(int i) => r.GetDecimal(i);
        public override double GetDouble(int i) => r.GetDouble(i);
        public override float GetFloat(int i) => r.GetFloat(i);
        public override Guid GetGuid(int i) => r.GetGuid(i);
        public override short GetInt16(int i) => r.GetInt16(i);
        public override int GetInt32(int i) => r.GetInt32(i);
        public override long GetInt64(int i) => r.GetInt64(i);
        public override string GetName(int i) => r.GetName(i);
        public override int GetOrdinal(string name) => r.GetOrdinal(name);
        public override string GetString(int i) => r.GetString(i);
        public override bool IsDBNull(int i) => r.IsDBNull(i);
        public override bool NextResult() => r.NextResult();
        public override bool Read() => r.Read();
        public override IEnumerator GetEnumerator() => r.GetEnumerator();
        public override void Close() => r.Close();
        protected override void Dispose(bool disposing) { if (disposing) r.Dispose(); base.Dispose(disposing); }
    }
}
