using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Threading;

namespace PhotoMizer3
{
    /// <summary>
    /// Keeps one instance of the program: the first start owns a named mutex and listens on a named pipe,
    /// a later start passes its command-line arguments to it through that pipe.
    /// </summary>
    public class SingleInstance
    {
        private readonly Guid identifier;
        private readonly Mutex mutex;
        private readonly bool ownsMutex;

        public event EventHandler<ArgumentsReceivedEventArgs> ArgumentsReceived;

        public SingleInstance(Guid identifier)
        {
            this.identifier = identifier;
            this.mutex = new Mutex(true, identifier.ToString(), out this.ownsMutex);
        }

        public bool IsFirstInstance
        {
            get { return this.ownsMutex; }
        }

        public bool PassArgumentsToFirstInstance(string[] arguments)
        {
            try
            {
                using (NamedPipeClientStream client = new NamedPipeClientStream(this.identifier.ToString()))
                {
                    client.Connect(200);
                    using (StreamWriter writer = new StreamWriter(client))
                    {
                        foreach (string argument in arguments)
                        {
                            writer.WriteLine(argument);
                        }
                    }
                }
                return true;
            }
            catch (TimeoutException)
            {
            }
            catch (IOException)
            {
            }
            return false;
        }

        public void ListenForArgumentsFromSuccessiveInstances()
        {
            if (!this.IsFirstInstance)
            {
                throw new InvalidOperationException("This is not the first instance.");
            }
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.ListenForArguments));
        }

        private void ListenForArguments(object state)
        {
            while (true)
            {
                try
                {
                    using (NamedPipeServerStream server = new NamedPipeServerStream(this.identifier.ToString()))
                    using (StreamReader reader = new StreamReader(server))
                    {
                        server.WaitForConnection();
                        List<string> arguments = new List<string>();
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            arguments.Add(line);
                        }
                        EventHandler<ArgumentsReceivedEventArgs> handler = this.ArgumentsReceived;
                        if (handler != null)
                        {
                            handler(this, new ArgumentsReceivedEventArgs { Args = arguments.ToArray() });
                        }
                    }
                }
                catch (IOException)
                {
                }
            }
        }
    }

    public class ArgumentsReceivedEventArgs : EventArgs
    {
        public string[] Args { get; set; }
    }
}
