/*
 * Contract for opening a SQLite connection to the widget database.
 */
using Microsoft.Data.Sqlite;

namespace WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Contexts.Interfaces
{
    public interface IWidgetContext
    {
        SqliteConnection OpenConnection();
    }
}
