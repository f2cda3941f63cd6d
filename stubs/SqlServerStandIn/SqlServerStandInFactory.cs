// SQL Server stand-in: an ADO.NET provider that takes the place of Microsoft SQL Server, which can't be had
// on these machines. Web.config registers it under the invariant name "SqlServerStandIn" and the site's
// connection string names it. It hands every command on to MariaDB through MySqlConnector: stored procedure
// calls pass straight through, text commands are first turned from T-SQL into MariaDB's dialect (TSql.cs).
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace SqlServerStandIn
{
    public sealed class SqlServerStandInFactory : DbProviderFactory
    {
        public static readonly SqlServerStandInFactory Instance = new SqlServerStandInFactory();

        public override DbConnection CreateConnection()
        {
            return new MySqlConnection();
        }

        public override DbCommand CreateCommand()
        {
            return new StandInCommand();
        }

        public override DbParameter CreateParameter()
        {
            return new MySqlParameter();
        }

        public override DbDataAdapter CreateDataAdapter()
        {
            return new StandInDataAdapter();
        }
    }

    public sealed class StandInDataAdapter : DbDataAdapter
    {
    }

    // A MySqlCommand whose text, when it is a text command, is turned from T-SQL into MariaDB's when it runs.
    public sealed class StandInCommand : DbCommand
    {
        private readonly MySqlCommand inner = new MySqlCommand();

        public override string CommandText { get; set; }

        public override int CommandTimeout
        {
            get { return inner.CommandTimeout; }
            set { inner.CommandTimeout = value; }
        }

        public override CommandType CommandType
        {
            get { return inner.CommandType; }
            set { inner.CommandType = value; }
        }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource
        {
            get { return inner.UpdatedRowSource; }
            set { inner.UpdatedRowSource = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return inner.Connection; }
            set { inner.Connection = (MySqlConnection)value; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return inner.Parameters; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return inner.Transaction; }
            set { inner.Transaction = (MySqlTransaction)value; }
        }

        public override void Cancel()
        {
            inner.Cancel();
        }

        public override void Prepare()
        {
            inner.Prepare();
        }

        protected override DbParameter CreateDbParameter()
        {
            return inner.CreateParameter();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return Translated().ExecuteReader(behavior);
        }

        public override int ExecuteNonQuery()
        {
            return Translated().ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            return Translated().ExecuteScalar();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                inner.Dispose();
            }
            base.Dispose(disposing);
        }

        private MySqlCommand Translated()
        {
            inner.CommandText = CommandType == CommandType.Text ? TSql.ToMariaDb(CommandText) : CommandText;
            return inner;
        }
    }
}
