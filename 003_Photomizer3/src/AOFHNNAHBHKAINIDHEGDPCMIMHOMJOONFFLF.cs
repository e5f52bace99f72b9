using System;

namespace IP2Views
{
    internal delegate void ClosedEventHandler(Object sender);

    internal interface ICloseable {
        event ClosedEventHandler Closed;
        void Close();
    }
}
