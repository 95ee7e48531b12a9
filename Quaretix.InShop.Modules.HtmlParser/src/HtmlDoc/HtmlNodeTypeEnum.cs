namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc {
    /// <summary>Specifies the type of a node.</summary>
    public enum HtmlNodeTypeEnum {
        /// <summary>For html tags. e.g. '.. html .. INNER HTML .. /html'</summary>
        TAG,
        /// <summary>For text . Text '..INNER HTML..'</summary>
        TEXT,
        /// <summary>For white spaces . Text '..INNER HTML..'</summary>
        WHITESPACE,
        /// <summary>For comments. e.g. '&lt;!-- .. --&gt;'</summary>
        REMARK,
        /// <summary>For CData. e.g. '&lt;![CDATA[ .. ]]&gt;'</summary>
        CDATA,
        /// <summary>For attributes</summary>
        TAGATTRIBUTE
    }
}
