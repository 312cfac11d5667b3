/*
 * Wraps one static Prism event aggregator so any code can publish, subscribe to or unsubscribe
 * from an event knowing only its type. EventAggregator must be assigned before use. While it is
 * null, every helper here silently does nothing, so earlier subscriptions are lost rather than
 * queued. Subscriptions made here are delivered on the UI thread.
 */
namespace Insurer.Analytics.Infrastructure.Events {
  /// <summary>
  /// Event whose payload is a UserDto; publish it with SendEvent&lt;UserLoadedEvent, UserDto&gt;.
  /// </summary>
  public class UserLoadedEvent : Microsoft.Practices.Prism.Events.CompositePresentationEvent<Insurer.Analytics.ServiceReferences.MembershipService.UserDto>{ }
  
  public class CommonEvents {
    private static Microsoft.Practices.Prism.Events.IEventAggregator _eventAggregator;

    public static Microsoft.Practices.Prism.Events.IEventAggregator EventAggregator {
      get { return _eventAggregator; }
      set { _eventAggregator = value; }
    }

    /// <summary>
    /// Finds the event instance by its type through the aggregator and publishes the payload to
    /// every current subscriber.
    /// </summary>
    public static void SendEvent<T, TP>(TP payload) where T : Microsoft.Practices.Prism.Events.CompositePresentationEvent<TP>, new() {
      if (EventAggregator != null) {
        T evt = EventAggregator.GetEvent<T>();
        evt.Publish(payload);
      }
    }

    /// <summary>
    /// For string-payload events used as plain signals: subscribers receive string.Empty, never
    /// null.
    /// </summary>
    public static void SendEvent<T>() where T : Microsoft.Practices.Prism.Events.CompositePresentationEvent<string>, new() {
      if (EventAggregator != null) {
        T evt = EventAggregator.GetEvent<T>();
        evt.Publish(string.Empty);
      }
    }

    public static void Subscribe<T>(System.Action<string> action) where T : Microsoft.Practices.Prism.Events.CompositePresentationEvent<string>, new() {
      if (EventAggregator != null) {
        T evt = EventAggregator.GetEvent<T>();
        evt.Subscribe(action, Microsoft.Practices.Prism.Events.ThreadOption.UIThread);
      }
    }

    public static void Subscribe<T, TP>(System.Action<TP> action) where T : Microsoft.Practices.Prism.Events.CompositePresentationEvent<TP>, new() {
      if (EventAggregator != null) {
        T evt = EventAggregator.GetEvent<T>();
        evt.Subscribe(action, Microsoft.Practices.Prism.Events.ThreadOption.UIThread);
      }
    }

    /// <summary>
    /// Removal matches by delegate, so pass the same action that was subscribed; any other action
    /// removes nothing.
    /// </summary>
    public static void UnSubscribe<T>(System.Action<string> action) where T : Microsoft.Practices.Prism.Events.CompositePresentationEvent<string>, new() {
      if (EventAggregator != null) {
        T evt = EventAggregator.GetEvent<T>();
        evt.Unsubscribe(action);
      }
    }

    public static void UnSubscribe<T, TP>(System.Action<TP> action) where T : Microsoft.Practices.Prism.Events.CompositePresentationEvent<TP>, new() {
      if (EventAggregator != null) {
        T evt = EventAggregator.GetEvent<T>();
        evt.Unsubscribe(action);
      }
    }
  }
}
