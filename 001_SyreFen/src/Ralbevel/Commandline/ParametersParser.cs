using System;
using System.Collections.Generic;
using System.Linq;
using CommandlineParsing;

namespace Ralbevel.Commandline
{
    /// <summary>
    /// Parameters of a command line (null: the command line of this process), e.g. /LogFile=path /LogLevel=DEBUG
    /// </summary>
    public class ParametersParser
    {
        private readonly List<Parameter> parameters;
        private readonly StringComparison comparison;

        public ParametersParser(string commandline, bool caseSensitive, char separator = '=')
        {
            parameters = new CommandlineParser(commandline ?? Environment.CommandLine, separator).GetParameters().ToList();
            comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
        }

        public bool HasKey(string key)
        {
            return GetFirstParameterOrDefault(key) != null;
        }

        public bool HasKeyAndValue(string key)
        {
            Parameter parameter = GetFirstParameterOrDefault(key);
            return parameter != null && !string.IsNullOrEmpty(parameter.Value);
        }

        public Parameter GetFirstParameterOrDefault(string key)
        {
            return parameters.FirstOrDefault(p => string.Equals(p.Key, key, comparison));
        }
    }
}
