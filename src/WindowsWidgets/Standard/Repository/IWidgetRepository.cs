/*
 * Contract that resolves query objects by their type.
 */
namespace WindowsWidgets.Standard.Repository
{
    public interface IWidgetRepository
    {
        T GetQuery<T>();
    }
}
