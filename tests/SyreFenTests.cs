using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using DaltaTra;
using Ralbevel.Commandline;
using Ralbevel.Registration.RegSys4;
using Xunit;

namespace PhotoMizer3.Tests
{
    public class SyreFenTests
    {
        [Fact]
        public void TracingOptionsAreReadFromTheCommandLine()
        {
            var parser = new ParametersParser("\"C:\\Program Files\\Photomizer 3\\PhotoMizer3.exe\" /LogFile=\"C:\\My Logs\\p3.log\" /loglevel=DEBUG /Broken=", false, '=');

            Assert.True(parser.HasKeyAndValue("/LogFile"));
            Assert.Equal("C:\\My Logs\\p3.log", parser.GetFirstParameterOrDefault("/LogFile").Value);
            Assert.Equal("DEBUG", parser.GetFirstParameterOrDefault("/LogLevel").Value);
            Assert.True(parser.HasKey("/Broken"));
            Assert.False(parser.HasKeyAndValue("/Broken"));
            Assert.False(parser.HasKey("/Missing"));
        }

        // The licence component's answers, as RegSys4 receives them through IEMRegSys3
        public class Answers : DispatchProxy
        {
            public static double State, Feature, EndDate, RemainingDays;

            protected override object Invoke(MethodInfo method, object[] args)
            {
                switch (method.Name)
                {
                    case "GetApplicationState": return State;
                    case "IsFeatureAvailable": return Feature;
                    case "GetLicenseEndDate": return EndDate;
                    case "GetRemainingRuntimeDays": return RemainingDays;
                }
                throw new NotSupportedException(method.Name);
            }
        }

        private static RegSys4 RegSys4OnAnswers()
        {
            RegSys4 regSys = (RegSys4)RuntimeHelpers.GetUninitializedObject(typeof(RegSys4));
            typeof(RegSys4).GetField("mClassFactory", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(regSys, DispatchProxy.Create<IEMRegSys3, Answers>());
            return regSys;
        }

        private static double Today(int payload)
        {
            return DateTime.Now.Month * 1e6 + payload * 100 + DateTime.Now.Day;
        }

        [Fact]
        public void LicenceStateAndFeaturesCountOnlyWhenDatedToday()
        {
            RegSys4 regSys = RegSys4OnAnswers();
            Answers.State = Today(9);
            Answers.Feature = Today(1);
            Assert.Equal(RegSys4.ApplicationState.FULL, regSys.GetApplicationState());
            Assert.True(regSys.IsFeatureAvailable("Resize"));

            DateTime otherDay = DateTime.Now.AddDays(1);
            Answers.State = otherDay.Month * 1e6 + 900 + otherDay.Day;
            Answers.Feature = otherDay.Month * 1e6 + 100 + otherDay.Day;
            Assert.Equal(RegSys4.ApplicationState.UNREGISTERED, regSys.GetApplicationState());
            Assert.False(regSys.IsFeatureAvailable("Resize"));
            Answers.Feature = Today(0);
            Assert.False(regSys.IsFeatureAvailable("Resize"));
        }

        [Fact]
        public void LicenceDatesAndUnlimitedValues()
        {
            RegSys4 regSys = RegSys4OnAnswers();
            DateTime now = DateTime.Now;
            Answers.EndDate = 27e8 + now.Month * 1e6 + 15e4 + 3 * 100 + now.Day;
            Assert.Equal(new DateTime(2027, 3, 15), regSys.GetLicenseEndDate());
            Answers.EndDate = 1e8 + now.Month * 1e6 + 66e4 + 14 * 100 + now.Day;
            Assert.Null(regSys.GetLicenseEndDate());

            Answers.RemainingDays = Today(30);
            Assert.Equal(30, regSys.GetRemainingRuntimeDays());
            Answers.RemainingDays = 4e12;
            Assert.Null(regSys.GetRemainingRuntimeDays());
        }
    }
}
