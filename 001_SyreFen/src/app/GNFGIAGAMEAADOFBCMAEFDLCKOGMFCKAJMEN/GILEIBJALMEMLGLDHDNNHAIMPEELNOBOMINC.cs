using System;
using System.Collections.Generic;
using System.Linq;
using Ralbevel.Commandline;

namespace CommandlineParsing
{
	internal class CommandlineParser
	{
		private readonly char _separator;
		private readonly object _commandline;

		public CommandlineParser(string commandline, char separator = '=')
		{
			_separator = separator;
			_commandline = commandline.Trim();
		}

		private IEnumerable<CharToken> Tokenize()
		{
			CharEnumerator enumerator = ((string)_commandline).GetEnumerator();
			if (!enumerator.MoveNext())
			{
				yield break;
			}
			CharToken previous = null;
			char current = enumerator.Current;
			while (enumerator.MoveNext())
			{
				CharToken next = new CharToken(enumerator.Current, _separator, null);
				CharToken token = new CharToken(current, _separator, null);
				token.SetPrevious(previous);
				token.SetNext(next);
				yield return token;
				previous = token;
				current = next.Value;
			}
			CharToken last = new CharToken(current, _separator, null);
			last.SetPrevious(previous);
			last.SetNext(null);
			yield return last;
		}

		public IEnumerable<Parameter> GetParameters()
		{
			List<CharToken> list = new List<CharToken>();
			int j = 0;
			foreach (CharToken current in Tokenize())
			{
				if (!current.IsQuote() && !current.IsDelimiter())
				{
					list.Add(current);
				}
				if (current.IsEndOfParameter() && list.Any<CharToken>())
				{
					yield return new Parameter(list, j);
					list = new List<CharToken>();
					j += 1;
				}
			}
			if (list.Any<CharToken>())
			{
				yield return new Parameter(list, j);
			}
		}
	}
}
