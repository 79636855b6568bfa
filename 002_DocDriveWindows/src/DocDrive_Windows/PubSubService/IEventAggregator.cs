namespace DocDrive_Windows.PubSubService
{
    public interface IEventAggregator
    {
        /// <summary>
        /// Publish the specified event.
        /// </summary>
        /// <typeparam name="TEventType">The 1st type parameter.</typeparam>
        /// <param name="eventToPublish">Event to publish.</param>
        void PublishEvent<TEventType>(TEventType eventToPublish);

        /// <summary>
        /// Subsribe the specified object.
        /// </summary>
        /// <param name="subscriber">Subscriber.</param>
        void SubsribeEvent(object subscriber);
    }

    public interface ISubscriber<TEventType>
    {
        void OnEventHandler(TEventType e);
    }
}
