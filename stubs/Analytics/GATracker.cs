// Stand-in for the analytics service's tracker (Analytics.GATracker): written from the project's callers, it prints each call.
using System;

namespace Analytics
{
    public class GATracker
    {
        private static GATracker _instance;

        public static GATracker Instance
        {
            get { return _instance ?? (_instance = new GATracker()); }
        }

        public void LogScreen(string screen)
        {
            Console.WriteLine("GATracker.LogScreen(" + screen + ")");
        }

        public void LogEvent(string category, string action, string label, long value)
        {
            Console.WriteLine("GATracker.LogEvent(" + category + ", " + action + ", " + label + ", " + value + ")");
        }

        public void StopSession()
        {
            Console.WriteLine("GATracker.StopSession()");
        }
    }
}
