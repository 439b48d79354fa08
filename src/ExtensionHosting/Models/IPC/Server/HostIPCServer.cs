/*
 * Serves the container's T on a named pipe through ServiceWire. CreateServer resolves T, registers
 * it and opens the pipe synchronously, and TerminateServer closes it.
 */
using ExtensionHosting.Models.IPC.Interfaces.Server;
using ServiceWire.NamedPipes;
using Unity;

namespace ExtensionHosting.Models.IPC.Server
{
    public class HostIPCServer<T>(IUnityContainer unityContainer, string pipeName) : IHostIPCServer where T : class
    {
        private readonly NpHost Host = new NpHost(pipeName);

        public Task CreateServer()
        {
            Host.AddService(unityContainer.Resolve<T>());
            Host.Open();
            return Task.CompletedTask;
        }

        public void TerminateServer() => Host.Close();
    }
}
