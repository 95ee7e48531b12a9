/*
 * Draws one watermark setting onto a copy of a bitmap. The source is first painted into a new
 * 32-bit ARGB image; then, if the setting is enabled, the logo is drawn and the text over it.
 * SetOptions should come first, otherwise a default setting and an empty domain are used. Text is
 * built as a GraphicsPath centred on the origin, sized, moved to its position and rotated, then
 * filled with optional shadow, emboss and outline. The logo goes through a ColorMatrix for
 * transparency and emboss. place and alpha serve both, so margin and transparency mean the same
 * for text and logo.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Quaretix.InShop.Modules.Watermarking
{
    /// <summary>
    /// Kreslí vodoznak jednoho nastavení (WatermarkSetting) do obrázku: text (doména obchodu nebo vlastní
    /// text) a logo, každé na své pozici, s pootočením, průhledností nebo reliéfem, text případně s obrysem
    /// a stínem. Pozice leftbottomrighttop vede text po úhlopříčce zleva zdola doprava nahoru.
    /// </summary>
    public class Watermark
    {
        private WatermarkSetting _setting = new WatermarkSetting();
        private string _domain = string.Empty;

        /// <summary>
        /// Logo vodoznaku (kreslí se, je-li v nastavení UseLogo).
        /// </summary>
        public Image Logo { get; set; }

        /// <summary>
        /// Převezme nastavení; domain je text vodoznaku, má-li se psát doména obchodu.
        /// </summary>
        public void SetOptions(WatermarkSetting setting, string domain)
        {
            // A separate instance receives the caller's values through CopyTo, so the caller's
            // object is not held. A null domain becomes empty.
            _setting = new WatermarkSetting(false);
            setting.CopyTo(_setting);
            _domain = domain ?? string.Empty;
        }

        /// <summary>
        /// Nový obrázek: zdrojový s vodoznakem (zdroj se nemění).
        /// </summary>
        public Bitmap GetImage(Bitmap source)
        {
            // The result is always a new bitmap of the source's size; the source is only read, and
            // the caller owns the returned image.
            Bitmap result = new Bitmap(source.Width, source.Height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.DrawImage(source, 0, 0, source.Width, source.Height);
                // A disabled setting still returns the plain copy, not the source itself.
                if (!_setting.Enabled)
                    return result;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                // The logo is drawn before the text, so the text lies on top where they overlap.
                if (_setting.UseLogo && Logo != null)
                    drawLogo(g, result.Size);
                string text = _setting.UseDomainNameAsText ? _domain : _setting.Text;
                if (_setting.UseText && !string.IsNullOrEmpty(text))
                    drawText(g, source, text);
            }
            return result;
        }

        #region Text

        private void drawText(Graphics g, Bitmap background, string text)
        {
            FontFamily family;
            // An empty family name uses Arial, and a name FontFamily rejects with
            // ArgumentException uses the generic sans-serif family.
            try { family = new FontFamily(string.IsNullOrEmpty(_setting.FontFamily) ? "Arial" : _setting.FontFamily); }
            catch (ArgumentException) { family = FontFamily.GenericSansSerif; }
            FontStyle style = _setting.getFontStyle();
            // A style the family does not offer is replaced by Regular.
            if (!family.IsStyleAvailable(style))
                style = FontStyle.Regular;
            bool diagonal = _setting.TextPosition == PositionEnum.leftbottomrighttop;
            // The usable area is the image minus Margin on each side, never smaller than 1×1.
            Size area = new Size(Math.Max(1, background.Width - 2 * _setting.Margin), Math.Max(1, background.Height - 2 * _setting.Margin));
            // On the diagonal the angle follows the area's slope upward: for a 400×300 area atan2
            // gives about 36.87°, so the text turns by −36.87°. Otherwise the configured
            // TextRotation is used.
            float angle = diagonal ? -(float)(Math.Atan2(area.Height, area.Width) * 180 / Math.PI) : _setting.TextRotation;

            // velikost písma: podíl šířky obrázku (po úhlopříčce její délky), jinak pevná velikost
            float emSize = _setting.TextSize > 0 ? _setting.TextSize : 24f;
            SizeF measured = measure(g, family, style, emSize, text);
            if (_setting.TextAutoSize && measured.Width > 0)
            {
                double length = diagonal ? Math.Sqrt(area.Width * (double)area.Width + area.Height * (double)area.Height) : area.Width;
                // Auto size scales linearly to the target length, with TextWidthRel below 1
                // counted as 1. For a 400 px area, TextWidthRel 50 and text measuring 100 px at
                // size 24, emSize becomes 24·400·50/100/100 = 48.
                emSize = (float)(emSize * length * Math.Max(1, _setting.TextWidthRel) / 100d / measured.Width);
                // The text is measured again at the new size, because the layout offset and the
                // placement below use it.
                measured = measure(g, family, style, emSize, text);
            }

            using (GraphicsPath path = new GraphicsPath())
            {
                // The path is laid out around the origin, offset by half its measured size, so the
                // rotation turns it about its own centre.
                path.AddString(text, family, (int)style, emSize, new PointF(-measured.Width / 2, -measured.Height / 2), StringFormat.GenericTypographic);
                // Diagonal text is centred on the whole image, and other positions come from place
                // with the measured size.
                PointF center = diagonal ? new PointF(background.Width / 2f, background.Height / 2f) : place(_setting.TextPosition, measured, background.Size);
                using (Matrix matrix = new Matrix())
                {
                    matrix.Translate(center.X, center.Y);
                    matrix.Rotate(angle);
                    path.Transform(matrix);
                }

                Color color = _setting.TextColor;
                if (_setting.AdjustColorToBackground)
                    color = adjustToBackground(color, background, Rectangle.Round(path.GetBounds()));
                int textAlpha = alpha(_setting.TextTransparency);
                // scale ties the shadow, emboss and outline widths to the font size relative to
                // 24.
                float scale = emSize / 24f;

                if (_setting.DropShadow)
                {
                    // A custom shadow uses DropShadowWidth as given, while the preset strengths 1,
                    // 2 or 3 grow with scale: middle at emSize 48 gives an offset of 4 down and
                    // right.
                    float offset = (_setting.DropShadowStrength == ShadowStrength.custom ? _setting.DropShadowWidth : strength(_setting.DropShadowStrength) * scale);
                    using (GraphicsPath shadow = (GraphicsPath)path.Clone())
                    using (Matrix move = new Matrix())
                    using (Brush brush = new SolidBrush(Color.FromArgb(alpha(_setting.ShadowTransparency), _setting.ShadowColor)))
                    {
                        move.Translate(offset, offset);
                        shadow.Transform(move);
                        g.FillPath(brush, shadow);
                    }
                }

                // Emboss replaces the fill with light and dark copies, so the colour chosen above
                // is not used.
                if (_setting.TextEffect == Effect.emboss)
                    emboss(g, path, _setting.EmbossWidth * strength(_setting.TextEmbossStrength) * scale / 2, textAlpha);
                else
                    using (Brush brush = new SolidBrush(Color.FromArgb(textAlpha, color)))
                        g.FillPath(brush, path);

                if (_setting.TextOutlineEnabled)
                {
                    // Preset outline widths are scaled like the shadow, and the pen is never
                    // thinner than 0.1.
                    float width = _setting.TextOutlineStrength == OutlineStrength.custom ? _setting.TextOutlineWidth : outlineWidth(_setting.TextOutlineStrength) * scale;
                    using (Pen pen = new Pen(Color.FromArgb(outlineAlpha(textAlpha), _setting.TextOutlineColor), Math.Max(0.1f, width)))
                    {
                        pen.LineJoin = LineJoin.Round;
                        g.DrawPath(pen, path);
                    }
                }
            }
        }

        private static SizeF measure(Graphics g, FontFamily family, FontStyle style, float emSize, string text)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddString(text, family, (int)style, emSize, PointF.Empty, StringFormat.GenericTypographic);
                RectangleF bounds = path.GetBounds();
                // Right and Bottom include the glyphs' offset from the origin, and both are at
                // least 1, so the auto-size division by the width never sees zero.
                return new SizeF(Math.Max(1, bounds.Right), Math.Max(1, bounds.Bottom));
            }
        }

        /// <summary>
        /// Reliéf: světlá a tmavá kopie tvaru posunuté proti sobě.
        /// </summary>
        private static void emboss(Graphics g, GraphicsPath path, float depth, int textAlpha)
        {
            // Depth is at least 0.5. The white copy moves up and left and the black one down and
            // right, both with the text's alpha.
            depth = Math.Max(0.5f, depth);
            foreach (var layer in new[] { new { Dx = -depth, Color = Color.White }, new { Dx = depth, Color = Color.Black } })
                using (GraphicsPath copy = (GraphicsPath)path.Clone())
                using (Matrix move = new Matrix())
                using (Brush brush = new SolidBrush(Color.FromArgb(textAlpha, layer.Color)))
                {
                    move.Translate(layer.Dx, layer.Dx);
                    copy.Transform(move);
                    g.FillPath(brush, copy);
                }
        }

        /// <summary>
        /// Barva blízká jasu pozadí pod textem se obrátí, aby text zůstal čitelný.
        /// </summary>
        private static Color adjustToBackground(Color color, Bitmap background, Rectangle area)
        {
            // Only the part of the area inside the image is sampled, and text lying wholly outside
            // keeps its colour.
            area.Intersect(new Rectangle(Point.Empty, background.Size));
            if (area.Width <= 0 || area.Height <= 0)
                return color;
            double sum = 0;
            int count = 0;
            // Sampling every step-th pixel keeps the work to about 32 samples along the longer
            // side; a 320×64 area uses step 10.
            int step = Math.Max(1, Math.Max(area.Width, area.Height) / 32);
            for (int x = area.Left; x < area.Right; x += step)
                for (int y = area.Top; y < area.Bottom; y += step)
                {
                    sum += background.GetPixel(x, y).GetBrightness();
                    count++;
                }
            double backgroundBrightness = sum / count;
            // Colours whose brightness (0 to 1) differs from the background by at least 0.25 stay
            // as they are. Closer ones are inverted channel by channel, keeping their alpha.
            if (Math.Abs(backgroundBrightness - color.GetBrightness()) >= 0.25)
                return color;
            return Color.FromArgb(color.A, 255 - color.R, 255 - color.G, 255 - color.B);
        }

        private int outlineAlpha(int textAlpha)
        {
            switch (_setting.TextOutlineTransparency)
            {
                case OutlineTransparency.bytext: return textAlpha;
                case OutlineTransparency.verytransparent: return 64;
                case OutlineTransparency.weaktransparent: return 192;
                case OutlineTransparency.opaque: return 255;
                // Any other value uses the alpha of the outline colour itself.
                default: return _setting.TextOutlineColor.A;
            }
        }

        private static float strength(ShadowStrength value)
        {
            switch (value)
            {
                case ShadowStrength.weak: return 1f;
                case ShadowStrength.middle: return 2f;
                // Every other value gives 3.
                default: return 3f;
            }
        }

        private static float outlineWidth(OutlineStrength value)
        {
            switch (value)
            {
                case OutlineStrength.thin: return 0.5f;
                case OutlineStrength.thinner: return 1f;
                case OutlineStrength.normal: return 1.5f;
                case OutlineStrength.bold: return 2.5f;
                // Every other value gives 4.
                default: return 4f;
            }
        }

        #endregion

        #region Logo

        private void drawLogo(Graphics g, Size image)
        {
            Size size;
            if (_setting.LogoAutoSize)
            {
                // In auto size the logo's width is LogoWidthRel percent of the image (at least 1
                // percent), and its height keeps the aspect ratio: 10% of 800 px is 80, so a
                // 200×100 logo becomes 80×40.
                int width = Math.Max(1, image.Width * Math.Max(1, _setting.LogoWidthRel) / 100);
                size = new Size(width, Math.Max(1, Logo.Height * width / Math.Max(1, Logo.Width)));
            }
            else if (_setting.LogoWidth > 0)
                size = new Size(_setting.LogoWidth, Math.Max(1, Logo.Height * _setting.LogoWidth / Math.Max(1, Logo.Width)));
            else
                size = Logo.Size;

            // The diagonal position only centres the logo, which is still rotated by LogoRotation.
            PointF center = _setting.LogoPosition == PositionEnum.leftbottomrighttop
                ? new PointF(image.Width / 2f, image.Height / 2f)
                : place(_setting.LogoPosition, size, image);
            // The transform is saved and restored so that the text drawn afterwards is not moved
            // or rotated.
            GraphicsState state = g.Save();
            g.TranslateTransform(center.X, center.Y);
            g.RotateTransform(_setting.LogoRotation);
            Rectangle target = new Rectangle(-size.Width / 2, -size.Height / 2, size.Width, size.Height);
            int logoAlpha = alpha(_setting.LogoTransparency);
            if (_setting.LogoEffect == Effect.emboss)
            {
                // Logo emboss depth is at least 1, does not grow with the image, and is cut to
                // whole pixels.
                float depth = Math.Max(1, _setting.EmbossWidth * strength(_setting.LogoEmbossStrength) / 2);
                drawLogoLayer(g, new Rectangle(target.X - (int)depth, target.Y - (int)depth, target.Width, target.Height), 1f, logoAlpha);
                drawLogoLayer(g, new Rectangle(target.X + (int)depth, target.Y + (int)depth, target.Width, target.Height), 0f, logoAlpha);
            }
            else
                drawLogoLayer(g, target, -1f, logoAlpha);
            g.Restore(state);
        }

        /// <summary>
        /// Logo s alfou; level 0 nebo 1 je tmavá nebo světlá silueta loga (reliéf), záporný level logo samo.
        /// </summary>
        private void drawLogoLayer(Graphics g, Rectangle target, float level, int logoAlpha)
        {
            ColorMatrix matrix = new ColorMatrix();
            if (level >= 0)
            {
                // For a silhouette the colour channels are zeroed and the translation row adds
                // level, so every pixel becomes white (1) or black (0) while keeping its own
                // alpha.
                matrix.Matrix00 = matrix.Matrix11 = matrix.Matrix22 = 0;
                matrix.Matrix40 = matrix.Matrix41 = matrix.Matrix42 = level;
            }
            // Alpha is always scaled, so transparency applies to the plain logo as well as to the
            // silhouettes.
            matrix.Matrix33 = logoAlpha / 255f;
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(matrix);
                g.DrawImage(Logo, target, 0, 0, Logo.Width, Logo.Height, GraphicsUnit.Pixel, attributes);
            }
        }

        #endregion

        /// <summary>
        /// Střed prvku dané velikosti na pozici v obrázku (s okrajem Margin).
        /// </summary>
        private PointF place(PositionEnum position, SizeF size, Size image)
        {
            float margin = _setting.Margin;
            // These bounds keep the element's edge Margin away from the image edge; with margin 10
            // and width 100, the left centre is at 60.
            float left = margin + size.Width / 2, right = image.Width - margin - size.Width / 2;
            float top = margin + size.Height / 2, bottom = image.Height - margin - size.Height / 2;
            switch (position)
            {
                case PositionEnum.lefttop: return new PointF(left, top);
                case PositionEnum.righttop: return new PointF(right, top);
                case PositionEnum.leftbottom: return new PointF(left, bottom);
                case PositionEnum.rightbottom: return new PointF(right, bottom);
                // Centre, and any other position, is the middle of the image.
                default: return new PointF(image.Width / 2f, image.Height / 2f);
            }
        }

        /// <summary>
        /// Alfa pro průhlednost 0 až 100 %.
        /// </summary>
        private static int alpha(int transparency)
        {
            // Transparency is clamped to 0..100 and inverted: 0 gives 255, 100 gives 0, and 50
            // gives 127.5, which rounds to even as 128.
            return (int)Math.Round(255 * (100 - Math.Max(0, Math.Min(100, transparency))) / 100d);
        }
    }
}
