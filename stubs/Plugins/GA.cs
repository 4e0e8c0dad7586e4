// Stand-in for the GameAnalytics SDK (namespace GA, as the game's `using GA;` needs):
// GA.API.Design.NewEvent(name, value) is recorded in GA.API.Design.events (so a test can see
// what was sent) and logged, instead of being sent to the service.
using System.Collections.Generic;
using UnityEngine;

namespace GA
{
    public static class API
    {
        public static class Design
        {
            /// <summary>
            /// Every design event sent so far, oldest first.
            /// </summary>
            public static readonly List<KeyValuePair<string, float>> events = new List<KeyValuePair<string, float>>();

            public static void NewEvent(string eventName, float eventValue)
            {
                events.Add(new KeyValuePair<string, float>(eventName, eventValue));
                Debug.Log("GA design event: " + eventName + " = " + eventValue);
            }
        }
    }
}
