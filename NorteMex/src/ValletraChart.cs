/*
 * Server control that turns a bound list, a DataView or a DataSet's first table into a chart
 * image, saves it as a file under Url and renders an img tag with an optional HTML image map.
 * Property setters call PChanged, which only flags that ProcessData must run; the draw methods
 * then run it lazily before painting. ProcessData enumerates the source several times and fills
 * the shared value arrays, the window bounds, the scale, the legend layout and the map areas. The
 * bar, line, stalk or pie painters read that state and add map geometry. Render skips drawing when
 * the image file already exists, and then loads the map markup saved beside it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Data;
using System.IO;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace NorteMex
{
    /// <summary>
    /// Most private fields below are scratch state written by ProcessData and read by
    /// DrawNormalChart, DrawPieChart and their helpers, so the drawing helpers only make sense
    /// after a ProcessData run on the same instance.
    /// </summary>
    [ToolboxData("<{0}:ValletraChart runat=\"server\"></{0}:ValletraChart>")]
    public class ValletraChart : System.Web.UI.WebControls.WebControl
    {
        private Random _rnd;
        /// <summary>
        /// Static, so one timestamp is shared by every instance in the process; because it starts
        /// at MinValue, the first checkFileExists call purges old images.
        /// </summary>
        private static DateTime _timeLastChecked = DateTime.MinValue;
        #region private static Colors
        // Very light smoke color (RGB: 240, 240, 240).
        private static Color VeryLightSmoke = Color.FromArgb(240, 240, 240); 
        // Very light blue color (RGB: 235, 240, 255).
        private static Color VeryLightBlue = Color.FromArgb(235, 240, 255);
        // Very light yellow color (RGB: 255, 255, 230).
        private static Color VeryLightYellow =  Color.FromArgb(255, 255, 230); 
        #endregion

        #region Private member variables
        // data source
        private object dataSource;
        /// <summary>
        /// When true, yRange comes from the visible window's values; otherwise it comes from every
        /// value in the source, so zooming keeps the same scale.
        /// </summary>
        private bool autoScale;
        /// <summary>
        /// drawPoints, drawStalks, drawBars and drawLines are set together by setChartStyle, but
        /// each can still be changed alone afterwards through its own property, so any mix can be
        /// drawn.
        /// </summary>
        private bool drawPoints;
        private bool drawStalks;
        private bool drawBars;
        private bool drawLines;
        private bool drawVerticalAxisMarks;
        private bool drawHorizontalAxisMarks;
        private bool drawVerticalAxisLines;
        private bool drawVerticalAxisText;
        private bool drawHorizontalAxisText;
        private bool borderEnabled;
        private bool innerBorderEnabled;
        // colors
        private Color pointsColor;
        private Color stalksColor;
        private Color innerPointsColor;
        /// <summary>
        /// One color per series; initLinesColors pads it to RowsCount entries with palette colors,
        /// and entry 0 is the pen for the first series' line.
        /// </summary>
        private Color[] linesColors;
        private Color backColor;
        private Color marksColor;
        private Color textColor;
        private Color frameColor;
        private Color innerFrameColor;
        private Color axisColor;
        private Color barLinesColor;

        /// <summary>
        /// data1 and data2 have viewW + 2 slots. When the window has more values than pixel
        /// columns, they hold each column's maximum and minimum, with NaN for empty columns;
        /// otherwise data1 holds each stored row's x offset in pixels and data2 its first-series
        /// value.
        /// </summary>
        private double[] data1;
        private double[] data2;
        /// <summary>
        /// Values of series 2 onward, indexed [slot, series - 1]; only allocated when there is more
        /// than one series.
        /// </summary>
        private double[,] data3;
        /// <summary>
        /// Pixels per value unit above the zero line, viewH2 / yRange; once the origin moves to the
        /// zero line, a value v is drawn at y = -v * zkoef.
        /// </summary>
        private double zkoef;
        /// <summary>
        /// Field names from YColFields split on ';'; index 0 is the first series, whose values go
        /// into data2.
        /// </summary>
        private string[] dataCols;
        private string[] dataColCaptions;
        private string[] dataColFormats;
        /// <summary>
        /// Allocated once with viewW + 2 entries when an X field is set, and reused by later
        /// ProcessData runs; entries follow the slot order of data1 and data2.
        /// </summary>
        private string[] _xLabels;
        /// <summary>
        /// ID values from XIDField, one per slot, read by getMapLinkUrlForIndex to build pie slice
        /// links.
        /// </summary>
        private object[] _xIDValues;

        /// <summary>
        /// Largest absolute value on the Y scale, taken from the window or from all data depending
        /// on AutoScale; after ProcessData it is never zero, because 0.1 replaces 0.
        /// </summary>
        private double yRange;
        private double dataMinValue;
        private double dataMaxValue;
        /// <summary>
        /// Number of items the source yielded in the last ProcessData run, skipped nested
        /// enumerables included.
        /// </summary>
        private int dataLength;
        private double viewMinValue;
        private double viewMaxValue;
        /// <summary>
        /// viewIndex and viewLength select the rows shown; ProcessData clamps them to the data and
        /// treats a length of 0 as the whole source.
        /// </summary>
        private int viewIndex;
        private int viewLength;
        /// <summary>
        /// Last window reported through ViewChanged; comparing against these keeps the event from
        /// firing when a run leaves the window unchanged.
        /// </summary>
        private int _viewIndex;
        private int _viewLength;
        /// <summary>
        /// Plot area in pixels after borders, margins, padding, legend and axis text are taken off;
        /// the pie legend layout can reduce it further.
        /// </summary>
        private int viewW;
        private int viewH;
        /// <summary>
        /// Height above the zero line; equal to viewH unless zeroYInCenter halves it to leave room
        /// for negative values below.
        /// </summary>
        private int viewH2;
        /// <summary>
        /// Height of the pie ellipse, which is viewH less the rim depth _pieShift.
        /// </summary>
        private int elViewH;
        private int centerLineY;

        private int marginX;
        private int marginY;
        private int paddingX;
        private int paddingY;
        /// <summary>
        /// Widest formatted value and the text height, measured by ProcessData to reserve axis room
        /// and to place labels.
        /// </summary>
        private int fontMaxWidth;
        private int fontMaxHeight;

        /// <summary>
        /// Half the side of a point square; points are drawn 2 * pointSize wide, so the default
        /// gives 4-pixel squares.
        /// </summary>
        private int pointSize = 2;

        /// <summary>
        /// Color names resolved with Color.FromName; getPieColor uses them before the built-in
        /// palette.
        /// </summary>
        private string[] _pieColors;
        /// <summary>
        /// Full-alpha color of each drawn slice by slot index, written by DrawPieChart and read by
        /// drawPieLegend for the swatches.
        /// </summary>
        private Color[] _pieUsedColors;
        private string[] _pieCaptions;
        /// <summary>
        /// Number of pie legend entries: the positive values plus the 'others' entry when one is
        /// added.
        /// </summary>
        private int _pieValuesCount;
        /// <summary>
        /// Sum of the values beyond the pie cutoff, shown as the 'others' legend value; it is 0
        /// when that entry only stands for zero-valued rows.
        /// </summary>
        private double _pieOthersValue;
        /// <summary>
        /// Legend box size and cell size, set by PreparePieLegend or PrepareNormalLegend and read
        /// by the legend painters.
        /// </summary>
        private int LegendHeight;
        private int LegendWidth;
        private int LegendColWidth;
        private int LegendRowHeight;

        /// <summary>
        /// Reused between runs while Width and Height stay the same; ProcessData disposes and
        /// replaces it when the size changes.
        /// </summary>
        private Bitmap bitmap;
        private Font font;
        /// <summary>
        /// Enumerated several times per ProcessData run, so the bound source must yield the same
        /// items in the same order on every pass.
        /// </summary>
        private System.Collections.IEnumerable dataEnumInterface;
        private int width;
        private int height;
        private string name;

        /// <summary>
        /// PNG unless Url ends in '.gif'; used when the bitmap is saved.
        /// </summary>
        private ImageFormat _format = ImageFormat.Png;
        /// <summary>
        /// Cache for checkFileExists; _fileChecked is cleared when Url changes so that the new path
        /// gets tested.
        /// </summary>
        private bool _fileExists = false;
        private bool _fileChecked = false;
        /// <summary>
        /// Set by WriteImage so that ProcessData does not stop early because an image file already
        /// exists while a new one is being written.
        /// </summary>
        private bool _drawing = false;
        private bool _mapEnabled = true;
        private string _mapName = "map";
        private string _otherItemsCaption = "Ostatní";
        /// <summary>
        /// One entry per value and series. ProcessData allocates and titles them, the painters add
        /// geometry, and getMapCode turns them into area tags; while the array is null, getMapCode
        /// loads saved markup instead.
        /// </summary>
        private MapArea[] _mapAreas = null;
        private bool _detailLinksEnabled = false;
        /// <summary>
        /// When false, zero values get no detail link in the map.
        /// </summary>
        private bool _detailLinkForZero = false;

        private ChartStyle _style = ChartStyle.Bars;
        /// <summary>
        /// Rotation of the X labels in degrees; ProcessData sets 15 when labels are too wide, and
        /// nothing in this class sets it back.
        /// </summary>
        private float horizontalAxisTextAngle = 0.0f;

        /// <summary>
        /// Space below the zero line kept for X labels; drawNormalLegend also uses it to place a
        /// Down legend under them.
        /// </summary>
        private int downViewMargin = 0;
        /// <summary>
        /// When N &gt; 0, only every (N + 1)th slot gets a value label and an X label; 0 labels
        /// every slot.
        /// </summary>
        private int _XLabelsSkipping = 0;

        /// <summary>
        /// Set once getXCaption meets a DateTime X value; it turns on the today cutoff in drawing
        /// and stops labels from being tilted.
        /// </summary>
        private bool _XisDate = false;
        /// <summary>
        /// Position of today's row relative to the window; the large default keeps every slot
        /// drawable until a row dated today is found.
        /// </summary>
        private int _todayIndex = 10000;
        private Color valueBgColor = VeryLightYellow;
        private bool innerPointsAsLines = false;

        /// <summary>
        /// Sum of the first series' values over the whole source; a pie share is a data2 value
        /// divided by this sum.
        /// </summary>
        private double _valuesSum = 0;
        private string _YcolFields = "VisitsCount";
        private string _YcolCaptions = "Návštěvy";
        private string _YcolFormats = "";
        /// <summary>
        /// Only the first mask is used; '{x}' in it is replaced by the row's ID value.
        /// </summary>
        private string[] _detailLinkMasks = null;
        private string _XcolField = "";
        private string _XIDField = "";
        private string _title = "";

        /// <summary>
        /// When true, the zero line sits mid-height and viewH2 is halved; the Y-axis label
        /// positions also switch to the center.
        /// </summary>
        private bool zeroYInCenter = false;
        /// <summary>
        /// Picks which test decides whether a slice reaches the pie's front rim and gets a shadow.
        /// </summary>
        private bool _clockWise = true;
        /// <summary>
        /// Rotates the pie so the first slice is centred on angle 0 instead of starting there.
        /// </summary>
        private bool _centerFirstPie = true;
        /// <summary>
        /// After this many slices the rest become one 'others' slice; 0 turns the limit off.
        /// </summary>
        private int _maxPieValuesCount = 30;
        /// <summary>
        /// Percent of the total; once the drawn slices reach it, the remainder becomes the 'others'
        /// slice. 0 turns the limit off.
        /// </summary>
        private double _maxPiePart = 95;
        private PieLegendPositionEnum _pieLegendPosition = PieLegendPositionEnum.Right;
        private LegendPositionEnum _normalLegendPosition = LegendPositionEnum.Down;
        private bool _pieLegendByRows = false;
        /// <summary>
        /// Percent by which getPieColor brightens every palette color, by passing a negative amount
        /// to getDarkenColor.
        /// </summary>
        private int _PieBrightness = 20;
        private bool _PieShowRelValues = true;
        private bool _PieShowAbsValues = true;
        private bool _PieShowValuesInCircle = true;
        private string _strAllValuesAreZero = "Všechny hodnoty jsou nulové";
        private string _dateFormat = "{0:d/M/}";
        /// <summary>
        /// Slot index of the 'others' pie entry, or -1 when there is none.
        /// </summary>
        private int _PieOthersIndex = -1;
        /// <summary>
        /// Pixel depth of the pie's rim, drawn below the ellipse.
        /// </summary>
        private int _pieShift = 16;
        private int LegendCols = 1;
        private int LegendRows = 1;
        #endregion

        #region Events
        /// <summary>
        /// Handler for ViewChanged, which ProcessData raises when the clamped window differs from
        /// the last one reported.
        /// </summary>
        public delegate void ViewChangedEventHandler(object sender, ViewEventArgs e);

        /// <summary>
        /// Occurs when view is changed.
        /// </summary>
        [Category("Misc"), Description("Occurs when view is changed.")]
        public event ViewChangedEventHandler ViewChanged;

        /// <summary>
        /// Handler for OnGetXCaption; a handler may replace the caption through the event args
        /// before it is stored.
        /// </summary>
        public delegate void GetXCaptionEventHandler(object sender, GetXCaptionEventArgs e);

        /// <summary>
        /// Occurs when XCaption is needed.
        /// </summary>
        [Category("Misc"), Description("Occurs when XCaption is needed.")]
        public event GetXCaptionEventHandler OnGetXCaption;

        #endregion

        /// <summary>
        /// Defaults give a 350 x 250 image with every axis element on; processDataNeed starts true
        /// so that the first draw processes the data.
        /// </summary>
        public ValletraChart()
        {
            width = 350;
            height = 250;
            marginX = marginY = 6;
            paddingX = paddingY = 12;
            drawPoints = true;
            drawLines = true;
            drawStalks = true;
            drawHorizontalAxisText = drawHorizontalAxisMarks = true;
            drawVerticalAxisText = drawVerticalAxisMarks = true;
            drawVerticalAxisLines = true;
            borderEnabled = true;
            innerBorderEnabled = false;

            backColor = Color.White; 
            pointsColor = Color.Black;
            innerPointsColor = Color.White;
            stalksColor = Color.DarkBlue;
            marksColor = Color.Black;
            barLinesColor = Color.Black;
            textColor = Color.Black; 
            frameColor= Color.Black; 
            innerFrameColor = Color.Gray;
            axisColor = Color.Gray;

            processDataNeed = true;
        }

        /// <summary>
        /// Setting Url clears the cached file-existence check so the next Render tests the new
        /// path; a '.gif' ending, in any case, switches the saved format to GIF.
        /// </summary>
        [Category("Url"), DefaultValue("graph.png"),
        Description("Url for saving image.")]
        public string Url {
            get { return url; }
            set 
            { 
                url = value; 
                if ( url.ToLower().EndsWith(".gif") )
                    _format = ImageFormat.Gif;
                _fileChecked = false;
            }
        } string url = "";

        /// <summary>
        /// Written as the img alt text by Render.
        /// </summary>
        [Category("Name"), DefaultValue("Graph"),
        Description("Graph name.")]
        public string Name { get { return name; } set { name = value; } }

        /// <summary>
        /// getMapCode overwrites this with UniqueID + '$map' whenever it builds markup, which keeps
        /// the map name unique per control.
        /// </summary>
        [Category("Behavior"), DefaultValue("map"),
        Description("Name of image map.")]
        public string MapName { get { return _mapName; } set { _mapName = value; } }

        /// <summary>
        /// Caption of the pie's grouped remainder entry.
        /// </summary>
        public string OtherItemsCaption { get { return _otherItemsCaption; } set { _otherItemsCaption = value; } }

        [Category("Behavior"), DefaultValue(false),
        Description("Usage of image map is enabled.")]
        public bool MapEnabled { get { return _mapEnabled; } set { _mapEnabled = value; } }

        /// <summary>
        /// Sets the four drawing flags for a style: bars only, lines with points, stalks with
        /// points, or none for Pie, which DrawImage paints separately. DrawPoints is set through
        /// its property and so also calls PChanged.
        /// </summary>
        private void setChartStyle(ChartStyle value)
        {
            _style = value;
            switch (_style)
            {
                case ChartStyle.Bars:
                    { drawBars = true; drawLines = false; drawStalks = false; DrawPoints = false; break; }
                case ChartStyle.Lines:
                    { drawBars = false; drawLines = true; drawStalks = false; DrawPoints = true; break; }
                case ChartStyle.Stalks:
                    { drawBars = false; drawLines = false; drawStalks = true; DrawPoints = true; break; }
                case ChartStyle.Pie:
                    { drawBars = false; drawLines = false; drawStalks = false; DrawPoints = false; break; }
            }
        }

        /// <summary>
        /// Input data.
        /// </summary>
        [Category("Data"), Description("Input data.")]
        public object DataSource
        {
            // Clearing the enumerable first means that a value which is neither enumerable nor a
            // DataSet with tables leaves the chart without data.
            set 
            {
                dataEnumInterface = null;
                assignDataSource(value);
            }
            get { return dataSource; }
        }

        /// <summary>
        /// Any IEnumerable is enumerated directly, and a DataView is flagged so X labels can be
        /// read from its rows. A DataSet is not enumerable itself, so it is charted through its
        /// first table's DefaultView; a DataSet without tables gives no data. Always forces a
        /// reprocess.
        /// </summary>
        private void assignDataSource(object value)
        {
            dataSource = value;
            _isDataset = false;
            _isDataview = false;
            if (dataSource is System.Collections.IEnumerable)
            {
                dataEnumInterface = (System.Collections.IEnumerable)dataSource;
                _isDataview = dataSource is System.Data.DataView;
            }
            else
            {
                if (dataSource is System.Data.DataSet && dataSource != null)
                {
                    _isDataset = true;
                    System.Data.DataSet ds = (System.Data.DataSet)dataSource;
                    if (ds.Tables.Count > 0)
                    {
                        System.Data.DataTable dt = ds.Tables[0];
                        dataEnumInterface = ((System.Data.DataSet)dataSource).Tables[0].DefaultView;
                    }
                }
            }
            PChanged(true);
        }

        

        /// <summary>
        /// Field for X data.
        /// </summary>
        [Category("Data"), DefaultValue("Date1"),
        Description("Field for X data.")]
        public string XColField
        {
            // Changing the X field forces ProcessData so that the labels are read again.
            set { _XcolField = value; PChanged(true); }
            get { return _XcolField; }
        }

        /// <summary>
        /// Field for ID of X data (typically intIDLevel).
        /// </summary>
        [Category("Data"), DefaultValue("intIDLevel"),
        Description("Field for ID of X data (typically intIDLevel).")]
        public string XIDField
        {
            set { _XIDField = value; PChanged(true); }
            get { return _XIDField; }
        }

        /// <summary>
        /// Only decides, in getMapCode, whether areas with links get an href; it does not trigger
        /// reprocessing.
        /// </summary>
        public bool detailLinksEnabled
        {
            get { return _detailLinksEnabled; }
            set { _detailLinksEnabled = value; }
        }

        /// <summary>
        /// Field(s) for Y data.
        /// </summary>
        [Category("Data"), DefaultValue("VisitsCount"),
        Description("Field(s) for Y data.")]
        public string YColFields
        {
            // Splits the fields and sets RowsCount before forcing a reprocess.
            set {
                setYcolFields(value);
                PChanged(true);
            }
            get { return _YcolFields; }
        }

        /// <summary>
        /// Caption(s) for Y data.
        /// </summary>
        [Category("Data"), DefaultValue("Návštěvy"),
        Description("Caption(s) for Y data.")]
        public string YColCaptions
        {
            set { 
                setYcolCaptions(value);
                PChanged(true);
            }
            get { return _YcolCaptions; }
        }

        /// <summary>
        /// Format string(s) for Y data.
        /// </summary>
        [Category("Data"), DefaultValue(""),
        Description("Format string(s) for Y data.")]
        public string YColFormats
        {
            set
            {
                setYcolFormats(value);
                PChanged(true);
            }
            get { return _YcolFormats; }
        }

        /// <summary>
        /// Empty or null input is ignored, so the previous fields stay. RowsCount becomes the
        /// number of ';'-separated names; 'A;B;C' gives three series. Captions and formats are
        /// sized from RowsCount when they are set, so the fields should be set first.
        /// </summary>
        private void setYcolFields(string value)
        {
            if (value != "" && value != null)
            {
                _YcolFields = value;
                dataCols = _YcolFields.Split(';');
                if (dataCols != null && dataCols.Length > 0) {
                    _rowsCount = dataCols.Length;
                } else {
                    _rowsCount = 1;
                }
            }
        }

        /// <summary>
        /// Keeps all parts when there are at least RowsCount of them; otherwise pads to RowsCount
        /// with nulls, so 'X' with three series gives ['X', null, null].
        /// </summary>
        private void setYcolCaptions(string value)
        {
            if (value != "" && value != null)
            {
                _YcolCaptions = value;
                string[] parts = _YcolCaptions.Split(';');
                if (parts.Length >= _rowsCount)
                    dataColCaptions = parts;
                else
                {
                    dataColCaptions = new string[_rowsCount];
                    for (int i = 0; i < parts.Length; i++)
                    {
                        dataColCaptions[i] = parts[i];
                    }
                }
            }
        }

        /// <summary>
        /// Same padding as the captions; a missing or empty format makes formatValue fall back to
        /// ToString.
        /// </summary>
        private void setYcolFormats(string value)
        {
            if (value != "" && value != null)
            {
                _YcolFormats = value;
                string[] parts = _YcolFormats.Split(';');
                if (parts.Length >= _rowsCount)
                    dataColFormats = parts;
                else
                {
                    dataColFormats = new string[_rowsCount];
                    for (int i = 0; i < parts.Length; i++)
                    {
                        dataColFormats[i] = parts[i];
                    }
                }
            }
        }

        /// <summary>
        /// Returns count of data rows.
        /// </summary>
        [Category("Data"), DefaultValue(1),
        Description("Returns count of data rows.")]
        public int RowsCount
        {
            // Series count taken from YColFields; it is 1 until fields are set.
            get { return _rowsCount; }
        }

        private int _rowsCount = 1;

        /// <summary>
        /// Inverse order of bars for data rows
        /// </summary>
        [Category("Appearance"), 
        Description("Inverse order of bars for data rows")]
        public bool InverseRowsOrder
        {
            // When true, the first series' bar is drawn last, on top and at the rightmost offset,
            // and the other series are drawn in reverse order.
            set { _inverseRowsOrder = value; PChanged(false); }
            get { return _inverseRowsOrder; }
        } private bool _inverseRowsOrder = true;

        /// <summary>
        /// Automatically sets scale of actual view.
        /// </summary>
        [Category("Behavior"), DefaultValue(false),
        Description("Automatically sets scale of actual view.")]
        public bool AutoScale
        {
            // Forces a reprocess because yRange depends on this flag.
            set { autoScale=value; PChanged(true); }
            get { return autoScale; }
        }
        
        /// <summary>
        /// Main style.
        /// </summary>
        [Category("Appearance"), DefaultValue(true),
        Description("Main style.")]
        public ChartStyle MainStyle
        {
            // Applies the style's drawing flags.
            set { setChartStyle(value); PChanged(false); }
            get { return _style; }
        }

        /// <summary>
        /// Color names of pie sectors
        /// </summary>
        [Category("Appearance"), Description("Color names of pie sectors")]
        public string[] PieColors
        {
            // Color names used for slices and for default series colors.
            set 
            {
                _pieColors = value;
                PChanged(false);
            }
            get { return _pieColors; }
        }

        /// <summary>
        /// Show relative values on pie chart
        /// </summary>
        [Category("Appearance"), Description("Show relative values on pie chart")]
        public bool PieShowRelativeValues
        {
            set { _PieShowRelValues = value; PChanged(false); }
            get { return _PieShowRelValues; }
        }

        /// <summary>
        /// Show values right in circle of pie chart
        /// </summary>
        [Category("Appearance"), Description("Show values right in circle of pie chart")]
        public bool PieShowValuesInCircle
        {
            // No reprocess is needed, because drawPieValues reads this flag at draw time.
            set { _PieShowValuesInCircle = value;}
            get { return _PieShowValuesInCircle; }
        }

        /// <summary>
        /// Show absolute values on pie chart
        /// </summary>
        [Category("Appearance"), Description("Show absolute values on pie chart")]
        public bool PieShowAbsoluteValues
        {
            set { _PieShowAbsValues = value; PChanged(false); }
            get { return _PieShowAbsValues; }
        }

        /// <summary>
        /// Text to show on pie chart when all values are zero
        /// </summary>
        [Category("Appearance"), Description("Text to show on pie chart when all values are zero")]
        public string Text_AllValuesAreZero
        {
            set { _strAllValuesAreZero = value; PChanged(false); }
            get { return _strAllValuesAreZero; }
        }

        /// <summary>
        /// Format for dates
        /// </summary>
        [Category("Appearance"), Description("Format for dates")]
        public string DateFormat
        {
            // Composite format string passed to string.Format with a DateTime X value, such as the
            // default '{0:d/M/}'; it is read when labels are built.
            set { _dateFormat = value; }
            get { return _dateFormat; }
        }

        /// <summary>
        /// Chart title
        /// </summary>
        [Category("Appearance"), Description("Chart title")]
        public string Title
        {
            set { _title = value; PChanged(false); }
            get { return _title; }
        }

        /// <summary>
        /// Max count of values in pie chart, other values will be drawn as "others" part
        /// </summary>
        [Category("Behavior"), DefaultValue(10), Description("Max count of values in pie chart, other values will be drawn as \"others\" part")]
        public int MaxPieValuesCount
        {
            // Limit on the number of slices before the remainder is grouped; 0 turns it off.
            set { _maxPieValuesCount = value; PChanged(false); }
            get { return _maxPieValuesCount; }
        }

        /// <summary>
        /// Max part of pie chart to draw "others" part
        /// </summary>
        [Category("Behavior"), DefaultValue(95), Description("Max part of pie chart to draw \"others\" part")]
        public double MaxPiePart
        {
            // Percent of the total after which the remainder is grouped; 0 turns it off.
            set { _maxPiePart = value; PChanged(false); }
            get { return _maxPiePart; }
        }

        /// <summary>
        /// Set skipping of labels at X-axis when values are too near to each other
        /// </summary>
        [Category("Behavior"), DefaultValue(0), Description("Set skipping of labels at X-axis when values are too near to each other")]
        public int XLabelsSkipping
        {
            // No reprocess; this value is only read while drawing.
            set { _XLabelsSkipping = value; }
            get { return _XLabelsSkipping; }
        }

        /// <summary>
        /// Mask(s) for detail link url
        /// </summary>
        [Category("Behavior"), Description("Mask(s) for detail link url")]
        public string[] detailLinkMasks
        {
            // Masks for detail URLs; only the first is used, with '{x}' replaced by the row's ID.
            set { _detailLinkMasks = value; }
            get { return _detailLinkMasks; }
        }

        /// <summary>
        /// Position of legend on the pie chart
        /// </summary>
        [Category("Appearance"), DefaultValue(PieLegendPositionEnum.Down), Description("Position of legend on the pie chart")]
        public PieLegendPositionEnum PieLegendPosition
        {
            set { _pieLegendPosition = value; PChanged(false); }
            get { return _pieLegendPosition; }
        }

        /// <summary>
        /// Where PrepareNormalLegend reserves room for the legend; None skips the legend entirely.
        /// </summary>
        [Category("Appearance"), DefaultValue(95), Description("")]
        public LegendPositionEnum NormalLegendPosition
        {
            set { _normalLegendPosition = value; PChanged(false); }
            get { return _normalLegendPosition; }
        }

        /// <summary>
        /// Case-insensitive. 'down', 'left' and 'right' map directly, '', 'incircle' and 'inchart'
        /// give InCircle, and anything else gives None. A null argument throws at ToLower.
        /// </summary>
        public static PieLegendPositionEnum PieLegendFromString(string value)
        {
            switch (value.ToLower())
            {
                case "down": return PieLegendPositionEnum.Down;
                case "left": return PieLegendPositionEnum.Left;
                case "right": return PieLegendPositionEnum.Right;
                case "": case "incircle": case "inchart": return PieLegendPositionEnum.InCircle;
            }
            return PieLegendPositionEnum.None;
        }

        /// <summary>
        /// Draw points.
        /// </summary>
        [Category("Appearance"), DefaultValue(true), 
        Description("Draw points.")]
        public bool DrawPoints
        {
            set { drawPoints=value; PChanged(false); }
            get { return drawPoints; }
        }
        /// <summary>
        /// Draw stalks.
        /// </summary>
        [Category("Appearance"), DefaultValue(true), 
        Description("Draw stalks.")]
        public bool DrawStalks
        {
            set { drawStalks=value; PChanged(false); }
            get { return drawStalks; }
        }

        /// <summary>
        /// Draw bars.
        /// </summary>
        [Category("Appearance"), DefaultValue(true), 
        Description("Draw bars.")]
        public bool DrawBars
        {
            set { drawBars=value; PChanged(false); }
            get { return drawBars; }
        }

        /// <summary>
        /// Bar's width in percent.
        /// </summary>
        [Category("Appearance"), DefaultValue(true), 
        Description("Bar's width in percent.")]
        public int BarWidth
        {
            // Share of each slot's width, in percent, taken by the bar; the rest is split as equal
            // space on both sides.
            set { barWidth = value; PChanged(false); }
            get { return barWidth; }
        } private int barWidth = 75;

        /// <summary>
        /// On the top of each bar is value.
        /// </summary>
        [Category("Appearance"), DefaultValue(true),
        Description("On the top of each bar is value.")]
        public bool ValueOnBar
        {
            set { valueOnBar = value; PChanged(false); }
            get { return valueOnBar; }
        } private bool valueOnBar = true;

        /// <summary>
        /// On the top of each point is value.
        /// </summary>
        [Category("Appearance"), DefaultValue(true),
        Description("On the top of each point is value.")]
        public bool ValueOnPoint
        {
            set { valueOnPoint = value; PChanged(false); }
            get { return valueOnPoint; }
        } private bool valueOnPoint = true;

        /// <summary>
        /// Bars of other rows for each value are overlayed (percent)
        /// </summary>
        [Category("Appearance"), Description("Bars of other rows for each value are overlayed (percent)")]
        public int BarsOverlayForRows
        {
            // Clamped to 0..100. Each further series' bar is shifted by (100 - overlay)% of a bar
            // width, so 100 stacks the bars fully and 0 puts them side by side.
            set
            {
                _rowsOverlay = value;
                if (_rowsOverlay > 100) _rowsOverlay = 100;
                if (_rowsOverlay < 0) _rowsOverlay = 0;
                PChanged(false);
            }
            get { return _rowsOverlay; }
        } int _rowsOverlay = 25;
        /// <summary>
        /// Draw lines.
        /// </summary>
        [Category("Appearance"), DefaultValue(true), 
        Description("Draw lines.")]
        public bool DrawLines
        {
            set { drawLines=value; PChanged(false); }
            get { return drawLines; }
        }

        /// <summary>
        /// background image.
        /// </summary>
        [Category("Appearance"), DefaultValue(""), 
        Description("background image.")]
        public string BackgroundImage
        {
            // Virtual path resolved with MapPathSecure when drawing; an empty string means no
            // image.
            set { bgImg=value; PChanged(false); }
            get { return bgImg; }
        } string bgImg="";

        /// <summary>
        /// background image and fill together.
        /// </summary>
        [Category("Appearance"), DefaultValue(false), 
        Description("background image and fill together.")]
        public bool BackgroundImageWithFill
        {
            // When true, the gradient is drawn over the image at the image-opacity alpha instead
            // of veiling the image with white.
            set { bgImgWithFill = value; }
            get { return bgImgWithFill; }
        } bool bgImgWithFill = false;

        /// <summary>
        /// Opacity of background image.
        /// </summary>
        [Category("Appearance"), DefaultValue(30), 
        Description("Opacity of background image.")]
        public int BackgroundImageOpacity
        {
            // Clamped to 0..100.
            set { 
                bgOpacity=value;
                if (bgOpacity > 100) bgOpacity = 100;
                if (bgOpacity < 0) bgOpacity = 0;
                PChanged(false); 
            }
            get { 
                return bgOpacity; 
            }
        }
        int bgOpacity = 30;

        /// <summary>
        /// Dark color (top-left) for background fill.
        /// </summary>
        [Category("Appearance"),
        Description("Dark color (top-left) for background fill.")]
        public Color BackgroundDarkColor { get { return bgDarkColor; } set { bgDarkColor = value; PChanged(false); } }
        /// <summary>
        /// Used for the pie chart's background gradients.
        /// </summary>
        Color bgDarkColor = ValletraChart.VeryLightBlue;

        /// <summary>
        /// White color (bottom-right] for background fill.
        /// </summary>
        [Category("Appearance"),
        Description("White color (bottom-right] for background fill.")]
        public Color BackgroundWhiteColor { get { return bgWhiteColor; } set { bgWhiteColor = value; PChanged(false); } }
        Color bgWhiteColor = Color.White;

        /// <summary>
        /// Dark color (top-left) for background fill.
        /// </summary>
        [Category("Appearance"),
        Description("Dark color (top-left) for background fill.")]
        public Color InnerBackgroundDarkColor { get { return bgInnerDarkColor; } set { bgInnerDarkColor = value; PChanged(false); } }
        /// <summary>
        /// Gradient colors of the plot area behind the normal chart.
        /// </summary>
        Color bgInnerDarkColor = Color.Navy;

        /// <summary>
        /// White color (bottom-right] for background fill.
        /// </summary>
        [Category("Appearance"),
        Description("White color (bottom-right] for background fill.")]
        public Color InnerBackgroundWhiteColor { get { return bgInnerWhiteColor; } set { bgInnerWhiteColor = value; PChanged(false); } }
        Color bgInnerWhiteColor = Color.White;

        /// <summary>
        /// Linear fill of bars is enabled
        /// </summary>
        [Category("Appearance"), DefaultValue(true),
        Description("Linear fill of bars is enabled")]
        public bool BarFillEnabled
        {
            set { barFillEnabled = value; PChanged(false); }
            get { return barFillEnabled; }
        }
        /// <summary>
        /// When false, bars get solid colors instead of white-to-dark gradients.
        /// </summary>
        bool barFillEnabled = true;

        /// <summary>
        /// Dark color for column fill.
        /// </summary>
        [Category("Appearance"),
        Description("Dark color for column fill.")]
        public Color BarDarkColor { get { return barDarkColor; } set { barDarkColor = value; PChanged(false); } }
        Color barDarkColor = Color.Navy;

        /// <summary>
        /// Dark color for other columns fill.
        /// </summary>
        [Category("Appearance"),
        Description("Dark color for other columns fill.")]
        public Color[] BarDarkColors { get { return barDarkColors; } set { 
            // Colors for series 2 onward; if the array is null when drawing starts,
            // DrawNormalChart fills it with palette colors and keeps them.
            setOtherBarsDarkColors(value);
            PChanged(false); } }
        Color[] barDarkColors = null;
        private void setOtherBarsDarkColors(Color[] value) {
            barDarkColors = value;

        }

        /// <summary>
        /// White color for column fill.
        /// </summary>
        [Category("Appearance"),
        Description("White color for column fill.")]
        public Color BarWhiteColor { get { return barWhiteColor; } set { barWhiteColor = value; PChanged(false); } }
        Color barWhiteColor = Color.White;

        /// <summary>
        /// Border around picture
        /// </summary>
        [Category("Appearance"), DefaultValue(true),
        Description("Border around picture")]
        public bool BorderEnabled
        {
            set { borderEnabled = value; PChanged(false); }
            get { return borderEnabled; }
        }

        /// <summary>
        /// Second border around picture
        /// </summary>
        [Category("Appearance"), DefaultValue(true),
        Description("Second border around picture")]
        public bool InnerBorderEnabled
        {
            set { 
                innerBorderEnabled = value;
                PChanged(false); 
            }
            get { return innerBorderEnabled; }
        }

        /// <summary>
        /// Origin of view.
        /// </summary>
        [Category("Behavior"), 
        Description("Origin of view.")]
        public int ViewIndex
        {
            set { viewIndex = value; PChanged(true); }
            get { return viewIndex; }
        }

        /// <summary>
        /// Length of view.
        /// </summary>
        [Category("Behavior"), 
        Description("Length of view.")]
        public int ViewLength
        {
            set { viewLength = value; PChanged(true); }
            get { return viewLength; }
        }

        /// <summary>
        /// Y-axis values range.
        /// </summary>
        [Category("Misc"),
        Description("Y-axis values range.")]
        public double YRange
        {
            get { return yRange; }
        }

        /// <summary>
        /// Draw text on vertical axis.
        /// </summary>
        [Category("Appearance"), DefaultValue(true), 
        Description("Draw text on vertical axis.")]
        public bool DrawVerticalAxisText
        {
            set { 
                drawVerticalAxisText=value; PChanged(true); }
            get { return drawVerticalAxisText; }
        }

        /// <summary>
        /// Draw text on horizontal axis.
        /// </summary>
        [Category("Appearance"), DefaultValue(true), 
        Description("Draw text on horizontal axis.")]
        public bool DrawHorizontalAxisText
        {
            set { 
                drawHorizontalAxisText=value; 
                PChanged(true); 
            }
            get { return drawHorizontalAxisText; }
        }

        /// <summary>
        /// Draw marks on vertical axis.
        /// </summary>
        [Category("Appearance"), DefaultValue(true), 
        Description("Draw marks on vertical axis.")]
        public bool DrawVerticalAxisMarks
        {
            set { 
                drawVerticalAxisMarks=value; 
                PChanged(false); 
            }
            get { return drawVerticalAxisMarks; }
        }

        /// <summary>
        /// Draw horizontal lines on vertical axis.
        /// </summary>
        [Category("Appearance"), DefaultValue(true), 
        Description("Draw horizontal lines on vertical axis.")]
        public bool DrawVerticalAxisLines
        {
            set { drawVerticalAxisLines = value; PChanged(false); }
            get { return drawVerticalAxisLines; }
        }
        
        /// <summary>
        /// Draw marks on horizontal axis.
        /// </summary>
        [Category("Appearance"), DefaultValue(true),
        Description("Draw marks on horizontal axis.")]
        public bool DrawHorizontalAxisMarks
        {
            set { 
                drawHorizontalAxisMarks=value; 
                PChanged(false); 
            }
            get { return drawHorizontalAxisMarks; }
        }

        /// <summary>
        /// Color of points.
        /// </summary>
        [Category("Appearance"),
        Description("Color of points.")]
        public Color PointsColor
        {
            set { pointsColor = value; PChanged(false); }
            get { return pointsColor; }
        }
        /// <summary>
        /// Point size.
        /// </summary>
        [Category("Appearance"), 
        Description("Point size.")]
        public int PointSize
        {
            set { pointSize = value; PChanged(false); }
            get { return pointSize; }
        }
        /// <summary>
        /// Color of stalks.
        /// </summary>
        [Category("Appearance"),
        Description("Color of stalks.")]
        public Color StalksColor
        {
            set { stalksColor = value; PChanged(false); }
            get { return stalksColor; }
        }
        /// <summary>
        /// Color of point inner.
        /// </summary>
        [Category("Appearance"),
        Description("Color of point inner.")]
        public Color InnerPointsColor
        {
            set { innerPointsColor = value; PChanged(false); }
            get { return innerPointsColor; }
        }
        /// <summary>
        /// Inner color of points is the same as line.
        /// </summary>
        [Category("Appearance"),
        Description("Inner color of points is the same as line.")]
        public bool InnerPointsAsLines
        {
            set { innerPointsAsLines = value; PChanged(false); }
            get { return innerPointsAsLines; }
        }
        /// <summary>
        /// Color of lines.
        /// </summary>
        [Category("Appearance"),
        Description("Color of lines.")]
        public Color[] LinesColors
        {
            set { linesColors = value; PChanged(false); }
            get { return linesColors; }
        }
        /// <summary>
        /// Color of background.
        /// </summary>
        [Category("Appearance"),
        Description("Color of background.")]
        public Color BackColor
        {
            set { backColor = value; PChanged(false); }
            get { return backColor; }
        }
        /// <summary>
        /// Color of marks.
        /// </summary>
        [Category("Appearance"),
        Description("Color of marks.")]
        public Color MarksColor
        {
            set { marksColor = value; PChanged(false); }
            get { return marksColor; }
        }

        /// <summary>
        /// Color of lines around of bars.
        /// </summary>
        [Category("Appearance"),
        Description("Color of lines around of bars.")]
        public Color BarLinesColor
        {
            set { barLinesColor = value; PChanged(false); }
            get { return barLinesColor; }
        }

        /// <summary>
        /// Color of text.
        /// </summary>
        [Category("Appearance"),
        Description("Color of text.")]
        public Color TextColor
        {
            set { textColor = value; PChanged(false); }
            get { return textColor; }
        }

        /// <summary>
        /// Background color of text values on chart.
        /// </summary>
        [Category("Appearance"),
        Description("Background color of text values on chart.")]
        public Color ValueBackgroundColor
        {
            set { valueBgColor = value; PChanged(false); }
            get { return valueBgColor; }
        }

        /// <summary>
        /// Color of lines.
        /// </summary>
        [Category("Appearance"),
        Description("Color of lines.")]
        public Color FrameColor
        {
            set { frameColor = value; PChanged(false); }
            get { return frameColor; }
        }
        /// <summary>
        /// Color of inner frame.
        /// </summary>
        [Category("Appearance"),
        Description("Color of inner frame.")]
        public Color InnerFrameColor
        {
            set { innerFrameColor = value; PChanged(false); }
            get { return innerFrameColor; }
        }
        /// <summary>
        /// Color of axis.
        /// </summary>
        [Category("Appearance"),
        Description("Color of axis.")]
        public Color AxisColor
        {
            set { axisColor = value; PChanged(false); }
            get { return axisColor; }
        }
        
        /// <summary>
        /// Outer gap, in pixels, between the image edge and the inner border.
        /// </summary>
        public Size Margin { 
            set { 
                marginX = value.Width;
                marginY = value.Height;
                PChanged(true);
            }
            get
            {
                return new Size(marginX,marginY);
            }
        }

        /// <summary>
        /// Gap between the inner border and the plot area.
        /// </summary>
        public Size Padding { 
            set { 
                paddingX = value.Width;
                paddingY = value.Height;
                PChanged(true);
            }
            get
            {
                return new Size(paddingX,paddingY);
            }
        }

        /// <summary>
        /// Only raises processDataNeed and never clears it, so a non-forcing change never cancels a
        /// pending reprocess. Outside design mode the work waits for the next draw; in design mode
        /// it runs at once.
        /// </summary>
        private void PChanged(bool forceProcessData)
        {
            if (forceProcessData)
            {
                processDataNeed = forceProcessData;
            }
            if (this.DesignMode && processDataNeed) ProcessData();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        public override void Dispose()
        {
            // Releases the cached bitmap and font that ProcessData created.
            if ( bitmap !=null )
                bitmap.Dispose();
            if ( font!=null )
                font.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// In design mode, binds a sample int array so the designer shows a chart.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if(this.DesignMode){
                DataSource = new int[] { -3, -2, -1, 0 , 1, 2 ,3 } ;
            }
        }

        /// <summary>
        /// Reads the map markup saved beside the image as '&lt;image path&gt;.map'; any failure
        /// gives an empty string, which Render treats as no map.
        /// </summary>
        protected string loadMapCode() {
            string fileName = MapPathSecure(url) + ".map"; 
            string dirName = System.IO.Path.GetDirectoryName(fileName);
            try {
                return File.ReadAllText(fileName);
            } catch (Exception) {
                return "";
            }
        }

        /// <summary>
        /// Saves the map markup so that later requests served from the cached image can still
        /// render the map; write failures are ignored.
        /// </summary>
        protected void saveMapCode(string mapCode) {
            string fileName = MapPathSecure(url) + ".map";
            string dirName = System.IO.Path.GetDirectoryName(fileName);
            try {
                System.IO.File.WriteAllText(fileName, mapCode);
            } catch (Exception) {
                return;
            }
        }

        /// <summary>
        /// When areas exist, builds a map of polygon areas with HTML-attribute-encoded titles and
        /// links, and saves it; otherwise returns the saved markup. Null areas are skipped; if
        /// every area is null, the result is empty and nothing is saved.
        /// </summary>
        protected string getMapCode() {
            if (_mapEnabled) {
                _mapName = this.UniqueID + "$map";
                string mapCode = "";
                bool mapCodeOK = false;
                if (_mapAreas != null) {
                    mapCode = string.Format("<map name=\"{0}\">", _mapName);
                    foreach (var area in _mapAreas) {
                        if (area == null) continue;
                        string temp;
                        string title = HttpUtility.HtmlAttributeEncode(area.title);
                        // An href is written only when detail links are on and the area has a
                        // link; other areas are marked nohref so they still show their title.
                        if (_detailLinksEnabled && !string.IsNullOrEmpty(area.link)) {
                            temp = "<area href=\"{0}\" shape=\"poly\" coords=\"{1}\" title=\"{2}\" alt=\"{2}\"/>";
                            string href = HttpUtility.HtmlAttributeEncode(area.link);
                            temp = string.Format(temp, href, area.coords, title);
                        } else {
                            temp = "<area nohref=\"nohref\" shape=\"poly\" coords=\"{1}\" title=\"{2}\" alt=\"{2}\"/>";
                            string href = "";
                            temp = string.Format(temp, href, area.coords, title);                            
                        }
                        mapCode += temp;
                        mapCodeOK = true;
                    }
                    mapCode += "</map>";
                    if (mapCodeOK) {
                        saveMapCode(mapCode);
                    }
                } else {
                    // The areas are missing when ProcessData stopped early because the image file
                    // exists, so the markup stored by the request that drew the image is used.
                    mapCode = loadMapCode();
                    mapCodeOK = true;
                }
                if (mapCodeOK) {
                    return mapCode;
                }
            }
            return "";
        }

        /// <summary>
        /// Writes nothing when Url is empty. The image is drawn only outside design mode and only
        /// when no file exists at Url; the map is built after that, so newly drawn areas are
        /// included.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            if (url != null && url != "")
            {
                if (!this.DesignMode && !checkFileExists())
                {
                    WriteImage();
                }

                string usemap="";

                if (_mapEnabled)
                {
                    string mapCode = getMapCode();
                    if (mapCode != "") {
                        writer.Write(mapCode);
                        // usemap is added only when markup was written, so the img never points at
                        // a map that is not on the page.
                        usemap = string.Format(" usemap=\"#{0}\"", _mapName);
                    }
                }
                writer.Write(string.Format("<img src=\"{0}\" alt=\"{1}\"{2}/>",url,name, usemap));

            }
        }

        /// <summary>
        /// Creates the target directory when needed and overwrites the file at Url. Setting
        /// _drawing first lets ProcessData run even though a file may already exist.
        /// </summary>
        public void WriteImage()
        {
            string map = MapPathSecure(url);
            string dirName = Path.GetDirectoryName(map);
            if (!Directory.Exists(dirName))
                Directory.CreateDirectory(dirName);
            using (Stream output = new StreamWriter(map).BaseStream)
            {
                _drawing = true;
                WriteImageToStream(output);
            }
        }
        
        /// <summary>
        /// Encodes the chart into memory first and then copies it to the response stream.
        /// </summary>
        public void WriteImageToRespose(System.Web.HttpResponse response)
        {
            response.ContentType = "image/png";
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            WriteImageToStream(ms);
            ms.WriteTo(response.OutputStream);
        }

        private System.Drawing.Imaging.ImageCodecInfo getPngCodec()
        {
            System.Drawing.Imaging.ImageCodecInfo pngcodec = null ;
            foreach (System.Drawing.Imaging.ImageCodecInfo i in System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders())
            {
                if (i.MimeType == "image/png")
                {
                    pngcodec = i;
                    break;
                }
            }
            return pngcodec;
        }

        /// <summary>
        /// Draws the chart in its current style and saves it in the Url's format; nothing is
        /// written when no bitmap could be made.
        /// </summary>
        public void WriteImageToStream(System.IO.Stream stream)
        {
            Bitmap bm = DrawImage();
            if (bm != null)
            {
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    bm.Save(stream, _format);
                    ms.WriteTo(stream);
                }
            }
        }

        /// <summary>
        /// Sets the window and reprocesses at once, so ViewChanged fires right away if the clamped
        /// window changed.
        /// </summary>
        public void Display(int index, int length)
        {
            viewIndex = index;
            viewLength = length;
            ProcessData();
        }

        /// <summary>
        /// Halves the window length but keeps at least 1: 5 becomes 2, and 1 stays 1. ProcessData
        /// then clamps the start.
        /// </summary>
        public void ZoomIn()
        {
            viewLength /= 2;
            if (viewLength == 0)
                viewLength = 1;
            ProcessData();
        }

        /// <summary>
        /// Doubles the length; ProcessData cuts it to the rows left after viewIndex. A length of 0
        /// stays 0, which means the whole source.
        /// </summary>
        public void ZoomOut()
        {
            viewLength *= 2;
            ProcessData();
        }

        /// <summary>
        /// Reprocesses immediately instead of waiting for the next draw.
        /// </summary>
        public void DataBind()
        {
            ProcessData();
        }

        /// <summary>
        /// Column index for the first series when no field name is given. It is the named column if
        /// present, otherwise the first column that is neither string nor DateTime, does not start
        /// with "intid", "id" or "norm", and is not "haschildren" (case-insensitive). The rows come
        /// from the DataView that is enumerated, the bound one or a DataSet's first table's.
        /// </summary>
        int getFirstNumField()
        {
            // i starts at -1 and is incremented before each test, so it equals the column's index.
            // When no column qualifies, the loop leaves it at the last column's index, and a table
            // without columns gives -1.
            int i = -1;
            DataView dv = (DataView)dataEnumInterface;
            DataTable dt = dv.Table;
            // _YcolFields keeps its default name until YColFields is set, so the lookup by name
            // runs even while dataCols is null.
            if (_YcolFields != "")
            {
                i = dt.Columns.IndexOf(_YcolFields);
                if (i != -1) return i;
            }
            foreach (DataColumn dc in dt.Columns)
            {
                i++;
                if (! dc.DataType.Equals(typeof(string)) && ! dc.DataType.Equals(typeof(DateTime)))
                {
                    if ( ! dc.ColumnName.ToLower().StartsWith("intid")
                      && ! dc.ColumnName.ToLower().StartsWith("id")
                      && ! dc.ColumnName.ToLower().StartsWith("norm")
                      && ! dc.ColumnName.ToLower().Equals("haschildren")
                        )
                    {
                        firstNumFieldName = dc.ColumnName;
                        return i;
                    }
                }
            }
            return i;
        }

        string firstNumFieldName = "";

        bool _isDataset = false;
        bool _isDataview = false;

        /// <summary>
        /// Value of the first series.
        /// </summary>
        private double GetObjectValue(Object o)
        {
            return GetObjectValue(o, 0);
        }

        /// <summary>
        /// -2 means the fallback column has not been looked up yet; once found it is cached, and
        /// nothing in this class resets it.
        /// </summary>
        int defDataColIndex = -2;

        /// <summary>
        /// For a DataRowView, reads the named column of the given series, or the fallback numeric
        /// column when no fields are set, and converts the cell by recursion. The fallback path
        /// ignores index, so every series then reads the same column. Numeric and char values
        /// become double; anything else, such as a string, DBNull or null, gives 0.
        /// </summary>
        private double GetObjectValue(Object o, int index)
        {
            double d = 0;
            if (o is DataRowView)
            {
                DataRowView o1 = (DataRowView)o;
                if (dataCols != null && dataCols.Length > 0 && dataCols[0] != "")
                {
                    object o2 = o1[dataCols[index]];
                    d = GetObjectValue(o2);
                    return d;
                }
                else
                {
                    if (defDataColIndex == -2) defDataColIndex = getFirstNumField();
                    if (defDataColIndex >= 0)
                    {
                        object o2 = o1[defDataColIndex];
                        d = GetObjectValue(o2);
                        return d;
                    }
                }
            }
            // Decimal and 64-bit integer values can lose precision in the conversion to double.
            if (o is byte) d = (byte)o;
            else
                if (o is sbyte) d = (sbyte)o;
                else
                    if (o is ushort) d = (ushort)o;
                    else
                        if (o is short) d = (short)o;
                        else
                            if (o is uint) d = (uint)o;
                            else
                                if (o is int) d = (int)o;
                                else
                                    if (o is ulong) d = (ulong)o;
                                    else
                                        if (o is long) d = (long)o;
                                        else
                                            if (o is float) d = (float)o;
                                            else
                                                if (o is double) d = (double)o;
                                                else
                                                    if (o is decimal) d = (double)(decimal)o;
                                                    else
                                                        if (o is char) d = (char)o;
            return d;
        }




        /// <summary>
        /// Power of ten at or just below the value, found by rounding log10 - 0.5: 250 gives
        /// round(1.898) = 2. Math.Round rounds halves to even, so 1000 gives round(2.5) = 2. Values
        /// up to 1 give 1.
        /// </summary>
        private double getExponent(double value)
        {
            if (value <= 1) return 1;
            return Math.Round(Math.Log10(value) - 0.5);
        }

        /// <summary>
        /// Rounds a maximum up to a tidy axis top. Below 1 gives 1, 1 gives 2, up to 5 gives 5, up
        /// to 10 gives 10, up to 50 gives the next multiple of 10, and up to 100 gives 100. Above
        /// that, the leading part picks 2, 3, 5 or 10 times the power of ten: 250 is 2.5 x 100, so
        /// 300, and 730 gives 1000. Negative values give 1.
        /// </summary>
        private double roundMaxValue(double value)
        {
            if (value < 1) return 1;
            if (value == 1) return 2;
            if (value <= 5) return 5;
            if (value <= 10) return 10;
            if (value <= 50)
            {
                // i is the tens digit of the rounded value: 23 gives 2, and since 20 differs from
                // 23 the result is 30; 40 stays 40.
                int i = ((int)Math.Round(value)) / 10;
                if (i * 10 == value)
                    return value;
                else
                    return (i + 1) * 10;
            }
            if (value <= 100) return 100;
            double exp = getExponent(value);
            // For 1000, exp is 2 because of half-to-even rounding, so ost is 10, no branch
            // matches, and 1000 is returned unchanged.
            double base1 = Math.Pow(10, exp);
            double ost = value / base1;
            if (ost < 2) return 2 * base1;
            if (ost < 3) return 3 * base1;
            if (ost < 5) return 5 * base1;
            if (ost < 10) return 10 * base1;
            return value;
        }

        /// <summary>
        /// Only rows of a DataView or DataSet with an X field give a caption; other items give ''.
        /// DateTime values use DateFormat and mark the X axis as dates from then on; other values
        /// use ToString. An OnGetXCaption handler sees the field name and may replace the text.
        /// </summary>
        private string getXCaption(Object o)
        {
            if (o is DataRowView && _XcolField != "")
            {
                DataRowView o1 = (DataRowView)o;
                object v = o1[this._XcolField];
                string s;
                if (v is DateTime)
                {
                    DateTime date = (DateTime)v;
                    s = string.Format(_dateFormat, date);
                    _XisDate = true;
                }
                else
                {
                    s = o1[this._XcolField].ToString();
                    if (s == null) s = "";
                }
                if (OnGetXCaption != null) {
                    GetXCaptionEventArgs e = new GetXCaptionEventArgs(_XcolField, s);                    
                    OnGetXCaption(this, e);
                    s = e.caption;
                }
                return s;
            }
            else return "";
        }

        /// <summary>
        /// DateTime of the row's X field, or DateTime.MinValue when the item is not a row, no X
        /// field is set, or the value is not a date.
        /// </summary>
        private DateTime getXDate(Object o)
        {
            DateTime result = DateTime.MinValue;
            if (o is DataRowView && _XcolField != "")
            {
                DataRowView dv = (DataRowView)o;
                object v = dv[this._XcolField];
                if (v is DateTime)
                {
                    result = (DateTime)v;
                }
            }
            return result;
        }

        /// <summary>
        /// Raw value of the ID field, or null when the item is not a row or no ID field is set.
        /// </summary>
        private object getXIDValue(Object o)
        {
            object result = null;
            if (o != null && o is DataRowView && _XIDField != "")
            {
                DataRowView o1 = (DataRowView)o;
                object v = o1[_XIDField];
                result = v;
            }
            return result;
        }

        private void SortData()
        {
        }

        /// <summary>
        /// Link for an ID value. It is '' when there are no masks or the first mask is empty;
        /// otherwise it is the first mask with '{x}' replaced by the ID's ToString, so 'a{x}b' with
        /// 7 gives 'a7b'.
        /// </summary>
        private string getMapLinkUrl(object xValue)
        {
            if (_detailLinkMasks == null || _detailLinkMasks.Length == 0)
            {
                return "";
            }
            else
            {
                if (!String.IsNullOrEmpty(_detailLinkMasks[0])) {
                    string result = _detailLinkMasks[0].Replace("{x}", xValue.ToString());
                    return result;
                }
            }
            return "";
        }

        /// <summary>
        /// Link for a pie slot, built from the stored ID values; '' when IDs were not collected or
        /// the slot lies beyond them.
        /// </summary>
        private string getMapLinkUrlForIndex(int x)
        {
            if (_xIDValues != null && x < _xIDValues.Length) {
                object o = _xIDValues[x];
                return getMapLinkUrl(o);
            } else return "";
        }

        /// <summary>
        /// Link for a source row, built from its ID field.
        /// </summary>
        private string getMapLinkUrlForRow(Object o)
        {
            object xValue = getXIDValue(o);
            return getMapLinkUrl(xValue);
        }

        // prepare data structures for pie chart
        private void PreparePieChart()
        {
            SortData();
            // Number of slots read from data2: the window length, plus one for the row after the
            // window that ProcessData stores when more data follows. Ten rows with a window of
            // 0..4 give 6.
            int n = viewIndex + viewLength < dataLength ? viewLength + 1 : viewLength;
            int i = 0;
            bool itemOthersVisible = false;
            _PieOthersIndex = -1;
            // One spare caption so that an 'others' entry can follow the last slot.
            _pieCaptions = new string[n + 1];
            _pieValuesCount = 0;
            // ProcessData has already allocated the areas when maps are on; this only covers the
            // case where none exist.
            if (_mapEnabled && _mapAreas == null)
            {
                _mapAreas = new MapArea[n*_rowsCount+1];
            }
            // Widest legend text overall, and widest among the first half of the slots;
            // PreparePieLegend uses the second as the smallest column width for a Down legend.
            int maxItemWidth = 0;
            int maxItemWidth2 = 0;
            {
                double part;
                double restPart = 0;
                double partSum = 0;
                Graphics graph = Graphics.FromImage(bitmap);
                try
                {
                    while (i < n)
                    {
                        // Share of the total: a value of 25 out of 100 gives 0.25. When every
                        // value is zero the share is not a number, so nothing is counted.
                        part = data2[i] / _valuesSum;
                        partSum += data2[i];
                        if (part > 0)
                            _pieValuesCount++;
                        string caption = "";
                        // The caption is the X label when labels exist, otherwise the 1-based slot
                        // number.
                        if (_xLabels != null) caption = _xLabels[i]; else caption = (i + 1).ToString();
                        _pieCaptions[i] = caption;
                        SizeF sizeF;
                        // The legend text gets the formatted value and the share in percent,
                        // rounded to one decimal (0.1234 gives 12.3), only when both relative and
                        // absolute values are shown.
                        if (_PieShowRelValues && _PieShowAbsValues)
                        {
                            string s = formatValue(data2[i], 0);
                            caption = caption + " (" + s;
                            if (_PieShowRelValues) caption = caption + " - " + String.Format("{0:1g} %", Math.Round(part * 1000) / 10);
                            caption += ")";
                        }
                        sizeF = graph.MeasureString(caption, font);
                        if (sizeF.Width > maxItemWidth)
                            maxItemWidth = (int)sizeF.Width;
                        if (sizeF.Width > maxItemWidth2 && i < n / 2)
                        {
                            maxItemWidth2 = (int)sizeF.Width;
                        }
                        // The map title is the legend text; links go only to non-zero slices
                        // unless zero links are allowed.
                        if (_mapEnabled)
                        {
                            _mapAreas[i] = new MapArea();
                            _mapAreas[i].title = caption;
                            if (_detailLinkForZero || data2[i] != 0) _mapAreas[i].link = getMapLinkUrlForIndex(i);
                            else _mapAreas[i].link = "";
                        }
                        restPart += part;
                        i++;
                        // Stops after MaxPieValuesCount slots, or once the cumulative share
                        // reaches MaxPiePart percent. With shares 0.5, 0.3 and 0.16 and the
                        // default 95, the third slot brings the sum to 0.96, so the loop stops and
                        // the remaining 0.04 becomes 'others', valued at the sum minus the part
                        // already counted.
                        if (i >= _maxPieValuesCount && _maxPieValuesCount > 0
                            || (_maxPiePart > 0 && restPart >= _maxPiePart / 100))
                        {
                            // An 'others' entry is only added when a real remainder is left.
                            if ((1 - restPart) > 0.000001)
                            {
                                itemOthersVisible = true;
                                caption = _otherItemsCaption;
                                _pieCaptions[i] = caption;
                                _PieOthersIndex = i;
                                _pieOthersValue = _valuesSum - partSum;
                                _pieValuesCount++;
                                if (_mapEnabled)
                                {
                                    _mapAreas[i] = new MapArea();
                                    _mapAreas[i].title = caption;
                                }
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    if (graph != null) graph.Dispose();
                }
            }
            // When some slots hold zero and no remainder entry exists, an 'others' entry with
            // value 0 is added at the end so the legend still lists it. Values 5, 0 and 3 give two
            // positive slices in three slots, and so get the extra entry.
            if (_pieValuesCount < n && !itemOthersVisible)
            {
                _pieCaptions[i] = _otherItemsCaption;
                _pieValuesCount++;
                itemOthersVisible = true;
                _PieOthersIndex = i;
                _pieOthersValue = 0;
            }
            PreparePieLegend(maxItemWidth, maxItemWidth2);
        }

        /// <summary>
        /// Sizes the legend and takes its room from the plot: a Down legend lowers viewH, and a
        /// Left or Right one narrows viewW; InCircle and None leave the plot as it is. Columns are
        /// 24 pixels wider than the widest text, to fit the swatch and a gap.
        /// </summary>
        private void PreparePieLegend(int maxItemWidth, int maxItemWidth2)
        {
            LegendHeight = viewH - 2 * paddingY;
            LegendWidth = viewW - 2 * paddingX;
            LegendCols = 1;
            LegendRows = 1;
            int rowH = fontMaxHeight + 2;
            int colW = maxItemWidth; ;
            int colW2 = maxItemWidth2;
            colW += 24;
            colW2 += 24;
            LegendColWidth = colW;
            LegendRowHeight = rowH + 2;
            // pokud je legenda dole
            if (_pieLegendPosition == PieLegendPositionEnum.Down)
            {

                int w = LegendWidth;
                int cols = 1;
                int rows = 1;
                // Columns that fit the width, at least 1. Rows are rounded up by adding 0.49
                // before rounding: 7 entries in 3 columns give round(2.82) = 3 rows.
                cols = w / colW;
                if (cols == 0) cols = 1;
                rows = (int)Math.Round((double)_pieValuesCount / ((double)cols) + 0.49);
                LegendHeight = rowH * rows;
                LegendCols = cols;
                if (LegendCols > _pieValuesCount && _pieValuesCount > 0) LegendCols = _pieValuesCount;
                LegendRows = rows;
                if (LegendRows > 0)
                {
                    // Recomputes the columns from the rows so that none is left empty: 7 entries
                    // in 3 rows need ceil(7 / 3) = 3 columns.
                    cols = _pieValuesCount / LegendRows;
                    if (cols * LegendRows < _pieValuesCount)
                        cols++;
                    // A single column with more than five entries is split in two, so 8 entries
                    // become 2 columns of 4 rows.
                    if (cols == 1 && _pieValuesCount > 5)
                    {
                        cols = 2;
                        rows = (int)Math.Round((double)_pieValuesCount / ((double)cols) + 0.49);
                        LegendRows = rows;
                        LegendHeight = rowH * rows;
                    }
                    LegendCols = cols;
                    // The legend takes its height from viewH, but the padding it overlaps is given
                    // back.
                    viewH -= LegendHeight;
                    viewH += 2 * paddingY;
                    LegendColWidth = LegendWidth / LegendCols;
                    // Columns share the legend width evenly but never get narrower than the widest
                    // entry of the first half.
                    if (LegendColWidth < colW2) LegendColWidth = colW2;
                }

            }
            // A side legend is one column unless its entries are taller than the plot; then
            // columns = round(rowH * count / viewH + 0.49). 30 entries of 15 pixels in 200 pixels
            // give round(2.74) = 3 columns of 10 rows.
            if (_pieLegendPosition == PieLegendPositionEnum.Right || _pieLegendPosition == PieLegendPositionEnum.Left)
            {
                int h = _pieValuesCount;
                int cols = 1;
                LegendWidth = colW;
                if (h * rowH > viewH)
                {
                    cols = (int)Math.Round((double)(rowH * _pieValuesCount) / (double)viewH + 0.49);
                    LegendWidth = cols * colW;
                }
                if (cols > 0)
                {
                    h = _pieValuesCount / cols;
                    if (h * cols < _pieValuesCount)
                        h++;
                }
                LegendCols = cols;
                LegendRows = h;
                if (LegendRows > _pieValuesCount) LegendRows = _pieValuesCount;
                viewW -= LegendWidth;
            }
        }

        /// <summary>
        /// Widest series caption in pixels, measured with the chart font on the cached bitmap;
        /// series without a caption entry are skipped.
        /// </summary>
        private int getMaxYCaptionWidth()
        {
            int w = 0;
            Graphics graph = Graphics.FromImage(bitmap);
            try
            {
                for (int i = 0; i < _rowsCount; i++)
                {
                    if (dataColCaptions != null && dataColCaptions.Length > i)
                    {
                        string caption = dataColCaptions[i];
                        int wc = (int)graph.MeasureString(caption, font).Width;
                        if (wc > w) w = wc;
                    }
                }
            }
            finally
            {
                graph.Dispose();
            }
            return w;
        }

        /// <summary>
        /// Gives every series beyond the current caption array a numbered default caption, and
        /// makes sure a format array exists so formatValue can index it.
        /// </summary>
        private void initDataColCaptions()
        {
            int start = -1;
            if (dataColCaptions == null)
            {
                dataColCaptions = new string[_rowsCount];
            }
            else
            {
                start = dataColCaptions.Length - 1;
            }
            for (int i = start + 1; i < _rowsCount; i++)
            {
                dataColCaptions[i] = "Řada " + (i + 1);
            }
            if (dataColFormats == null)
            {
                dataColFormats = new string[_rowsCount];
            }
        }

        /// <summary>
        /// Layout of the normal chart's legend; None keeps the whole plot. Rows are three pixels
        /// taller than the text, and columns 20 pixels wider than the widest caption to fit the
        /// swatch.
        /// </summary>
        private void PrepareNormalLegend()
        {
            if (_normalLegendPosition == LegendPositionEnum.None) return;
            initDataColCaptions();
            int maxItemWidth = getMaxYCaptionWidth();
            int maxItemWidth2 = maxItemWidth;
            LegendHeight = viewH - 2 * paddingY;
            LegendWidth = viewW - 2 * paddingX;
            LegendCols = 1;
            LegendRows = 1;
            int rowH = fontMaxHeight + 3;
            int colW = maxItemWidth; ;
            int colW2 = maxItemWidth2;
            int rows = _rowsCount;
            colW += 20;
            LegendColWidth = colW;
            LegendRowHeight = rowH + 3;
            // pokud je legenda dole
            if (_normalLegendPosition == LegendPositionEnum.Down)
            {

                int w = LegendWidth;
                int cols = 1;
                int heightRows = 1;
                // Rows here use plain rounding, which rounds halves to even: 5 series in 2 columns
                // give round(2.5) = 2 rows, and the column count is then recomputed as ceil(5 / 2)
                // = 3.
                cols = w / colW;
                heightRows = (int)Math.Round((double)rows / ((double)cols));
                LegendHeight = rowH * heightRows;
                LegendCols = cols;
                LegendRows = heightRows;
                // Two series on a low chart go side by side in one row instead of stacking.
                if (LegendRows == 2 && _rowsCount == 2 && viewH < 180)
                {
                    LegendCols = 2;
                    LegendRows = 1;
                    LegendHeight = rowH;
                }
                //vypocteme realny cols
                if (LegendRows > 0)
                {
                    cols = rows / LegendRows;
                    if (cols * LegendRows < rows)
                        cols++;
                    LegendCols = cols;
                    // A Down legend takes its whole height from the plot, with no padding given
                    // back.
                    viewH -= LegendHeight;
                    LegendColWidth = LegendWidth / LegendCols;
                }
            }
            // Side legend: the same column split as the pie legend, with its width taken from
            // viewW.
            if (_normalLegendPosition == LegendPositionEnum.Right || _normalLegendPosition == LegendPositionEnum.Left)
            {
                int heightRows = rows;
                int cols = 1;
                LegendWidth = colW;
                if (heightRows * rowH > viewH)
                {
                    cols = (int)Math.Round((double)(rowH * rows) / (double)viewH + 0.49);
                    LegendWidth = cols * colW;
                }
                if (cols > 0)
                {
                    heightRows = rows / cols;
                    if (heightRows * cols < rows)
                        heightRows++;
                }
                LegendCols = cols;
                LegendRows = heightRows;
                if (LegendRows > rows) LegendRows = rows;
                viewW -= LegendWidth;
            }
        }

        /// <summary>
        /// Deletes the files matching the mask whose creation time is older than the given age.
        /// </summary>
        private void deleteOldFilesInDir(string path, string mask, TimeSpan older)
        {
            string[] files = System.IO.Directory.GetFiles(path, mask);
            foreach (string fileName in files)
            {
                string fn = fileName;
                DateTime createTime = System.IO.File.GetCreationTime(fn);
                if ((DateTime.Now - createTime).CompareTo(older)>0) System.IO.File.Delete(fn);
            }
        }

        /// <summary>
        /// Purges images in the Url's directory by name prefix, so a caller sets an image's
        /// lifetime by naming it with a '0-' or '1-' prefix.
        /// </summary>
        private void deleteOldFiles()
        {
            string map = MapPathSecure(url);
            string dirName = Path.GetDirectoryName(map);
            if (!Directory.Exists(dirName)) return;
             deleteOldFilesInDir(dirName, "0-*.*", new TimeSpan(0, 15, 0)); // 15 minut
             deleteOldFilesInDir(dirName, "1-*.*", new TimeSpan(1, 0, 0, 0)); // 1 den
        }

        /// <summary>
        /// Purges at most once per interval across all instances, using the static timestamp. The
        /// test reads the span's components, so more than 15 whole minutes must pass: 15 min 59 s
        /// does not qualify, while 16 min, or any hour or day, does.
        /// </summary>
        private void checkDeleteOldFiles()
        {
            TimeSpan span = DateTime.Now - _timeLastChecked;
            if ( span.Days > 0 || span.Hours>0 || span.Minutes > 15) {
                _timeLastChecked = DateTime.Now;
                deleteOldFiles();
            }
        }

        /// <summary>
        /// Cached per Url. The first check purges old files before testing, so an expired image is
        /// deleted and then reported missing, which makes Render draw it again.
        /// </summary>
        bool checkFileExists()
        {
            if (_fileChecked) return _fileExists;
            string map = MapPathSecure(url);
            checkDeleteOldFiles();
            _fileExists =File.Exists(map);
            _fileChecked = true;
            return _fileExists;
        }

        private bool processDataNeed = true;

        /// <summary>
        /// Fills all the state the painters use: value range and sum, clamped window, font metrics,
        /// plot size, legend layout, value arrays, X labels, map areas and Y scale. The steps run
        /// in this order because each size deduction depends on the ones before it.
        /// </summary>
        private void ProcessData()
        {
            // Cleared first, so the early returns below still count as processed.
            processDataNeed = false;
            // When a cached image exists and no new one is being written, nothing is computed and
            // the previous state stays.
            if (!_drawing && checkFileExists()) return;
            // Width and Height override the defaults only when positive; their numeric values are
            // taken as pixels.
            if (Width.Value > 0) width = (int)Width.Value;
            if (Height.Value > 0) height = (int)Height.Value;
            _valuesSum = 0;
            if (font == null)
            {
                font = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Regular);
            }
            // Reuses the bitmap while its size matches; a zero or negative size leaves no bitmap
            // and stops processing.
            if (!(bitmap != null && bitmap.Width == width && bitmap.Height == height))
            {
                if (bitmap != null)
                {
                    bitmap.Dispose();
                    bitmap = null;
                }
                if (width > 0 && height > 0)
                    bitmap = new Bitmap(width,height);
            }
            if (bitmap == null) return;
            if (dataEnumInterface == null) return;
            double val;
            int cnt = 0;
            // First pass: min and max of the first series, and their sum. Further series can only
            // raise the max, so the min comes from the first series alone.
            foreach(Object o in dataEnumInterface)
            {
                // Nested enumerables give no value but still count as items, which keeps item
                // positions aligned with later passes.
                if (o is System.Collections.IEnumerable)
                {
                    Console.WriteLine("prvek je enumerovatelny");
                }
                else
                {
                    val = GetObjectValue(o);
                    // The first item seeds both min and max.
                    if (cnt == 0) dataMinValue = dataMaxValue = val;
                    if (val>dataMaxValue)
                        dataMaxValue=val;
                    if (val<dataMinValue)
                        dataMinValue=val;
                    _valuesSum += val;
                    if (_rowsCount > 1)
                    {
                        for (int i = 0; i < _rowsCount -1 ; i++)
                        {
                            val = GetObjectValue(o, i+1); 
                            if (val > dataMaxValue)
                                dataMaxValue = val;
                        }
                    }
                }
                cnt++;
            }
            // A max of 73, for example, becomes 100.
            dataMaxValue = roundMaxValue(dataMaxValue);
            dataLength=cnt;
            if (dataEnumInterface == null) return;
            // Fresh areas each run, one per item and series.
            if (_mapEnabled)
            {
                _mapAreas = new MapArea[dataLength*_rowsCount];
            }
            int k = 0;
            // Clamps the window: with 10 items, a start of 12 becomes 9, and a length of 5 then
            // becomes 1.
            if (viewIndex < 0) viewIndex = 0;
            if (viewIndex > dataLength - 1) viewIndex = dataLength - 1;
            if (viewLength < 0) viewLength = 0;
            if (viewLength > dataLength - viewIndex) viewLength = dataLength - viewIndex;
            // A length of 0, the default, shows the whole source.
            if (viewLength == 0)
            {
                viewIndex = 0;
                viewLength = dataLength;
            }
            // ViewChanged fires before the stored copy is updated, and only when the clamped
            // window differs from the last one reported.
            if (viewIndex != _viewIndex || viewLength != _viewLength)
            {
                if (ViewChanged != null)
                    ViewChanged(this, new ViewEventArgs(viewIndex, viewLength));
                _viewIndex = viewIndex;
                _viewLength = viewLength;
            }

            // Measures the widest formatted first-series value in the window. The text height is
            // then fixed to that of '0', and the width of the rounded data max also counts toward
            // the widest value.
            fontMaxWidth = fontMaxHeight = 0;
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                if (viewLength > viewW)
                {
                    cnt=0;
                    foreach (Object o in dataEnumInterface)
                    {
                        double val1 = GetObjectValue(o);
                        if (cnt >= viewIndex && cnt < viewIndex + viewLength)
                        {
                            string s = formatValue(val1, 0);
                            SizeF sizeF = g.MeasureString(s, font);
                            if ((int)sizeF.Width > fontMaxWidth) fontMaxWidth = (int)sizeF.Width;
                            if ((int)sizeF.Height > fontMaxHeight) fontMaxHeight = (int)sizeF.Height;
                        }
                        cnt++;
                    }
                }
                else
                {
                    cnt = 0;
                    foreach (Object o in dataEnumInterface)
                    {
                        double val1 = GetObjectValue(o);
                        if (cnt >= viewIndex && cnt < viewIndex + viewLength)
                        {
                            string s = formatValue(val1, 0);
                            SizeF sizeF = g.MeasureString(s, font);
                            if ((int)sizeF.Width > fontMaxWidth) fontMaxWidth = (int)sizeF.Width;
                        }
                        cnt++;
                    }
                }
                fontMaxHeight = (int)g.MeasureString("0", font).Height;
                int maxMaxValueWidth = (int)g.MeasureString(dataMaxValue.ToString(), font).Width;
                if (maxMaxValueWidth > fontMaxWidth) fontMaxWidth = maxMaxValueWidth;
            }

            // Each side loses three 1-pixel borders, the margin and the padding: 350 x 250 with
            // margins of 6 and padding of 12 gives a 308 x 208 plot before legend and axis text.
            viewW = width - 2 * (1 + marginX + 1 + paddingX + 1);
            viewH = height - 2 * (1 + marginY + 1 + paddingY + 1);
            // The legend is reserved before the axis text, so the text room comes out of what is
            // left.
            if (!(MainStyle == ChartStyle.Pie))
            {
                PrepareNormalLegend();
            }
            viewH2 = viewH;
            if (zeroYInCenter) viewH2 /= 2;
            // Vertical axis labels take the widest value on the left and one text height overall,
            // half of it above the top value.
            if (drawVerticalAxisText)
            {
                viewH -= fontMaxHeight;
                viewW -= fontMaxWidth;
                viewH2 -= fontMaxHeight;
            }
            if (drawHorizontalAxisText)
            {
                // X labels need a full text height below, or half of one when the vertical labels
                // already reserved the other half.
                downViewMargin = drawVerticalAxisText ? fontMaxHeight / 2 : fontMaxHeight;
                viewH -= downViewMargin;
                viewH2 -= downViewMargin;
            }
            // A plot with negative width stops here, before any array is sized from it.
            if (viewW < 0) return;
            // Arrays have viewW + 2 slots, one per pixel column in compressed mode or one per
            // stored row otherwise; they are only replaced when the width changes.
            if (data1 == null || data1.Length != viewW + 2)
            {
                data1 = new double[viewW + 2]; data2 = new double[viewW + 2];
                if (_rowsCount > 1) data3 = new double[viewW + 2, _rowsCount-1];
            }
            // The label and ID arrays are created only once, when an X field exists.
            if (_XcolField != "" && _xLabels == null)
            {
                _xLabels = new string[viewW + 2];
                _xIDValues = new object[viewW + 2];
            }
            // Compressed mode: there are more values than pixel columns, so each column keeps the
            // max (data1) and min (data2) of the values that fall in it. Labels are cleared and
            // not filled here, and no map area entries are filled.
            if (viewLength > viewW)
            {

                
                // vic vstupnich hodnot nez na obrazku
                int j = 0;
                int j2;
                cnt = 0;
                for (; cnt < data1.Length; cnt++)
                {
                    // NaN marks columns with no value; the painter skips them.
                    data1[cnt] = double.NaN;
                    data2[cnt] = double.NaN;
                    if (_xLabels != null) _xLabels[cnt] = "";
                    if (_rowsCount > 1)
                    {
                        for (int i = 0; i < _rowsCount - 1; i++)
                            data3[cnt, i] = double.NaN;
                    }
                }
                cnt = 0; j = 0;
                foreach (Object o in dataEnumInterface)
                {
                    if (cnt >= viewIndex && cnt < viewIndex + viewLength)
                    {
                        val = GetObjectValue(o);
                        if (cnt == viewIndex) viewMinValue = viewMaxValue = val;
                        if (val > viewMaxValue)
                            viewMaxValue = val;
                        if (val < viewMinValue)
                            viewMinValue = val;

                        // Column of the j-th value in the window: with viewW 300 and 900 values,
                        // values 0 to 2 share column 0, and j = 7 lands in 2100 / 900 = 2.
                        j2 = viewW * j / viewLength;
                        if (double.IsNaN(data1[j2]))
                        {
                            data1[j2] = val;
                            data2[j2] = val;
                        }
                        else
                        {
                            if (val > data1[j2])
                                data1[j2] = val;
                            if (val < data2[j2])
                                data2[j2] = val;
                        }
                        // Further series keep the last value that falls in the column, and can
                        // only raise the window max.
                        if (_rowsCount > 1)
                        {
                            for (int i = 1; i < _rowsCount; i++)
                            {
                                val = GetObjectValue(o,i);
                                data3[j2, i-1] = val;
                                if (val > viewMaxValue)
                                    viewMaxValue = val;
                            }
                        }

                        j++;
                    }
                    cnt++;
                }
                viewMaxValue = roundMaxValue(viewMaxValue);
            }
            else
            {
                // Normal mode: rows from one before the window to one after it are stored in
                // order, so lines can reach the neighbours beyond the edges. With a window that
                // starts at 3 and has length 4, rows 2 to 7 go into slots 0 to 5.
                int i = 0;
                int j = 0;
                foreach (Object o in dataEnumInterface)
                {
                    if (i >= viewIndex - 1 && i <= viewIndex + viewLength)
                    {

                        // X labels and ID values only come from DataView or DataSet rows, stored
                        // beside the row's values, by the index of the data arrays.
                        if (_XcolField != "" && (_isDataset || _isDataview ))
                        {
                            _xLabels[j] = getXCaption(o);
                            _xIDValues[j] = getXIDValue(o);
                            if (_XisDate) {
                                DateTime adate = getXDate(o);
                                // Remembers today's row, counted from the view's start as drawing
                                // counts, so drawing can hide the rows after it.
                                if (adate == DateTime.Today) {
                                    _todayIndex = i - viewIndex;
                                }
                            }
                        }
                        // Neighbour rows are stored, but only rows inside the window set its min
                        // and max.
                        val = GetObjectValue(o);
                        if (i >= viewIndex && i < viewIndex + viewLength)
                        {
                            if (i == viewIndex) viewMinValue = viewMaxValue = val;
                            if (val > viewMaxValue)
                                viewMaxValue = val;
                            if (val < viewMinValue)
                                viewMinValue = val;
                        }
                        // x offset in pixels: with viewW 300 and length 4, a row offset of 2 gives
                        // 150, and the row before the window gets -75.
                        data1[j] = (double)(viewW * (i - viewIndex)) / (double)viewLength;
                        data2[j] = val;
                        // Areas run row by row and, within a row, series by series. Only the first
                        // series gets a detail link, and only for a non-zero value unless zero
                        // links are allowed.
                        if (_mapEnabled)
                        {
                            _mapAreas[k] = new MapArea();
                            _mapAreas[k].title = formatValue(val, 0);
                            if (_detailLinkForZero || val != 0) _mapAreas[k].link = getMapLinkUrlForRow(o);
                            k++;
                        }
                        if (_rowsCount > 1)
                        {
                            double val2;
                            for (int c = 0; c < _rowsCount-1; c++)
                            {
                                val2 = GetObjectValue(o,c+1);
                                data3[j,c] = val2;
                                if (val2 > viewMaxValue)
                                {
                                    viewMaxValue = val2;
                                }
                                if (_mapEnabled)
                                {
                                    _mapAreas[k] = new MapArea();
                                    _mapAreas[k].title = formatValue(val2, c + 1);
                                    k++;
                                }
                            }
                        }
                        j++;
                        //graph: X=j*viewW/viewLength
                    }
                    i++;
                }
                viewMaxValue = roundMaxValue(viewMaxValue);
            }
            // Measures the X labels to decide whether they must be tilted; without an X field the
            // axis shows row indexes and there are no labels to measure.
            if (DrawHorizontalAxisText && _xLabels != null)
            {
                using (Graphics g=Graphics.FromImage(bitmap)) {
                int length2=0;
                int fontMaxXWidth=0;
                // Compressed labels sit at the column of each window value.
                if ( viewLength>viewW) {
                    length2=0;
                    foreach (Object o in dataEnumInterface)
                    {
                        if ( length2>=viewIndex && length2<viewIndex+viewLength ) {
                            string s=_xLabels[viewW * (length2 - viewIndex) / viewLength];
                            SizeF sizeF=g.MeasureString(s, font);
                            if ( sizeF.Width> fontMaxXWidth) fontMaxXWidth=(int)sizeF.Width;
                        }
                        length2++;
                    }            
                } else {
                    length2=0;
                    foreach (Object o in dataEnumInterface)
                    {   
                        if ( length2>=viewIndex && length2<viewIndex+viewLength ) {
                            // Normal slots are offset by one when a row before the window was
                            // stored: with a start of 3, row 3 is in slot 1.
                            string s=_xLabels[length2 - viewIndex + (viewIndex > 0 ? 1 : 0)];
                            SizeF sizeF=g.MeasureString(s, font);
                            if ( (int)sizeF.Width>fontMaxXWidth) fontMaxXWidth=(int)sizeF.Width;
                        }
                        length2++;
                    }            
                }
                // Labels wider than the space per value tilt by 15 degrees unless they are dates:
                // viewW 300 and 12 values give 25 pixels, so a 40-pixel label tilts. Tilted labels
                // take two more text heights from the plot.
                if ( viewLength > 0 && fontMaxXWidth>viewW/viewLength && !_XisDate) horizontalAxisTextAngle=15;
                if ( horizontalAxisTextAngle>0 ) {
                    downViewMargin += 2*fontMaxHeight;
                    viewH -= 2*fontMaxHeight;
                    viewH2 -= 2*fontMaxHeight;
                }
                }
            }
            // The range is the largest absolute value, so negative data share the scale: a rounded
            // max of 100 with a min of -20 gives 100.
            if (autoScale)
            {
                yRange = Math.Max(Math.Abs(viewMaxValue), Math.Abs(viewMinValue));
            }
            else
            {
                yRange = Math.Max(Math.Abs(dataMaxValue), Math.Abs(dataMinValue));
            }
            // A range of 0 would make zkoef infinite, so 0.1 is used instead.
            if(yRange==0) yRange=0.1;
            // For example, viewH2 of 150 over a range of 100 gives 1.5 pixels per unit.
            zkoef = viewH2/yRange;
            if (zeroYInCenter) {
                centerLineY = viewH2;
            } else {
                centerLineY = 0;
            }
            // Pie data are prepared last because they need data2, the font metrics and the plot
            // size computed above.
            if (_style == ChartStyle.Pie)
            {
                PreparePieChart();
            }            
        }

        /// <summary>
        /// Paints the plot background clipped to the plot rectangle and leaves that clip set;
        /// DrawNormalChart restores it right after.
        /// </summary>
        private void fillInnerFrame(Graphics g)
        {
            Rectangle frame = new Rectangle(0, 0, viewW + 2, viewH + 2);
            Rectangle gfxFrame = new Rectangle(-100, -100, viewW + 120, viewH + 120);
            Region save = new Region(frame);
            g.Clip = save;
            if (bgImg != "")
            {
                string fileName = MapPathSecure(bgImg);
                if (System.IO.File.Exists(fileName))
                {
                    // The image is drawn unscaled and cut at the frame.
                    System.Drawing.Image img = System.Drawing.Image.FromFile(fileName);
                    g.DrawImageUnscaledAndClipped(img, frame);
                    // opacity
                    if (bgOpacity != 100 && (!bgImgWithFill || bgImg=="") )
                    {                        
                        // Veils the image with white whose alpha grows as opacity falls: opacity
                        // 40 gives 255 - 102 = 153.
                        int alpha = 255 - (int)Math.Round((double)255 * (double)bgOpacity / 100);
                        SolidBrush transpBrush = new SolidBrush(Color.FromArgb(alpha, Color.White));
                        g.FillRectangle(transpBrush, frame);
                    }
                }
            }
            // Without an image, or with image and fill together, a diagonal gradient fills an
            // oversized rectangle so that its colors span past the frame; over an image it uses
            // the same opacity alpha.
            if (bgImg == "" || bgImgWithFill)
            {
                Color d, w;
                int first;
                first = 255;
                if (bgImg != "")
                {
                    first = 255 - (int)Math.Round((double)255 * (double)bgOpacity / 100);
                }
                d = Color.FromArgb(first, bgInnerDarkColor);
                w = Color.FromArgb(first, bgInnerWhiteColor);
                LinearGradientBrush fillBrush = new LinearGradientBrush(gfxFrame, d, w, LinearGradientMode.ForwardDiagonal);
                g.FillRectangle(fillBrush, gfxFrame);
            }
        }

        /// <summary>
        /// Number of grid steps for a rounded axis top: 5 gives 5, 10 gives 5, 20 gives 4, 30 gives
        /// 3, 100 gives 5, 200 and 400 give 4, and other larger tops give 5. Tops up to 1 give 0,
        /// which means no grid.
        /// </summary>
        private int getStepCount(double maxVal)
        {
            if (maxVal <= 1) return 0;
            if (maxVal <= 5) return (int)Math.Round(maxVal);
            if (maxVal <= 10) return (int)Math.Round(maxVal) / 2;
            if (maxVal == 20) return 4;
            if (maxVal <= 50) return (int)Math.Round(maxVal) / 10;
            if (maxVal <= 100) return (int)Math.Round(maxVal) / 20;
            if (maxVal == 200 || maxVal == 400) return 4;
            return 5;
        }

        /// <summary>
        /// Step between grid values, taken from viewMaxValue (the window's rounded max) whatever
        /// AutoScale is: 100 gives 5 steps of 20. A result of 0 means no grid.
        /// </summary>
        private double getYMarkStep()
        {
            double val = viewMaxValue;
            int ypx = (int)(val * zkoef);
            int steps = getStepCount(val);
            if (steps == 0) return 0;
            double step = val / steps;
            return step;
        }

        /// <summary>
        /// The pie style goes to the pie painter and every other style to the normal one; both
        /// process the data first when needed.
        /// </summary>
        public Bitmap DrawImage()
        {
            if ( !(MainStyle==ChartStyle.Pie) )
            {
                return DrawNormalChart();
            }
            else
            {
                return DrawPieChart();
            }
        }

        /// <summary>
        /// Creates one palette color per series when none are set, or pads a shorter array with
        /// palette colors starting at index i plus the given length; one given color and three
        /// series add palette indexes 2 and 3.
        /// </summary>
        private void initLinesColors()
        {
            if (linesColors == null)
            {
                linesColors = new Color[_rowsCount];
                for (int i = 0; i < _rowsCount; i++)
                {
                    linesColors[i] = getPieColor(i,100);
                }
            }
            else
            {
                if (linesColors.Length < _rowsCount)
                {
                    Color[] temp = new Color[_rowsCount];
                    for (int i = 0; i < linesColors.Length; i++)
                    {
                        temp[i] = linesColors[i];
                    }
                    for (int i = linesColors.Length; i < temp.Length; i++)
                        temp[i] = getPieColor(i+linesColors.Length, 100);
                    linesColors = temp;
                }
            }
        }

        /// <summary>
        /// Formats with the series' composite format, such as '{0:N0}', when one is set, and with
        /// ToString otherwise. row must lie within the format array when that array exists.
        /// </summary>
        private string formatValue(object value, int row)
        {
            string format = "";
            if (dataColFormats != null && !string.IsNullOrEmpty(dataColFormats[row])) format = dataColFormats[row];
            if (!string.IsNullOrEmpty(format)) return string.Format(format, value);
            else return value.ToString();
        }

        /// <summary>
        /// Nakresli standardni graf
        /// </summary>
        private Bitmap DrawNormalChart()
        {
            // Reprocesses only when a setter flagged it.
            if (processDataNeed) ProcessData();
            if (bitmap == null) return null;
            Graphics graphics = null;
            Brush backBrush = null;
            Brush textBrush = null;
            Brush stalksBrush = null;
            Brush barFillBrush = null;
            Brush[] barDarkBrushes = null;
            Brush pointsBrush = null;
            Pen marksPen = null;
            Pen barLinesPen = null;
            Pen pointsPen = null;
            Pen stalksPen = null;
            Pen linesPen = null;
            Pen framePen = null;
            Pen iframePen = null;
            Pen axisPen = null;
            int x0=0, y0=0, k=0;
             try
            {
                backBrush = new SolidBrush(backColor);
                textBrush = new SolidBrush(textColor);
                stalksBrush = new SolidBrush(stalksColor);
                // Each further series needs a brush; when no colors are set, palette colors are
                // generated and kept in barDarkColors.
                if (_rowsCount > 1)
                {
                    barDarkBrushes = new Brush[_rowsCount-1];
                    bool preddef = false;
                    if (barDarkColors == null)
                    {
                        barDarkColors = new Color[_rowsCount - 1];
                        preddef = false;
                    }
                    else
                    {
                        preddef = barDarkColors.Length > 0;
                    }
                    if (!preddef)
                    {
                        for (int i = 0; i < _rowsCount - 1; i++)
                            barDarkColors[i] = Color.FromArgb(255, getPieColor(i, 100));
                    }
                }
                // Gradients run from white at the baseline to the dark color one image height
                // above it.
                if (barFillEnabled)
                {
                    barFillBrush = new LinearGradientBrush(
                        new Point(0, 0), new Point(0, -height),
                        BarWhiteColor, BarDarkColor);
                    if (_rowsCount > 1)
                    {
                        for(int i=0;i<_rowsCount-1;i++) {
                            barDarkBrushes[i] = new LinearGradientBrush(
                            new Point(0, 0), new Point(0, -height),
                            barWhiteColor, barDarkColors[i]);
                        }
                            
                    }
                }
                else
                {
                    barFillBrush = new SolidBrush(BarDarkColor);
                    if (_rowsCount > 1)
                    {
                        for(int i=0;i<_rowsCount-1;i++) {
                            barDarkBrushes[i] = new SolidBrush(barDarkColors[i]);
                        }
                            
                    }
                }
                pointsBrush = new SolidBrush(innerPointsColor);
                marksPen = new Pen(marksColor);
                barLinesPen = new Pen(barLinesColor);
                pointsPen = new Pen(pointsColor);
                stalksPen = new Pen(stalksColor);
                initLinesColors();
                linesPen = new Pen(linesColors[0]);
                framePen = new Pen(frameColor);
                iframePen = new Pen(innerFrameColor);
                axisPen = new Pen(axisColor);
                graphics = Graphics.FromImage(bitmap);
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

                graphics.Clear(backColor);
                if (borderEnabled)
                {
                    graphics.DrawRectangle(framePen, 0, 0, width - 1, height - 1);
                }
                // The clip as it was before any transform; it is restored after each clipped
                // drawing step.
                Region initialClip = graphics.Clip;
                string s;
                // With no data the message is drawn, the title and inner border still follow, and
                // the method returns before the plot.
                if (viewLength == 0)
                {
                    StringFormat sfNoData = StringFormat.GenericTypographic;
                    sfNoData.Alignment = StringAlignment.Center;
                    sfNoData.LineAlignment = StringAlignment.Center;
                    graphics.DrawString("no data", font, textBrush, width / 2, height / 2, sfNoData);
                }
                if (!String.IsNullOrEmpty(_title))
                {
                    StringFormat sfTitle = StringFormat.GenericTypographic;
                    sfTitle.Alignment = StringAlignment.Center;
                    sfTitle.LineAlignment = StringAlignment.Near;
                    Font font2 = new Font(font, FontStyle.Bold);
                    graphics.DrawString(_title, font2, textBrush, width / 2, 3, sfTitle);
                }
                // x0 and y0 track the translation in image pixels, so map rectangles, which use
                // image coordinates, can be offset from the drawing coordinates.
                if (innerBorderEnabled)
                {
                    graphics.TranslateTransform(marginX + 1, marginY + 1);
                    x0 = marginX + 1;
                    y0 = marginY + 1;
                    graphics.DrawRectangle(framePen, 0, 0, width - 2 * (marginX + 1)-1, height - 2 * (marginY + 1)-1);
                }
                if (viewLength == 0) return bitmap;
                if (viewW < 1 || viewH < 1) return bitmap;
                graphics.TranslateTransform(paddingX + 1, paddingY + 1);
                x0 += paddingX + 1;
                y0 += paddingY + 1;
                // Leaves room for the vertical labels on the left and half a text height above the
                // top value.
                if (drawVerticalAxisText)
                {
                    graphics.TranslateTransform(fontMaxWidth, fontMaxHeight / 2);
                    x0 += fontMaxWidth;
                    y0 += fontMaxHeight / 2;
                }

                fillInnerFrame(graphics);
                graphics.Clip = initialClip;
                graphics.DrawRectangle(iframePen, 0, 0, viewW+1, viewH+1);
                graphics.Clip = initialClip;
                graphics.TranslateTransform(1, 1);
                x0++;
                y0++;
                // The origin now sits on the zero line, so a value v is drawn at y = -v * zkoef.
                graphics.TranslateTransform(0, viewH2);
                y0 += viewH2;
                graphics.DrawLine(axisPen, 0, 0, viewW - 1, 0);
                int zero = 0;
                int zero2=0;
                          
                int ii = viewIndex > 0 ? 1 : 0;
               
                StringFormat sf = StringFormat.GenericTypographic;
                sf.Alignment = StringAlignment.Far;
                sf.LineAlignment = StringAlignment.Center;
                int fontMaxHeight2 = (fontMaxHeight / 2);
                int ypos = (int)(viewMaxValue * zkoef - fontMaxHeight2);

                // yaxisUsed marks the pixel rows taken by the max and min labels, so the min label
                // is dropped when it would overlap the max label. Rows count from the bottom: with
                // viewH 150, text height 14 and a max drawn 150 pixels up, the array has 166 rows
                // and the max label takes rows 9 to 23.
                if (drawVerticalAxisText || drawVerticalAxisMarks || drawVerticalAxisLines)
                {
                    bool[] yaxisUsed = new bool[viewH + 2 + 2 * fontMaxHeight2];
                    bool lineDrawn = false;
                    zero = (int)Math.Round(viewMaxValue * zkoef);
                    int ztrans;
                    if (zeroYInCenter) ztrans = yaxisUsed.Length / 2 - zero;
                    else ztrans = yaxisUsed.Length - zero;
                    if (ztrans - fontMaxHeight2 >= 0 && ztrans + fontMaxHeight2 < yaxisUsed.Length && !yaxisUsed[ztrans - fontMaxHeight2] && !yaxisUsed[ztrans + fontMaxHeight2])
                    {
                        for (int cislo = -fontMaxHeight2; cislo <= fontMaxHeight2; cislo++)
                            yaxisUsed[ztrans + cislo] = true;
                        if (drawVerticalAxisText)
                            graphics.DrawString(viewMaxValue.ToString(), font, textBrush, -5, -zero, sf);
                        if (drawVerticalAxisMarks)
                            graphics.DrawLine(marksPen, -3, -zero, 1, -zero);
                    }
                    // With the zero line at the bottom, a min of 0 gives ztrans equal to the array
                    // length, which fails the bounds test, so no separate 0 label is drawn.
                    zero = (int)Math.Round(viewMinValue * zkoef);
                    if (zeroYInCenter) ztrans = yaxisUsed.Length / 2 - zero;
                    else ztrans = yaxisUsed.Length - zero;
                    if (ztrans - fontMaxHeight2 >= 0 && ztrans + fontMaxHeight2 < yaxisUsed.Length && !yaxisUsed[ztrans - fontMaxHeight2] && !yaxisUsed[ztrans + fontMaxHeight2])
                    {
                        for (int cislo = -fontMaxHeight2; cislo <= fontMaxHeight2; cislo++)
                            yaxisUsed[ztrans + cislo] = true;
                        if (drawVerticalAxisText)
                            graphics.DrawString(viewMinValue.ToString(), font, textBrush, -5, -zero, sf);
                        if (drawVerticalAxisMarks)
                            graphics.DrawLine(marksPen, -3, -zero, 1, -zero);
                    }
                    // Grid values run from one step up to just below the max: a max of 100 with
                    // step 20 draws 20, 40, 60 and 80, each with label, mark and line as enabled.
                    // These skip the overlap test.
                    double step = getYMarkStep();
                    if (step > 0)
                    {
                        for (double i = step; i < viewMaxValue; i += step)
                        {
                            int runY = (int)Math.Round(i * zkoef);
                            s = i.ToString();
                            if (drawVerticalAxisText)
                                graphics.DrawString(s, font, textBrush, -5, -runY, sf);
                            if (drawVerticalAxisMarks)
                                graphics.DrawLine(marksPen, -3, -runY, 1, -runY);
                            if (drawVerticalAxisLines)
                                graphics.DrawLine(marksPen, 0, -runY, viewW, -runY);
                        }
                    }
                }
                // Data drawing is clipped to the plot: viewH2 above the zero line and the rest
                // below it.
                using (Region frame = new Region(new Rectangle(0, -viewH2, viewW, viewH)))
                {
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Near;
                    int xLabelY, lastXLabelWidth;
                    xLabelY = 0;
                    lastXLabelWidth = 0;
                    int xLabelWidth;
                    // Compressed drawing: lX holds the y pixel of the column's max and lY that of
                    // its min. Bars or stalks run from zero to both, and a single pixel marks a
                    // column at zero.
                    if (viewLength>viewW) {
                        double left, right;
                        int lX=0, lY=0;
                        ii = 0;

                        while( ii<data1.Length)
                        {
                            left = data1[ii];
                            right = data2[ii];
                            if (!double.IsNaN(left) && !double.IsNaN(right))
                            {
                                int lX_old=lX; int lY_old = lY;
                                lX = -(int)Math.Round(data1[ii] * zkoef);
                                lY = -(int)Math.Round(data2[ii] * zkoef);
                                graphics.Clip = frame;
                                if (drawBars || drawStalks)
                                {
                                    if (lX == 0 && lY == 0) graphics.FillRectangle(stalksBrush, ii, 0, 1, 1);
                                    else
                                    {
                                        graphics.DrawLine(stalksPen, ii, 0, ii, lX);
                                        graphics.DrawLine(stalksPen, ii, 0, ii, lY);
                                    }
                                }
                                // Lines draw each column's range and link it to the previous
                                // column when the two ranges do not overlap: the previous max to
                                // this min, or the previous min to this max.
                                if (drawLines)
                                    if ( ii != 0 ) {
                                        graphics.DrawLine(linesPen, ii, lX, ii, lY);
                                        if ( lX_old<lY ) graphics.DrawLine(linesPen, ii-1, lX_old, ii, lY);
                                        if ( lY_old>lX ) graphics.DrawLine(linesPen, ii-1, lY_old, ii, lX);
                                    }
                                graphics.Clip = initialClip;
                            }
                            // A label is drawn only when its left half clears the previous label's
                            // right edge and its right half fits inside the plot.
                            if (drawHorizontalAxisText || drawHorizontalAxisMarks)
                            {
                                // Labels use the pixel column ii, the index of the data arrays.
                                if (_XcolField != "") s = _xLabels[ii].ToString();
                                else
                                {
                                    s = data1[ii].ToString();
                                }
                                xLabelWidth = (int)((graphics.MeasureString(s, font).Width - 2) / 2);
                                if (ii - xLabelWidth > lastXLabelWidth && !(ii + xLabelWidth > viewW))
                                {
                                    if (drawHorizontalAxisText)
                                    {
                                        graphics.TranslateTransform(ii, xLabelY + 3);
                                        graphics.RotateTransform(10);
                                        graphics.DrawString(s, font, textBrush, ii, xLabelY + 3,sf);
                                        graphics.RotateTransform(-10);
                                        graphics.TranslateTransform(-ii, -xLabelY-3);
                                    }
                                    if (drawHorizontalAxisMarks) graphics.DrawLine(marksPen, ii, -2, ii, xLabelY + 3);
                                    lastXLabelWidth = ii + xLabelWidth;
                                }
                            }
                            ii++;
                        }
                    } else {
                        // Normal drawing: width is half a slot, so slot centres are at data1 +
                        // width; viewW 300 and 4 values give a width of 37 and a first centre at
                        // 37.
                        int x, x1, x2, xx, xSkip, xRight, xRightPrev;
                        int width = viewW / (2 * viewLength);
                        x1 = width;
                        zero = 0;
                        x = 0;
                        xSkip = 0;
                        xRight = 0;
                        zero2 = 0;
                        // ii counts positions relative to the window, starting at -1 when a row
                        // before the window was stored; x indexes the arrays from 0.
                        ii = viewIndex > 0 ? -1 : 0;
                        // Includes the stored row after the window when there is one.
                        int ijTo = (viewIndex + viewLength < dataLength) ? viewLength + 1 : viewLength;
                        while (ii < ijTo)
                        {
                            // The previous centre and y are kept for the line segments.
                            x2 = x1;
                            zero2 = zero;
                            x1 = (int)data1[x] + width;
                            zero = -(int)Math.Round(data2[x] * zkoef);
                            xx = xSkip;
                            xRightPrev = xRight;
                            if (_rowsCount <= 0) _rowsCount = 1;
                            Rectangle[] valueRect = new Rectangle[_rowsCount];
                            for (int i = 0; i < _rowsCount; i++)
                            {
                                valueRect[i] = Rectangle.Empty;
                            }
                            // xSkip and xRight are the slot's left and right edges, halfway to the
                            // neighbouring centres; the first slot starts at 0 and the last window
                            // slot ends at viewW.
                            if (ii == 0) xSkip = 0;
                            else xSkip = (x1 + x2) / 2;
                            if (ii == viewLength) xSkip = viewW;
                            if (ii == viewLength - 1)
                                xRight = viewW;
                            else
                                if (ii < viewLength)
                                    xRight = (x1 + ((int)data1[x + 1] + width)) / 2;
                            graphics.Clip = frame;
                            bool datadraw = true;
                            // With date labels, slots after today are not drawn, and neither is
                            // today's slot when its value is 0.
                            if (_XisDate && ii > _todayIndex) {
                                datadraw = false;
                            }
                            if (datadraw && _XisDate && ii == _todayIndex && (int)data2[x]==0) {
                                datadraw = false;
                            }
                            int overlayAddValue = 0;
                            int yOverlayTextAdd=0;
                            if (drawBars && datadraw)
                            {

                                // Bar width is BarWidth percent of the slot, centred with equal
                                // space on both sides: a 74-pixel slot at 75% gives round(55.5) =
                                // 56, with 9 pixels on each side.
                                int bwidth = (int)Math.Round((double)((xRight - xSkip) * ((double)barWidth / 100)));
                                int space = (xRight - xSkip - bwidth) / 2;
                                if (_rowsCount > 1)
                                {
                                    double rOverlay = (double)_rowsOverlay / 100;
                                    if (_rowsOverlay < 100)
                                    {
                                        // Shrinks the bar so that all series fit with their
                                        // overlap: 56 pixels, 3 series and a 25% overlay give 56 /
                                        // (1 + 0.75 * 2) = 22, with each series shifted by 16.
                                        bwidth = (int)((double)bwidth / (1 + (1 - rOverlay) * (_rowsCount - 1)));
                                    }
                                }


                                // A zero value still shows a 3-pixel stub.
                                if (zero == 0) zero = -3;
                                // Values at or above zero get gradient bars for all series;
                                // negative first-series values get one solid bar drawn downward.
                                if (zero <= 0)
                                {
                                    int wOverlay = bwidth * (100 - _rowsOverlay) / 100;
                                    // Inverted order moves the first series' bar to the last
                                    // offset, (n - 1) shifts to the right.
                                    if (_inverseRowsOrder && _rowsCount>1)
                                    {
                                        overlayAddValue = (_rowsCount-1) * wOverlay;
                                    }
                                    // The brush is rebuilt for each bar so its gradient spans
                                    // exactly the bar's height.
                                    barFillBrush = new LinearGradientBrush(   
                                        new Point(0, 0), new Point(0, zero),
                                        BarWhiteColor, BarDarkColor);
                                    if (!_inverseRowsOrder || _rowsCount == 1)
                                    {
                                        graphics.FillRectangle(barFillBrush, xSkip + space + overlayAddValue, zero, bwidth, -zero);
                                        graphics.DrawRectangle(barLinesPen, xSkip + space + overlayAddValue, zero, bwidth, -zero);
                                        valueRect[0] = new Rectangle(xSkip + space + overlayAddValue + x0, zero+y0, bwidth, -zero);
                                        if (_rowsCount > 1)
                                            yOverlayTextAdd = - (wOverlay*_rowsCount)/2;
                                    }

                                    if (_rowsCount > 1)
                                    {
                                        // Further series are drawn in reverse data order when
                                        // inverted, each at its own shift.
                                        for (int d = 0; d < _rowsCount-1; d++)
                                        {
                                            int c = d;
                                            if (_inverseRowsOrder) 
                                                c = _rowsCount - 2 - d;
                                            int zero1 = -(int)Math.Round(data3[x, c] * zkoef);
                                            if (zero1 == 0) zero1 = -3;
                                            int c1 = d;
                                            if (!_inverseRowsOrder) c1++;
                                            // The series brush is replaced for each bar, again so
                                            // the gradient matches the bar's height.
                                            if (barDarkBrushes[d] != null)
                                            {
                                                barDarkBrushes[d].Dispose();
                                                barDarkBrushes[d] = null;
                                            }
                                            barDarkBrushes[d] = new LinearGradientBrush(
                                              new Point(0, 0), new Point(0, zero1),
                                              barWhiteColor, barDarkColors[c]);
                                            graphics.FillRectangle(barDarkBrushes[d], xSkip + space + wOverlay * c1, zero1, bwidth, -zero1);
                                            graphics.DrawRectangle(barLinesPen, xSkip + space + wOverlay * c1, zero1, bwidth, -zero1);
                                            valueRect[d + 1] = new Rectangle(xSkip + space + wOverlay * c1 + x0, zero1 + y0, bwidth, -zero1);
                                        }
                                    }
                                    if (_inverseRowsOrder && _rowsCount>1)
                                    {
                                        graphics.FillRectangle(barFillBrush, xSkip + space + overlayAddValue, zero, bwidth, -zero);
                                        graphics.DrawRectangle(barLinesPen, xSkip + space + overlayAddValue, zero, bwidth, -zero);
                                        valueRect[0] = new Rectangle(xSkip + space + overlayAddValue + x0, zero+y0, bwidth, -zero);
                                        yOverlayTextAdd = wOverlay*_rowsCount/2;
                                    }
                                }
                                else
                                {
                                    graphics.FillRectangle(barFillBrush, xSkip + space, 0, bwidth, zero);
                                    valueRect[0] = new Rectangle(xSkip + space + x0, y0, bwidth, zero);
                                }
                                // Writes one area per series for this slot, starting at k, with
                                // the formatted value as title and the bar's rectangle in image
                                // coordinates; which entry gets which series depends on
                                // InverseRowsOrder.
                                if (_mapEnabled)
                                {
                                    int j = k;
                                    int j2 = j;
                                    string title ="";
                                    for (int i = 0; i < _rowsCount; i++)
                                    {
                                        if (_mapAreas[k] == null) _mapAreas[k] = new MapArea();
                                        if (i > 0)
                                        {
                                            int c1 = i - 1;
                                            if (_inverseRowsOrder) 
                                                c1 = _rowsCount - 1 - i;
                                            j2 = j + i;
                                            if (!_inverseRowsOrder) 
                                                j2 = j+_rowsCount-1 - i;
                                            title = formatValue(data3[x, c1], c1 + 1);
                                        }
                                        else
                                        {
                                            j2 = j;
                                            j2 = j+_rowsCount-1;
                                            if (_inverseRowsOrder) j2 = j;
                                            title = formatValue(data2[x], 0);
                                        }
                                        _mapAreas[j2].title = title;
                                        _mapAreas[j2].addRect(valueRect[i]);
                                        k++;
                                    }
                                }
                                // Value labels follow XLabelsSkipping: with 1, only slots with an
                                // even ii get one.
                                if (valueOnBar)
                                {
                                    bool drawLabel=true;
                                    if ( _XLabelsSkipping>0 ) {
                                        drawLabel = (ii % (_XLabelsSkipping+1)==0);
                                    }
                                    if ( drawLabel  ) { 
                                        graphics.Clip = initialClip;
                                        string sValue = formatValue(data2[x], 0);
                                        drawBarValueText(graphics, x1, zero, yOverlayTextAdd, sValue, font, textBrush);
                                        // Labels of further series sit on their own bars; when one
                                        // is wider than the visible part of its bar and lies
                                        // within a text height of the previous label, it is lifted
                                        // above by its height plus 4.
                                        if (_rowsCount > 1)
                                        {
                                            int z1 = zero;
                                            int wOverlay = bwidth * (100 - _rowsOverlay) / 100;
                                            for (int i = 0; i < _rowsCount-1;i++)
                                            {
                                                int c1 = i;
                                                if (_inverseRowsOrder) 
                                                    c1 = _rowsCount - 2 - i; 
                                                sValue = formatValue(data3[x, c1], c1 + 1);
                                                int zero1 = -(int)Math.Round(data3[x, c1] * zkoef);
                                                if (zero1 == 0) zero1 = -3;
                                                if (zero1 == 0) zero1 = -3;
                                                int c2 = i+1;
                                                if (!_inverseRowsOrder) 
                                                    c2++;
                                                else
                                                    c2 -= _rowsCount;
                                                int yOverlayText = wOverlay * (c2 - _rowsCount / 2);
                                                SizeF size = graphics.MeasureString(sValue, font);
                                                int width1 = (int)Math.Round((double)size.Width);
                                                int height1 = (int)Math.Round((double)size.Height);
                                                int next = Math.Abs(zero1- z1);
                                                if (width1 < bwidth - wOverlay || next > (height1 + 2))
                                                    drawBarValueText(graphics, x1, zero1, yOverlayText, sValue, font, textBrush);
                                                else
                                                    drawBarValueText(graphics, x1, zero1 - height1 - 4, yOverlayText, sValue, font, textBrush);

                                                z1 = zero1;
                                            }
                                        }
                                        graphics.Clip = frame;
                                    }
                                }
                            }
                            // Stalks run from the zero line to the value.
                            if (drawStalks && datadraw)
                                graphics.DrawLine(stalksPen, x1, 0, x1, zero);
                            // Lines join the previous slot to this one, the first series with
                            // linesPen and the others with their own colors; the first slot has no
                            // predecessor.
                            if (drawLines && datadraw)
                                if (x != 0)
                                {   
                                    graphics.DrawLine(linesPen, x2, zero2, x1, zero);
                                    if (_rowsCount > 1)
                                    {
                                        for (int i = 0; i < _rowsCount - 1; i++)
                                        {
                                            Pen linesPen2 = new Pen(linesColors[i + 1]);
                                            int zero1 = -(int)Math.Round(data3[x, i] * zkoef);
                                            int zero3 = 0;
                                            if (x > 0)
                                            {
                                                zero3 = -(int)Math.Round(data3[x - 1, i] * zkoef);
                                            }
                                            graphics.DrawLine(linesPen2, x2, zero3, x1, zero1);
                                            linesPen2.Dispose();
                                        }
                                    }
                                }
                            graphics.Clip = initialClip;
                            // Points of further series come first, then the first series; each
                            // call also redraws the previous slot's point.
                            if (drawPoints && datadraw)
                            {
                                if (_rowsCount > 1)
                                {
                                    for (int i = 0; i < _rowsCount - 1; i++)
                                    {
                                        int zero1 = -(int)Math.Round(data3[x, i] * zkoef);
                                        int zero3 = 0;
                                        if (x > 0)
                                        {
                                            zero3 = -(int)Math.Round(data3[x - 1, i] * zkoef);
                                        }

                                        
                                        valueRect[i + 1] = new Rectangle(x1 - 3 + x0, zero1 - 3 + y0, 6, 6);
                                        drawOnePoint(graphics, i + 1, x2, zero3, x1, zero1, xx, xRightPrev, xSkip, xRight);
                                        if (valueOnPoint)
                                        {
                                            graphics.Clip = initialClip;
                                            // A further series' value label is drawn only when its
                                            // point is more than a text height plus 4 away from
                                            // the first series' point.
                                            if (Math.Abs(zero1 - zero) > (graphics.MeasureString("0", font).Height + 4))
                                            {
                                                drawPointValueText(graphics, x, i+1, x1, zero1, font, textBrush);
                                            }
                                            graphics.Clip = frame;
                                        }
                                    }
                                }
                                drawOnePoint(graphics, 0, x2, zero2, x1, zero, xx, xRightPrev, xSkip, xRight);
                                valueRect[0] = new Rectangle(x1 - 3 + x0, zero - 3 + y0, 6, 6);
                                // Point areas start at k, one per series, each a 6-pixel square
                                // around the point in image coordinates.
                                if (_mapEnabled)
                                    {
                                        for (int i = 0; i < _rowsCount; i++)
                                        {
                                            if (_mapAreas[k] == null) _mapAreas[k] = new MapArea();
                                            _mapAreas[k].addRect(valueRect[i]);
                                            if (i > 0)
                                            {
                                                int c1 = i - 1;
                                                _mapAreas[k].title = formatValue(data3[x, c1], c1 + 1);
                                            }
                                            else
                                            {
                                                _mapAreas[k].title = formatValue(data2[x], 0);
                                            }
                                            k++;
                                        }
                                    }
                                    // The previous slot's label is tried again; drawPointValueText
                                    // drops it when it overlaps the last label drawn for that
                                    // series, so a label already drawn is not repeated.
                                    if (valueOnPoint)
                                    {
                                        graphics.Clip = initialClip;
                                        bool drawLabel=true;
                                        if ( _XLabelsSkipping>0 ) {
                                            drawLabel = ((ii-1) % (_XLabelsSkipping+1)==0);
                                        }
                                        if (x > 0) { 
                                            if(drawLabel) drawPointValueText(graphics, x - 1, 0, x2, zero2, font, textBrush);
                                        }
                                        if ( _XLabelsSkipping>0 ) {
                                            drawLabel = (ii % (_XLabelsSkipping+1)==0);
                                        }
                                        if( drawLabel) drawPointValueText(graphics, x, 0, x1, zero, font, textBrush);
                                        graphics.Clip = frame;
                                    }
                                }
                            // The X label is the slot's caption, or the window position when no X
                            // field exists.
                            if (drawHorizontalAxisText || drawHorizontalAxisMarks)
                            {
                                    graphics.Clip = initialClip;
                                    if (_XcolField != "") s = _xLabels[x].ToString();
                                    else
                                    {
                                        s = (viewIndex + ii).ToString();
                                    }
                                    // Tilted labels count a quarter of their half-width, and
                                    // skipping divides it by N + 1, so labels may sit closer
                                    // together.
                                    int wskip = 1;
                                    if (horizontalAxisTextAngle > 0) wskip = 4;
                                    if ( _XLabelsSkipping>0 ) {
                                        wskip = _XLabelsSkipping+1;
                                    }
                                    xLabelWidth = (int)((graphics.MeasureString(s, font).Width - 2) / 2) / wskip;
                                    // A label that collides or overflows is cut one character at a
                                    // time, down to four characters: 'Monday' can shrink to
                                    // 'Mond'.
                                    while ((x1 - xLabelWidth < lastXLabelWidth || x1 + xLabelWidth > viewW) && s.Length > 4)
                                    {
                                        s = s.Substring(0, s.Length - 1);
                                        xLabelWidth = (int)((graphics.MeasureString(s, font).Width - 2) / 2) / wskip;
                                    }
                                    if (x1 - xLabelWidth >= lastXLabelWidth && !(x1 + xLabelWidth > viewW))
                                    {
                                        if (drawHorizontalAxisText)
                                        {
                                            bool labelMod=true;
                                            if ( _XLabelsSkipping>0 ) {
                                                labelMod = ((ii)%(_XLabelsSkipping+1)==0);
                                            }
                                            if (labelMod) {
                                                if (horizontalAxisTextAngle > 0) {
                                                    float a = (float)horizontalAxisTextAngle;
                                                    graphics.TranslateTransform(x1, xLabelY + 3);
                                                    graphics.RotateTransform(a);
                                                    StringFormat sf2 = new StringFormat(sf);
                                                    sf2.Alignment = StringAlignment.Near;
                                                    sf2.LineAlignment = StringAlignment.Near;
                                                    Brush textBrushRotated = null;
                                                    // Tilted labels alternate gray and black by slot so
                                                    // that neighbours can be told apart.
                                                    if (ii%2!=0) {
                                                        textBrushRotated = new SolidBrush(Color.Gray);
                                                    } else {
                                                        textBrushRotated = new SolidBrush(Color.Black);
                                                    }
                                                    graphics.DrawString(s, font, textBrushRotated, (float)0, (float)0, sf2);
                                                    sf2.Dispose();
                                                    graphics.RotateTransform(-a);
                                                    graphics.TranslateTransform(-x1, -xLabelY - 3);
                                                }
                                                else {
                                                    graphics.DrawString(s, font, textBrush, x1, xLabelY+3, sf);
                                                }
                                            }
                                        }
                                        if (drawHorizontalAxisMarks)
                                            graphics.DrawLine(marksPen, x1, -2, x1, xLabelY + 3);
                                        lastXLabelWidth = x1 + xLabelWidth;
                                    }                                
                                }

                    ii++;    
                            x++;
                        }
                    }
                    graphics.Clip = initialClip;
                    // The legend is drawn unclipped, after the plot.
                    drawNormalLegend(graphics);

                }
            }
            finally
            {
                if (graphics != null) graphics.Dispose();
                if (barDarkBrushes != null)
                {
                    foreach (Brush b in barDarkBrushes)
                        b.Dispose();
                }
                if (backBrush != null) backBrush.Dispose();
                if (textBrush != null) textBrush.Dispose();
                if (stalksBrush != null) stalksBrush.Dispose();
                if (barFillBrush != null) barFillBrush.Dispose();
                if (pointsBrush != null) pointsBrush.Dispose();
                if (marksPen != null) marksPen.Dispose();
                if (pointsPen != null) pointsPen.Dispose();
                if (stalksPen != null) stalksPen.Dispose();
                if (linesPen != null) linesPen.Dispose();
                if (framePen != null) framePen.Dispose();
                if (iframePen != null) iframePen.Dispose();
                if (axisPen != null) axisPen.Dispose();
            }
            return bitmap;
        }

        Rectangle[] _prevValueRect = null;

        /// <summary>
        /// Draws a value in an outlined box centred at x plus half of shiftX, with its top one text
        /// height plus 3 above y.
        /// </summary>
        void drawBarValueText(Graphics g, int x, int y, int shiftX, string sValue,  Font font, Brush textBrush)
        {
            PointF point = new PointF();
            point.X = x + shiftX / 2;
            point.Y = y - 3 - g.MeasureString("0", font).Height;
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            SizeF size = g.MeasureString(sValue, font);
            Rectangle rect = new Rectangle();
            rect.X = (int)(point.X - size.Width / 2) - 1;
            rect.Y = (int)point.Y - 2;
            rect.Width = (int)(size.Width) + 2;
            rect.Height = (int)(size.Height)+1;
            SolidBrush bgValueBrush = new SolidBrush(valueBgColor);
            Pen rectPen = new Pen(Color.Black);
            g.DrawRectangle(rectPen, rect);
            g.FillRectangle(bgValueBrush, rect);
            rectPen.Dispose();
            bgValueBrush.Dispose();
            g.DrawString(sValue, font, textBrush, point, sf);
        }

        /// <summary>
        /// Draws a swatch and a caption for each series. A Down legend starts below the X labels
        /// and fills rows left to right; Left and Right legends fill columns top to bottom. Here y0
        /// holds the start x and x0 the start y, both used when wrapping.
        /// </summary>
        void drawNormalLegend(Graphics g)
        {
            if (_normalLegendPosition == LegendPositionEnum.None) return;
            Pen marksPen = new Pen(Color.Black);
            Brush textBrush = new System.Drawing.SolidBrush(textColor);
            if (_normalLegendPosition != LegendPositionEnum.None)
            {
                int ij = 0;
                int ijTo = _rowsCount;
                int ci = 0;
                int y=0, x=0, y0=0, x0=0;
                switch (_normalLegendPosition) {
                    case LegendPositionEnum.Down: { 
                        y0=0; 
                        y = paddingY+marginY+3+downViewMargin;
                        break; 
                    }
                    case LegendPositionEnum.Left : { 
                        y0 = paddingX;
                        y = -viewH + paddingY + marginY;
                        break; 
                    }
                    case LegendPositionEnum.Right: { 
                        y0 = viewW + 2*paddingX;
                        y = -viewH + paddingY;
                        break; 
                    }
                    default: { y0=0; y=0; break; }
                }
                x0 = y;
                x = y0;
                int rowI = 0; int colI = 0;
                while (ij<ijTo)
                {
                    Color curColor;
                    // The swatch color follows the style: the first bar color and then the series
                    // bar colors, the line colors, or the stalk color.
                    switch (MainStyle)
                    {
                        case ChartStyle.Bars: {
                            if (ij == 0) curColor = BarDarkColor; else curColor = barDarkColors[ij - 1]; 
                            break; }
                        case ChartStyle.Lines: if (LinesColors == null) curColor = stalksColor; else curColor = LinesColors[ij]; break;
                        default: curColor = stalksColor; break;
                    }
                    Brush valueBrush = new SolidBrush(curColor);
                    Pen glyphPen = new Pen(curColor);
                    Rectangle rect = new Rectangle(x,y,2*pointSize,2*pointSize);
                    // With lines on, a short line crosses the swatch, as in the chart.
                    if (drawLines)
                    {
                        g.DrawLine(glyphPen, x-5, y+pointSize, x+2*pointSize+5, y+pointSize);
                    }
                    g.FillRectangle(valueBrush,rect);
                    g.DrawRectangle(marksPen,rect);
                    string s = dataColCaptions[ij];
                    g.DrawString(s, font, textBrush, x+10+3, y-3);
                    valueBrush.Dispose();
                    glyphPen.Dispose();
                    ci++;
                    if (!(ci < _rowsCount))
                    {
                        break;

                    }
                    if (_normalLegendPosition == LegendPositionEnum.Down) 
                    {
                        x+=LegendColWidth;
                        colI++;
                        if (! (colI<LegendCols)) {
                            rowI++;
                            colI=0;
                            x=y0;
                            y+=LegendRowHeight;
                        }
                    }
                    if (_normalLegendPosition == LegendPositionEnum.Left || _normalLegendPosition == LegendPositionEnum.Right) 
                    {
                        y+=LegendRowHeight;
                        rowI++;
                        if (! (rowI<LegendRows)) {
                            colI++;
                            rowI=0;
                            y=x0;
                            x+=LegendColWidth;
                        }
                    }
                    ij++;
                }
            }
        }

        /// <summary>
        /// Draws the current point (x, y) and again the previous one (_x, _y) as squares of side 2
        /// * pointSize, so the previous point is painted over the segment just drawn into it. Each
        /// is skipped when it lies outside the plot or when its slot, measured from the given
        /// edges, is narrower than pointSize.
        /// </summary>
        void drawOnePoint(Graphics g, int row, int _x, int _y, int x, int y, int _x1, int _x2, int x1, int x2)
        {
            SolidBrush fillBrush ;
            Pen outlinePen = new Pen(pointsColor);
            // The fill uses the series' line color when InnerPointsAsLines is set.
            if ( innerPointsAsLines ) fillBrush = new SolidBrush(linesColors[row]); else fillBrush = new SolidBrush(innerPointsColor);
            try {
                if (x >= 0 && x < viewW && y >= -viewH && y <= viewH2 + 1 && !(pointSize > x2 - x1))
                {
                    g.FillRectangle(fillBrush, x - pointSize, y - pointSize, 2 * pointSize, 2 * pointSize);
                    g.DrawRectangle(outlinePen, x - pointSize, y - pointSize, 2 * pointSize, 2 * pointSize);
                }
                if (_x >= 0 && _x < viewW && _y >= -viewH && _y <= viewH2 + 1 && !(pointSize > _x2 - _x1))
                {
                    g.FillRectangle(fillBrush, _x - pointSize, _y - pointSize, 2 * pointSize, 2 * pointSize);
                    g.DrawRectangle(outlinePen, _x - pointSize, _y - pointSize, 2 * pointSize, 2 * pointSize);
                }
            }
            finally
            {
                fillBrush.Dispose();
                outlinePen.Dispose();
            }
        }
        /// <summary>
        /// Draws the value of a slot and series in a box above its point, but only when the box
        /// lies fully right of, above or below the previous label of that series; the drawn box
        /// then becomes the new reference.
        /// </summary>
        void drawPointValueText(Graphics g, int index, int row, int x, int y, Font font, Brush brush)
        {
            string s;
            double value;
            if (row==0) {
                value = data2[index];
            } else {
                value = data3[index, row - 1];
            }
            s = formatValue(value, row);
            // One remembered box per series, created on first use.
            if (_prevValueRect == null) _prevValueRect = new Rectangle[_rowsCount];
            PointF point = new PointF();
            point.X = x;
            point.Y = y - 3 - g.MeasureString("0", font).Height - 3;
            SizeF size = g.MeasureString(s, font);
            Rectangle rect = new Rectangle();
            rect.X = (int)(point.X - size.Width / 2) - 1;
            rect.Y = (int)point.Y - 2;
            rect.Width = (int)(size.Width) + 2;
            rect.Height = (int)(size.Height) + 2;
            Rectangle r2 = _prevValueRect[row];
            if (_prevValueRect[row].Right < rect.Left || _prevValueRect[row].Top > rect.Bottom || _prevValueRect[row].Bottom<rect.Top) { 
                SolidBrush bgValueBrush = new SolidBrush(valueBgColor);
                Pen rectPen = new Pen(Color.Black);           
                g.DrawRectangle(rectPen, rect);
                g.FillRectangle(bgValueBrush, rect);
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                g.DrawString(s, font, brush, point, sf);
                _prevValueRect[row] = rect;
            }
        }

        /// <summary>
        /// Nakresli kolac
        /// </summary>
        private Bitmap DrawPieChart()
        {
            // Reprocesses only when a setter flagged it.
            if (processDataNeed) ProcessData();
            if (bitmap == null) return null;

            Graphics graphics = null;
            Brush backBrush = null;
            Brush textBrush = null;
            Brush pointsBrush = null;
            Brush stalksBrush = null;
            Brush barFillBrush = null;
            Pen marksPen = null;
            Pen pointsPen = null;
            Pen stalksPen = null;
            Pen linesPen = null;
            Pen framePen = null;
            Pen iframePen = null;
            Pen axisPen = null;
            try
            {
                textBrush = new SolidBrush(textColor);
                stalksBrush = new SolidBrush(stalksColor);
                pointsBrush = new SolidBrush(innerPointsColor);
                marksPen = new Pen(marksColor);
                pointsPen = new Pen(pointsColor);
                stalksPen = new Pen(stalksColor);
                initLinesColors();
                linesPen = new Pen(linesColors[0]);
                framePen = new Pen(frameColor);
                iframePen = new Pen(innerFrameColor);
                axisPen = new Pen(axisColor);
                int x0=0, y0=0;
                graphics = Graphics.FromImage(bitmap);
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

                graphics.Clear(backColor);



                Region initialClip = graphics.Clip;
                if (viewLength == 0)
                {
                    StringFormat sfNoData = StringFormat.GenericTypographic;
                    sfNoData.Alignment = StringAlignment.Center;
                    sfNoData.LineAlignment = StringAlignment.Center;
                    graphics.DrawString("no data", font, textBrush, width / 2, height / 2, sfNoData);
                }
                bool barAlternate = true;
                // Background: the left half gets a dark-to-white gradient and the right half one
                // with the colors swapped, with a 6-pixel stripe of the light color over the seam.
                Point graphFrameP1 = new Point(0, 0);
                Point graphFrameP2 = new Point(width / 2 + 2, 0);
                Point plusP2 = new Point(width / 2 - 1, 0);
                backBrush = new System.Drawing.Drawing2D.LinearGradientBrush(graphFrameP1, graphFrameP2, bgDarkColor, bgWhiteColor);
                Rectangle four = new Rectangle();
                four.X = -1; four.Y = -1; four.Width = width / 2 + 2; four.Height = height + 1;

                graphics.FillRectangle(backBrush, four);
                four.X = width / 2 - 2; four.Width += 2;
                backBrush = new System.Drawing.Drawing2D.LinearGradientBrush(graphFrameP1, graphFrameP2, bgWhiteColor, bgDarkColor);

                graphics.FillRectangle(backBrush, four);
                Rectangle plus = new Rectangle();
                plus.X = width / 2 - 3; plus.Y = 0; plus.Width = 6; plus.Height = height;
                graphics.FillRectangle(new SolidBrush(bgWhiteColor), plus);

                if (borderEnabled)
                {
                    graphics.ResetClip();
                    graphics.DrawRectangle(framePen, 0, 0, width - 1, height - 1);
                }
                if (!String.IsNullOrEmpty(_title))
                {
                    StringFormat sfTitle = StringFormat.GenericTypographic;
                    sfTitle.Alignment = StringAlignment.Center;
                    sfTitle.LineAlignment = StringAlignment.Near;
                    Font font2 = new Font(font, FontStyle.Bold);
                    graphics.DrawString(_title, font2, textBrush, width / 2, 3, sfTitle);
                }
                // Unlike the normal chart, the margin shift always applies here.
                graphics.TranslateTransform(marginX + 1, marginY + 1);
                x0 += marginX + 1;
                y0 += marginY + 1;
                if (innerBorderEnabled)
                {
                    graphics.DrawRectangle(framePen, 0, 0, width - 2 * (marginX + 1) - 1, height - 2 * (marginY + 1) - 1);
                }
                if (viewLength == 0) return bitmap;
                if (viewW < 1 || viewH < 1) return bitmap;

                graphics.TranslateTransform(paddingX + 1, paddingY + 1);
                x0 += paddingX + 1;
                y0 += paddingY + 1;
                // The ellipse height leaves room for the rim below; the width is made odd.
                elViewH = viewH - _pieShift;
                if (!(viewW % 2 == 1)) viewW++;
                // Flattening ratio of the ellipse: 184 high and 301 wide gives about 0.61.
                double kEl = (double)elViewH / (double)viewW;
                // Origin at the ellipse centre; a Left legend pushes it right by the legend width.
                graphics.TranslateTransform(viewW / 2, elViewH / 2);
                x0 += viewW / 2;
                y0 += elViewH / 2;
                if (_pieLegendPosition == PieLegendPositionEnum.Left)
                {
                    graphics.TranslateTransform(LegendWidth, 0);
                    x0 += LegendWidth;
                }
                Rectangle pieRect = new Rectangle(-viewW / 2, -elViewH / 2, viewW, elViewH);
                graphics.DrawEllipse(linesPen, pieRect);
                int alpha = 100;

                
                // A background image fills the ellipse, and slice opacity falls to 100 minus the
                // image opacity percent.
                if (bgImg != ""){
                    drawBgImageToEllipse(graphics, pieRect);
                    graphics.Clip = initialClip;
                    alpha = 100-bgOpacity;
                
                }
                float pt1, pt2, ssum, ss1, ss2;
                int ci;
                pt1 = 0; pt2 = pt1;
                // Slice positions are fractions of a full turn; getPieAngleRel converts them to
                // angles on the flattened ellipse so each slice covers its true share of the
                // circle.
                ssum = getPieAngleRel(kEl, pt1); ss2 = ssum;
                ci = 0;
                double x;
                double ptssum = 0;
                // The rim below the ellipse is filled before the slices; slices that reach the
                // front darken their part of it.
                Region frontRegion = getPieFrontRegion(pieRect, _pieShift);
                graphics.FillRegion(new SolidBrush(Color.Navy), frontRegion);
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                if (_valuesSum > 0)
                {
                    
                    int j = 0;
                    ci = 0;
                    int ci2 = (viewIndex + viewLength < dataLength) ? viewLength + 1 : viewLength;
                    _pieUsedColors = new Color[ci2 + 1];
                    bool firstCenter = true;
                    while (ci < ci2)
                    {
                        x = data2[ci] / _valuesSum;
                        // The first slice is centred on angle 0: a share of 0.2 starts at -0.1.
                        if (_centerFirstPie && firstCenter)
                        {
                            pt1 = (float)(-x);
                            pt1 = pt1 / 2;
                            pt2 = pt1;
                            ss2 = getPieAngleRel(kEl, pt2);
                            ssum = ss2;
                            firstCenter = false;
                        }
                        string legStr="";
                        if ( _PieShowRelValues ) legStr += String.Format("{0:g} %", Math.Round(x*1000)/10);
                        if (_pieLegendPosition != PieLegendPositionEnum.InCircle)
                        {
                            legStr = "[ " + (ci + 1) + " ]\n" + legStr;
                        }
                        else
                        {
                            legStr = legStr + "\n" + _pieCaptions[ci];
                            if (_PieShowAbsValues)
                            {
                                legStr = legStr + "\n(" + data2[ci].ToString() + ")";
                            }
                        }

                        // ss1 becomes the drawn sweep: the converted end angle minus the converted
                        // start angle.
                        ss1 = getPieAngleRel(kEl, pt1 + x);
                        ss1 -= ss2;

                        // Only positive shares are drawn, and the color index advances only for
                        // them, so zero rows use up no palette color.
                        if (x > 0)
                        {
                            barFillBrush = new SolidBrush(getPieColor(j, alpha));
                            j++;
                            // Legend swatches use the full-alpha color.
                            _pieUsedColors[ci] = Color.FromArgb(255, ((SolidBrush)barFillBrush).Color);
                            graphics.FillPie(barFillBrush, pieRect, ss2 * 360, ss1 * 360);
                            Pen borderPen = new Pen(getDarkenColor(((SolidBrush)barFillBrush).Color, 20));
                            borderPen.Alignment = PenAlignment.Inset;
                            graphics.DrawPie(borderPen, pieRect, ss2 * 360, ss1 * 360);
                            borderPen.Dispose();
                            barFillBrush.Dispose();
                            if (_mapEnabled)
                            {
                                // The area gets the image offset of the pie centre and a polygon
                                // built from the slice geometry.
                                int mi = ci;
                                _mapAreas[mi].setBase(x0, y0);
                                _mapAreas[mi].title = _pieCaptions[ci] + "\n" + data2[ci].ToString();
                                _mapAreas[mi].addPie(pieRect, kEl, pt1, (float)(x));
                            }
                            // Decides whether the slice reaches the lower half, fractions 0 to
                            // 0.5, since GDI+ angles run clockwise with y pointing down; if so,
                            // the rim below its span is filled 30% darker.
                            double y1 = pt1;
                            double y2 = pt1 + x;
                            bool shaddow = false;
                            if (!_clockWise)
                            {
                                shaddow = !(y2 >= 0 && y2 < 0.5) || !(y1 >= 0 && y1 <= 0.5);
                            }
                            else
                            {
                                shaddow = (y1 >= 0 && y1 <= 0.5) || (y2 >= 0 && y2 <= 0.5) || y2 > 1;
                            }
                            if ( shaddow )
                            {
                                Region shaddowRegion = frontRegion.Clone();
                                Rectangle shaddowRectangle = getPieValueShiftRectangle(pt1, pt1 + x, _pieShift);
                                shaddowRegion.Intersect(shaddowRectangle);
                                SolidBrush shaddowBrush = new SolidBrush(getDarkenColor(((SolidBrush)barFillBrush).Color, 30));
                                graphics.FillRegion(shaddowBrush, shaddowRegion);
                                shaddowBrush.Dispose();
                            }
                        }

                        pt1 += (float)x;
                        ss2 += ss1;
                        ptssum += x;
                        ci++;
                        // Same cutoff as PreparePieChart; a remainder above 0.5% becomes one slice
                        // that ends where the first slice started.
                        if (ci >= _maxPieValuesCount && _maxPieValuesCount > 0
                            || (_maxPiePart > 0 && ptssum >= _maxPiePart / 100))
                        {
                            if ((1 - ptssum) > 0.005)
                            {
                                barFillBrush = new SolidBrush(getPieColor(j, alpha));
                                _pieUsedColors[ci] = Color.FromArgb(255, ((SolidBrush)barFillBrush).Color);
                                float ss = 1 + ssum - ss2;
                                graphics.FillPie(barFillBrush, pieRect, ss2 * 360, ss * 360);
                                Pen borderPen = new Pen(getDarkenColor(((SolidBrush)barFillBrush).Color, 50));
                                borderPen.Alignment = PenAlignment.Inset;
                                graphics.DrawPie(borderPen, pieRect, ss2 * 360, ss * 360);
                                borderPen.Dispose();
                                barFillBrush.Dispose();
                                legStr = String.Format("{0:g} %", Math.Round((1-ptssum)*1000) / 10);
                                if (_pieLegendPosition == PieLegendPositionEnum.InCircle)
                                    legStr += "\nOstatní";
                            }
                            break;
                        }
                    }
                    // Slice labels and legend are drawn after all slices, so no slice covers them.
                    if (_PieShowValuesInCircle)
                    {
                        drawPieValues(graphics);
                    }
                    drawPieLegend(graphics);
                }
                else
                {
                    // With no positive total, a plain ellipse and the all-zero text are drawn.
                    Brush bgBrush = new SolidBrush(getPieColor(0, alpha));
                    graphics.FillEllipse(bgBrush, pieRect);
                    graphics.DrawString(_strAllValuesAreZero, font, textBrush, 0, 0, sf);
                }
                return bitmap;
            }
            finally
            {
                if (graphics != null) graphics.Dispose();
                if (backBrush != null) backBrush.Dispose();
                if (textBrush != null) textBrush.Dispose();
                if (stalksBrush != null) stalksBrush.Dispose();
                if (barFillBrush != null) barFillBrush.Dispose();
                if (pointsBrush != null) pointsBrush.Dispose();
                if (marksPen != null) marksPen.Dispose();
                if (pointsPen != null) pointsPen.Dispose();
                if (stalksPen != null) stalksPen.Dispose();
                if (linesPen != null) linesPen.Dispose();
                if (framePen != null) framePen.Dispose();
                if (iframePen != null) iframePen.Dispose();
                if (axisPen != null) axisPen.Dispose();
            }
        }

        /// <summary>
        /// Walks the slices the same way DrawPieChart does and writes each label at 65% of the
        /// radius, in the middle of its share. Slices under 1% get no label, and the percentage
        /// appears only above 5%; outside InCircle mode the labels carry the legend number.
        /// </summary>
        void drawPieValues(Graphics g)
        {
            double kEl = (double)elViewH / (double)viewW;
            Rectangle pieRect = new Rectangle(-viewW / 2, -elViewH / 2, viewW, elViewH);
            Brush barFillBrush = null;

            barFillBrush = new SolidBrush(textColor);
            float pt1, pt2, ss1, ss2;
            pt1 = 0; pt2 = pt1;
            ss1 = getPieAngleRel(kEl, pt1); ss2 = ss1;
            int ci = 0;
            double x;
            double ptssum = 0;
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            if (_valuesSum > 0)
            {
                int j = 0;
                ci = 0;
                int ci2 = (viewIndex + viewLength < dataLength) ? viewLength + 1 : viewLength;
                bool firstCenter = true;
                while (ci < ci2)
                {
                    x = data2[ci] / _valuesSum;
                    if (_centerFirstPie && firstCenter)
                    {
                        pt1 = (float)(-x);
                        pt1 = pt1 / 2;
                        pt2 = pt1;
                        ss2 = getPieAngleRel(kEl, pt2);
                        ss1 = ss2;
                        firstCenter = false;
                    }
                    string legStr="";
                    if ( _PieShowRelValues && x>0.05) legStr += String.Format("{0:g} %", Math.Round(x*1000)/10);
                    if (_pieLegendPosition != PieLegendPositionEnum.InCircle)
                    {
                        legStr = "[ " + (ci + 1) + " ]\n" + legStr;
                    }
                    else
                    {
                        legStr = legStr + "\n" + _pieCaptions[ci];
                        if (_PieShowAbsValues)
                        {
                            legStr = legStr + "\n(" + data2[ci].ToString() + ")";
                        }
                    }

                    ss1 = getPieAngleRel(kEl, pt1 + x);
                    ss1 -= ss2;

                    if (x > 0)
                    {
                        j++;
                    }
                    PointF pointF3 = getPieValueLegendPoint(pt1 + x / 2);
                    if (x>0.01)
                        g.DrawString(legStr, font, barFillBrush, pointF3, sf);

                    pt1 += (float)x;
                    ss2 += ss1;
                    ptssum += x;
                    ci++;
                    if (ci >= _maxPieValuesCount && _maxPieValuesCount > 0
                        || (_maxPiePart > 0 && ptssum >= _maxPiePart / 100))
                    {
                        if ((1 - ptssum) > 0.005)
                        {
                            legStr = "[ " + (ci + 1) + " ]" + String.Format("\n{0:g} %", Math.Round((1 - ptssum) * 1000) / 10);
                            if (_pieLegendPosition == PieLegendPositionEnum.InCircle)
                                legStr += "\nOstatní";
                            pointF3 = getPieValueLegendPoint(pt1 + (1 - ptssum) / 2);
                            g.DrawString(legStr, font, barFillBrush, pointF3, sf);
                        }
                        break;
                    }
                }
            }

        }


        /// <summary>
        /// Lists numbered entries for the positive slices and for the 'others' index; an 'others'
        /// entry with value 0 gets a white swatch. Here y holds the x coordinate and x0 the y
        /// coordinate. A Down legend fills columns top to bottom unless _pieLegendByRows is set;
        /// side legends always do.
        /// </summary>
        void drawPieLegend(Graphics g)
        {
            Pen marksPen = new Pen(marksColor);
            Brush textBrush = new System.Drawing.SolidBrush(textColor);
            if (_pieLegendPosition != PieLegendPositionEnum.InCircle)
            {
                int ij = 0;
                int ijTo = (viewIndex + viewLength < dataLength) ? viewLength + 1 : viewLength;
                int ci = 0;
                double x;
                int y = 0, x0 = 0;
                switch (_pieLegendPosition) {
                    case PieLegendPositionEnum.Down: { y = -viewW / 2; x0 = elViewH / 2 + _pieShift + paddingY+marginY; break; }
                    case PieLegendPositionEnum.Left: { y = -viewW / 2; x0 = -elViewH / 2; break; }
                    case PieLegendPositionEnum.Right: { y = viewW / 2 + 2*paddingX; x0 = -elViewH / 2+paddingY; break; }
                    default: { y = 0; x0 = 0; break; }
                }
                int yStart = x0;
                int rowI = 0; int colI = 0;
                
                while (ij < ijTo)
                {
                    x = (double)data2[ij] / _valuesSum;
                    if ((x > 0) || ij == _PieOthersIndex)
                    {
                        if (ij == _PieOthersIndex && this._pieOthersValue==0) _pieUsedColors[ij] = Color.White;
                        Brush brush = new SolidBrush(_pieUsedColors[ij]);
                        Rectangle rect = new Rectangle(y, x0, 10, 10);
                        g.FillEllipse(brush, rect);
                        g.DrawEllipse(marksPen, rect);
                        string s = (ij+1) + " - " + _pieCaptions[ij];
                        // The value and share are added only when both are shown; the 'others'
                        // entry shows its summed value.
                        if ( _PieShowRelValues && _PieShowAbsValues) {
                            if (_PieOthersIndex != ij) {
                                s+=" ("+data2[ij];
                                if (_PieShowRelValues) s+=" - "+ String.Format("{0:g} %",Math.Round(x*1000)/10) ;
                                s+=")";
                            } else {
                                s = s+" ("+this._pieOthersValue+")";
                            }
                        }
                        g.DrawString(s, font, textBrush, y + 10 + 3, x0);
                        brush.Dispose();
                        ci++;
                        if (!(ci < _pieValuesCount))
                        {
                            break;

                        }
                        if (_pieLegendPosition == PieLegendPositionEnum.Down) 
                        {
                            if (_pieLegendByRows) {
                                y+=LegendColWidth;
                                colI++;
                                if (! (colI<LegendCols)) {
                                    rowI++;
                                    colI=0;
                                    y=-viewW/2;
                                    x0+=LegendRowHeight;
                                }
                            } else {
                                x0+=LegendRowHeight;
                                rowI++;
                                if (! (rowI<LegendRows)) {
                                    colI++;
                                    rowI=0;
                                    x0=yStart;
                                    y+=LegendColWidth;
                                }
                            }
                        }
                        if (_pieLegendPosition == PieLegendPositionEnum.Left || _pieLegendPosition == PieLegendPositionEnum.Right) 
                        {
                            x0+=LegendRowHeight;
                            rowI++;
                            if (! (rowI<LegendRows)) {
                                colI++;
                                rowI=0;
                                x0=yStart;
                                y+=LegendColWidth;
                            }
                        }

                    }
                    ij++;
                }
            }
            marksPen.Dispose();
            textBrush.Dispose();
        }

        /// <summary>
        /// Clips to the ellipse and draws the image unscaled at its top-left corner. It does not
        /// test that the file exists, and Image.FromFile throws when the file is missing.
        /// </summary>
        void drawBgImageToEllipse(Graphics g, Rectangle elRect)
        {
            GraphicsPath gp = new GraphicsPath();
            gp.AddEllipse(elRect);
            Region reg = new Region(gp);
            g.Clip = reg;
            string fileName = MapPathSecure(bgImg);
            System.Drawing.Image img = System.Drawing.Image.FromFile(fileName);
            g.DrawImageUnscaled(img, elRect);
        }

        /// <summary>
        /// Scales each channel by (100 - darken)% with integer division and keeps the alpha;
        /// negative amounts brighten, capped at 255. (200, 100, 50) darkened by 20 gives (160, 80,
        /// 40), and by -20 gives (240, 120, 60).
        /// </summary>
        Color getDarkenColor(Color col, int darken)
        {
            int rc = col.R* (100-darken) / 100;
            int gc = col.G* (100-darken) / 100;
            int bc = col.B* (100-darken) / 100;
            if ( rc>255 ) rc=255;
            if ( gc>255 ) gc=255;
            if ( bc>255 ) bc=255;
            return Color.FromArgb(col.A,rc,gc,bc);
        }

        /// <summary>
        /// Rectangle from the ellipse centre downward that covers the horizontal span of a slice's
        /// front part; it is intersected with the rim region so only the rim below that slice is
        /// shaded. The cases follow where the start and end fractions fall relative to 0, 0.5 and
        /// 1.
        /// </summary>
        Rectangle getPieValueShiftRectangle(double relAngle1, double relAngle2, int shift)
        {
            Rectangle result=new Rectangle();
            bool foundCase=false;
            if ( relAngle1>=0 && relAngle1<0.5 && relAngle2>0.5 && relAngle2<=1)
            {
                PointF p1 = getPieValuePoint(relAngle1);
                result.X=-viewW/2;
                result.Y=0;
                result.Width=(int)(Math.Round((double)viewW/2))+(int)(Math.Round(p1.X));
                if ( result.Width<0 ) result.Width=-result.Width;
                result.Height=viewH/2+shift;
                foundCase=true;
            }
            if ( relAngle1>=0 && relAngle1<0.5 && relAngle2>0.5 && relAngle2>1 && relAngle2<1.5)
            {
                PointF p1 = getPieValuePoint(relAngle1);
                result.X=-viewW/2;
                result.Y=0;
                result.Width=(int)(Math.Round((double)viewW/2))+(int)(Math.Round(p1.X));
                if ( result.Width<0 ) result.Width=-result.Width;
                result.Height=viewH/2+shift;
                foundCase=true;
            }
            if ( !foundCase && relAngle1<=0.5 && relAngle1>=0 && relAngle2<=0.5 && relAngle2>=0)
            {
                PointF p1 = getPieValuePoint(relAngle1);
                PointF p2 = getPieValuePoint(relAngle2);
                result.X=(int)Math.Min(p1.X,p2.X);
                result.Y=0;
                result.Width=(int)Math.Abs(Math.Round(p2.X)-Math.Round(p1.X));
                result.Height=elViewH/2+shift;
                foundCase=true;
            }
            if ( !foundCase && ( (relAngle1>=0.5 && relAngle1<1 && relAngle2>1)
              ||(relAngle1<0 && relAngle2>0 && relAngle2<=0.5))) 
            {
                PointF p1 = getPieValuePoint(relAngle2);
                result.X=(int)Math.Round(p1.X);
                result.Y=0;
                result.Width=viewW;
                result.Height=elViewH/2+shift;
                foundCase=true;
            }
            if ( !foundCase && relAngle1<0 && relAngle2>=0.5)
            {
                result.X=-viewW/2;
                result.Y=0;
                result.Width=viewW;
                result.Height=(int)Math.Round((double)elViewH/2)+shift;
                foundCase=true;
            }
            //beta korekce
            if (result.X > 0 && result.Width > 0) {
                result.X += 1;            
            }
            if (!(result.X + result.Width < 0)) {
                result.Width += 1;
            }
            if ( result.X+result.Width<0) {
                result.Width+=1;
            }
            return result;
        }

        /// <summary>
        /// Rim region: the ellipse moved down by shift, plus the band from the centre down shift
        /// pixels, minus the ellipse itself, which leaves the visible side below the pie.
        /// </summary>
        Region getPieFrontRegion(Rectangle ellipseRectangle, int shift)
        {
                Rectangle result1=new Rectangle(
                    ellipseRectangle.X,
                    ellipseRectangle.Y+shift,
                    ellipseRectangle.Width,
                    ellipseRectangle.Height);
                Rectangle result2=new Rectangle(
                    ellipseRectangle.X,
                    0,
                    ellipseRectangle.Width+1,
                    shift);
                GraphicsPath path=new GraphicsPath();
                GraphicsPath path2=new GraphicsPath();
                path.AddEllipse(ellipseRectangle);
                path2=new GraphicsPath();
                path2.AddEllipse(result1);
                Region frontRegion=new Region(path);
                Region restRegion=new Region(path2);
                restRegion.Union(result2);
                restRegion.Exclude(frontRegion);
                return restRegion;
        }

        /// <summary>
        /// Point on the ellipse edge for a fraction of a turn: 0 is right, 0.25 bottom and 0.5
        /// left.
        /// </summary>
        PointF getPieValuePoint(double relValue)
        {
            float x = (float)(viewW / 2 * Math.Cos(relValue * 2 * Math.PI));
            float y = (float)(elViewH / 2 * Math.Sin(relValue * 2 * Math.PI));
            return new PointF(x, y);
        }

        /// <summary>
        /// Same as getPieValuePoint but at 65% of the radius, where the slice labels go.
        /// </summary>
        PointF getPieValueLegendPoint(double relValue)
        {
            float x = (float)(viewW / 2 * Math.Cos(relValue * 2 * Math.PI)*0.65f);
            float y = (float)(elViewH / 2 * Math.Sin(relValue * 2 * Math.PI)*0.65f);
            return new PointF(x, y);
        }
        /// <summary>
        /// default pie colors
        /// </summary>
        internal static Color[] defPieColors = { Color.SkyBlue, Color.SandyBrown, Color.SeaGreen, Color.PaleVioletRed, Color.PeachPuff, Color.Plum, Color.MediumAquamarine };
        /// <summary>
        /// returns standard color for specified index
        /// </summary>
        /// <param name="index"></param>
        /// <param name="opacity"></param>
        /// <returns></returns>
        Color getPieColor(int index, int opacity)
        {
            // Custom names come first, then the built-in colors; further indexes wrap over both
            // lists and are darkened by 20 * index / total percent. With no custom colors, index 9
            // takes SeaGreen (9 mod 7 = 2) darkened by 25%. The result is then brightened by
            // _PieBrightness.
            int j = index;
            // Converts opacity in percent to alpha: 70 gives 178.
            int alpha = 255 * opacity / 100;
            Color result;
            if ( j>=0 && _pieColors!=null && j < _pieColors.Length ) {
                result = Color.FromArgb(alpha, Color.FromName(_pieColors[j]));
            } else {
                if (_pieColors != null) {
                    j-=_pieColors.Length;
                }
                if (j >= 0 && j < defPieColors.Length)
                    result = Color.FromArgb(alpha, defPieColors[j]);
                else
                {
                    int cpcLength = defPieColors.Length;
                    if (_pieColors != null)
                        cpcLength += _pieColors.Length;
                    int j2 = index % cpcLength;
                    int darken = (20 * index) / cpcLength;
                    Color temp = getPieColor(j2, 100);
                    temp = getDarkenColor(temp, darken);
                    result = Color.FromArgb(alpha, temp);
                }
            }
            if (_PieBrightness != 0)
            {
                result = getDarkenColor(result, -_PieBrightness);
            }
            return result;
        }
        /// <summary>
        /// Returns angle ratio for specified relative ratio (0..1), 
        /// Y-ratio dependence
        /// </summary>
        /// <param name="Yfaktor"></param>
        /// <param name="circleAngle"></param>
        /// <returns></returns>
        float getPieAngleRel(double Yfaktor, double circleAngle)
        {
            // Angle of the point (cos a, k sin a) on the flattened circle, as a fraction of a
            // turn; the arcsine alone only covers -0.25..0.25. With k = 0.5, a share of 0.125
            // (45°) maps to about 0.074 (26.6°).
            double a = circleAngle * 2 * Math.PI;
            float fa = (float)circleAngle * 360;
            double cosA = a;
            double cc = Math.Cos(cosA);
            double ss = Math.Sin(cosA);
            double kk = Yfaktor;
            double kk2 = kk * kk;
            float amod = (float)(Math.Asin(kk * ss / Math.Sqrt(cc * cc + kk2 * ss * ss)) / Math.PI / 2);
            // Corrects the fractions the arcsine folds back: between 0.25 and 0.5 the value is
            // mirrored from 0.5, between 0.5 and 1 it is offset from 0.5 or 1, and above 1 it is
            // offset by a full turn.
            if (circleAngle >= -0.5 && circleAngle < -0.25) amod = -0.5f + (float)Math.Abs(amod);
            if (circleAngle > 0.25 && circleAngle <= 0.5) amod = 0.5f - amod;
            if (circleAngle > 0.5 && circleAngle <= 0.75) amod = 0.5f + (float)Math.Abs(amod);
            if (circleAngle > 0.75 && circleAngle <= 1) amod = 1 - (float)Math.Abs(amod);
            if (circleAngle > 1.0) amod = (float)Math.Abs(amod) + 1;
            double modAng = amod * 360;
            return amod;
        }
    }
}
