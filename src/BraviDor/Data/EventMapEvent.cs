using System;

namespace BraviDor.Data
{
    /// <summary>
    /// One event of an event map: its name (<see cref="Key"/>) and what runs on it.
    /// </summary>
    [Serializable]
    public class EventMapEvent
    {
        public string Key { get; set; }

        public EventDefinition Value { get; set; } = new EventDefinition();
    }
}
