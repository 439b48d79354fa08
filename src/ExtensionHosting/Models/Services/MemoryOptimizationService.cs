/*
 * Runs a full collection, waits for pending finalizers, then collects again so that objects
 * released by those finalizers are reclaimed too.
 */
using ExtensionHosting.Models.Services.Interfaces;

namespace ExtensionHosting.Models.Services
{
    public class MemoryOptimizationService : IMemoryOptimizationService
    {
        public void TryMinimizeMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
    }
}
