using System;
using System.Collections.Generic;
using System.Linq;
using Ralbevel.Commandline;
using CommandLineParsing;

namespace CommandlineParsing
{
	internal class CommandlineParser
	{
		private readonly char _separator;
		private readonly string _commandline;

		public CommandlineParser(string commandline, char separator = '=')
		{
			_separator = separator;
			// Trimming means leading and trailing whitespace never becomes tokens; a null
			// commandline throws here.
			_commandline = commandline.Trim();
		}

		/// <summary>
		/// Reads one character ahead so each token knows its neighbours; an empty commandline
		/// yields nothing, and a single character yields one token with no neighbours.
		/// </summary>
		private IEnumerable<CommandLineChar> Tokenize()
		{
			CharEnumerator enumerator = _commandline.GetEnumerator();
			if (!enumerator.MoveNext())
			{
				yield break;
			}
			CommandLineChar previous = null;
			char current = enumerator.Current;
			while (enumerator.MoveNext())
			{
				CommandLineChar next = new CommandLineChar(enumerator.Current, _separator, null);
				// The next link is a separate, unlinked object holding the same character, not the
				// token yielded on the following pass.
				CommandLineChar token = new CommandLineChar(current, _separator, null);
				token.SetPrevious(previous);
				token.SetNext(next);
				yield return token;
				previous = token;
				current = next.Value;
			}
			CommandLineChar last = new CommandLineChar(current, _separator, null);
			last.SetPrevious(previous);
			last.SetNext(null);
			yield return last;
		}

		public IEnumerable<Parameter> GetParameters()
		{
			List<CommandLineChar> list = new List<CommandLineChar>();
			int index = 0;
			foreach (CommandLineChar current in Tokenize())
			{
				// Unpaired quotes and separators are left out of the parameter text.
				if (!current.IsUnpairedQuote() && !current.IsSeparator())
				{
					list.Add(current);
				}
				// Index counts only emitted parameters, and the empty-list check keeps runs of
				// separators from producing empty parameters or gaps.
				if (current.IsFirstSeparator() && list.Any<CommandLineChar>())
				{
					yield return new Parameter(list, index);
					list = new List<CommandLineChar>();
					index += 1;
				}
			}
			// Characters after the last separator form a final parameter.
			if (list.Any<CommandLineChar>())
			{
				yield return new Parameter(list, index);
			}
		}
	}
}
