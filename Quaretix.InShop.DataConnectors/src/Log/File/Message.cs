/*
 * Holds one log message for XmlSerializer: its type, timestamp and text, plus the full text of an
 * optional exception.
 */
using System;
using System.Xml.Serialization;

namespace Quaretix.InShop.DataConnectors.Log.File
{
	public class Message
	{
		private DateTime _dateTime;
		private string _text;
		private string _error;
		private MessageType _type;

		/// <summary>
		/// The parameterless form sets only the Info type; DateTime keeps its default value.
		/// </summary>
		public Message()
		{
			Type = MessageType.Info;
		}

    public Message(MessageType type, string text)
      : this(type, text, null)
    {
    }

    /// <summary>
    /// Stamps the current local time and stores error.ToString(), which includes the exception
    /// type, message and stack trace; a null error leaves Error null.
    /// </summary>
    public Message(MessageType type, string text, Exception error)
    {
      Type = type;
      DateTime = System.DateTime.Now;
      Text = text;
      if (error != null)
        Error = error.ToString();
    }

    [XmlAttribute]
    public DateTime DateTime
    {
      get { return _dateTime; }
      set { _dateTime = value; }
    }

    [XmlElement]
    public string Text
    {
      get { return _text; }
      set { _text = value; }
    }

    [XmlAttribute]
    public MessageType Type
    {
      get { return _type; }
      set { _type = value; }
    }

    [XmlElement]
    public string Error
    {
      get { return _error; }
      set { _error = value; }
    }
  }
}
