/*
 * Collects the messages produced by one application check, raises its status as warnings and
 * errors are recorded, and renders the messages as plain text or as an HTML list. Callers go
 * through AddMainInfo, AddInfo, AddWarning and AddError, which append to Messages via
 * CheckMessageList.Add; warnings and errors also update Status. AllMessages joins the messages as
 * text, while Top5MessagesList builds a shortened HTML list from the same Messages. Each
 * CheckMessage formats its own type prefix, which is empty for OTHER.
 */
using System.Collections.Generic;
using System.Linq;

namespace Quaretix.InShop.ShopManager
{
    public class AppCheckResult
    {
        #region CheckMessageList
        /// <summary>
        /// Each Add overload builds the CheckMessage, appends it and returns it, so callers can set
        /// further fields such as Important.
        /// </summary>
        public class CheckMessageList : List<CheckMessage>
        {
            public CheckMessage Add(AppCheckResult.EnumMessageType type, string message)
            {
                CheckMessage cm = new AppCheckResult.CheckMessage()
                {
                    Type = type,
                    Message = message,

                };
                base.Add(cm);
                return cm;
            }

            /// <summary>
            /// Untyped messages get OTHER, so they render with no type prefix in either text or
            /// HTML.
            /// </summary>
            public CheckMessage Add(string msg)
            {
                CheckMessage cm = new AppCheckResult.CheckMessage()
                {
                    Type = EnumMessageType.OTHER,
                    Message = msg,

                };
                base.Add(cm);
                return cm;
            }
        }
        #endregion CheckMessageList

        public class CheckMessage
        {
            public string Message;
            public EnumMessageType Type;
            public bool Important;

            public string ToHtml()
            {
                return TypeToHtml() + Message;
            }

            public override string ToString()
            {
                return TypeToString() + Message;
            }

            private string TypeToString()
            {
                if (Type == EnumMessageType.OTHER)
                    return string.Empty;
                return Type.ToString() + ": ";
            }

            /// <summary>
            /// Important switches the wrapper element from span to strong; the CSS class is the
            /// lowercased type name, so ERROR gives class 'error'.
            /// </summary>
            private string TypeToHtml()
            {
                if (Type == EnumMessageType.OTHER)
                    return string.Empty;
                if (Important)
                    return ("<strong class='" + Type.ToString().ToLower() + "'>" + Type.ToString() + "</strong>: ");
                else
                    return ("<span class='" + Type.ToString().ToLower() + "'>" + Type.ToString() + "</span>: ");
            }
        }

        public enum EnumMessageType
        {
            INFO,
            WARNING,
            ERROR,
            OTHER,
        }

        public string CheckName { get; set; }
        public AppCheckStatus Status { get; set; }

        public CheckMessageList Messages { get; set; } = new CheckMessageList();

        /// <summary>
        /// Each entry uses CheckMessage.ToString, so a warning reads 'WARNING: text'.
        /// </summary>
        public string AllMessages => string.Join("\r\n", Messages);

        public string Top5MessagesList
        {
            get
            {
                // An empty Messages yields an empty string rather than an empty ul.
                if (Messages.Count > 0)
                {
                    List<CheckMessage> list = Messages;
                    int finalIndex = 5;
                    // With five or fewer messages, list is the Messages instance itself and is
                    // rendered unchanged; trimming happens only above five.
                    if (list.Count > finalIndex) //Messages to show in HTML is limited
                    {
                        list = list.Take(finalIndex).ToList(); //Take only first messages
                        // Beyond the first five, only important, ERROR and WARNING messages are
                        // appended, in their original order. For example, eight messages whose
                        // last three are a WARNING, a plain INFO and an important INFO give 5 + 2
                        // = 7 entries.
                        for (int i = finalIndex; i < Messages.Count; i++)
                        {
                            CheckMessage order = Messages[i];
                            if (order.Important || order.Type == EnumMessageType.ERROR || order.Type == EnumMessageType.WARNING)
                                list.Add(order); //Add all important, warnings and errors
                        }
                        // On a failed or problematic check, non-important INFO messages are
                        // dropped from the whole shortened list, including the first five, so the
                        // result can hold fewer than five entries.
                        if (Status == AppCheckStatus.FAILED || Status == AppCheckStatus.WITHPROBLEMS)
                        {
                            for (int i = list.Count - 1; i >= 0; i--)
                            {
                                CheckMessage order = list[i];
                                if (order.Type == EnumMessageType.INFO)
                                    if (!order.Important)
                                        list.RemoveAt(i); //If corrupted app, remove all info messages
                            }
                        }
                    }
                    List<string> result = list.ConvertAll((CheckMessage item) => item.ToHtml());
                    return "<ul class='report'><li>" + string.Join("</li><li>", result) + "</li></ul>";
                }
                return string.Empty;
            }
        }

        internal void AddMainInfo(string msg, params object[] consts)
        {
            CheckMessage msgObj;
            // Without arguments, msg is used verbatim, so braces in it are not parsed as format
            // placeholders; with arguments, string.Format fills them.
            if ((consts == null) || (consts.Length == 0))
                msgObj = Messages.Add(EnumMessageType.INFO, msg);
            else
                msgObj = Messages.Add(EnumMessageType.INFO, string.Format(msg, consts));
            // Marking the message Important keeps it in Top5MessagesList's trimmed output and
            // renders its prefix in strong.
            msgObj.Important = true;
        }

        internal void AddInfo(string msg, params object[] consts)
        {
            if ((consts == null) || (consts.Length == 0))
                Messages.Add(EnumMessageType.INFO, msg);
            else
                Messages.Add(EnumMessageType.INFO, string.Format(msg, consts));
        }

        internal void AddWarning(string msg, params object[] consts)
        {
            if ((consts == null) || (consts.Length == 0))
                Messages.Add(EnumMessageType.WARNING, msg);
            else
                Messages.Add(EnumMessageType.WARNING, string.Format(msg, consts));
            // A warning never downgrades a FAILED status; otherwise it sets WITHPROBLEMS.
            if (Status != AppCheckStatus.FAILED)
                Status = AppCheckStatus.WITHPROBLEMS;
        }

        internal void AddError(string msg, params object[] consts)
        {
            if ((consts == null) || (consts.Length == 0))
                Messages.Add(EnumMessageType.ERROR, msg);
            else
                Messages.Add(EnumMessageType.ERROR, string.Format(msg, consts));
            // Any error makes the check FAILED regardless of its earlier status, and later
            // warnings leave it that way.
            Status = AppCheckStatus.FAILED;
        }
    }
}
