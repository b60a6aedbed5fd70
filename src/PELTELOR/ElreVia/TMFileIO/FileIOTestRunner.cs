using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using PELTELOR.ElreVia;
using PELTELOR.ElreVia.Core;
using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.TestManager;
using PELTELOR.ElreVia.TestManager.Storage;
using PELTELOR.ElreVia.TestManager.Execution;
using PELTELOR.ElreVia.TestManager.Editor;
using PELTELOR.ElreVia.TestManager.APTestDriverActivator;

using PELTELOR.ElreVia.Controls;
using PELTELOR.ElreVia.Utilities;

namespace PELTELOR.ElreVia.TMFileIO
{
  #region File IO Executor

  #region TestRunner

  /// <summary>
  /// Provides an <see cref="ITestRunner"/> that implements the FileIO functions
  /// </summary>
  [TypeGuidAttribute("{1CC6DAFB-54C3-49fb-BD04-77D9DFD78D53}")]
  internal sealed class FileIOTestRunner: ITestRunner, ITestCaseConfigurator
  {
    #region Constructor

    /// <summary>
    /// Default Constructor
    /// </summary>
    public FileIOTestRunner()
    {
      //sort the string list for the ui wrapper
      Array.Sort(LIST_OF_VERBS);
    }

    #endregion

    #region Constants

    /// <summary>
    /// Name of this TestRunner
    /// </summary>
    public const string RUNNER_NAME = "ElreVia.FileIO";

    /// <summary>
    /// Verb Creates a directory.
    /// </summary>
    private const string VERB_CREATE_DIRECTORY = "CreateDirectory";
    /// <summary>
    /// Verb Deletes a directory.
    /// </summary>
    private const string VERB_DELETE_DIRECTORY = "DeleteDirectory";
    /// <summary>
    /// Verb Clears a directory.
    /// </summary>
    private const string VERB_CLEAR_DIRECTORY = "ClearDirectory";
    /// <summary>
    /// Verb Deletes a file
    /// </summary>
    private const string VERB_DELETE_FILE = "DeleteFile";
    /// <summary>
    /// Verb Checks for a file.
    /// </summary>
    private const string VERB_EXISTS_FILE = "ExistsFile";
    /// <summary>
    /// Verb Checks for a directory.
    /// </summary>
    private const string VERB_EXISTS_DIRECTORY = "ExistsDirectory";
    /// <summary>
    /// Verb Set File Attributes
    /// </summary>
    private const string VERB_SET_FILE_ATTRIBUTES = "SetFileAttributes";
    /// <summary>
    /// Verb Check File Attributes
    /// </summary>
    private const string VERB_CHECK_FILE_ATTRIBUTES = "CheckFileAttributes";
    /// <summary>
    /// Verb WriteToFile
    /// </summary>
    private const string VERB_WRITE_TO_FILE = "WriteToFile";
    /// <summary>
    /// List of verbs
    /// sorted in ascending order by the constructor
    /// </summary>
    private string[] LIST_OF_VERBS = { VERB_CREATE_DIRECTORY, VERB_DELETE_DIRECTORY, VERB_CLEAR_DIRECTORY, VERB_EXISTS_FILE, VERB_EXISTS_DIRECTORY, VERB_DELETE_FILE, VERB_SET_FILE_ATTRIBUTES, VERB_CHECK_FILE_ATTRIBUTES, VERB_WRITE_TO_FILE };

    #endregion

    #region ConfigPages
    /// <summary>
    /// ConfigEntry Directory
    /// </summary>
    public const string CFG_DIRECTORY = "Directory";
    /// <summary>
    /// ConfigEntry File
    /// </summary>
    public const string CFG_FILE = "File";
    /// <summary>
    /// ConfigEntry CheckExists
    /// </summary>
    public const string CFG_CHECK_EXISTS = "CheckExists";
    /// <summary>
    /// ConfigEntry Readonly
    /// </summary>
    public const string CFG_READONLY = "Readonly";
    #endregion

    /// <summary>
    /// Error Message when a configuration Entry is missing
    /// </summary>
    const string ERRMSG_CFG_ENTRY_MISSING = "Required configuration entry missing";

    #region ITestRunner Member

    /// <summary>
    /// the name of this testRunner 
    /// is equal to the provider name though the external interface
    /// </summary>
    public string Name
    {
      get
      {
        return RUNNER_NAME;
      }
    }

    /// <summary>
    /// the description of this testRunner
    /// </summary>
    public string Description
    {
      get
      {
        return "Provides a standard set of often used file commands";
      }
    }

    /// <summary>
    /// creates the config pages of the specified verb
    /// </summary>
    /// <param name="action"></param>
    /// <returns></returns>
    public ITestCaseConfiguratorPage[] CreateConfigPages(ITestAction action)
    {
      // test wether the TestDriver is enabled.
      if (APActivator.Singleton.CheckForActiveActivator())
      {
        // Each verb gets exactly one page; Create, Delete and Clear directory share the same page
        // because they only need the directory entry.
        switch (action.Command.Verb)
        {
          case VERB_EXISTS_DIRECTORY:
          {
            return new ITestCaseConfiguratorPage[] { new ExistsDirectory(action) };
          }
          case VERB_CREATE_DIRECTORY:
          case VERB_DELETE_DIRECTORY:
          case VERB_CLEAR_DIRECTORY:
          {
            return new ITestCaseConfiguratorPage[] { new Directory(action) };
          }
          case VERB_DELETE_FILE:
          {
            return new ITestCaseConfiguratorPage[] { new DeleteFile(action) };
          }
          case VERB_EXISTS_FILE:
          {
            return new ITestCaseConfiguratorPage[] { new ExistsFile(action) };
          }
          case VERB_SET_FILE_ATTRIBUTES:
          {
            return new ITestCaseConfiguratorPage[] { new FileAttributes(action, "File attributes to set") };
          }
          case VERB_CHECK_FILE_ATTRIBUTES:
          {
            return new ITestCaseConfiguratorPage[] { new FileAttributes(action, "Expected file attributes") };
          }
          case VERB_WRITE_TO_FILE:
          {
            return new ITestCaseConfiguratorPage[] { new WriteToFile(action) };
          }
          default:
          {
            // An unknown verb returns null here, while an inactive activator returns an empty
            // array below, so callers see two different "no page" results.
            return null;
          }
        }
      }
      // No pages available: empty array
      return new ITestCaseConfiguratorPage[0];
    }

    /// <summary>
    /// executes the action
    /// </summary>
    /// <param name="action"></param>
    public void Execute(ITestAction action, ITestCaseInputArguments inputArgs, ITestCaseOutputArguments outputArgs)
    {
      // test wether the TestDriver is enabled.
      if (APActivator.Singleton.CheckForActiveActivator())
      {
        switch (action.Command.Verb)
        {
          case VERB_CREATE_DIRECTORY:
          {
            // The verb lists must stay in step: a verb added to LIST_OF_VERBS but not to this
            // switch fails at run time with UnknownTestExecutorVerbException.
            CreateDirectory(action, inputArgs);
            break;
          }
          case VERB_DELETE_DIRECTORY:
          {
            DeleteDirectory(action, inputArgs);
            break;
          }
          case VERB_CLEAR_DIRECTORY:
          {
            ClearDirectory(action, inputArgs);
            break;
          }
          case VERB_DELETE_FILE:
          {
            DeleteFile(action, inputArgs);
            break;
          }
          case VERB_EXISTS_DIRECTORY:
          {
            ExistsDirectory(action, inputArgs);
            break;
          }
          case VERB_EXISTS_FILE:
          {
            ExistsFile(action, inputArgs);
            break;
          }
          case VERB_SET_FILE_ATTRIBUTES:
          {
            SetFileAttributes(action, inputArgs);
            break;
          }
          case VERB_CHECK_FILE_ATTRIBUTES:
          {
            CheckFileAttributes(action, inputArgs);
            break;
          }
          case VERB_WRITE_TO_FILE:
          {
            WriteToFile(action, inputArgs);
            break;
          }
          default:
          {
            throw new UnknownTestExecutorVerbException("Unknown command", action.Title,
              action.Command.Verb,
              Name);
          }
        }
      }
      else
      {
        // Execution fails as a precondition error, not a test failure, when the TestDriver
        // activator is not active.
        throw new TestPreconditionsException("TestDriver is not enabled.");
      }
    }

    /// <summary>
    /// the verbs this executor implements
    /// </summary>
    public string[] Verbs
    {
      get
      {
        // With an inactive activator no verbs are offered, so the runner exposes no commands at
        // all.
        if (APActivator.Singleton.CheckForActiveActivator())
        {
          // The same array instance is returned every time, already sorted by the constructor;
          // callers modifying it would change the runner's list.
          return LIST_OF_VERBS;
        }
        else
        {
          return new string[0];
        }
      }
    }

    /// <summary>
    /// provides the necessary configuration entries for a given verb
    /// it is allowed to return null for a verb
    /// </summary>
    /// <param name="stVerb"></param>
    /// <returns></returns>
    public ITestConfigurationEntryDescription[] GetConfigEntries(string stVerb)
    {
      // no standard entries
      return new ITestConfigurationEntryDescription[0];
    }

    #endregion

    #region IO-FileBasics

    /// <summary>
    /// creates a directory
    /// </summary>
    /// <param name="testAction"></param>
    /// <param name="inputs"></param>
    void CreateDirectory(ITestAction testAction, ITestCaseInputArguments inputs)
    {
      // get the directory
      ITestActionConfigurationEntry directoryEntry = testAction.Configuration[CFG_DIRECTORY];
      // Placeholders are resolved only after the entry is known to exist; every file command below
      // follows this check-then-substitute order.
      if (directoryEntry == null)
      {
        // the required entry is missing 
        throw new MissingTestActionConfigurationEntryException(ERRMSG_CFG_ENTRY_MISSING, testAction.Title, CFG_DIRECTORY, Name);
      }
      //create the directory
      System.IO.Directory.CreateDirectory(APEnvironment.ArgumentsHelper.SubstitutePlaceHolders(directoryEntry.Value, inputs, CFG_DIRECTORY));
    }

    /// <summary>
    /// deletes a directory
    /// </summary>
    /// <param name="testAction"></param>
    /// <param name="inputs"></param>
    void DeleteDirectory(ITestAction testAction, ITestCaseInputArguments inputs)
    {
      // get the directory
      ITestActionConfigurationEntry directoryEntry = testAction.Configuration[CFG_DIRECTORY];
      if (directoryEntry == null)
      {
        // the required entry is missing 
        throw new MissingTestActionConfigurationEntryException(ERRMSG_CFG_ENTRY_MISSING, testAction.Title, CFG_DIRECTORY, Name);
      }
      //delete the directory
      LongPathDirectory.DeleteStubbornly(
        APEnvironment.ArgumentsHelper.SubstitutePlaceHolders(directoryEntry.Value, inputs, CFG_DIRECTORY),
        true, true, true, false, 10);
    }

    /// <summary>
    /// clears a directory
    /// </summary>
    /// <param name="testAction"></param>
    /// <param name="inputs"></param>
    void ClearDirectory(ITestAction testAction, ITestCaseInputArguments inputs)
    {
      // get the directory
      ITestActionConfigurationEntry directoryEntry = testAction.Configuration[CFG_DIRECTORY];
      if (directoryEntry == null)
      {
        // the required entry is missing 
        throw new MissingTestActionConfigurationEntryException(ERRMSG_CFG_ENTRY_MISSING, testAction.Title, CFG_DIRECTORY, Name);
      }
      //clear the directory
      LongPathDirectory.DeleteStubbornly(
        APEnvironment.ArgumentsHelper.SubstitutePlaceHolders(directoryEntry.Value, inputs, CFG_DIRECTORY),
        true, true, false, true, 10);
    }

    /// <summary>
    /// checks for a directory
    /// </summary>
    /// <param name="testAction"></param>
    /// <param name="inputs"></param>
    void ExistsDirectory(ITestAction testAction, ITestCaseInputArguments inputs)
    {
      // get the directory
      ITestActionConfigurationEntry directoryEntry = testAction.Configuration[CFG_DIRECTORY];
      if (directoryEntry == null)
      {
        // the required entry is missing 
        throw new MissingTestActionConfigurationEntryException(ERRMSG_CFG_ENTRY_MISSING, testAction.Title, CFG_DIRECTORY, Name);
      }
      // get the existence
      ITestActionConfigurationEntry checkEntry = testAction.Configuration[CFG_CHECK_EXISTS];
      if (checkEntry == null)
      {
        // the required entry is missing 
        throw new MissingTestActionConfigurationEntryException(ERRMSG_CFG_ENTRY_MISSING, testAction.Title, CFG_CHECK_EXISTS, Name);
      }
      // resolve the placeholders
      string stDirectory = APEnvironment.ArgumentsHelper.SubstitutePlaceHolders(directoryEntry.Value, inputs, CFG_DIRECTORY);
      // check if the checked directory is supposed to exist
      bool bCheckExists = "1".Equals(checkEntry.Value);
      // check if the directory exists
      if (System.IO.Directory.Exists(stDirectory) != bCheckExists)
      {
        // the directory does not exist at the expected locastion
        string stError = null;
        // create the error message
        if (bCheckExists)
        {
          stError = string.Format("Directory <{0}> doesn't exist, expected existence", stDirectory);
        }
        else
        {
          stError = string.Format("Directory <{0}> exists, expected non-existence", stDirectory);
        }
        // set the error
        throw new TestFailedException(stError);
      }
    }

    /// <summary>
    /// checks for a file
    /// </summary>
    /// <param name="testAction"></param>
    /// <param name="inputs"></param>
    void ExistsFile(ITestAction testAction, ITestCaseInputArguments inputs)
    {
      // get the directory
      ITestActionConfigurationEntry directoryEntry = testAction.Configuration[CFG_DIRECTORY];
      if (directoryEntry == null)
      {
        // the required entry is missing 
        throw new MissingTestActionConfigurationEntryException(ERRMSG_CFG_ENTRY_MISSING, testAction.Title, CFG_DIRECTORY, Name);
      }
      // get the file
      ITestActionConfigurationEntry fileEntry = testAction.Configuration[CFG_FILE];
      if (fileEntry == null)
      {
        // the required entry is missing 
        throw new MissingTestActionConfigurationEntryException(ERRMSG_CFG_ENTRY_MISSING, testAction.Title, CFG_FILE, Name);
      }
      // get the existence
      ITestActionConfigurationEntry checkEntry = testAction.Configuration[CFG_CHECK_EXISTS];
      if (checkEntry == null)
      {
        // the required entry is missing 
        throw new MissingTestActionConfigurationEntryException(ERRMSG_CFG_ENTRY_MISSING, testAction.Title, CFG_CHECK_EXISTS, Name);
      }
      // resolve the placeholders
      string stDirectory = APEnvironment.ArgumentsHelper.SubstitutePlaceHolders(directoryEntry.Value, inputs, CFG_DIRECTORY);
      // Directory and file are substituted separately and joined with Path.Combine; a rooted file
      // value makes Path.Combine ignore the directory.
      string stFile = APEnvironment.ArgumentsHelper.SubstitutePlaceHolders(fileEntry.Value, inputs, CFG_FILE);
      // check if the checked file is supposed to exist
      bool bCheckExists = "1".Equals(checkEntry.Value);
      // compose the path
      string stFilePath = System.IO.Path.Combine(stDirectory, stFile);
      // check if the path exists
      if (File.Exists(stFilePath) != bCheckExists)
      {
        // the file does not exist at the expected locastion
        string stError = null;
        // create the error message
        if (bCheckExists)
        {
          stError = string.Format("File <{0}> doesn't exist, expected existence", stFilePath);
        }
        else
        {
          stError = string.Format("File <{0}> exists, expected non-existence", stFilePath);
        }
        // set the error
        throw new TestFailedException(stError);
      }
    }

    /// <summary>
    /// sets file attributes
    /// </summary>
    /// <param name="testAction"></param>
    /// <param name="inputs"></param>
    void SetFileAttributes(ITestAction testAction, ITestCaseInputArguments inputs)
    {
      // get the directory
      ITestActionConfigurationEntry directoryEntry = testAction.Configuration[CFG_DIRECTORY];
      if (directoryEntry == null)
      {
        // the required entry is missing 
        throw new MissingTestActionConfigurationEntryException(ERRMSG_CFG_ENTRY_MISSING, testAction.Title, CFG_DIRECTORY, Name);
      }
      // get the file
      ITestActionConfigurationEntry fileEntry = testAction.Configuration[CFG_FILE];
      if (fileEntry == null)
      {
        // the required entry is missing 
        throw new MissingTestActionConfigurationEntryException(ERRMSG_CFG_ENTRY_MISSING, testAction.Title, CFG_FILE, Name);
      }
      // get the read-only flag
      ITestActionConfigurationEntry readonlyEntry = testAction.Configuration[CFG_READONLY];
      if (readonlyEntry == null)
      {
        // the required entry is missing 
        throw new MissingTestActionConfigurationEntryException(ERRMSG_CFG_ENTRY_MISSING, testAction.Title, CFG_READONLY, Name);
      }
      // resolve the placeholders
      string stDirectory = APEnvironment.ArgumentsHelper.SubstitutePlaceHolders(directoryEntry.Value, inputs, CFG_DIRECTORY);
      string stFile = APEnvironment.ArgumentsHelper.SubstitutePlaceHolders(fileEntry.Value, inputs, CFG_FILE);
      // check if the file is supposed to be read-only
      bool bIsReadonly = "1".Equals(readonlyEntry.Value);

      // compose the path
      string stFilePath = System.IO.Path.Combine(stDirectory, stFile);

      // Only the ReadOnly bit changes; the other attributes are read first and written back
      // unchanged.
      try
      {
        // get the old attributes
        System.IO.FileAttributes oldAttributes = File.GetAttributes(stFilePath);

        // modify the read-only attribute
        if (bIsReadonly)
        {
          oldAttributes |= System.IO.FileAttributes.ReadOnly;
        }
        else
        {
          // Clearing uses AND with the complement, so the bit is removed without toggling, even
          // when it was not set.
          oldAttributes &= ~System.IO.FileAttributes.ReadOnly;
        }

        File.SetAttributes(stFilePath, oldAttributes);
      }
      catch (Exception ex)
      {
        // Any failure, such as a missing file or a denied access, becomes a test failure carrying
        // the original message.
        throw new TestFailedException(ex.Message, ex);
      }
    }

    /// <summary>
    /// check file attributes
    /// </summary>
    /// <param name="testAction"></param>
    /// <param name="inputs"></param>
    void CheckFileAttributes(ITestAction testAction, ITestCaseInputArguments inputs)
    {
      // get the directory
      ITestActionConfigurationEntry directoryEntry = testAction.Configuration[CFG_DIRECTORY];
      if (directoryEntry == null)
      {
        // the required entry is missing 
        throw new MissingTestActionConfigurationEntryException(ERRMSG_CFG_ENTRY_MISSING, testAction.Title, CFG_DIRECTORY, Name);
      }
      // get the file
      ITestActionConfigurationEntry fileEntry = testAction.Configuration[CFG_FILE];
      if (fileEntry == null)
      {
        // the required entry is missing 
        throw new MissingTestActionConfigurationEntryException(ERRMSG_CFG_ENTRY_MISSING, testAction.Title, CFG_FILE, Name);
      }
      // get the read-only flag
      ITestActionConfigurationEntry readonlyEntry = testAction.Configuration[CFG_READONLY];
      if (readonlyEntry == null)
      {
        // the required entry is missing 
        throw new MissingTestActionConfigurationEntryException(ERRMSG_CFG_ENTRY_MISSING, testAction.Title, CFG_READONLY, Name);
      }
      // resolve the placeholders
      string stDirectory = APEnvironment.ArgumentsHelper.SubstitutePlaceHolders(directoryEntry.Value, inputs, CFG_DIRECTORY);
      string stFile = APEnvironment.ArgumentsHelper.SubstitutePlaceHolders(fileEntry.Value, inputs, CFG_FILE);
      // check if the file is expected to be read-only
      bool bIsReadonly = "1".Equals(readonlyEntry.Value);

      // compose the path
      string stFilePath = System.IO.Path.Combine(stDirectory, stFile);

      // The catch below also catches the TestFailedExceptions thrown in this block and re-wraps
      // them with the same message.
      try
      {
        // get the file attributes
        bool bFileIsReadonly = (File.GetAttributes(stFilePath) & System.IO.FileAttributes.ReadOnly) != 0;

        // Only the ReadOnly bit is compared; other attributes on the file do not affect the
        // result.
        if (bIsReadonly
            && !bFileIsReadonly)
        {
          throw new TestFailedException(string.Format("File {0} is not readonly, expected readonly", stFilePath));
        }
        else if (!bIsReadonly
                 && bFileIsReadonly)
        {
          throw new TestFailedException(string.Format("File {0} is readonly, expected not readonly", stFilePath));
        }
      }
      catch (Exception ex)
      {
        throw new TestFailedException(ex.Message, ex);
      }
    }

    /// <summary>
    /// deletes a file
    /// </summary>
    /// <param name="testAction"></param>
    /// <param name="inputs"></param>
    void DeleteFile(ITestAction testAction, ITestCaseInputArguments inputs)
    {
      // get the directory
      ITestActionConfigurationEntry directoryEntry = testAction.Configuration[CFG_DIRECTORY];
      if (directoryEntry == null)
      {
        // the required entry is missing 
        throw new MissingTestActionConfigurationEntryException(ERRMSG_CFG_ENTRY_MISSING, testAction.Title, CFG_DIRECTORY, Name);
      }
      // get the file
      ITestActionConfigurationEntry fileEntry = testAction.Configuration[CFG_FILE];
      if (fileEntry == null)
      {
        // the required entry is missing 
        throw new MissingTestActionConfigurationEntryException(ERRMSG_CFG_ENTRY_MISSING, testAction.Title, CFG_FILE, Name);
      }
      // resolve the placeholders
      string stDirectory = APEnvironment.ArgumentsHelper.SubstitutePlaceHolders(directoryEntry.Value, inputs, CFG_DIRECTORY);
      string stFile = APEnvironment.ArgumentsHelper.SubstitutePlaceHolders(fileEntry.Value, inputs, CFG_FILE);
      // compose the path
      string stFilePath = System.IO.Path.Combine(stDirectory, stFile);
      // A missing file is not an error: deleting a file that does not exist passes silently.
      if (File.Exists(stFilePath))
      {
        // delete the file
        File.Delete(stFilePath);
      }
    }

    /// <summary>
    /// write something to a file
    /// </summary>
    /// <param name="action"></param>
    /// <param name="inputs"></param>
    void WriteToFile(ITestAction action, ITestCaseInputArguments inputs)
    {
      //create access method to the dynamic data
      ITestDataAccess data = TdFileIoHelper.CreateDataWrapper(action);
      //load the dynamic data
      WriteToFileModel model = new WriteToFileModel();
      // The data wrapper supplies defaults for missing entries, so Load never fails on an
      // unconfigured action.
      model.Load(data);

      //translate dynamic data to operational values
      System.IO.FileMode fileMode;
      // An Invalid mode caused by an unknown stored string is rejected here, when the command
      // runs, not when the test case is loaded.
      switch (model.FileMode)
      {
        case FileWriteMode.Append:
        {
          // Append creates the file if it is missing and writes after the existing content.
          fileMode = System.IO.FileMode.Append;
          break;
        }
        case FileWriteMode.Create:
        {
          // Create truncates an existing file, so its previous content is lost.
          fileMode = System.IO.FileMode.Create;
          break;
        }
        case FileWriteMode.Invalid:
        default:
        {
          throw new TestActionConfigurationEntryException("Unknown configuration for the file mode", "WriteMode");
        }     
      }

      //the text to write into the file
      string stText = APEnvironment.ArgumentsHelper.SubstitutePlaceHolders(model.Text, inputs, WriteToFileModel.CFG_TEXT);
      //how to break the line
      string stLineBreak = APEnvironment.ArgumentsHelper.SubstitutePlaceHolders(model.LineBreak, inputs, WriteToFileModel.CFG_LINEBREAK);
      // Comparing with the escaped text backslash n skips the replace when the target break is a
      // plain newline, since the text already uses it.
      if (stLineBreak != "\\n")
      {
        // Every LF in the text becomes the unescaped break; with the default backslash r backslash
        // n, "a\nb" becomes "a\r\nb". Text that already has CR LF ends up with CR CR LF.
        stText = stText.Replace("\n", Regex.Unescape(stLineBreak));
      }
      
      //the file path
      string stFilePath = APEnvironment.ArgumentsHelper.SubstitutePlaceHolders(model.Path, inputs, WriteToFileModel.CFG_FILE_PATH);
      // The encoding is resolved before the file is opened, so an unsupported name throws its
      // configuration exception without creating or truncating the file.
      System.Text.Encoding encoding = model.GetEncodingObject();

      //and now do the routine to write the text into the file
      try
      {
        // The file path is resolved after the text, so a placeholder failure in the text stops the
        // command before the file is opened or truncated.
        using (FileStream fileStream = new FileStream(stFilePath, fileMode))
        {
          using (StreamWriter writer = new StreamWriter(fileStream, encoding))
          {
            // StreamWriter writes a byte order mark for UTF-8 and Unicode only at the start of the
            // stream; in Append mode after existing content it writes none.
            writer.Write(stText);
          }
        }
      }
      catch (IOException ioEx)
      {
        // Only IOException becomes a test failure; errors such as UnauthorizedAccessException pass
        // through unchanged.
        throw new TestFailedException(ioEx.Message, ioEx);
      }
    }

    #endregion
  }
  #endregion
  #endregion
}
