/*
 * Window service contract; it declares no members.
 */
namespace ExtensionHosting.Models.Services.Interfaces
{
    public interface IWindowService { }
}
