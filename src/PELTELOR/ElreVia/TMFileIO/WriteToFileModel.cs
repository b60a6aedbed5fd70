using System;
using System.Text;
using PELTELOR.ElreVia.TestManager;
using PELTELOR.ElreVia.TestManager.Storage;
using PELTELOR.ElreVia.TestManager.Execution;
using PELTELOR.ElreVia.TestManager.Editor;

using PELTELOR.ElreVia;
using PELTELOR.ElreVia.Core;

namespace PELTELOR.ElreVia.TMFileIO
{
  #region Data

  #region File model

  /// <summary>
  /// The dynamic data of the FileIO command that writes text into a file
  /// </summary>
  internal class WriteToFileModel
  {
    #region Internal constants

    /// <summary>
    /// ConfigEntry with FileMode
    /// </summary>
    internal const string CFG_WRITE_MODE = "WriteMode";
    /// <summary>
    /// ConfigEntry with FilePath
    /// </summary>
    internal const string CFG_FILE_PATH = "FilePath";
    /// <summary>
    /// ConfigEntry with Text
    /// </summary>
    internal const string CFG_TEXT = "Text";
    /// <summary>
    /// ConfigEntry with EncodingName
    /// </summary>
    internal const string CFG_ENCODING = "Encoding";
    /// <summary>
    /// ConfigEntry with LineBreak
    /// </summary>
    internal const string CFG_LINEBREAK = "LineBreak";

    #endregion

    #region Private data

    /// <summary>
    /// the write mode of the file
    /// </summary>
    private FileWriteMode _fileMode;
    /// <summary>
    /// the write mode of the file as string
    /// </summary>
    private string _stFileMode;
    /// <summary>
    /// the path of the file
    /// </summary>
    private string _stFilePath;
    /// <summary>
    /// the text to store in the file
    /// </summary>
    private string _stText;
    /// <summary>
    /// the encoding to use
    /// </summary>
    private string _stEncoding;
    /// <summary>
    /// how to break the line
    /// </summary>
    private string _stLineBreak;

    #endregion

    /// <summary>
    /// Liest den Wrapper in die Attribute des Models
    /// </summary>
    /// <param name="data"></param>
    internal void Load(ITestDataAccess data)
    {
      // A missing write mode defaults to Append, so older test cases without this entry keep
      // appending rather than overwriting.
      _stFileMode = data.ReadString(CFG_WRITE_MODE, FileWriteMode.Append.ToString());
      // The parsed mode is cached next to the raw string; an unknown string becomes Invalid here
      // and is only rejected when the command runs.
      _fileMode = ParseFileMode(_stFileMode);
      _stFilePath = data.ReadString(CFG_FILE_PATH, "");
      _stText = data.ReadString(CFG_TEXT, "");
      // "Default" maps to Encoding.Default in GetEncodingObject, which is the system ANSI code
      // page on .NET Framework, not UTF-8.
      _stEncoding = data.ReadString(CFG_ENCODING, "Default");
      // The default is the four-character escaped text backslash r backslash n, not a real CR LF
      // pair; WriteToFile turns it into real characters with Regex.Unescape.
      _stLineBreak = data.ReadString(CFG_LINEBREAK, "\\r\\n");
    }

    /// <summary>
    /// Schreibt die Attribute des Models in den Wrapper
    /// </summary>
    /// <param name="data"></param>
    internal void Save(ITestDataAccess data)
    {
      // The raw mode string is saved rather than the enum, so an unrecognised value read by Load
      // is written back unchanged instead of being lost.
      data.UpdateString(CFG_WRITE_MODE, _stFileMode);
      data.UpdateString(CFG_FILE_PATH, _stFilePath);
      data.UpdateString(CFG_TEXT, _stText);
      data.UpdateString(CFG_ENCODING, _stEncoding);
      data.UpdateString(CFG_LINEBREAK, _stLineBreak);
    }

    /// <summary>
    /// Parses the given string of a file write mode
    /// </summary>
    /// <param name="stFileMode"></param>
    /// <returns></returns>
    private FileWriteMode ParseFileMode(string stFileMode)
    {
      // Matching is exact and case-sensitive: "append" or " Append" yields Invalid.
      switch (stFileMode)
      {
        case "Append":
        {
          return FileWriteMode.Append;
        }
        case "Create":
        {
          return FileWriteMode.Create;
        }
        default:
        {
          return FileWriteMode.Invalid;
        }
      }
    }

    #region Accessors

    /// <summary>
    /// the file mode of the action
    /// </summary>
    internal FileWriteMode FileMode
    {
      get
      {
        return _fileMode;
      }
      set
      {
        _fileMode = value;
        // keep the name up to date
        if (value != FileWriteMode.Invalid)
        {
          // Invalid leaves the stored string untouched, so setting Invalid never overwrites
          // whatever text was loaded and later saved.
          _stFileMode = value.ToString();
        }
      }
    }

    /// <summary>
    /// the path of the file
    /// </summary>
    internal string Path
    {
      get
      {
        return _stFilePath;
      }
      set
      {
        _stFilePath = value;
      }
    }

    /// <summary>
    /// the text to store in the file
    /// </summary>
    internal string Text
    {
      get
      {
        return _stText;
      }
      set
      {
        _stText = value;
      }
    }

    /// <summary>
    /// the encoding to use
    /// </summary>
    internal string EncodingName
    {
      get
      {
        return _stEncoding;
      }
      set
      {
        _stEncoding = value;
      }
    }

    /// <summary>
    /// Get the encoding instance by name
    /// </summary>
    /// <returns></returns>
    internal Encoding GetEncodingObject()
    {
      // The names are case-sensitive; any other value, including an empty string, throws instead
      // of falling back to a default encoding.
      switch (this._stEncoding)
      {
        case "Default": return Encoding.Default;
        case "ASCII": return Encoding.ASCII;
        case "UTF-8": return Encoding.UTF8;
        case "Unicode": return Encoding.Unicode;
        default: throw new TestActionConfigurationEntryException("Unsupported encoding " + _stEncoding, CFG_ENCODING);
      }
    }

    /// <summary>
    /// how to break a line
    /// </summary>
    internal string LineBreak
    {
      get
      {
        return _stLineBreak;
      }
      set
      {
        _stLineBreak = value;
      }
    }

    #endregion
  }
  #endregion
}
#endregion
