using System;
using System.Diagnostics;
using System.IO;

namespace Ralbevel.TraceListener
{
    /// <summary>
    /// Trace listener writing each line with its date and time
    /// </summary>
    public class TextWriterTraceListenerWithTime : TextWriterTraceListener
    {
        public TextWriterTraceListenerWithTime(Stream stream)
            : base(stream)
        {
        }

        public override void WriteLine(string message)
        {
            base.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + message);
        }
    }
}
