/*
 * Reads and writes one widget instance's data in the ExtensionInstance table. Each call opens and
 * disposes its own connection, and rows are keyed by id.ToString().
 */
using Microsoft.Data.Sqlite;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Contexts.Interfaces;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Queries.Interfaces;

namespace WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Queries
{
    public class ExtensionInstanceQuery(IWidgetContext widgetContext) : IExtensionInstanceQuery
    {
        public string GetWidgetData(Guid id)
        {
            using SqliteConnection connection = widgetContext.OpenConnection();
            // ExecuteScalar gives null when no row matches and DBNull for a NULL column; "as
            // string" turns both into null.
            return new SqliteCommand("SELECT WidgetData FROM ExtensionInstance WHERE Id = $id", connection)
            { Parameters = { new SqliteParameter("$id", id.ToString()) } }.ExecuteScalar() as string;
        }

        public void UpdateWidgetData(Guid id, string widgetData)
        {
            using SqliteConnection connection = widgetContext.OpenConnection();
            // The Id primary key makes this an upsert: the first call inserts a row, and later
            // calls for the same id replace it.
            new SqliteCommand("INSERT OR REPLACE INTO ExtensionInstance (Id, WidgetData) VALUES ($id, $widgetData)", connection)
            { Parameters = { new SqliteParameter("$id", id.ToString()), new SqliteParameter("$widgetData", widgetData) } }.ExecuteNonQuery();
        }
    }
}
