/*
 * Contract for a repeating timer that raises an event at a set interval.
 */
namespace WindowsWidgets.Standard.Common.Models.Services.Interfaces
{
    public interface ITimerService
    {
        event Action OnTimerIntervalTrigger;
        void InitializeTimer(int seconds);
    }
}
