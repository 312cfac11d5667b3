// Stand-in for the composite application library's event aggregator: events looked up by type,
// delivered to their subscribers on the thread each subscriber asked for.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Microsoft.Practices.Prism.Events
{
    public interface IEventAggregator
    {
        /// <summary>
        /// The one instance of the event type this aggregator holds, made on first request.
        /// </summary>
        TEventType GetEvent<TEventType>() where TEventType : class, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, object> _events = new Dictionary<Type, object>();

        public TEventType GetEvent<TEventType>() where TEventType : class, new()
        {
            lock (_events)
            {
                object evt;
                if (!_events.TryGetValue(typeof(TEventType), out evt))
                {
                    evt = new TEventType();
                    _events.Add(typeof(TEventType), evt);
                }
                return (TEventType)evt;
            }
        }
    }

    public enum ThreadOption
    {
        /// <summary>
        /// The subscriber is called on the publishing thread.
        /// </summary>
        PublisherThread,

        /// <summary>
        /// The subscriber is called through the synchronization context of the thread that
        /// subscribed (the UI thread's dispatcher), or at once where that thread had none.
        /// </summary>
        UIThread
    }

    public class CompositePresentationEvent<TPayload>
    {
        private readonly List<KeyValuePair<Action<TPayload>, SynchronizationContext>> _subscribers = new List<KeyValuePair<Action<TPayload>, SynchronizationContext>>();

        public void Subscribe(Action<TPayload> action, ThreadOption threadOption)
        {
            SynchronizationContext context = threadOption == ThreadOption.UIThread ? SynchronizationContext.Current : null;
            lock (_subscribers)
            {
                _subscribers.Add(new KeyValuePair<Action<TPayload>, SynchronizationContext>(action, context));
            }
        }

        /// <summary>
        /// Removes the subscription made with an equal delegate.
        /// </summary>
        public void Unsubscribe(Action<TPayload> subscriber)
        {
            lock (_subscribers)
            {
                int index = _subscribers.FindIndex(s => s.Key == subscriber);
                if (index >= 0)
                    _subscribers.RemoveAt(index);
            }
        }

        public void Publish(TPayload payload)
        {
            KeyValuePair<Action<TPayload>, SynchronizationContext>[] subscribers;
            lock (_subscribers)
            {
                subscribers = _subscribers.ToArray();
            }
            foreach (var subscriber in subscribers)
            {
                Action<TPayload> action = subscriber.Key;
                if (subscriber.Value != null)
                    subscriber.Value.Post(state => action(payload), null);
                else
                    action(payload);
            }
        }
    }
}
