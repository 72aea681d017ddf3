// Stand-in for the Umeng analytics plug-in: the events and payments it would report are only logged.
using UnityEngine;

namespace Umeng
{
    public static class GA
    {
        public enum PaySource { AppStore = 1, Alipay = 2, SMS = 5 }

        public static void Event(string eventId, string label)
        {
            Debug.Log("Umeng event " + eventId + " " + label);
        }

        public static void Pay(double cash, PaySource source, double coin)
        {
            Debug.Log("Umeng pay " + cash + " " + source + " " + coin);
        }
    }
}
