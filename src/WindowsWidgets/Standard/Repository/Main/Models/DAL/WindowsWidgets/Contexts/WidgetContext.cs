/*
 * Opens SQLite connections from one connection string. At construction it creates the
 * ExtensionInstance table if it is missing, so queries can run at once.
 */
using Microsoft.Data.Sqlite;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Contexts.Interfaces;

namespace WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Contexts
{
    public class WidgetContext : IWidgetContext
    {
        private readonly string ConnectionString;

        public WidgetContext(string connectionString)
        {
            // Assigned before the first OpenConnection, which reads it.
            ConnectionString = connectionString;
            using SqliteConnection connection = OpenConnection();
            new SqliteCommand("CREATE TABLE IF NOT EXISTS ExtensionInstance (Id TEXT PRIMARY KEY, WidgetData TEXT)", connection).ExecuteNonQuery();
        }

        /// <summary>
        /// Returns an already open connection, which the caller must dispose.
        /// </summary>
        public SqliteConnection OpenConnection()
        {
            SqliteConnection connection = new SqliteConnection(ConnectionString);
            connection.Open();
            return connection;
        }
    }
}
