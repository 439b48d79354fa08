using Microsoft.Data.Sqlite;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Contexts.Interfaces;

namespace WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Contexts
{
    public class WidgetContext(string connectionString) : IWidgetContext
    {
        public SqliteConnection OpenConnection()
        {
            SqliteConnection connection = new SqliteConnection(connectionString);
            connection.Open();
            new SqliteCommand("CREATE TABLE IF NOT EXISTS ExtensionInstance (Id TEXT PRIMARY KEY, WidgetData TEXT)", connection).ExecuteNonQuery();
            return connection;
        }
    }
}
