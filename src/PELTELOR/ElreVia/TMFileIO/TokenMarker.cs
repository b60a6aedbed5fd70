/*
 * Splits one editor line into tokens for highlighting and gives neutral defaults for every other
 * editor hook. MarkTokens keeps no state between lines, so each line is tokenized alone and an
 * unclosed brace never carries over to the next line.
 */
namespace PELTELOR.ElreVia.TMFileIO
{
 using System;
 using System.Drawing;
 using System.Windows.Forms;
 
 using PELTELOR.ElreVia;
 using PELTELOR.ElreVia.Controls.Controls;
 
 internal class TokenMarker : ITokenMarker
 {
  public object MarkTokens(object prevContext, object currentContext, ITokenHandler tokenHandler, int nLine, string stLine, Graphics graphics, out bool bNextLineRequested)
  {
   for (int i = 0; i < stLine.Length; ++i)
   {
    // Tab
    if (stLine[i] == '\t')
    {
      // Tabs are tested before the general whitespace check because char.IsWhiteSpace is also true
      // for a tab, which would otherwise be reported as WHITESPACE.
      tokenHandler.HandleToken(Token.TAB, i, 1, graphics, null);
      continue;
    }
    
    if (char.IsWhiteSpace(stLine, i))
    {
      tokenHandler.HandleToken(Token.WHITESPACE, i, 1, graphics, null);
      continue;
    }
      
    if (stLine[i] == '{') 
    {
      if (i+1 < stLine.Length && stLine[i+1] == '{') 
      {
        // {{ - quoted
        tokenHandler.HandleToken(Token.TEXT, i, 2, graphics, null);
        // Skips the second brace so "{{" is one literal TEXT token and does not open a STRING.
        ++i;
        continue;
      }
      else
      {
        int nLength;
        // The STRING runs to the next closing brace, or to the end of the line if there is none.
        // For "a{bc}d", i=1 and nEnd=4, so nLength=4 covers "{bc}".
        int nEnd = stLine.IndexOf('}', i + 1);
        if (nEnd < 0)
          nLength = stLine.Length - i;
        else
          nLength = nEnd - i + 1;
        tokenHandler.HandleToken(Token.STRING, i, nLength, graphics, null);
        // Moves i onto the token's last character, so the loop's ++i resumes just after it.
        i = i + nLength - 1;
      }
    }
    else
    {
      tokenHandler.HandleToken(Token.DEFAULT, i, 1, graphics, null);
    }
   }
   // Every line, even an empty one, ends with a zero-length END token at its length.
   tokenHandler.HandleToken(Token.END, stLine.Length, 0, graphics, null);

   bNextLineRequested = false;
   return null;
  }

  public string NoWordSep
  {
   get { return string.Empty; }
  }

  public string WordBreakChars
  {
   get { return string.Empty; }
  }

  public int GetIndentForLine(SynEdControl control, int nLine)
  {
   return 0;
  }

  public void FindMatchingBracket(SynEdControl control, int nLine, int nLineOffset, bool bCancelIfTooSlow, out int nBracketOffset, out int nBracketLength)
  {
   // A value of -1 reports that no matching bracket was found.
   nBracketOffset = -1;
   nBracketLength = -1;
  }

  public string AutoIndent(SynEdControl control, int nLine)
  {
    return null;
  }

  public bool AfterUserInput(SynEdControl control, char ch)
  {
    return false;
  }

  public bool BeforeUserInput(SynEdControl control, char ch)
  {
    return false;
  }

  public bool ReplaceIntelliSenseToken(SynEdControl control, Token token)
  {
   return true;
  }

  public bool AfterKeyDown(SynEdControl syned, KeyEventArgs e)
  {
   return false;
  }

  public Token FindPreSelectionToken(SynEdControl syned, int nPosition, out int nLineToken)
  {
   nLineToken = 0;
   return null;
  }

  public bool OpenIntellisenseOnUserInput(SynEdControl syned)
  {
   return false;
  }

  public bool QueryContinueQuickTip(SynEdControl syned, int position, ref QuickTipData quickTipData, ref int quickTipPosition)
  {
   return false;
  }

  public void QueryStartQuickTip(SynEdControl syned, int position)
  {
  }
 }
}
