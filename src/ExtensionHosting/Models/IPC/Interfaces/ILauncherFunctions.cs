/*
 * Contract for launcher-side functions; it declares no members.
 */
namespace ExtensionHosting.Models.IPC.Interfaces
{
    public interface ILauncherFunctions { }
}
