using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
    public class EventTests : EngineTest
    {
        [Fact]
        public void AnEventReachesTheListenersOfItsIdUntilTheyAreRemoved()
        {
            var got = new List<string>();
            GlobalEventHandler game = (id, data) => got.Add("game " + id + " " + data);
            GlobalEventHandler room = (id, data) => got.Add("room " + id);
            GlobalEventHandler once = null;
            once = (id, data) =>
            {
                got.Add("once");
                GlobalEventNotify.GetInstance().RemoveEventListener(id, once);
            };

            GlobalEventNotify notify = LMMonoSingleton<GlobalEventNotify>.GetInstance();
            notify.AddEventListener(9, once);
            notify.AddEventListener(9, game);
            notify.AddEventListener(14, room);

            notify.SendEvent(9, "deal");
            notify.SendEvent(9, "bet");
            notify.SendEvent(43, "nobody listens");
            Assert.Equal(new[] { "once", "game 9 deal", "game 9 bet" }, got);

            got.Clear();
            notify.RemoveEventListener(9, game);
            notify.SendEvent(9, "after");
            notify.SendEvent(14, null);
            Assert.Equal(new[] { "room 14" }, got);
        }
    }
}
