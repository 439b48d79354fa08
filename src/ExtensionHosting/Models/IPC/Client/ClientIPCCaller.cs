/*
 * Generic client IPC caller that declares no members.
 */
using ExtensionHosting.Models.IPC.Interfaces.Client;

namespace ExtensionHosting.Models.IPC.Client
{
    public class ClientIPCCaller<T> : IClientIPCCaller<T> { }
}
