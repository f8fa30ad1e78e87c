// The stand-in engine's one trace hook: what a player would see or hear (texts shown, sounds,
// level loads, objects made and destroyed, things shown or hidden), the log and the saves, one
// line an event. The Player prints it; a test reads it.
using System;

namespace UnityEngine
{
    public static class Trace
    {
        public static Action<string> Hook;

        public static void Write(string line) => Hook?.Invoke(line);

        /// Keeps a text that is shown and writes "what name: value" when it changes.
        public static void Changed(ref string shown, string value, string what, string name)
        {
            if (shown == value) return;
            shown = value;
            Write($"{what} {name}: {value}");
        }
    }
}
