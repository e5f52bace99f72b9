using System;
using System.Threading;
using PhotoMizer3;
using Xunit;

namespace PhotoMizer3.Tests
{
    public class AppTests
    {
        [Fact]
        public void SecondInstancePassesItsArgumentsToTheFirst()
        {
            Guid id = Guid.NewGuid();
            SingleInstance first = new SingleInstance(id);
            SingleInstance second = new SingleInstance(id);
            Assert.True(first.IsFirstInstance);
            Assert.False(second.IsFirstInstance);

            string[] received = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            first.ArgumentsReceived += (s, e) => { received = e.Args; done.Set(); };
            first.ListenForArgumentsFromSuccessiveInstances();

            Assert.True(second.PassArgumentsToFirstInstance(new[] { "/photos/a b.jpg", "/photos/c.png" }));
            Assert.True(done.Wait(5000));
            Assert.Equal(new[] { "/photos/a b.jpg", "/photos/c.png" }, received);
        }

        [Fact]
        public void PassingArgumentsWithNoFirstInstanceListeningFails()
        {
            Assert.False(new SingleInstance(Guid.NewGuid()).PassArgumentsToFirstInstance(new[] { "a.jpg" }));
        }
    }
}
