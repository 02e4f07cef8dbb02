/// <summary>
/// A listener of GlobalEventNotify. It gets the id the event was sent under and the sender's
/// payload, which is null for events that only say that something changed.
/// </summary>
public delegate void GlobalEventHandler(int eventId, object data);
