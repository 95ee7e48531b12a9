/*
 * Builds complete HTML preview pages as strings, each showing the effect of one CSS setting. Each
 * static method appends fixed markup and the caller's fragments to a new StringBuilder and returns
 * the finished page; no state is kept between calls, so the methods can be called in any order.
 * The shorter overloads forward to a longer one with an empty string for the extra argument. The
 * text-shadow, border-radius and gradient previews assemble a CSS declaration and hand it to
 * GenerateCommonCode, which owns the shared box-and-caption layout. Arguments are inserted as
 * given with no encoding, so callers must pass ready CSS declarations, attribute values or HTML.
 */
namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    using System;
    using System.Text;

    /// <summary>
    /// Has no fields and only static members, so an instance carries nothing.
    /// </summary>
    public class HTMLPreviewCodeGenerator
    {
        /// <summary>
        /// Same page as the three-argument overload, with nothing added to the head after the
        /// title.
        /// </summary>
        public static string GenerateCode(string cssElements, string htmlPreviewValue)
        {
            return HTMLPreviewCodeGenerator.GenerateCode(cssElements, htmlPreviewValue, string.Empty);
        }

        /// <summary>
        /// Turns cssElements into the body of a .test rule and puts htmlPreviewValue in a div of
        /// that class, centred in a full-page table. links goes straight after the title, so it
        /// must be head markup such as link or style elements; null or empty adds nothing, because
        /// StringBuilder.Append ignores a null string. Example: cssElements "color: red" gives
        /// ".test {color: red}", and the preview markup is drawn red.
        /// </summary>
        public static string GenerateCode(string cssElements, string htmlPreviewValue, string links)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<html><head><title>Preview</title>");
            builder.Append(links);
            builder.Append("<style type=\"text/css\">");
            builder.Append("body { margin: 5px }");
            // cssElements becomes the inside of the rule's braces, so it must be declarations
            // only; a closing brace inside it would end the rule early, and the rest would be
            // parsed as a new selector.
            builder.Append(".test {" + cssElements + "}");
            builder.Append("</style></head><body>");
            // A table that fills the page, with a middle-aligned and centred cell, centres the
            // preview both across and down.
            builder.Append("<table height=\"100%\" width=\"100%\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\"><tr valign=\"center\"><td align=\"center\">");
            builder.Append("<div class=\"test\">" + htmlPreviewValue + "</div>");
            builder.Append("</td></tr></table></body></html>");
            return builder.ToString();
        }

        /// <summary>
        /// Shared layout for the richer previews: a .currentBox div gets the caller's declarations,
        /// with an optional caption row above it and an optional grey .originalBox marker behind
        /// it. useText chooses sample text, where shortText picks one short phrase and otherwise a
        /// long paragraph is used; without useText the box holds only a non-breaking space and gets
        /// a minimum height. showOriginalBox adds the marker and gives the current box a
        /// translucent background and dashed border. basicStyles is added to the style block, links
        /// to the head, and textTag, when set, wraps the content in that element.
        /// </summary>
        public static string GenerateCommonCode(string basicStyles, string cssElements, bool useBox, bool showOriginalBox,
             bool useText, bool shortText, string textTag, string caption, string links)
        {
            StringBuilder builder = new StringBuilder();
            // The default content is a non-breaking space, so an empty box still has one line of
            // height and stays visible.
            string text = "&nbsp;";
            string attr = string.Empty;
            string padding = string.Empty;
            string oBackColor = string.Empty;
            string oColor = string.Empty;
            string oBorder = string.Empty;

            // Both flags follow showOriginalBox, so the translucent background and dashed outline
            // are used only when the grey marker is drawn behind. The half-transparent white lets
            // the marker show through the current box.
            bool useCurBackColor = showOriginalBox;
            bool useCurBorder = showOriginalBox;

            if (useText)
            {
                if (shortText)
                {
                    text = "Lorem ipsum dolor";
                }
                else
                {
                    // The long sample is several lines of placeholder text joined with newlines,
                    // so the box grows tall enough to show effects on a full paragraph.
                    text = "         Lorem ipsum dolor sit amet, consectetur adipiscing elit. Vestibulum et ipsum eget nibh gravida porta. Morbi vitae felis risus, sagittis egestas ligula. Vestibulum ante ipsum primis in faucibus orci luctus et ultrices posuere cubilia Curae; Morbi\n";
                    text += "         pretium eleifend ultricies. Nulla ut tellus vel dui ultricies scelerisque ut at odio. Morbi sem magna, facilisis non facilisis vel, molestie non diam. Aliquam ultrices velit nec lorem venenatis sit amet ultrices justo facilisis. Vivamus posuere ultricies\n";
                    text += "         mauris, accumsan tempus nibh scelerisque eget. Curabitur sed tortor feugiat diam tincidunt ultrices. Aenean fringilla dictum risus, imperdiet rutrum nibh adipiscing non. Praesent porta massa ut risus consequat ut aliquam sapien venenatis. Phasellus\n";
                    text += "         bibendum facilisis lacus, nec suscipit ante faucibus eget. Donec dolor sem, congue vestibulum malesuada et, condimentum at ante. \n";
                }
            }
            else
            {
                // Without text the box would be one line high; min-height keeps it at least 50px,
                // the same minimum height the marker box is given.
                attr = "min-height: 50px; ";
            }

            if (useCurBackColor)
                oBackColor = "background-color: rgba(255,255,255,0.5);";
            if (useCurBorder)
                oBorder = "border: 1px dashed gray; ";

            builder.Append("<!DOCTYPE html>\n");
            builder.Append("<html><head><title>Preview</title>\n");
            builder.Append(links);
            builder.Append("<style type=\"text/css\">\n");
            // This reset removes margins, padding and borders on every element, so only the rules
            // below and the caller's declarations shape the preview.
            builder.Append("\t* {margin: 0; padding: 0; border: 0}\n");
            // basicStyles is appended as a whole rule after a tab and gets no trailing newline, so
            // callers pass complete rules such as "table { width: 80%}".
            if (!string.IsNullOrEmpty(basicStyles))
                builder.Append("\t" + basicStyles);
            builder.Append("\tbody {margin: 10px;}\n");
            builder.Append("\ttable { }\n");
            builder.Append("\t.desc { font-family: tahoma; font-size: 11px; font-weight:bold; color: #000; text-align: center; vertical-align:middle;}\n");
            builder.Append("\t.outerBox { position:fixed; width: 100%; /*height: 100%; */" + padding + "}\n");


            // The marker is absolutely positioned with z-index -2, so it sits beneath the current
            // box from the same starting point.
            if (showOriginalBox)
                builder.Append("\t.originalBox { position: absolute; z-index: -2; width: 100%; min-height: 50px; background-color: silver; border: 1px solid silver}\n");
            else
                builder.Append("\t.originalBox {display:none;}");

            // In this base rule, background-color white is followed by oBackColor, so when the
            // marker is shown the later rgba value wins within the same rule. Example: with
            // showOriginalBox true the box ends up half-transparent white with a 1px dashed gray
            // border.
            builder.Append("\t.currentBox {z-index: 0; width: 100%; " + attr + "background-color: white; " + oColor + oBorder + oBackColor + "}\n");
            // The caller's declarations go in a second .currentBox rule placed later in the sheet.
            // With equal specificity the later rule wins, so cssElements can override width,
            // background or border from the base rule; for example "background-color: red"
            // replaces the white or translucent fill.
            builder.Append("\t.currentBox {" + cssElements + "}");
            builder.Append("</style></head><body>\n");
            builder.Append("<table height=\"100%\" width=\"100%\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\">");

            // The caption row appears only when caption is non-empty. It uses the .desc rule: bold
            // 11px text, centred.
            if (!string.IsNullOrEmpty(caption))
            {
                builder.Append("   <tr valign=\"center\"><td>\n");
                builder.Append("     <span class=\"desc\">" + caption + "</span>");
                builder.Append("   </td></tr>");
            }
            builder.Append("   <tr valign=\"center\"><td>\n");
            builder.Append("     <div class='outerBox'>\n");
            if (showOriginalBox)
                builder.Append("         <div class='originalBox'>&nbsp;</div>\n");
            // The wrapping happens after the content is chosen, so it also applies to the
            // non-breaking space when useText is false. Example: textTag "h1" with shortText gives
            // "<h1>Lorem ipsum dolor</h1>" inside the current box.
            if (!string.IsNullOrEmpty(textTag))
                text = "<" + textTag + ">" + text + "</" + textTag + ">";
            builder.Append("         <div class='currentBox'>" + text + "</div>\n");
            builder.Append("");
            builder.Append("     </div>\n");
            builder.Append(" </td></tr></table>\n</body></html>");
            return builder.ToString();
        }

        /// <summary>
        /// Draws a labelled swatch: colorDesc in one row, then a row whose inline background-color
        /// is backgroundColor. mainBackground, when given, becomes a background on the table rule,
        /// which matches both the page-sized outer table and the inner one. withFrame adds a dashed
        /// border around the swatch cell.
        /// </summary>
        public static string GenerateCodeForColor(string backgroundColor, string colorDesc, string mainBackground, bool withFrame)
        {
            string background = string.Empty;
            if (!string.IsNullOrEmpty(mainBackground))
            {
                // The prefix test is case-sensitive and only checks the start of the string.
                // Example: "url(a.png)" gives "background-image: url(a.png);", which sets only the
                // image. "#eee" gives "background: #eee;", the shorthand, which also resets the
                // other background properties.
                if (mainBackground.StartsWith("url"))
                    background = "background-image: " + mainBackground + ";";
                else
                    background = "background: " + mainBackground + ";";
            }
            StringBuilder builder = new StringBuilder();
            builder.Append("<html><head><title>Preview</title>");
            builder.Append("<style type=\"text/css\">");
            builder.Append("body {margin: 10px;} \n");
            builder.Append("table {\n");
            builder.Append("\tfont-family: tahoma; font-size: 11px; font-weight:bold; color: #000; text-align:center;" + background);
            builder.Append("}\n");
            // The .frame class is on the swatch row only, so the dashed border is drawn around its
            // cell and not around the label.
            if (withFrame)
            {
                builder.Append(".frame td {\n");
                builder.Append("border: 1px dashed gray;");
                builder.Append("}\n");
            }
            builder.Append("</style></head><body>");
            builder.Append("<table height=\"100%\" width=\"100%\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\"><tr valign=\"center\"><td align=\"center\">");
            builder.Append("<table class=\"innerTable\" height=\"40px\" width=\"100%\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\"><tr><td>" + colorDesc + "</td></tr>");
            builder.Append("  <tr class=\"frame\" style=\"background-color:" + backgroundColor + "\"><td>&nbsp;");
            builder.Append("</td></tr></table></td></tr></table></body></html>");
            return builder.ToString();
        }

        /// <summary>
        /// width is used as the inner table's HTML width attribute, so a bare number means pixels
        /// and a percentage is relative to the centred cell. The black 20px-high row below
        /// widthDesc shows that width as a bar. Example: "200" draws a 200px bar under the label.
        /// </summary>
        public static string GenerateCodeForWidth(string width, string widthDesc)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<html><head><title>Preview</title>");
            builder.Append("<style type=\"text/css\">");
            builder.Append("body {margin-left: 10px;margin-right: 10px;margin-top: 0px;margin-bottom: 10px;}");
            builder.Append("table {font-family: tahoma; font-size: 11px; font-weight:bold; color: #000; text-align:center;}");
            builder.Append("</style></head><body>");
            builder.Append("<table height=\"100%\" width=\"100%\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\"><tr valign=\"center\"><td align=\"center\">");
            builder.Append("<table width=\"" + width + "\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\"><tr><td style=\"padding-bottom:3px;\">" + widthDesc + "</td></tr><tr style=\"background: #000; height: 20px;\"><td>&nbsp;");
            builder.Append("</td></tr></table></td></tr></table></body></html>");
            return builder.ToString();
        }

        /// <summary>
        /// height is used as the inner table's height attribute. heightDesc sits in the left cell
        /// and a 20px-wide black cell beside it spans the table's height, so it shows the height as
        /// a vertical bar. Example: "100" gives a bar 100px tall.
        /// </summary>
        public static string GenerateCodeForHeight(string height, string heightDesc)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<html><head><title>Preview</title>");
            builder.Append("<style type=\"text/css\">");
            builder.Append("body {margin: 10px;}");
            builder.Append("table {font-family: tahoma; font-size: 11px; font-weight:bold; color: #000; text-align:center; vertical-align:middle;}");
            builder.Append("</style></head><body>");
            builder.Append("<table height=\"100%\" width=\"100%\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\"><tr valign=\"center\"><td align=\"center\">");
            builder.Append("<table height=\"" + height + "\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\"><tr><td style=\"padding-right:3px;\">" + heightDesc + "</td><td style=\"background: #000; width:20px\"/>");
            builder.Append("</tr></table></td></tr></table></body></html>");
            return builder.ToString();
        }

        /// <summary>
        /// Draws a grey 50px marker and a half-transparent green 50px box inside a fixed container
        /// padded 30% on each side. Both boxes are absolutely positioned, and the green one is
        /// placed at top 10px with z-index 0 above the marker's -2. The vertical offset therefore
        /// shows as the green box shifted over the grey one.
        /// </summary>
        public static string GenerateCodeForTop(string top, string heightDesc)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<html><head><title>Preview</title>\n");
            builder.Append("<style type=\"text/css\">\n");
            builder.Append("\tbody {margin: 10px;}\n");
            builder.Append("\t.outerBox {position:fixed; width: 100%; height: 100%; padding-left: 30%; padding-right: 30%}\n");
            builder.Append("\t.originalBox {position: absolute; z-index: -2; width: 50px; height: 50px; background-color: silver; border: 1px solid silver}\n");
            // The later rgba background-color overrides the plain green declared earlier in the
            // same rule, which lets the marker show through.
            builder.Append("\t.movedBox {z-index: 0; width: 50px; height: 50px; background-color: green; position: absolute; top: 10px; border: 1px dashed black; background-color: rgba(0,255,0,0.5)}\n");
            builder.Append("\ttable {font-family: tahoma; font-size: 11px; font-weight:bold; color: #000; text-align:center; vertical-align:middle;}\n");
            builder.Append("</style></head><body>\n");
            builder.Append("<table height=\"100%\" width=\"100%\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\"><tr valign=\"center\"><td align=\"center\">\n");
            builder.Append("<div class='outerBox'>\n");
            builder.Append("  <div class='originalBox'>&nbsp;</div>\n");
            builder.Append("  <div class='movedBox'>&nbsp;</div>\n");
            builder.Append("");
            builder.Append("</div>\n");
            builder.Append("</tr></table></td></tr></table></body></html>");
            return builder.ToString();
        }

        /// <summary>
        /// The top argument is inserted as raw declarations inside the .movedBox rule. The grey
        /// square follows a transparent dashed outline in normal flow, so whatever offset those
        /// declarations apply shows as the gap between them. Example: "margin-left: 20px" draws the
        /// square 20px to the right of the outline's left edge.
        /// </summary>
        public static string GenerateCodeForLeft(string top, string heightDesc)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<html><head><title>Preview</title>");
            builder.Append("<style type=\"text/css\">");
            builder.Append("body {margin: 10px;}");
            builder.Append(".outerBox {position:fixed; width: 100%; height: 100%; padding-left: 30%; padding-right: 30%}");
            builder.Append(".originalBox {z-index: 2; width: 50px; height: 50px; background-color: transparent; border: 1px dashed black}");
            builder.Append(".movedBox {width: 50px; height: 50px; background-color: gray; " + top + "}");
            builder.Append("table {font-family: tahoma; font-size: 11px; font-weight:bold; color: #000; text-align:center; vertical-align:middle;}");
            builder.Append("</style></head><body>");
            builder.Append("<table height=\"100%\" width=\"100%\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\"><tr valign=\"center\"><td align=\"center\">");
            builder.Append("<div class='outerBox'>");
            builder.Append("  <div class='originalBox'>&nbsp;</div>");
            builder.Append("  <div class='movedBox'>&nbsp;</div>");
            builder.Append("");
            builder.Append("</div>");
            builder.Append("</tr></table></td></tr></table></body></html>");
            return builder.ToString();
        }

        /// <summary>
        /// Shows only desc, inserted as HTML, in the single cell of a full-page table.
        /// </summary>
        public static string GenerateCodeForPosition(string position, string desc)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<html><head><title>Preview</title><style type=\"text/css\">");
            builder.Append("body {margin: 10px;}</style></head><body><table height=\"100%\" width=\"100%\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\"><tr valign=\"center\">");
            builder.Append("<td>" + desc);
            builder.Append("</td></tr></table></body></html>");
            return builder.ToString();
        }

        /// <summary>
        /// Same as the three-argument overload with no extra width declaration.
        /// </summary>
        public static string GenerateCodeForBorder(string borderName, string border)
        {
            return GenerateCodeForBorder(borderName, border, string.Empty);
        }

        /// <summary>
        /// The cell always has a faint dashed border. borderName and border are then added as one
        /// declaration after it in the same style attribute, so they override the sides they name.
        /// Example: "border-top" and "2px solid red" give "border-top:2px solid red;" and keep the
        /// other three sides dashed. borderWidth comes last as raw declaration text; empty adds
        /// nothing.
        /// </summary>
        public static string GenerateCodeForBorder(string borderName, string border, string borderWidth)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<html><head><title>Preview</title><style type=\"text/css\">");
            builder.Append("body {margin: 10px;}</style></head><body><table height=\"100%\" width=\"100%\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\"><tr valign=\"center\">");
            builder.Append("<td align=\"center\"><table height=\"60px\" width=\"50%\" cellpadding=\"0\" cellspacing=\"0\" ><tr>");
            builder.Append("<td style=\"border: 1px dashed #eee; " + borderName + ":" + border + ";" + borderWidth + "\">&nbsp;</td></tr></table></td></tr></table></body></html>");
            return builder.ToString();
        }

        /// <summary>
        /// The grey inner div gets marginName:margin inside a white frame 80% of the page in size.
        /// The inner div is also 100% of the frame's width, so a left margin pushes it past the
        /// frame's right edge by that amount. Example: "margin-left" and "20px" shift it 20px
        /// right.
        /// </summary>
        public static string GenerateCodeForMargin(string marginName, string margin)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<html><head><title>Preview</title><style type=\"text/css\">body {margin: 5px;}</style></head><body>");
            builder.Append("<div style=\"border: 1px solid #aaa; background: white; height:80%; width:80%\">");
            builder.Append("<div style=\"" + marginName + ":" + margin + ";border: 1px solid #000; background: #ccc; width:100%; height:100%\">");
            builder.Append("</div></div></body></html>");
            return builder.ToString();
        }

        /// <summary>
        /// The padding is set on the outer white div, so the grey inner div is inset by that
        /// amount. Both divs are 100% in size, so with the default content-box sizing the padding
        /// adds to the outer div's size.
        /// </summary>
        public static string GenerateCodeForPadding(string paddingName, string padding)
        {

            StringBuilder builder = new StringBuilder();
            builder.Append("<html><head><title>Preview</title><style type=\"text/css\">body {margin: 10px;}</style></head><body>");
            builder.Append("<div style=\"" + paddingName + ":" + padding + ";border: 1px solid #aaa; background: white; height:100%; width:100%\">");
            builder.Append("<div style=\"border: 1px solid #000; background: #ccc; width:100%; height:100%\">");
            builder.Append("</div></div></body></html>");
            return builder.ToString();

        }

        /// <summary>
        /// imageName is used as the img src as given, and the image sits in a full-page table cell
        /// with centred text.
        /// </summary>
        public static string GenerateCodeForVerticalAlign(string imageName)
        {

            StringBuilder builder = new StringBuilder();
            builder.Append("<html><head><title>Preview</title><style type=\"text/css\">body {margin: 10px;}</style></head><body><table style=\"border: none; width:100%; height: 100%;vertical-align:center;text-align: center;\"><tr><td>");
            builder.Append("<img src=\"" + imageName + "\"/></tr></td></table></body></html>");
            return builder.ToString();

        }

        /// <summary>
        /// The image is floated inside a paragraph ahead of text, so the text wraps around it.
        /// Example: strfloat "left" places the image at the left with the text flowing down its
        /// right side.
        /// </summary>
        public static string GenerateCodeForFloat(string imageName, string strfloat, string text)
        {

            StringBuilder builder = new StringBuilder();
            builder.Append("<html><head><title>Preview</title><style type=\"text/css\">body {margin: 10px;}</style></head><body>");
            builder.Append("<p><img src=\"" + imageName + "\" style=\"float: " + strfloat + "\">" + text + "</p></body></html>");

            return builder.ToString();
        }

        /// <summary>
        /// decoration becomes the span's text-decoration value, for example "underline" or
        /// "line-through", applied to the given text.
        /// </summary>
        public static string GenerateCodeForTextDecoration(string decoration, string text)
        {

            StringBuilder builder = new StringBuilder();
            builder.Append("<html><head><title>Preview</title><style type=\"text/css\">body {margin: 10px;}</style></head><body>");
            builder.Append("<span style=\"text-decoration:" + decoration + "\">" + text + "</span></p></body></html>");

            return builder.ToString();
        }

        /// <summary>
        /// styletype becomes the list-style-type of an ordered list with two fixed items, so a
        /// value such as "upper-roman" shows its numbering on both markers.
        /// </summary>
        public static string GenerateCodeForList(string styletype)
        {

            StringBuilder builder = new StringBuilder();
            builder.Append("<html><head><title>Preview</title><style type=\"text/css\">body {margin: 10px;}</style></head><body>");
            builder.Append("<ol style=\"list-style-type:" + styletype + "\"><li>Položka 1</li><li>Položka 2</li></ol></p></body></html>");

            return builder.ToString();
        }

        /// <summary>
        /// weight becomes the span's font-weight, for example "bold" or "300", applied to the given
        /// text.
        /// </summary>
        public static string GenerateCodeForFontWeight(string weight, string text)
        {

            StringBuilder builder = new StringBuilder();
            builder.Append("<html><head><title>Preview</title><style type=\"text/css\">body {margin: 10px;}</style></head><body>");
            builder.Append("<span style=\"font-weight:" + weight + "\">" + text + "</span></p></body></html>");

            return builder.ToString();
        }

        /// <summary>
        /// style becomes the span's font-style, for example "italic", applied to the given text.
        /// </summary>
        public static string GenerateCodeForFontStyle(string style, string text)
        {

            StringBuilder builder = new StringBuilder();
            builder.Append("<html><head><title>Preview</title><style type=\"text/css\">body {margin: 10px;}</style></head><body>");
            builder.Append("<span style=\"font-style:" + style + "\">" + text + "</span></p></body></html>");

            return builder.ToString();
        }

        /// <summary>
        /// Draws one bordered div that fills the page and gets the chosen background. Color
        /// declarations are written only when color is non-empty, and image declarations only when
        /// imageName is non-empty. With neither, the div keeps the default transparent background.
        /// </summary>
        public static string GenerateCodeForBackgroundImage(string imageName, string backgroundPosition, string repeat, string attachment, string color, string fallbackColor)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<!DOCTYPE html\">\n");
            builder.Append("<html><head><title>Preview</title>\n");
            builder.Append("<style type=\"text/css\">\n");
            builder.Append("body {margin: 10px;}\n");
            builder.Append("div {\n");
            builder.Append("     width:100%; \n");
            builder.Append("     height:100%; \n");
            builder.Append("     border: 1px solid #ddd; \n");

            if (!string.IsNullOrEmpty(color))
            {
                // fallbackColor is written first. If the browser cannot parse color, it drops that
                // later declaration and the fallback stays in force. Example: fallback "#808080"
                // and color "rgba(0,0,0,0.5)".
                if (!string.IsNullOrEmpty(fallbackColor))
                    builder.Append("     background-color: " + fallbackColor + "; \n");
                builder.Append("     background-color: " + color + "; \n");
            }

            if (!string.IsNullOrEmpty(imageName))
            {
                // The URL is wrapped in single quotes, so imageName must not contain one. Position
                // and repeat are written as given; if either is empty, the declaration has no
                // value and the browser drops it.
                builder.Append("     background-image: url('" + imageName + "'); \n");
                builder.Append("     background-position: " + backgroundPosition + "; \n");
                builder.Append("     background-repeat: " + repeat + "; \n");
            }

            builder.Append("     }\n");
            builder.Append("</style>\n");
            builder.Append("</head>\n<body>\n");
            builder.Append("<div>&nbsp;</div>");
            builder.Append("</body></html>");

            return builder.ToString();
        }

        /// <summary>
        /// Shows a single unrepeated copy of the image at backgroundPosition inside a bordered div
        /// that fills the page. Example: "center center" puts it in the middle. The URL goes in
        /// unquoted, so an imageName containing spaces or parentheses would need escaping by the
        /// caller.
        /// </summary>
        public static string GenerateCodeForBackgroundPosition(string imageName, string backgroundPosition)
        {

            StringBuilder builder = new StringBuilder();
            builder.Append("<html><head><title>Preview</title><style type=\"text/css\">body {margin: 10px;}</style></head><body>");
            builder.Append("<div style=\"width:100%; height:100%; background-position: " + backgroundPosition + "; border: 1px solid #ddd; background-repeat: no-repeat; background-image: url(" + imageName + ")\"/>");
            builder.Append("</body></html>");

            return builder.ToString();
        }

        /// <summary>
        /// The image is anchored at the top left, and backgroundRepeat decides the tiling. Example:
        /// "repeat-x" draws one row of tiles along the top edge.
        /// </summary>
        public static string GenerateCodeForBackgroundRepeat(string imageName, string backgroundRepeat)
        {

            StringBuilder builder = new StringBuilder();
            builder.Append("<html><head><title>Preview</title><style type=\"text/css\">body {margin: 10px;}</style></head><body>");
            builder.Append("<div style=\"width:100%; height:100%; background-position: top left; border: 1px solid #ddd; background-repeat: " + backgroundRepeat + "; background-image: url(" + imageName + ")\"/>");
            builder.Append("</body></html>");

            return builder.ToString();
        }

        /// <summary>
        /// Builds the declaration "elementName: Value" and shows it on short text inside an h1,
        /// with no marker box and no extra links. Value is also passed as the caption, so the raw
        /// value is printed above the sample. Example: "text-shadow" and "2px 2px gray" give
        /// ".currentBox {text-shadow: 2px 2px gray}" under the caption "2px 2px gray".
        /// </summary>
        internal static string GenerateCodeForTextShadow(string elementName, string Value, string otherValues, bool hover)
        {
            return GenerateCommonCode(string.Empty, elementName + ": " + Value, true, false, true, true, "h1", Value, string.Empty);
        }


        /// <summary>
        /// Shows a centred silver box, 80% wide and 30px high, inside a 50px-high container, and
        /// adds the shadow in a second rule. With hover true that rule is div.innerBox:hover, so
        /// the shadow appears only while the pointer is over the box. Otherwise it is a later plain
        /// rule that applies at once.
        /// </summary>
        internal static string GenerateCodeForBoxShadow(string elementName, string Value, string otherValues, bool hover)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<!DOCTYPE html>\n");
            builder.Append("<html><head><title>Preview</title>\n");
            builder.Append("<style type=\"text/css\">\n");
            builder.Append("body {margin: 10px;}\n");

            builder.Append("div.outerBox {\n");
            builder.Append("     width: 100%; \n");
            builder.Append("     height: 50px; \n");
            builder.Append("     }\n");

            builder.Append("div.innerBox {\n");
            builder.Append("     width: 80%; \n");
            builder.Append("     height: 30px; \n");
            builder.Append("     margin-left: auto;\n");
            builder.Append("     margin-right: auto;\n");
            builder.Append("     border: 1px dashed gray; \n");
            builder.Append("     background-color: silver; \n");
            builder.Append("     }\n");

            if (hover)
                builder.Append("div.innerBox:hover {\n");
            else
                builder.Append("div.innerBox {\n");
            // otherValues goes in as raw declarations before box-shadow, so it must end with its
            // own semicolon. Without one, the box-shadow declaration would be read as part of its
            // value.
            if (!string.IsNullOrEmpty(otherValues))
                builder.Append("     " + otherValues + " \n");
            builder.Append("     box-shadow: " + Value + "; \n");
            builder.Append("     }\n");

            builder.Append("</style>\n");
            builder.Append("</head>\n<body>\n");
            builder.Append("<div class=\"outerBox\">");
            builder.Append("   <div class=\"innerBox\">&nbsp;</div>");
            builder.Append("</div>");
            builder.Append("</body></html>");

            return builder.ToString();
        }

        /// <summary>
        /// Returns a fixed sample page, built from no input: a blue, rounded, 400px-wide div with a
        /// red box shadow around a paragraph of placeholder text, placed between "Before" and
        /// "After" paragraphs.
        /// </summary>
        public static string getTestCode()
        {
            StringBuilder testCode = new StringBuilder();

            testCode.Append("<!DOCTYPE HTML>\n");
            testCode.Append("<html>\n");
            testCode.Append("<head>\n");
            testCode.Append("   <title></title>\n");
            testCode.Append("   <style type=\"text/css\">\n");
            testCode.Append("      div\n");
            testCode.Append("      {\n");
            testCode.Append("         padding: 10px;\n");
            testCode.Append("         background-color: Blue;\n");
            testCode.Append("         border: 1px solid black;\n");
            testCode.Append("         border-radius: 30px;\n");
            testCode.Append("         width: 400px;\n");
            testCode.Append("         box-shadow: 10px 10px 50px red;\n");
            testCode.Append("      }\n");

            testCode.Append("   </style>\n");

            testCode.Append("</head>\n");

            testCode.Append("<body>\n");
            testCode.Append("   <p>\n");
            testCode.Append("      Before</p>\n");
            testCode.Append("   <div>\n");
            testCode.Append("      <p>\n");
            testCode.Append("         Lorem ipsum dolor sit amet, consectetur adipiscing elit. Vestibulum et ipsum eget nibh gravida porta. Morbi vitae felis risus, sagittis egestas ligula. Vestibulum ante ipsum primis in faucibus orci luctus et ultrices posuere cubilia Curae; Morbi\n");
            testCode.Append("         pretium eleifend ultricies. Nulla ut tellus vel dui ultricies scelerisque ut at odio. Morbi sem magna, facilisis non facilisis vel, molestie non diam. Aliquam ultrices velit nec lorem venenatis sit amet ultrices justo facilisis. Vivamus posuere ultricies\n");
            testCode.Append("         mauris, accumsan tempus nibh scelerisque eget. Curabitur sed tortor feugiat diam tincidunt ultrices. Aenean fringilla dictum risus, imperdiet rutrum nibh adipiscing non. Praesent porta massa ut risus consequat ut aliquam sapien venenatis. Phasellus\n");
            testCode.Append("         bibendum facilisis lacus, nec suscipit ante faucibus eget. Donec dolor sem, congue vestibulum malesuada et, condimentum at ante. \n");
            testCode.Append("      </p>\n");
            testCode.Append("   </div>\n");
            testCode.Append("   <p>After</p>\n");
            testCode.Append("</body>\n");

            testCode.Append("</html>\n");

            return testCode.ToString();
        }

        /// <summary>
        /// Uses the same grey marker and translucent green box layout as the top preview, with
        /// 150x50 boxes. cssCode becomes the body of a later .movedBox rule, or of .movedBox:hover
        /// when hover is true, so it overrides the base look. Example: "transform: rotate(15deg)"
        /// tilts the green box over the marker, always or only on hover.
        /// </summary>
        internal static string GenerateCodeForTransform(string cssCode, bool hover)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<!DOCTYPE html>\n");
            builder.Append("<html><head><title>Preview</title>\n");
            builder.Append("<style type=\"text/css\">\n");
            builder.Append("\tbody {margin: 10px;}\n");
            builder.Append("\t.outerBox {position:fixed; width: 100%; height: 100%; padding-left: 30%; padding-right: 30%}\n");
            builder.Append("\t.originalBox {position: absolute; z-index: -2; width: 150px; height: 50px; background-color: silver; border: 1px solid silver}\n");
            builder.Append("\t.movedBox {z-index: 0; width: 150px; height: 50px; background-color: green; position: absolute; border: 1px solid gray; background-color: rgba(0,255,0,0.5)}\n");
            if (hover)
                builder.Append("\t.movedBox:hover {" + cssCode + "}\n");
            else
                builder.Append("\t.movedBox {" + cssCode + "}\n");
            builder.Append("\ttable {font-family: tahoma; font-size: 11px; font-weight:bold; color: #000; text-align:center; vertical-align:middle;}\n");
            builder.Append("</style></head>\n");
            builder.Append("<body>\n");
            builder.Append("<table height=\"100%\" width=\"100%\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\"><tr valign=\"center\"><td align=\"center\">\n");
            builder.Append("<div class='outerBox'>\n");
            builder.Append("  <div class='originalBox'>&nbsp;</div>\n");
            builder.Append("  <div class='movedBox'>&nbsp;</div>\n");
            builder.Append("");
            builder.Append("</div>\n");
            builder.Append("</td></tr></table>\n");
            builder.Append("</body></html>");

            return builder.ToString();
        }

        /// <summary>
        /// dummy is the radius value placed into a declaration set for a light-grey,
        /// black-bordered, padded box. That set is shown with the long paragraph inside a p, with
        /// no marker box, and with caption above. basic narrows the tables to 80% width. Example:
        /// "10px" gives "border-radius: 10px; background-color: #f0f0f0; ...".
        /// </summary>
        internal static string GenerateCodeForBorderRadius(string dummy, string caption)
        {
            string basic = "table { width: 80%}";
            string value = "border-radius: " + dummy + "; background-color: #f0f0f0; border: 1px solid black; padding: 5px; width: 90%;";
            return HTMLPreviewCodeGenerator.GenerateCommonCode(basic, value, false, false, true, false, "p", caption, string.Empty);
        }

        /// <summary>
        /// css must be a complete declaration without a trailing semicolon, for example
        /// "background: linear-gradient(white, gray)", because "; border..." is appended to it.
        /// useText is false, so the box holds only a non-breaking space wrapped in p and keeps the
        /// 50px minimum height.
        /// </summary>
        internal static string GenerateCodeForBackgroundGradient(string css, string caption)
        {
            string basic = "table { width: 80%}";
            string value = css + "; border: 1px solid black; padding: 5px; width: 90%;";
            return HTMLPreviewCodeGenerator.GenerateCommonCode(basic, value, false, false, false, false, "p", caption, string.Empty);
        }
    }
}
