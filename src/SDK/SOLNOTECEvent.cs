using System;

namespace SOLNOTEC.SDK
{
    /// <summary>
    /// An event that the driver offers to the host's sequences and fires through the host.
    /// </summary>
    public class SOLNOTECEvent
    {
        public Action<string> onConsole { get; set; }
        public Action<string, Exception> onException { get; set; }

        private readonly ICPLLCOwner owner;
        private readonly string name;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="owner">owner of the entity</param>
        /// <param name="name">event name</param>
        /// <param name="description">text shown for the event</param>
        /// <param name="create">offer the event to the host now and keep it with the owner's events</param>
        public SOLNOTECEvent(ICPLLCOwner owner, string name, string description, bool create)
        {
            this.owner = owner;
            this.name = name;
            if (create)
            {
                owner.Events[name] = this;
                owner.Entity?.AddEvent(name, description);
            }
        }

        /// <summary>
        /// Fires the event
        /// </summary>
        public void Trigger()
        {
            try
            {
                onConsole?.Invoke($"{name}: Trigger");
                owner.Entity?.RaiseEvent(name);
            }
            catch (Exception ex)
            {
                onException?.Invoke($"{name}: Trigger", ex);
            }
        }

        /// <summary>
        /// Takes the event off the owner and the host
        /// </summary>
        public static void Remove(ICPLLCOwner owner, string name)
        {
            owner.Events.Remove(name);
            owner.Entity?.RemoveEvent(name);
        }
    }
}
