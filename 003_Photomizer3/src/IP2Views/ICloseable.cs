/*
 * Declares a close request event that passes its sender, alongside a Close method.
 */
using System;

namespace IP2Views
{
    internal delegate void CloseHandler(Object sender);

    internal interface ICloseable {
        event CloseHandler RequestClose;
        void Close();
    }
}
