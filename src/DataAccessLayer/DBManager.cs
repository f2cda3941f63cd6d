/*
 * Runs one command at a time against a database reached through the ADO.NET provider factory named
 * at construction. Open makes the connection, CreateParameters and AddParameters fill an array,
 * and PrepareCommand builds a new command on that connection with the array attached, which each
 * Execute method then runs. The connection, command, reader and parameter array are fields shared
 * by these calls, so a reader from ExecuteReader stays reachable through DataReader until Close or
 * Dispose releases it.
 */
using System;
using System.Data;
using System.Data.Common;

namespace DataAccessLayer
{
    // One call at a time: Open(), CreateParameters and AddParameters, one Execute..., then Close().
    // Open() always starts on a fresh connection and closes whatever the previous call left open.
    public sealed class DBManager : IDisposable
    {
        private readonly DbProviderFactory factory;
        private readonly string connectionString;
        private DbConnection connection;
        private DbCommand command;
        private DbDataReader dataReader;
        /// <summary>
        /// Kept until the next CreateParameters call, so a later command that skips
        /// CreateParameters carries the same array.
        /// </summary>
        private DbParameter[] parameters;

        public DBManager(string providerName, string connectionString)
        {
            factory = DbProviderFactories.GetFactory(providerName);
            this.connectionString = connectionString;
        }

        public DbDataReader DataReader
        {
            get { return dataReader; }
        }

        public DbParameter[] Parameters
        {
            get { return parameters; }
        }

        public void Open()
        {
            Dispose();
            connection = factory.CreateConnection();
            connection.ConnectionString = connectionString;
            connection.Open();
        }

        public void CreateParameters(int paramsCount)
        {
            parameters = new DbParameter[paramsCount];
        }

        public void AddParameters(int index, string paramName, object objValue, string direction)
        {
            AddParameters(index, paramName, objValue, direction, 0);
        }

        // direction is the name of a ParameterDirection: "Input" or "Output".
        public void AddParameters(int index, string paramName, object objValue, string direction, int size)
        {
            DbParameter parameter = factory.CreateParameter();
            parameter.ParameterName = paramName;
            parameter.Value = objValue;
            // Enum.Parse matches the name case-sensitively and throws ArgumentException for any
            // other text, so a misspelled direction fails before the parameter is stored.
            parameter.Direction = (ParameterDirection)Enum.Parse(typeof(ParameterDirection), direction);
            // Size stays at the provider's default for zero, which the four-argument overload
            // passes.
            if (size > 0)
            {
                parameter.Size = size;
            }
            // An index outside the count given to CreateParameters throws.
            parameters[index] = parameter;
        }

        public DbDataReader ExecuteReader(CommandType commandType, string commandText)
        {
            // Stored in the field so that DataReader and Close can reach the reader after this
            // call returns.
            dataReader = PrepareCommand(commandType, commandText).ExecuteReader();
            return dataReader;
        }

        public DataSet ExecuteDataSet(CommandType commandType, string commandText)
        {
            DbDataAdapter adapter = factory.CreateDataAdapter();
            adapter.SelectCommand = PrepareCommand(commandType, commandText);
            DataSet dataSet = new DataSet();
            // Fill leaves an already open connection open, so Close is still needed after this
            // call.
            adapter.Fill(dataSet);
            return dataSet;
        }

        public object ExecuteScalar(CommandType commandType, string commandText)
        {
            return PrepareCommand(commandType, commandText).ExecuteScalar();
        }

        public int ExecuteNonQuery(CommandType commandType, string commandText)
        {
            return PrepareCommand(commandType, commandText).ExecuteNonQuery();
        }

        public void Close()
        {
            if (dataReader != null)
            {
                dataReader.Close();
                dataReader = null;
            }
            // The connection is only closed, not disposed or set to null, so a later Dispose or
            // Open still finds and disposes it.
            if (connection != null)
            {
                connection.Close();
            }
        }

        public void Dispose()
        {
            Close();
            // Each field is set to null after disposal, so a second Dispose finds nothing to
            // release.
            if (command != null)
            {
                command.Dispose();
                command = null;
            }
            if (connection != null)
            {
                connection.Dispose();
                connection = null;
            }
        }

        private DbCommand PrepareCommand(CommandType commandType, string commandText)
        {
            // A new command is made for every Execute call and replaces the field's previous one.
            command = factory.CreateCommand();
            command.Connection = connection;
            command.CommandType = commandType;
            command.CommandText = commandText;
            if (parameters != null)
            {
                command.Parameters.AddRange(parameters);
            }
            return command;
        }
    }
}
