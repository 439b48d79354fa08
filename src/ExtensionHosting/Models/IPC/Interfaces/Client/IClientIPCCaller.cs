/*
 * Generic client IPC caller contract that declares no members.
 */
namespace ExtensionHosting.Models.IPC.Interfaces.Client
{
    public interface IClientIPCCaller<T> { }
}
