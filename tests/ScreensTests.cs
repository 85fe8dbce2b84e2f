/*
 * Unit checks for IntToIntSchedule, DelayedAction and ViewPresentationManager, each built directly
 * without the engine.
 */
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.UI;
using Xunit;

namespace Belsavel.Tests
{
    public class ScreensTests
    {
        [Fact]
        public void ScheduleTakesValueOfLastStepReached()
        {
            // Steps are given out of order; 2 takes the value of step 1 (100), 9 that of step 5
            // (400), and 0, below every step, the default 7; an empty schedule returns its default
            // 3.
            var schedule = new IntToIntSchedule(new Dictionary<int, int> { { 5, 400 }, { 1, 100 }, { 3, 200 } });
            Assert.Equal(7, schedule.GetCurrentValue(0, 7));
            Assert.Equal(100, schedule.GetCurrentValue(2));
            Assert.Equal(400, schedule.GetCurrentValue(9));
            Assert.Equal(3, new IntToIntSchedule().GetCurrentValue(4, 3));
        }

        [Fact]
        public void DelayedActionRunsOnce()
        {
            int runs = 0;
            var action = new DelayedAction(() => runs++);
            // Processing twice runs the action only once.
            action.Process();
            action.Process();
            Assert.Equal(1, runs);
        }

        [Fact]
        public void QueuedViewsShowOneAtATime()
        {
            var manager = new ViewPresentationManager();
            var shown = new List<string>();
            System.Action a = () => shown.Add("a"), b = () => shown.Add("b"), now = () => shown.Add("now");
            // Queued "a" shows at once with nothing ahead; background "b" waits; immediate "now"
            // shows at once; removing "a" lets "b" show.
            manager.Push(a, ViewPresentation.Queued);
            manager.Push(b, ViewPresentation.Background);
            manager.Push(now, ViewPresentation.Immediate);
            Assert.Equal(new[] { "a", "now" }, shown);
            manager.Remove(a);
            Assert.Equal(new[] { "a", "now", "b" }, shown);
        }
    }
}
