// Stand-in for Caliburn.Micro 1.x: IEventAggregator / EventAggregator and IHandle<T>. Subscribers are held
// weakly and receive every published message whose type they handle. Works without WPF.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Caliburn.Micro
{
    /// <summary>Marks a subscriber.</summary>
    public interface IHandle { }

    /// <summary>A subscriber of messages of type TMessage.</summary>
    public interface IHandle<TMessage> : IHandle
    {
        void Handle(TMessage message);
    }

    /// <summary>Passes messages from publishers to subscribers.</summary>
    public interface IEventAggregator
    {
        Action<System.Action> PublicationThreadMarshaller { get; set; }
        void Subscribe(object instance);
        void Unsubscribe(object instance);
        void Publish(object message);
        void Publish(object message, Action<System.Action> marshal);
    }

    /// <summary>Passes messages to weakly held subscribers, on the UI thread by default.</summary>
    public class EventAggregator : IEventAggregator
    {
        public static Action<System.Action> DefaultPublicationThreadMarshaller = action => Execute.OnUIThread(action);

        private readonly List<Handler> handlers = new List<Handler>();

        public EventAggregator()
        {
            PublicationThreadMarshaller = DefaultPublicationThreadMarshaller;
        }

        public Action<System.Action> PublicationThreadMarshaller { get; set; }

        public virtual void Subscribe(object instance)
        {
            lock (handlers)
            {
                if (handlers.Any(x => x.Matches(instance)))
                    return;
                handlers.Add(new Handler(instance));
            }
        }

        public virtual void Unsubscribe(object instance)
        {
            lock (handlers)
            {
                handlers.RemoveAll(x => x.Matches(instance));
            }
        }

        public virtual void Publish(object message)
        {
            Publish(message, PublicationThreadMarshaller);
        }

        public virtual void Publish(object message, Action<System.Action> marshal)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            Handler[] toNotify;
            lock (handlers)
                toNotify = handlers.ToArray();

            marshal(() =>
            {
                var messageType = message.GetType();
                var dead = toNotify.Where(handler => !handler.Handle(messageType, message)).ToList();
                if (dead.Count > 0)
                {
                    lock (handlers)
                        dead.ForEach(x => handlers.Remove(x));
                }
            });
        }

        private class Handler
        {
            private readonly WeakReference reference;
            private readonly Dictionary<Type, MethodInfo> supportedHandlers = new Dictionary<Type, MethodInfo>();

            public Handler(object handler)
            {
                reference = new WeakReference(handler);
                foreach (var @interface in handler.GetType().GetInterfaces()
                    .Where(x => x.IsGenericType && x.GetGenericTypeDefinition() == typeof(IHandle<>)))
                {
                    var type = @interface.GetGenericArguments()[0];
                    supportedHandlers[type] = @interface.GetMethod("Handle");
                }
            }

            public bool Matches(object instance) => reference.Target == instance;

            /// <summary>Delivers the message; false when the subscriber is gone.</summary>
            public bool Handle(Type messageType, object message)
            {
                var target = reference.Target;
                if (target == null)
                    return false;
                foreach (var pair in supportedHandlers)
                {
                    if (pair.Key.IsAssignableFrom(messageType))
                        pair.Value.Invoke(target, new[] { message });
                }
                return true;
            }
        }
    }
}
