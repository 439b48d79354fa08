/*
 * Contract for opening the host's IPC server and closing it again.
 */
namespace ExtensionHosting.Models.IPC.Interfaces.Server
{
    public interface IHostIPCServer
    {
        Task CreateServer();
        void TerminateServer();
    }
}
