/*
 * Carries a field name and its caption text as event data; both fields are publicly writable.
 */
using System;

namespace NorteMex
{
    public  class GetXCaptionEventArgs : EventArgs
    {

        public string fieldName,caption;

        public GetXCaptionEventArgs(string aField, string aValue)
        {
            fieldName = aField;
            caption = aValue;
        }
    }
}
