/*
 * Declares a messenger contract where recipients register actions per message type, optionally
 * keyed by a string token, and senders dispatch typed messages to them.
 */
using System;

namespace ApplicationMessaging
{
    interface IMessenger
    {
        void Send<T>(T message);
        void Send<T>(T message, string token);

        void Register<T>(Object recipient, Action<T> action);
        void Register<T>(Object recipient, string token, Action<T> action);
        void Unregister<T>(Object recipient);
        void Unregister<T>(Object recipient, string token);
    }

    interface IParameterExecutor
    {
        void ExecuteWithParameter(Object parameter);
    }
}
