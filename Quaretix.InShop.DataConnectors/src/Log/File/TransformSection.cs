/*
 * Log section for one transform step, adding the source data file, stylesheet and target data file
 * as XML attributes next to the inherited message list.
 */
using System.Xml.Serialization;

namespace Quaretix.InShop.DataConnectors.Log.File
{
  public class TransformSection : MessageSection
  {
    private string _sourceDataFile;
    private string _styleSheet;
    private string _targetDataFile;

    public TransformSection()
    {
    } // constructor

    [XmlAttribute]
    public string SourceDataFile
    {
      get { return _sourceDataFile; }
      set { _sourceDataFile = value; }
    }

    [XmlAttribute]
    public string StyleSheet
    {
      get { return _styleSheet; }
      set { _styleSheet = value; }
    }

    [XmlAttribute]
    public string TargetDataFile
    {
      get { return _targetDataFile; }
      set { _targetDataFile = value; }
    }
  } // class
} // namespace
