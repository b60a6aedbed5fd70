// Stand-in for the maker's syntax editor control (SynEdControl) and its token types; not the real control.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PELTELOR.ElreVia.Controls.Controls
{
	/// <summary>
	/// A kind of span that a token marker reports.
	/// </summary>
	public sealed class Token
	{
		public static readonly Token TAB = new Token("TAB");
		public static readonly Token WHITESPACE = new Token("WHITESPACE");
		public static readonly Token TEXT = new Token("TEXT");
		public static readonly Token STRING = new Token("STRING");
		public static readonly Token DEFAULT = new Token("DEFAULT");
		public static readonly Token END = new Token("END");

		private readonly string _stName;

		private Token(string stName)
		{
			_stName = stName;
		}

		public override string ToString()
		{
			return _stName;
		}
	}

	public class QuickTipData
	{
	}

	public interface ITokenHandler
	{
		void HandleToken(Token token, int nOffset, int nLength, Graphics graphics, object data);
	}

	/// <summary>
	/// Splits each line of a SynEdControl into tokens and answers the editor's questions on input.
	/// </summary>
	public interface ITokenMarker
	{
		object MarkTokens(object prevContext, object currentContext, ITokenHandler tokenHandler, int nLine, string stLine, Graphics graphics, out bool bNextLineRequested);

		string NoWordSep { get; }

		string WordBreakChars { get; }

		int GetIndentForLine(SynEdControl control, int nLine);

		void FindMatchingBracket(SynEdControl control, int nLine, int nLineOffset, bool bCancelIfTooSlow, out int nBracketOffset, out int nBracketLength);

		string AutoIndent(SynEdControl control, int nLine);

		bool AfterUserInput(SynEdControl control, char ch);

		bool BeforeUserInput(SynEdControl control, char ch);

		bool ReplaceIntelliSenseToken(SynEdControl control, Token token);

		bool AfterKeyDown(SynEdControl syned, KeyEventArgs e);

		Token FindPreSelectionToken(SynEdControl syned, int nPosition, out int nLineToken);

		bool OpenIntellisenseOnUserInput(SynEdControl syned);

		bool QueryContinueQuickTip(SynEdControl syned, int position, ref QuickTipData quickTipData, ref int quickTipPosition);

		void QueryStartQuickTip(SynEdControl syned, int position);
	}

	/// <summary>
	/// A text editor that has its token marker mark each line whenever the text changes, and shows
	/// the STRING spans in their own colour.
	/// </summary>
	public class SynEdControl : RichTextBox
	{
		private static readonly Color STRING_COLOR = Color.Blue;

		private ITokenMarker _tokenMarker;
		private bool _bMarking;

		public SynEdControl()
		{
			AcceptsTab = true;
			WordWrap = false;
		}

		public ITokenMarker TokenMarker
		{
			get { return _tokenMarker; }
			set
			{
				_tokenMarker = value;
				MarkLines();
			}
		}

		/// <summary>
		/// Colours set before the window exists are not kept, so the lines are marked again.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			MarkLines();
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			MarkLines();
		}

		private void MarkLines()
		{
			if (_tokenMarker == null || _bMarking)
			{
				return;
			}
			_bMarking = true;
			int nSelectionStart = SelectionStart;
			int nSelectionLength = SelectionLength;
			try
			{
				SelectAll();
				SelectionColor = ForeColor;
				string[] lines = Lines;
				object context = null;
				for (int nLine = 0; nLine < lines.Length; ++nLine)
				{
					context = _tokenMarker.MarkTokens(context, null, new StringColourer(this, GetFirstCharIndexFromLine(nLine)), nLine, lines[nLine], null, out bool bNextLineRequested);
				}
			}
			finally
			{
				Select(nSelectionStart, nSelectionLength);
				_bMarking = false;
			}
		}

		private sealed class StringColourer : ITokenHandler
		{
			private readonly SynEdControl _control;
			private readonly int _nLineStart;

			public StringColourer(SynEdControl control, int nLineStart)
			{
				_control = control;
				_nLineStart = nLineStart;
			}

			public void HandleToken(Token token, int nOffset, int nLength, Graphics graphics, object data)
			{
				if (token == Token.STRING)
				{
					_control.Select(_nLineStart + nOffset, nLength);
					_control.SelectionColor = STRING_COLOR;
				}
			}
		}
	}
}
