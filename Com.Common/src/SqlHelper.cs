using System.Configuration;
using System.Data;
using MySqlConnector;

namespace Com.Common
{
    /// <summary>
    /// Runs SQL text on MariaDB through the connection string stored under a name in the
    /// configuration. A server error is reported as a count of -1 or as no data set, never thrown.
    /// </summary>
    public class SqlHelper
    {
        /// <summary>
        /// The empty name stands for the connection string stored as Default.
        /// </summary>
        private const string DefaultName = "Default";

        private readonly string _connectionString;

        private SqlHelper(string connectionString)
        {
            _connectionString = connectionString;
        }

        public static SqlHelper Create(string name)
        {
            var key = string.IsNullOrEmpty(name) ? DefaultName : name;
            var settings = ConfigurationManager.ConnectionStrings[key];
            if (settings == null)
            {
                throw new ConfigurationErrorsException("No connection string named " + key);
            }
            return new SqlHelper(settings.ConnectionString);
        }

        /// <summary>
        /// Runs the whole text, which may hold many statements, and returns the rows they
        /// affected, or -1 when the server rejects a statement.
        /// </summary>
        public int ExecuteNonQuery(string sql)
        {
            try
            {
                using (var connection = new MySqlConnection(_connectionString))
                using (var command = new MySqlCommand(sql, connection))
                {
                    connection.Open();
                    return command.ExecuteNonQuery();
                }
            }
            catch (MySqlException)
            {
                return -1;
            }
        }

        /// <summary>
        /// Returns the query's results as a data set, or null when the server rejects it.
        /// </summary>
        public DataSet ExecuteDataSet(string sql)
        {
            try
            {
                using (var connection = new MySqlConnection(_connectionString))
                using (var adapter = new MySqlDataAdapter(sql, connection))
                {
                    var dataSet = new DataSet();
                    adapter.Fill(dataSet);
                    return dataSet;
                }
            }
            catch (MySqlException)
            {
                return null;
            }
        }
    }
}
