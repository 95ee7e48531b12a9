/*
 * Produces a captcha bitmap and the text drawn on it, and wraps answers in encrypted
 * forms-authentication tickets. A caller either asks DrawNumbers or GenerateText for a random
 * answer, or passes known text to DrawText. Each of these creates the bitmap once at the current
 * Width and Height, sizes a font to fit, then paints a hatched background, translucent ellipses
 * and individually rotated letters. The caller reads Result afterwards and owns its disposal.
 * Answer characters come from a cryptographic generator. Layout jitter comes from a per-thread
 * Random.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;
using System.Web;

public class EVBENIAAntiBot
{
    private const int default_width = 135;
    private const int default_height = 35;

    public int Width;
    public int Height;
    public static string SESSION_CAPTCHA = "CAPTCHA";

    /// <summary>
    /// A ThreadStatic initializer runs only on the thread that first touches the class, so other
    /// threads see null here. Rnd creates their instance lazily.
    /// </summary>
    [ThreadStatic]
    private static Random _rnd = new Random();

    /// <summary>
    /// Shared by all threads and used only for choosing answer characters, never for layout.
    /// </summary>
    private static readonly RandomNumberGenerator _textRng = RandomNumberGenerator.Create();

    private const string _validChars = "2345678ABCDEFGHJKLMNPQRSTUVWXYZabcdefghjkmnoprstuvwxyz";
    private static char[] _problematicSmallChars = new char[] { 'c', 'j', 'k', 'o', 'p', 's', 'u', 'v', 'w', 'x', 'y', 'z' };
    private static char[] _problematicUpperChars = new char[] { 'C', 'J', 'K', 'O', 'P', 'S', 'U', 'V', 'W', 'X', 'Y', 'Z' };

    /// <summary>
    /// When both flags are set, OnlyLowerCase wins, because getRandomChar tests it first.
    /// </summary>
    public bool OnlyLowerCase { get { return _onlyLowerCase; } set { _onlyLowerCase = value; } }
    public bool OnlyUpperCase { get { return _onlyUpperCase; } set { _onlyUpperCase = value; } }

    // internal fields
    protected Bitmap result = null;

    private bool _onlyLowerCase = false;
    private bool _onlyUpperCase = false;

    private int[] aBackgroundNoiseColor = new int[] { 150, 150, 150 };
    private int[] aTextColor = new int[3];
    /// <summary>
    /// Sizes in this array are relative to 30, so a 30 entry means the full adjusted font size and
    /// 23 means 23/30 of it.
    /// </summary>
    private float[] aFontEmSizes = new float[] { 23, 24, 26, 28, 30 };
    private string[] aFontNames = new string[] { "Comic Sans MS", "Arial", "Times New Roman", "Georgia", "Verdana", "Geneva" };
    private FontStyle[] aFontStyles = new FontStyle[] { FontStyle.Bold, FontStyle.Italic, FontStyle.Bold | FontStyle.Italic, FontStyle.Regular };

    private HatchStyle[] aHatchStyles = new HatchStyle[] { HatchStyle.BackwardDiagonal, HatchStyle.Cross, HatchStyle.DashedDownwardDiagonal, HatchStyle.DashedHorizontal, HatchStyle.DashedUpwardDiagonal, HatchStyle.DashedVertical, HatchStyle.DiagonalBrick, HatchStyle.DiagonalCross, HatchStyle.Divot, HatchStyle.DottedDiamond, HatchStyle.DottedGrid, HatchStyle.ForwardDiagonal, HatchStyle.Horizontal, HatchStyle.HorizontalBrick, HatchStyle.LargeCheckerBoard, HatchStyle.LargeConfetti, HatchStyle.LargeGrid, HatchStyle.LightDownwardDiagonal, HatchStyle.LightHorizontal, HatchStyle.LightUpwardDiagonal, HatchStyle.LightVertical, HatchStyle.Max, HatchStyle.Min, HatchStyle.NarrowHorizontal, HatchStyle.NarrowVertical, HatchStyle.OutlinedDiamond, HatchStyle.Plaid, HatchStyle.Shingle, HatchStyle.SmallCheckerBoard, HatchStyle.SmallConfetti, HatchStyle.SmallGrid, HatchStyle.SolidDiamond, HatchStyle.Sphere, HatchStyle.Trellis, HatchStyle.Vertical, HatchStyle.Wave, HatchStyle.Weave, HatchStyle.WideDownwardDiagonal, HatchStyle.WideUpwardDiagonal, HatchStyle.ZigZag };



    public EVBENIAAntiBot()
    {
        this.Width = default_width;
        this.Height = default_height;
    }

    public EVBENIAAntiBot(int width, int height)
    {
        this.Width = width;
        this.Height = height;
    }

    /// <summary>
    /// The bitmap is made only once. Later changes to Width or Height do not resize it, and a
    /// second draw paints over the same image.
    /// </summary>
    protected void InitBitmap()
    {
        if (result == null)
            result = new Bitmap(this.Width, this.Height);
    }

    /// <summary>
    /// Moves the point by an independent uniform offset in [-eps, eps) on each axis.
    /// </summary>
    public PointF Noise(PointF p, double eps)
    {
        p.X = Convert.ToSingle(Rnd.NextDouble() * eps * 2 - eps) + p.X;
        p.Y = Convert.ToSingle(Rnd.NextDouble() * eps * 2.0 - eps) + p.Y;
        return p;
    }
    public PointF Wave(PointF p, double amp, double size)
    {
        // Y is shifted first, so both shifts use the original X. Both axes move by the same
        // sin(X/size)*amp.
        p.Y = Convert.ToSingle(Math.Sin(p.X / size) * amp) + p.Y;
        p.X = Convert.ToSingle(Math.Sin(p.X / size) * amp) + p.X;
        return p;
    }
    public enum WarpStyleEnum
    {
        oldstyle        
    }

    /// <summary>
    /// Every mode, including values outside the enum, ends in RandomWarpOldStyle.
    /// </summary>
    public GraphicsPath RandomWarp(GraphicsPath path, WarpStyleEnum mode)
    {
        switch (mode)
        {
            case WarpStyleEnum.oldstyle:
                break;
            
        }
        return RandomWarpOldStyle(path);
    }

    public GraphicsPath RandomWarpOldStyle(GraphicsPath path)
    {
        // Adds two 10-point runs across the image: one at mid-height and one 2 pixels below it.
        // With Width 135 the integer step 135/10 = 13 puts the points at X 0 to 117.
        int numpoints = 10;
        PointF[] templine = new PointF[numpoints * 2];

        for(int i = 0; i < numpoints; i++)
        {
            templine[i].X = i * (Width / numpoints);
            templine[i].Y = Height / 2;
        }

        for(int i = numpoints; i < numpoints * 2; i++)
        {
            templine[i].X = (i - numpoints) * (Width / numpoints);
            templine[i].Y = (Height / 2) + 2;
        }

        path.AddLines(templine);

        // dy is the wave amplitude, in [0, Height/3); with Height 35 that is [0, 11). dx1 is the
        // wave period, Width/8 + [0, Width/4); with Width 135 that is 16 + [0, 33).
        double dx = 0.05 * this.Height;
        double dy = Rnd.NextDouble() * (this.Height / 3);
        double dx1 = Rnd.NextDouble() * (this.Width / 4) + this.Width / 8;
        double dy1 = this.Height / 3;

        PointF[] points = new PointF[path.PointCount];
        byte[] bp = new byte[path.PointCount];
        
        using (GraphicsPath modifiedPath = new GraphicsPath())
        {
            //build the modified path from the rotated subpaths
            using (GraphicsPathIterator gpi = new GraphicsPathIterator(path))
            {
                for (int i = 0; i < gpi.SubpathCount; i++)
                {
                    using (GraphicsPath tempPath = new GraphicsPath())
                    {
                        bool isclosed;

                        gpi.NextSubpath(tempPath, out isclosed);

                        using (Matrix m = new Matrix())
                        {
                            // Each subpath is rotated by -15 to 15 degrees around its own first
                            // point and shifted left by its index in pixels, so glyphs tilt
                            // independently.
                            m.RotateAt(Convert.ToSingle(Rnd.NextDouble() * 30 - 15), tempPath.PathPoints[0]);                            
                            m.Translate(-1 * i, 0);
                            tempPath.Transform(m);                            

                        }


                        modifiedPath.AddPath(tempPath, true);                       
                    }
                }
            }

            // The wave is applied after the rotations. The point types are copied alongside so the
            // rebuilt path keeps the same figures and curves.
            for(int i = 0; i < modifiedPath.PointCount; i++)
            {                            
                points[i] = Wave(modifiedPath.PathPoints[i], dy, dx1);
                bp[i] = modifiedPath.PathTypes[i];
            }

            GraphicsPath result = new GraphicsPath(points, bp);
            return result;
        }   
    }   

    private static Random Rnd
    {
        get
        {
            if (_rnd == null)
                _rnd = new Random();

            return _rnd;
        }
    }

    /// <summary>
    /// Rejection sampling keeps the result uniform. For max 10, limit is 4294967290, so the five
    /// highest 32-bit values are redrawn and every remainder 0 to 9 gets exactly 429496729 values.
    /// max must be positive; zero would throw on the modulo.
    /// </summary>
    private static int NextTextIndex(int max)
    {
        byte[] buf = new byte[4];
        uint limit = uint.MaxValue - (uint.MaxValue % (uint)max);
        uint value;
        do
        {
            _textRng.GetBytes(buf);
            value = BitConverter.ToUInt32(buf, 0);
        } while (value >= limit);
        return (int)(value % (uint)max);
    }

    public string DrawNumbers(int len) {
        string aText = GetRandomNumber(len);
        this.DrawText(aText);
        return aText;
    }
    /// <summary>
    /// Each digit comes independently from NextTextIndex(10), so digits may repeat and a leading
    /// zero is kept.
    /// </summary>
    public string GetRandomNumber(int len) {
        string str = "";
        for (int z = 0; z < len; z++) {
            int num = NextTextIndex(10);
            str += num.ToString();
        }
        return str;
    }
    public string GenerateText(int len)
    {
        string aText = GetRandomText(len);
        this.DrawText(aText);
        return aText;
    }
    /// <summary>
    /// A character may appear at most twice. A draw that hits a character already used twice is
    /// repeated. So len must stay below twice the number of distinct characters available, or the
    /// loop never finishes.
    /// </summary>
    public string GetRandomText(int len)
    {
        Dictionary<char, int> cache = new Dictionary<char, int>();
        string str = "";
        for (int z = 0; z < len; z++)
        {
            char letter = '\0';
            bool exit = false;
            while (!exit)
            {
                letter = getRandomChar();
                if (!cache.ContainsKey(letter))
                {
                    exit = true;
                }
                else
                {
                    if (cache[letter] < 2)
                        exit = true;
                }
            }
            // The count is kept for the character after case folding, so with OnlyLowerCase "A"
            // and "a" count as the same character.
            str += letter.ToString();
            if(!cache.ContainsKey(letter))
                cache.Add(letter, 1);
            else
                cache[letter] += 1;
        }

        return str;
    }

    /// <summary>
    /// The index is uniform over _validChars. Case folding happens after the choice, so folded
    /// letters become more likely than others.
    /// </summary>
    private char getRandomChar() {
        int max = _validChars.Length;
        int sel = NextTextIndex(max);
        char letter = _validChars[sel];

        if (_onlyLowerCase)
            letter = (letter.ToString()).ToLower()[0];
        else if (_onlyUpperCase)
            letter = (letter.ToString()).ToUpper()[0];

        return letter;
    }

    public void DrawText(string aText)
    {
        InitBitmap();

        // Measuring and drawing both use this Graphics, so the font size found below matches the
        // output bitmap.
        Graphics graphics = Graphics.FromImage((Image)result);

        Font font = this.getAdjustedFont(aText, graphics, out SizeF textSize);

        int width = Convert.ToInt32(textSize.Width);
        int height = Convert.ToInt32(textSize.Height);

        // The bitmap's own size is passed, not Width and Height, because the bitmap may predate a
        // later change to those fields.
        this.drawTextOnBitmapNew(aText, graphics, font.Size,  result.Width, result.Height, textSize);
        graphics.Dispose();
    }
    /// <summary>
    /// The font passed in is disposed inside this method, so the caller must not use it afterwards.
    /// Text is placed at a random offset within the spare room, warped, and filled in black over a
    /// white-to-gray gradient.
    /// </summary>
    private void drawTextOnBitmap(string aText, Graphics graphics, Font font, int width, int height)
    {
        int offsetX = Convert.ToInt32((Math.Abs(width - this.Width)) * Rnd.NextDouble());
        int offsetY = Convert.ToInt32((Math.Abs(height - this.Height)) * Rnd.NextDouble());

        using (GraphicsPath path = new GraphicsPath(FillMode.Alternate))
        {
            int emSize = 0;
            float emFontSize = font.Size;
            Point p = new Point(offsetX, offsetY);
            StringFormat strFormat = StringFormat.GenericDefault;
            path.AddString(aText, font.FontFamily, emSize, emFontSize, p, strFormat);
            font.Dispose();

            using (GraphicsPath pathWarped = this.RandomWarp(path, WarpStyleEnum.oldstyle))
            {
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                Rectangle rect = new Rectangle(0, 0, Width, Height);
                using (Brush backgroundBrush = new LinearGradientBrush(rect, Color.White, Color.LightGray, 0.0F))
                {
                    graphics.FillRectangle(backgroundBrush, rect);
                }
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.FillPath(Brushes.Black, pathWarped);

            }
        }
    }
    /// <summary>
    /// Starts at a pixel size equal to Height and rescales by how far the text, padded 30% in width
    /// and 20% in height, overshoots the bitmap. For example, at size 35 a measured text 100 wide
    /// and 42 high gives ratios 130/135 ≈ 0.96 and 50.4/35 = 1.44, so the next size is 35/1.44 ≈
    /// 24.
    /// </summary>
    private Font getAdjustedFont(string aText, Graphics g, out SizeF textSize)
    {
        int size = this.Height;
        int count = 0;
        int prevSize = size;

        Font result;

        do
        {
            prevSize = size;
            result = new Font("Verdana", size, GraphicsUnit.Pixel);
            count++;
            textSize = g.MeasureString(aText, result);
            float ratioText = (textSize.Width * 1.3f) / (this.Width);
            float ratioHeight = (textSize.Height * 1.2f) / (this.Height);
            float newSize = (size / Math.Max(ratioText, ratioHeight));

            // A change under 0.1 pixel counts as converged. The returned font is still the last
            // one measured, and textSize describes that font.
            if (Math.Abs(size - newSize) < 0.1)
            {
                size = (int)Math.Round(newSize);
                break;
            }

            size = (int)Math.Round(newSize);
        } while ((textSize.Width > this.Width || textSize.Height > this.Height) && size != prevSize && count < 10);

        return result;

    }

    private void drawTextOnBitmapNew(string aText, Graphics graphics, float maxFontSize, int width, int height, SizeF textSize)
    {        
        RectangleF rect = new RectangleF(0, 0, width, height);

        // Next(Length - 1) never selects the last entry of the array; the font-size, font-name and
        // style picks below work the same way. The background colour range (120 to 220) is darker
        // than the foreground one (220 to 255).
        using (Brush bgBrush = new HatchBrush(aHatchStyles[Rnd.Next(aHatchStyles.Length - 1)], this.getRndColor(120, 220), getRndColor(220, 255)))
        {
            graphics.FillRectangle(bgBrush, rect);
        }
        
        // Ten translucent ellipses (alpha 100), 10 to 29 pixels wide and 5 to 14 high, are placed
        // anywhere on the image as noise under the text.
        for(int i = 0; i < 10; i++)
        {
            Color circleColor = Color.FromArgb(100, this.getRndColor(80, 200));
            using(Brush bgElBrush = new SolidBrush(circleColor))
            {
                Point loc = new Point(Rnd.Next(0, width), Rnd.Next(0, height));
                Size si = new Size(Rnd.Next(10, 30), Rnd.Next(5, 15));
                Rectangle rec = new Rectangle(loc, si);
                graphics.FillEllipse(bgElBrush, rec);
            }
        }
        
        int lettCount = aText.Length;        

        using (StringFormat fontFormat = new StringFormat())
        {
            fontFormat.Alignment = StringAlignment.Near;

            using (Matrix m = new Matrix())
            {
                #region Text
                int newX, newY;

                int cX = 0;

                float previousWidth = 0f;
                int appliedBrushCnt = 0;

                // Centres the text width, then pulls it 30% toward the left edge. For width 135
                // and text width 100, (35/2)*0.7 = 12.25, which rounds to 12.
                int startX = (int)Math.Round(((width - textSize.Width) / 2f) * 0.7);

                for (int x0 = 0; x0 <= aText.Length - 1; x0++){
                    
                    m.Reset();
                    // Letters are spaced evenly over 1.2 times the measured text width. For five
                    // letters and text width 100, (int)120/6 gives 20, so letters start at 12, 32,
                    // 52 and so on. A letter is then pushed right so it starts at least 70% of the
                    // previous letter's width after it.
                    newX = startX + (int)(textSize.Width * 1.2) / (lettCount + 1) * x0;
                    if (newX < cX + Math.Round(previousWidth * 0.7f)) newX = cX + (int)Math.Round(previousWidth * 0.7f);

                    newY = (int)Math.Round(height / 2 - textSize.Height / 2f);

                    // Rotation is a whole number of degrees from -12 to 9 around the letter's
                    // start point. The transform is reset after each letter.
                    float rotation = Rnd.Next(-12, 10);
                    m.RotateAt(rotation, new PointF(newX, newY));
                    graphics.Transform = m;

                    // Narrow or ambiguous lowercase letters are forced to the smallest size
                    // (23/30), and their uppercase counterparts to the largest (30/30), so the two
                    // cases differ visibly.
                    float fontSize = (aFontEmSizes[Rnd.Next(aFontEmSizes.Length - 1)] / 30) * maxFontSize;

                    string letter = aText.Substring(x0, 1);
                    if (isProblematicSmallChar(letter[0]))
                        fontSize = (aFontEmSizes[0] / 30) * maxFontSize;
                    else if (isProblematicUpperChar(letter[0]))
                        fontSize = (aFontEmSizes[aFontEmSizes.Length - 1] / 30) * maxFontSize;

                    //now draw text in 2 modes: start position...
                    double allStartingY = newY * 0.3;
                    // Vertical jitter is between 0 and 30% of the base Y.
                    float startingY = (int)Math.Round(allStartingY * Rnd.NextDouble());

                    Color foreColor = getRndColor(50, 150);
                    float brightness = foreColor.GetBrightness();


                    using (Font f = new Font(aFontNames[Rnd.Next(aFontNames.Length-1)], fontSize, aFontStyles[Rnd.Next(aFontStyles.Length - 1)]))
                    {
                        float currentWidth = graphics.MeasureString(letter, f).Width;
                        // A clockwise-tilted first letter is moved left by 30% of its width. Later
                        // letters that sit more than 1.25 widths past the previous one are pulled
                        // back by a quarter width.
                        if (x0 == 0 && rotation > 0) newX -= (int)Math.Round(currentWidth * 0.3f);
                        if(x0 > 0 && newX > cX + (1.25f * previousWidth))
                        {
                            newX -= (int)Math.Round(previousWidth * 0.25f);
                        }
                        // A letter is outlined instead of filled with a one-in-five chance, but
                        // only while no letter has been outlined yet and only for colours with
                        // brightness 0.5 or less. So at most one letter per image is outlined.
                        bool applyText = !(Rnd.Next(0, 5) == 0 && appliedBrushCnt <= 0 ) || brightness > 0.5f;

                        

                        if (applyText)
                        {
                            using (SolidBrush textBrush = new SolidBrush(foreColor))
                            {
                                graphics.DrawString(letter, f, textBrush, newX, (newY + (int)Math.Round(startingY)));
                            }
                        }
                        else
                        {
                            ++appliedBrushCnt;

                            // Font sizes are in points, while GraphicsPath.AddString takes its
                            // size in pixels here, so 96/72 converts at 96 DPI.
                            fontSize = fontSize * 96 / 72;

                            // The outline pen width is between 0.7 and 2.2 pixels.
                            float fps = 0.7f + (Convert.ToSingle(Rnd.NextDouble()) * 1.5f);

                            using (GraphicsPath gp = new GraphicsPath())
                            {
                                gp.AddString(letter, f.FontFamily, (int)f.Style, fontSize, new Point(newX, newY + (int)Math.Round(startingY)), fontFormat);

                                using (Pen pen = new Pen(foreColor, fps))
                                {
                                    graphics.DrawPath(pen, gp);
                                }
                            }
                        }
                        previousWidth = currentWidth;
                    }

                    graphics.ResetTransform();
                    // cX records where this letter started; the next letter's spacing rules
                    // measure from it.
                    cX = newX;
                }
                #endregion
            }
        }
    }

    private bool isProblematicSmallChar(char letter)
    {
        int idx = Array.IndexOf(_problematicSmallChars, letter);
        return !(idx == -1);
    }
    private bool isProblematicUpperChar(char letter)
    {
        int idx = Array.IndexOf(_problematicUpperChars, letter);
        return !(idx == -1);
    }

    /// <summary>
    /// Each channel is drawn from [from, to), because the upper bound of Random.Next is exclusive.
    /// </summary>
    private Color getRndColor(int from, int to)
    {
        Color result = Color.FromArgb(Rnd.Next(from, to), Rnd.Next(from, to), Rnd.Next(from, to)); ;
        return result;
    }


    /// <summary>
    /// Returns the ticket's UserData only for a ticket that decrypts and has not expired. A
    /// malformed or tampered value, or an expired ticket, yields null, which the handlers treat
    /// like no challenge.
    /// </summary>
    public string Decrypt(string challenge)
    {

        try
        {
            System.Web.Security.FormsAuthenticationTicket ticket = System.Web.Security.FormsAuthentication.Decrypt(challenge);
            if (ticket != null && !ticket.Expired)
                return ticket.UserData;

        }
        catch (ArgumentException)
        {
        }
        catch (HttpException)
        {
        }

        return null;
    }
    /// <summary>
    /// The ticket carries the content as UserData and expires 30 minutes after creation. It needs a
    /// current HTTP request, because the ticket name is the client's host address.
    /// </summary>
    public string Encrypt(string content) {
        System.Web.Security.FormsAuthenticationTicket ticket = new System.Web.Security.FormsAuthenticationTicket(1,
            HttpContext.Current.Request.UserHostAddress, DateTime.Now, DateTime.Now.AddMinutes(30), false, content);

        return System.Web.Security.FormsAuthentication.Encrypt(ticket);
    }

    /// <summary>
    /// Null until one of the drawing methods has run.
    /// </summary>
    public Bitmap Result
    {
        get { return result; }
    }
}
