using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DocDrive_Windows.PubSubService;

namespace DocDrive_Windows.Service
{
    /// <summary>
    /// Hands each published event to every subscriber that implements ISubscriber of the event's type,
    /// on the publishing thread (form subscribers marshal to their UI thread themselves).
    /// A subscriber is registered for all the ISubscriber interfaces it implements; controls that
    /// have been disposed are dropped.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, List<object>> _subscribers = new Dictionary<Type, List<object>>();

        public void PublishEvent<TEventType>(TEventType eventToPublish)
        {
            List<object> subscribers;
            lock (_subscribers)
            {
                if (!_subscribers.TryGetValue(typeof(ISubscriber<TEventType>), out subscribers))
                {
                    return;
                }
                subscribers.RemoveAll(s => s is Control && ((Control)s).IsDisposed);
                subscribers = subscribers.ToList();
            }
            foreach (ISubscriber<TEventType> subscriber in subscribers)
            {
                subscriber.OnEventHandler(eventToPublish);
            }
        }

        public void SubsribeEvent(object subscriber)
        {
            var types = subscriber.GetType().GetInterfaces()
                .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ISubscriber<>));
            lock (_subscribers)
            {
                foreach (Type type in types)
                {
                    List<object> list;
                    if (!_subscribers.TryGetValue(type, out list))
                    {
                        _subscribers[type] = list = new List<object>();
                    }
                    if (!list.Contains(subscriber))
                    {
                        list.Add(subscriber);
                    }
                }
            }
        }

        public void SubsribeEvent<TEventType>(ISubscriber<TEventType> subscriber)
        {
            SubsribeEvent((object)subscriber);
        }
    }
}
