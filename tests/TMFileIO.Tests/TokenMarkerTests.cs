/*
 * Feeds single lines to TokenMarker with a recording handler and compares the token, offset and
 * length it reports for each call.
 */
using System.Collections.Generic;
using System.Drawing;
using PELTELOR.ElreVia.Controls.Controls;
using PELTELOR.ElreVia.TMFileIO;
using Xunit;

namespace TMFileIO.Tests
{
	public class TokenMarkerTests
	{
		private sealed class Recorder : ITokenHandler
		{
			public readonly List<string> Tokens = new List<string>();

			public void HandleToken(Token token, int nOffset, int nLength, Graphics graphics, object data)
			{
				Tokens.Add(token + " " + nOffset + " " + nLength);
			}
		}

		/// <summary>
		/// In "{{x}" the doubled brace yields one TEXT token of length 2 instead of opening a
		/// STRING. An unclosed brace, as in "ab{cd", runs STRING to the end of the line.
		/// </summary>
		[Theory]
		[InlineData("a{x}b", "DEFAULT 0 1|STRING 1 3|DEFAULT 4 1|END 5 0")]
		[InlineData("{{x}", "TEXT 0 2|DEFAULT 2 1|DEFAULT 3 1|END 4 0")]
		[InlineData("ab{cd", "DEFAULT 0 1|DEFAULT 1 1|STRING 2 3|END 5 0")]
		[InlineData("\t b", "TAB 0 1|WHITESPACE 1 1|DEFAULT 2 1|END 3 0")]
		[InlineData("", "END 0 0")]
		public void MarksEachLineOnItsOwn(string stLine, string stExpected)
		{
			Recorder recorder = new Recorder();

			object context = new TokenMarker().MarkTokens(null, null, recorder, 0, stLine, null, out bool bNextLineRequested);

			Assert.Equal(stExpected, string.Join("|", recorder.Tokens));
			Assert.Null(context);
			Assert.False(bNextLineRequested);
		}
	}
}
