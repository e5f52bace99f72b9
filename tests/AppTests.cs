using System;
using System.Reflection;
using System.Threading;
using System.Windows.Input;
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

        [Fact]
        public void SaveTypePicksTheSaveCommand()
        {
            MethodInfo pick = typeof(SingleInstance).Assembly.GetType("JFNOEAKIIGLOJHBNFEKIIPMMOJJHFEOBBLPO.CMCLPAOIEGBPMGBKEFFOIIJEIMJLECBDPFGI")
                .GetMethod("GetSaveCommand", BindingFlags.NonPublic | BindingFlags.Static);
            ICommand save = new Command(), saveAs = new Command(), saveChecked = new Command(), saveAll = new Command();
            Assert.Same(save, pick.Invoke(null, new object[] { 0, save, saveAs, saveChecked, saveAll }));
            Assert.Same(saveAs, pick.Invoke(null, new object[] { 1, save, saveAs, saveChecked, saveAll }));
            Assert.Same(saveChecked, pick.Invoke(null, new object[] { 2, save, saveAs, saveChecked, saveAll }));
            Assert.Same(saveAll, pick.Invoke(null, new object[] { 3, save, saveAs, saveChecked, saveAll }));
        }

        private class Command : ICommand
        {
            public event EventHandler CanExecuteChanged { add { } remove { } }
            public bool CanExecute(object parameter) { return true; }
            public void Execute(object parameter) { }
        }
    }
}
