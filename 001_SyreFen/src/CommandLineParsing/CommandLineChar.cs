/*
 * Represents one command-line character as a node in a doubly linked list, so each character can
 * classify itself by looking at its neighbours. Quote state is computed lazily and chained back
 * through earlier nodes, so the links must be wired before any classification is asked for.
 * Separator, literal and assignment checks build on that quote state and on escaped-quote
 * detection, where two adjacent quotes yield one literal quote.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace CommandLineParsing
{
	internal class CommandLineChar
	{
		private readonly char _assignmentChar;

		private readonly char[] _prefixChars;

		private CommandLineChar _previous;

		private CommandLineChar _next;

		private readonly Lazy<bool> _isInQuotes;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CommandLineChar(char value, char assignmentChar = '=', char[] prefixChars = null)
		{
			// With no prefix set given, '/' and '-' both count as option prefixes.
			this._prefixChars = ((prefixChars != null) ? prefixChars : new char[]
			{
				'/',
				'-'
			});
			this._assignmentChar = assignmentChar;
			this.Value = value;
			// The first evaluation is cached, so setting previous or next links afterwards does
			// not change an answer already computed.
			this._isInQuotes = new Lazy<bool>(new Func<bool>(this.ComputeIsInQuotes));
		}

		public char Value { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public CommandLineChar GetPrevious()
		{
			return this._previous;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetPrevious(CommandLineChar previous)
		{
			this._previous = previous;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public CommandLineChar GetNext()
		{
			return this._next;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetNext(CommandLineChar next)
		{
			this._next = next;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		private bool IsInQuotes()
		{
			return this._isInQuotes.Value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool ComputeIsInQuotes()
		{
			// A leading quote opens a quoted span, and any other leading character is outside
			// quotes.
			if (this.GetPrevious() == null)
			{
				return this.Value == '"';
			}
			if (this.Value == '"')
			{
				// Example: in "a""b" the quote after 'a' starts an escaped pair and the next one
				// ends it, so both keep the in-quotes state, while the closing quote after 'b'
				// toggles it off.
				if (this.IsEscapedQuoteStart())
				{
					return this.GetPrevious().IsInQuotes();
				}
				if (this.IsEscapedQuoteEnd())
				{
					return this.GetPrevious().IsInQuotes();
				}
				return !this.GetPrevious().IsInQuotes();
			}
			return this.GetPrevious().IsInQuotes();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public bool IsUnpairedQuote()
		{
			// The first quote of an escaped pair also returns true here; only the second one
			// returns false.
			return this.Value == '"' && (this.GetPrevious() == null || !this.GetPrevious().IsEscapedQuoteStart());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		private bool IsEscapedQuoteStart()
		{
			// The check on the previous node stops the second quote of a pair from starting
			// another pair.
			return this.GetPrevious() != null && this.GetNext() != null && this.Value == '"' && this.GetNext().Value == '"' && !this.GetPrevious().IsEscapedQuoteStart();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		private bool IsEscapedQuoteEnd()
		{
			return this.GetPrevious() != null && this.Value == '"' && this.GetPrevious().IsEscapedQuoteStart();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public bool IsLiteral()
		{
			// Of an escaped pair, only the second quote is kept as a literal character.
			return !this.IsEscapedQuoteStart() && !this.IsSeparator() && !this.IsUnpairedQuote();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public bool IsSeparator()
		{
			return this.Value == ' ' && !this.IsInQuotes();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public bool IsFirstSeparator()
		{
			// This is true only for the first space in a run of separators.
			return this.IsSeparator() && !this.GetPrevious().IsSeparator();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public bool IsPrefix()
		{
			// Prefix characters are matched regardless of quote state.
			return this._prefixChars.Any(new Func<char, bool>(this.MatchesValue));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public bool IsAssignment()
		{
			return this.Value == this._assignmentChar && !this.IsInQuotes();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return this.Value.ToString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool MatchesValue(char c)
		{
			return c == this.Value;
		}
	}
}
