/*
 * Base for log sections that hold a list of messages. Warnings and errors are found by filtering
 * that list on demand, and the flags derived from it are not serialized.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaretix.InShop.DataConnectors.Log.File
{
	public abstract class MessageSection
	{
		private List<Message> _messages;

		public MessageSection()
		{
			Messages = new List<Message>();
		}

		[XmlArray]
		public List<Message> Messages
		{
			get { return _messages; }
			set { _messages = value; }
		}

    /// <summary>
    /// FindAll returns a new list on each call, so edits to it do not change Messages; a null
    /// Messages list throws.
    /// </summary>
    public List<Message> GetMessagesByType(MessageType messageType)
    {
      return Messages.FindAll(
        delegate(Message m) { return m.Type == messageType; }
      );
    }

    [XmlIgnore]
    public bool HasWarnings
    {
      get { return this.getHasMessageType(MessageType.Warning); }
    }

    [XmlIgnore]
    public bool HasErrors
    {
      get { return this.getHasMessageType(MessageType.Error); }
    }


    private bool getHasMessageType(MessageType type)
    {
      List<Message> ms = this.GetMessagesByType(type);
      return (ms != null && ms.Count > 0);
    }
	}
}
