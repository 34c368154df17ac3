/*
 * Sends analytics events to Flurry, with or without parameters.
 */
using System;
using System.Collections.Generic;

namespace ZenmeNia
{
    public static class TallenorFlurry
    {
        public static void LogEvent(string eventName)
        {
            FlurryAnalytics.logEvent(eventName, false);
        }

        /// <summary>
        /// Flurry takes string values, so each value is sent as its text.
        /// </summary>
        public static void LogEvent(string eventName, Dictionary<string, object> parameters)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (KeyValuePair<string, object> pair in parameters)
            {
                // Convert.ToString turns a null value into an empty string, and the keys are
                // already unique because they come from a dictionary.
                values[pair.Key] = Convert.ToString(pair.Value);
            }
            FlurryAnalytics.logEventWithParameters(eventName, values, false);
        }
    }
}
