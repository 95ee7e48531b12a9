/*
 * Carries the file names and flags for one transform or copy step from the code raising the event
 * to its handlers; every member is a plain settable property with no validation.
 */
using System;

namespace Quaretix.InShop.DataConnectors.DataTransformLayer
{
  public class TransformEventArgs : EventArgs
  {
    private string _sourceDataFile;
    private string _styleSheetFile;
    private string _styleSheet;
    private string _targetDataFile;
    private bool _justCopy;
    private bool _discardTargetDataFile;
    private bool _checkExistSourceDataFile;

    public TransformEventArgs()
    {
    }

    /// <summary>
    /// Transform form: sets the stylesheet file and leaves JustCopy false.
    /// </summary>
    public TransformEventArgs(string sourceDataFile, string styleSheetFile, string targetDataFile)
    {
      SourceDataFile = sourceDataFile;
      StyleSheetFile = styleSheetFile;
      TargetDataFile = targetDataFile;
    }

    /// <summary>
    /// No stylesheet is set, and JustCopy is passed as false.
    /// </summary>
    public TransformEventArgs(string sourceDataFile, string targetDataFile)
      : this(sourceDataFile, targetDataFile, false)
    {
    }

    /// <summary>
    /// The only constructor that sets JustCopy; StyleSheetFile stays null.
    /// </summary>
    public TransformEventArgs(string sourceDataFile, string targetDataFile, bool justCopy)
    {
      SourceDataFile = sourceDataFile;
      TargetDataFile = targetDataFile;
      JustCopy = justCopy;
    }

    public string SourceDataFile
    {
      get { return _sourceDataFile; }
      set { _sourceDataFile = value; }
    }

    public string StyleSheetFile
    {
      get { return _styleSheetFile; }
      set { _styleSheetFile = value; }
    }

    /// <summary>
    /// No constructor sets StyleSheet, DiscardTargetDataFile or CheckExistSourceDataFile, so they
    /// stay null or false unless assigned.
    /// </summary>
    public string StyleSheet
    {
      get { return _styleSheet; }
      set { _styleSheet = value; }
    }

    public string TargetDataFile
    {
      get { return _targetDataFile; }
      set { _targetDataFile = value; }
    }

    public bool JustCopy
    {
      get { return _justCopy; }
      set { _justCopy = value; }
    }

    public bool DiscardTargetDataFile
    {
      get { return _discardTargetDataFile; }
      set { _discardTargetDataFile = value; }
    }

    public bool CheckExistSourceDataFile
    {
      get { return _checkExistSourceDataFile; }
      set { _checkExistSourceDataFile = value; }
    }
  }
}
