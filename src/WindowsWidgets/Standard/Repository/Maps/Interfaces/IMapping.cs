/*
 * Mapping contract that declares no members.
 */
namespace WindowsWidgets.Standard.Repository.Maps.Interfaces
{
    public interface IMapping { }
}
