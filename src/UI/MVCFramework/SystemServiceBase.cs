using System;
using UniRx;

namespace UI.MVCFramework
{
    /// <summary>
    /// Base of models and controllers. Events that views Publish reach OnEvent&lt;T&gt;() of every
    /// subscriber whose T matches the event's type.
    /// </summary>
    public abstract class SystemServiceBase
    {
        private static readonly Subject<object> events = new Subject<object>();

        public CompositeDisposable Disposer { get; } = new CompositeDisposable();

        public IObservable<T> OnEvent<T>()
        {
            return new EventStream<T>();
        }

        public static void Publish(object evt)
        {
            events.OnNext(evt);
        }

        private sealed class EventStream<T> : IObservable<T>
        {
            public IDisposable Subscribe(IObserver<T> observer)
            {
                return events.Subscribe(evt =>
                {
                    if (evt is T)
                    {
                        observer.OnNext((T)evt);
                    }
                });
            }
        }
    }
}
