/*
 * Contract for asking the process to release unused managed memory.
 */
namespace ExtensionHosting.Models.Services.Interfaces
{
    public interface IMemoryOptimizationService
    {
        void TryMinimizeMemory();
    }
}
