/*
 * Starts a repeating timer that raises OnTimerIntervalTrigger.
 */
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;

namespace WindowsWidgets.Standard.Common.Models.Services
{
    public class TimerService : ITimerService
    {
        public event Action OnTimerIntervalTrigger;

        public void InitializeTimer(int seconds)
        {
            // 1 second gives 1000 ms; the timer repeats, and handlers added later still fire,
            // since the event is read on each tick.
            System.Timers.Timer timer = new System.Timers.Timer(seconds * 1000);
            timer.Elapsed += (sender, e) => OnTimerIntervalTrigger?.Invoke();
            timer.Start();
        }
    }
}
