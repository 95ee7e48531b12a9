namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Cisla textu jazykovych balicku pro odeslani protokolu na hotline (SendProtocolForm).
    /// </summary>
    public static class LangID
    {
        public const int BTN_OK = 10;
        public const int BUTTON_CAPTION_CANCEL = 13;
        public const int NOTE_IMPORTANT = 2392;
        public const int NOTE_SENDING_PROTOCOL = 2393;
        public const int SUBJECT_EMAIL_IMPORTANT = 2394;
        public const int NAME_EMAIL = 2395;
        public const int SUBJECT_SENDING_PROTOCOL = 2398;
        public const int ERROR_EMAIL = 2399;
    }
}
