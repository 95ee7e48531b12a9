namespace Quaretix.InShop.CSSParser
{
    /// <summary>
    /// Druh casti HTML, kterou vraci HTMLParser.ParseNext.
    /// </summary>
    public enum HTMLChunkType
    {
        /// <summary>text mezi tagy (a obsah elementu script a style)</summary>
        text,
        /// <summary>otviraci tag, i s ukoncenim &lt;tag /&gt;</summary>
        open,
        /// <summary>uzaviraci tag</summary>
        close,
        /// <summary>komentar, deklarace &lt;!DOCTYPE&gt; a instrukce &lt;? ?&gt;</summary>
        comment
    }
}
