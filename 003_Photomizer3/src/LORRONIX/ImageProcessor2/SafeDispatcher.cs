/*
 * Runs delegates on the thread owned by a WPF Dispatcher, from any thread. If the caller is
 * already on that thread, the synchronous Invoke overloads run the delegate inline. Otherwise they
 * wrap it in a proxy object and queue it at Background priority with Dispatcher.Invoke. The proxy
 * writes the outcome into a ResultReceiver, which the caller reads once the blocking call returns,
 * rethrowing any stored error. The AsyncInvoke overloads queue with BeginInvoke and return at
 * once, and the Action form passes exceptions to an optional handler.
 */
using System;
using System.Reflection;
using System.Windows.Threading;
using System.Threading;

namespace LORRONIX.ImageProcessor2
{
	public class SafeDispatcher
	{
		Dispatcher Dispatcher;
		public SafeDispatcher(Dispatcher Dispatcher)
		{
			this.Dispatcher = Dispatcher;
		}

		private sealed class DelegateCall
		{
			public Delegate Method;
			public object[] args;
		}

		private sealed class DelegateProxy
		{
			public ResultReceiver result_receiver;
			public DelegateCall ep;

			public void Execute()
			{
				try
				{
					// DynamicInvoke wraps an exception thrown by the target in
					// TargetInvocationException, so the catch unwraps it and the waiting caller
					// sees the original exception.
					result_receiver.Result = ep.Method.DynamicInvoke(ep.args);
					result_receiver.Success = true;
				}
				catch (TargetInvocationException er)
				{
					result_receiver.Error = er.InnerException;
					result_receiver.Success = false;
				}
			}
		}

		public object Invoke(Delegate Method, object[] args)
		{
			DelegateCall exec = new DelegateCall();
			exec.Method = Method;
			exec.args = args;

            // On the dispatcher's own thread the delegate runs inline instead of being queued
            // through Dispatcher.Invoke.
            if (Thread.CurrentThread.ManagedThreadId == Dispatcher.Thread.ManagedThreadId)
            {
				try
				{
					return exec.Method.DynamicInvoke(exec.args);
				}
				catch (TargetInvocationException er)
				{
					throw er.InnerException;
				}
			}
			else
			{
				var s = new DelegateProxy();
				s.ep = exec;
				s.result_receiver = new ResultReceiver();
				Action x = new Action(s.Execute);

				// Blocks until Execute has run on the dispatcher thread, so result_receiver is
				// filled in before it is read below.
				Dispatcher.Invoke(x, System.Windows.Threading.DispatcherPriority.Background, new object[] { });

				// Success starts out false, so it is true only when Execute finished the call
				// without a caught exception.
				if (s.result_receiver.Success == false)
					throw s.result_receiver.Error;
				else
					return s.result_receiver.Result;
			}
		}

		private sealed class ActionCall
		{
			public Action Method;
		}

		private sealed class ActionProxy
		{
			public ResultReceiver result_receiver;
			public ActionCall er;

			public void Execute()
			{
				try
				{
					er.Method();
					result_receiver.Success = true;
				}
				catch (TargetInvocationException e)
				{
					result_receiver.Error = e.InnerException;
					result_receiver.Success = false;
				}
			}
		}

		public void Invoke(Action Method)
		{
			ActionCall exec = new ActionCall();
			exec.Method = Method;

            if (Thread.CurrentThread.ManagedThreadId == Dispatcher.Thread.ManagedThreadId)
            {
				try
				{
					exec.Method();
				}
	            catch (TargetInvocationException er)
				{
					throw er.InnerException;
				}
			}
			else
			{
				var o = new ActionProxy();
				o.er = exec;
				o.result_receiver = new ResultReceiver();
				Action s = new Action(o.Execute);

				Dispatcher.Invoke(s, System.Windows.Threading.DispatcherPriority.Background, new object[] { });

				if (o.result_receiver.Success == false)
					throw o.result_receiver.Error;
			}
		}

		public delegate void ErrorHandler(Exception Error);

		private sealed class AsyncCall
		{
			public Action Method;
			public ErrorHandler handler;

			public void Execute()
			{
				try
				{
					Method();
				}
				catch (Exception e)
				{
					// With no handler the exception is rethrown on the dispatcher thread; with a
					// handler it is passed to the handler there and not rethrown.
					if (handler == null)
						throw;
					handler(e);
				}
			}
		}

		public void AsyncInvoke(Action Method, ErrorHandler handler = null)
		{
			AsyncCall exec = new AsyncCall();

			exec.Method = Method;
			exec.handler = handler;

			Action s = new Action(exec.Execute);

			Dispatcher.BeginInvoke(s, System.Windows.Threading.DispatcherPriority.Background, new object[] { });
		}

		public void AsyncInvoke(Delegate Method, object[] args)
		{
			// A null args becomes an empty array, so a parameterless delegate can be passed with
			// null.
			Dispatcher.BeginInvoke(Method, System.Windows.Threading.DispatcherPriority.Background, args ?? new object[] { });
		}

        /// <summary>
        /// Shared between the calling thread and the dispatcher thread: a proxy's Execute writes
        /// it, and the caller reads it after Dispatcher.Invoke returns.
        /// </summary>
        private class ResultReceiver
        {
            public bool Success;
            public object Result;
            public Exception Error;
        }
    }
}
