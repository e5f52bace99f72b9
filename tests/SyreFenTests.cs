using Ralbevel.Commandline;
using Xunit;

namespace PhotoMizer3.Tests
{
    public class SyreFenTests
    {
        [Fact]
        public void TracingOptionsAreReadFromTheCommandLine()
        {
            var parser = new ParametersParser("PhotoMizer3.exe /LogFile=\"C:\\My Logs\\p3.log\" /loglevel=DEBUG /Broken=", false, '=');

            Assert.True(parser.HasKeyAndValue("/LogFile"));
            Assert.Equal("C:\\My Logs\\p3.log", parser.GetFirstParameterOrDefault("/LogFile").Value);
            Assert.Equal("DEBUG", parser.GetFirstParameterOrDefault("/LogLevel").Value);
            Assert.True(parser.HasKey("/Broken"));
            Assert.False(parser.HasKeyAndValue("/Broken"));
            Assert.False(parser.HasKey("/Missing"));
        }
    }
}
