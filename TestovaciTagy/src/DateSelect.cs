/*
 * Renders a date as three drop-down lists for day, month and year, plus two hidden fields, and
 * reads the chosen date back on postback. A page-wide client script, registered once per page in
 * OnPreRender, keeps the day list in step with the chosen month and year. The same script writes
 * the date into both hidden fields on every change. LoadPostData then parses the fixed
 * "dd.MM.yyyy" field into DatePicked. Render reads DatePicked to decide which options carry
 * SELECTED, so a date set in code before rendering is what the user sees.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// All settings live in plain fields, not in view state, so BeginYear, EndYear, DateMode and
	/// DisplayMode set in code must be set again on every request. DatePicked comes back only
	/// through the posted hidden field.
	/// </summary>
	[DefaultProperty("Text")]
	[ToolboxData("<{0}:DateSelect runat=server></{0}:DateSelect>")]
	public class DateSelect : WebControl, IPostBackDataHandler
	{
		/// <summary>
		/// By default the year list spans two years either side of today, for example 2022 to 2026
		/// when the current year is 2024.
		/// </summary>
		private int	  _BeginYear = DateTime.Today.Year - 2;
		private int   _EndYear = DateTime.Today.Year + 2;
		/// <summary>
		/// A DateMode of 3 makes the client script write the first hidden field as yyyyMMdd. A
		/// DisplayMode of 2 puts the day list before the month list.
		/// </summary>
		private int   _DateMode = 3;
		private int   _DisplayMode = 2;
		/// <summary>
		/// These three fields are overwritten at the start of option building in Render, so their
		/// initial values are not read by the code here.
		/// </summary>
		private int   _SelMonth = DateTime.Today.Month;
		private int   _SelDay = DateTime.Today.Day;
		private int   _SelYear = DateTime.Today.Year;
		/// <summary>
		/// DateTime.MinValue stands for "no date", both after an empty post and when deciding
		/// whether to preselect anything in Render.
		/// </summary>
		private DateTime _DatePicked = DateTime.Today;
		/// <summary>
		/// Stays null until LoadPostData runs, so it has no value on a first, non-postback request.
		/// </summary>
		private string _DatePickedToString;
		private string _SelDateConvert;
		#region Vlastnosti
		/// <summary>
		/// Returns the posted text of the first hidden field, in the format chosen by DateMode. It
		/// is never parsed, and it is not updated when DatePicked is set in code.
		/// </summary>
		[Bindable(true)]
		[Category("Returned Values")]
		[DefaultValue("")]
		[Description("Vraci vybrane datum jako retezec")]
		public string DatePickedToString
		{
			get
			{
				return _DatePickedToString;
			}
		}
		/// <summary>
		/// The first hidden field carries the DateMode text; the "_string" field always carries
		/// "dd.MM.yyyy" and is the one parsed. An empty value means no date (DateTime.MinValue).
		/// It is read as "dd.MM.yyyy" with the invariant culture, which throws on text it cannot read.
		/// </summary>
		public bool LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection values)
		{
			// The raw DateMode-formatted text is kept as is for DatePickedToString. Only the
			// second field feeds DatePicked.
			this._DatePickedToString = values[this.UniqueID.ToString()];
			this._SelDateConvert = values[this.UniqueID.ToString() + "_string"];
			// The "---" choices make the client script blank both hidden fields, which lands here
			// as an empty value. For example, "07.03.2024" becomes 7 March 2024.
			if (string.IsNullOrEmpty(_SelDateConvert))
				this._DatePicked = DateTime.MinValue;
			else
				this._DatePicked = DateTime.ParseExact(_SelDateConvert, "dd.MM.yyyy", CultureInfo.InvariantCulture).Date;

			// Returning false tells ASP.NET that nothing changed, so the framework does not call
			// RaisePostDataChangedEvent for this control.
			return false;
		}
		public void RaisePostDataChangedEvent()
		{
		}
		/// <summary>
		/// Render reads this value to preselect the options. Setting DateTime.MinValue shows no
		/// selection, or the "---" entries when empty is allowed.
		/// </summary>
		[Bindable(true)]
		[Category("Returned Values")]
		[DefaultValue("")]
		[Description("Nastavi / vrati vybrane datum (datetime)")]
		public DateTime DatePicked
		{
			get
			{
				return _DatePicked;
			}
			set
			{
				_DatePicked = value;
			}
		}
		/// <summary>
		/// These three read straight from DatePicked, so with no date chosen they return the parts
		/// of DateTime.MinValue: month 1, day 1, year 1.
		/// </summary>
		[Bindable(false)]
		[Category("Returned Values")]
		[DefaultValue("")]
		[Description("Vrati vybrany mesic (int)")]
		public int Month
		{
			get
			{
				return _DatePicked.Month;
			}
		}
		[Bindable(false)]
		[Category("Returned Values")]
		[DefaultValue("")]
		[Description("Vrati vybrany den (int)")]
		public int Day
		{
			get
			{
				return _DatePicked.Day;
			}
		}
		[Bindable(false)]
		[Category("Returned Values")]
		[DefaultValue("")]
		[Description("Vrati vybrany rok (int)")]
		public int Year
		{
			get
			{
				return _DatePicked.Year;
			}
		}
		/// <summary>
		/// Both ends are inclusive in the year list. If BeginYear is greater than EndYear, the list
		/// gets no year options at all.
		/// </summary>
		[Bindable(true)]
		[Category("Settings")]
		[DefaultValue("")]
		[Description("Pocatecni zobrazovany rok")]
		public int BeginYear
		{
			get
			{
				return _BeginYear;
			}
			set
			{
				_BeginYear = value;
			}
		}
		[Bindable(true)]
		[Category("Settings")]
		[DefaultValue("")]
		[Description("Konecny zobrazovany rok")]
		public int EndYear
		{
			get
			{
				return _EndYear;
			}
			set
			{
				_EndYear = value;
			}
		}
		/// <summary>
		/// The client script handles 1 as MM/DD/YYYY, 2 as DD/MM/YYYY and 3 as yyyyMMdd. It handles
		/// 4 as the browser's toGMTString text. For any other value curdate stays undefined.
		/// </summary>
		[Bindable(true)]
		[Category("Settings")]
		[DefaultValue("")]
		[Description("Nastavi / vrati format vybraneho data (DatePickedToString)- (MM/DD/YYYY || DD/MM/YYYY || YYYYMMDD)")]
		public int DateMode
		{
			get
			{
				return _DateMode;
			}
			set
			{
				_DateMode = value;
			}
		}
		/// <summary>
		/// Only the value 2 puts the day list first. Every other value puts the month list first.
		/// The year list always comes last.
		/// </summary>
		[Bindable(true)]
		[Category("Settings")]
		[DefaultValue("")]
		[Description("Nastavi / vrati format zobrazovaneho data na strance (MM/DD/YYYY || DD/MM/YYYY)")]
		public int DisplayMode
		{
			get
			{
				return _DisplayMode;
			}
			set
			{
				_DisplayMode = value;
			}
		}
		#endregion
		/// <summary>
		/// The page render never allows empty and always writes id attributes.
		/// </summary>
		protected override void Render(HtmlTextWriter output)
		{
			this.Render(output, false, true);
		}
		public void Render(HtmlTextWriter output, bool allowEmpty, bool useIDs)
		{
			string ControlId = this.UniqueID.ToString();

			string curopt = "";
			string curid = ControlId;

			// Colons in the ID are swapped for "$" here, and setdays swaps them back when no
			// element has the ID as given.
			string changeextras = " onChange=\"setdays(\'" + curid.Replace(":", "$") + "\'," + _DateMode.ToString() + ", this)\"";
			// The startup call fills the hidden fields as soon as the page loads, so a date shown
			// but never changed is still posted back.
			string eventextras = string.Empty;

			// With allowEmpty and no date, the call is left out so both hidden fields stay empty,
			// and LoadPostData then yields DateTime.MinValue.
			if (!allowEmpty || _DatePicked > DateTime.MinValue)
				eventextras = "<script language=javascript>setdays(\'" + curid
					+ "\'," + _DateMode.ToString() + ")</script>";

			string masterstyle = "";
			string fontvalue = "";
			string fullstyle = "";
			// Each inline style entry is joined as "key: value; " into a wrapping div. Font and
			// colour settings go separately onto each select.
			foreach (string key in this.Style.Keys)
			{
				fontvalue = this.Style[key].ToString();

				fullstyle = key + ": " + fontvalue + "; ";
				masterstyle = masterstyle + fullstyle;
			}

			StringBuilder sbOutput = new StringBuilder();
			if (masterstyle != "")
			{
				sbOutput.Append("<div style=\"" + masterstyle + "\">");
			}

			string fore = "";
			// For a colour that is neither named nor a system colour, Color.Name is eight hex
			// digits of ARGB. Substring(2, 6) drops the alpha: "ff112233" becomes "#112233".
			if (!this.ForeColor.IsEmpty)
			{
				fore = this.ForeColor.Name;
				if (fore != "")
				{
					if (!this.ForeColor.IsNamedColor && !this.ForeColor.IsSystemColor)
					{
						fore = "#" + fore.Substring(2, 6);
					}
				}
			}
			string back = "";
			if (!this.BackColor.IsEmpty)
			{
				back = this.BackColor.Name;
				if (back != "")
				{
					if (!this.BackColor.IsNamedColor && !this.BackColor.IsSystemColor)
					{
						back = "#" + back.Substring(2, 6);
					}
				}
			}

			// Font and CssClass settings are turned into a style and class attribute string that
			// is repeated on all three selects.
			string fname = this.Font.Name;
			string fsize = this.Font.Size.ToString();
			string fstyle = this.CssClass;
			bool italic = this.Font.Italic;
			bool bold = this.Font.Bold;
			bool underline = this.Font.Underline;
			bool overline = this.Font.Overline;
			bool strike = this.Font.Strikeout;
			string decoration = "";
			if (underline || overline || strike)
			{
				decoration = "TEXT-DECORATION: ";
				if (underline)
				{
					decoration += "underline ";
				}
				if (overline)
				{
					decoration += "overline ";
				}
				if (strike)
				{
					decoration += "strikeout ";
				}
				decoration += ";";
			}
			if (fstyle != "")
			{
				fstyle = " class=\"" + fstyle + "\"";
			}
			string controlextras = " style=\"";
			if (fname != "")
			{
				controlextras = controlextras + "FONT-FAMILY: " + fname + ";";
			}
			if (fsize != "")
			{
				controlextras = controlextras + "FONT-SIZE: " + fsize + ";";
			}
			if (italic)
			{
				controlextras += "FONT-STYLE: italic;";
			}
			if (bold)
			{
				controlextras += "FONT-WEIGHT: bold;";
			}
			if (fore != "")
			{
				controlextras = controlextras + "COLOR: " + fore + ";";
			}
			if (back != "")
			{
				controlextras = controlextras + "BACKGROUND-COLOR: " + back + ";";
			}
			if (decoration != "")
			{
				controlextras += decoration;
			}

			// The style attribute is always emitted, even when empty, and the class attribute is
			// appended after it.
			controlextras = controlextras + "\"" + fstyle;

			// Splitting the date here drives which option gets SELECTED. Zero matches no option,
			// so no date means nothing is preselected.
			if (_DatePicked != DateTime.MinValue)
			{
				this._SelMonth = _DatePicked.Month;
				this._SelDay = _DatePicked.Day;
				this._SelYear = _DatePicked.Year;
			}
			else
			{
				this._SelMonth = 0;
				this._SelDay = 0;
				this._SelYear = 0;
			}

			// Walks forward from the picked date until the month changes, keeping the last day
			// seen. For 10 February 2023 it steps through days 10 to 28, giving 28. With no date,
			// _SelMonth is 0, the loop never runs, and 31 days are listed.
			DateTime dtt = _DatePicked.Date;
			int mdays = 31;
			while (_SelMonth == dtt.Month)
			{
				mdays = dtt.Day;
				dtt = dtt.AddDays(1.0);
			}

			StringBuilder monthbox = new StringBuilder();
			StringBuilder daybox = new StringBuilder();

			string dayID = string.Empty;
			string monthID = string.Empty;
			string yearID = string.Empty;
			string hidID = string.Empty;
			string stringID = string.Empty;

			// The client script finds the selects and hidden fields by these ids, built from
			// UniqueID plus "_day", "_month", "_year" and "_string".
			if (useIDs)
			{
				dayID = " id=\"" + ControlId + "_day\"";
				monthID = " id=\"" + ControlId + "_month\"";
				yearID = " id=\"" + ControlId + "_year\"";
				hidID = " id=\"" + ControlId + "\"";
				stringID = " id=\"" + ControlId + "_string\"";
			}
			monthbox.Append("\r\n<select name=\"" + ControlId + "_month\"" + monthID + changeextras + controlextras + ">\r\n");
			// The "---" entry has an empty value. The client script treats an empty value as a
			// request to clear all three lists.
			if (allowEmpty) monthbox.Append("<option value=\"\">---</option>\r\n");
			curopt = CheckSelected(1, this._SelMonth);
			monthbox.Append("<option value=1" + curopt + ">1</option>\r\n");
			curopt = CheckSelected(2, this._SelMonth);
			monthbox.Append("<option value=2" + curopt + ">2</option>\r\n");
			curopt = CheckSelected(3, this._SelMonth);
			monthbox.Append("<option value=3" + curopt + ">3</option>\r\n");
			curopt = CheckSelected(4, this._SelMonth);
			monthbox.Append("<option value=4" + curopt + ">4</option>\r\n");
			curopt = CheckSelected(5, this._SelMonth);
			monthbox.Append("<option value=5" + curopt + ">5</option>\r\n");
			curopt = CheckSelected(6, this._SelMonth);
			monthbox.Append("<option value=6" + curopt + ">6</option>\r\n");
			curopt = CheckSelected(7, this._SelMonth);
			monthbox.Append("<option value=7" + curopt + ">7</option>\r\n");
			curopt = CheckSelected(8, this._SelMonth);
			monthbox.Append("<option value=8" + curopt + ">8</option>\r\n");
			curopt = CheckSelected(9, this._SelMonth);
			monthbox.Append("<option value=9" + curopt + ">9</option>\r\n");
			curopt = CheckSelected(10, this._SelMonth);
			monthbox.Append("<option value=10" + curopt + ">10</option>\r\n");
			curopt = CheckSelected(11, this._SelMonth);
			monthbox.Append("<option value=11" + curopt + ">11</option>\r\n");
			curopt = CheckSelected(12, this._SelMonth);
			monthbox.Append("<option value=12" + curopt + ">12</option>\r\n");
			monthbox.Append("</select>\r\n");

			daybox.Append("\r\n<select name=\"" + ControlId + "_day\"" + dayID + changeextras + controlextras + ">\r\n");
			if (allowEmpty) daybox.Append("<option value=\"\">---</option>\r\n");
			// Option values are unpadded while the text is zero-padded, so day 5 is sent as 5 and
			// shown as "05".
			for (int dlp = 1; dlp < mdays + 1; dlp++)
			{
				string sDay = dlp.ToString();

				if (sDay.Length == 1)
				{
					sDay = "0" + sDay;
				}
				curopt = CheckSelected(dlp, this._SelDay);
				daybox.Append("<option value=" + dlp.ToString() + curopt + ">" + sDay + "</option>\r\n");
			}
			daybox.Append("</select>\r\n");


			if (_DisplayMode == 2)
			{
				sbOutput.Append(daybox);
				sbOutput.Append(monthbox);
			}
			else
			{
				sbOutput.Append(monthbox);
				sbOutput.Append(daybox);
			}

			sbOutput.Append("\r\n<select name=\"" + ControlId + "_year\"" + yearID + changeextras + controlextras + ">\r\n");
			if (allowEmpty) sbOutput.Append("<option value=\"\">---</option>\r\n");
			// Each year from BeginYear to EndYear, inclusive, gets one option. A picked year
			// outside that range leaves no option marked SELECTED.
			for (int ylp = _BeginYear; ylp <= _EndYear; ylp++)
			{
				curopt = CheckSelected(ylp, _SelYear);
				sbOutput.Append("<option value=" + ylp.ToString() + curopt + ">" + ylp.ToString() + "</option>\r\n");
			}
			sbOutput.Append("</select>\r\n");

			// Both hidden inputs are rendered without a value. Only the client script fills them,
			// so without script nothing but the empty fields is posted.
			sbOutput.Append("\r\n<input type=hidden name=\"" + ControlId + "\"" + hidID + ">\r\n");
			sbOutput.Append("\r\n<input type=hidden name=\"" + ControlId + "_string\"" + stringID + ">\r\n");
			if (masterstyle != "")
			{
				sbOutput.Append("</div>");
			}
			// The startup script is written after the inputs so that the elements it looks up
			// already exist when it runs.
			sbOutput.Append(eventextras);

			output.Write(sbOutput.ToString());
		}
		/// <summary>
		/// Returns the SELECTED attribute text when the two numbers are equal, otherwise an empty
		/// string.
		/// </summary>
		private string CheckSelected(int current_selection, int compair_selection)
		{

			if (current_selection == compair_selection)
			{
				return " SELECTED";
			}
			else
				return "";
		}
		protected override void OnPreRender(EventArgs e)
		{
			RegisterScript(this.Page);
		}
		/// <summary>
		/// The block is keyed by the control's type and "date_picker", so several DateSelect
		/// controls on one page share a single copy. The false flag is passed because the text
		/// already has its own SCRIPT tags.
		/// </summary>
		public void RegisterScript(System.Web.UI.Page page)
		{
			string str1 = getScript();
			page.ClientScript.RegisterClientScriptBlock(this.GetType(), "date_picker", str1, false);
		}
		/// <summary>
		/// Returns the client functions daysinmonth and setdays as one SCRIPT block. The block is
		/// static, so it holds no per-control data, and each control passes its own id to setdays.
		/// </summary>
		public static string getScript()
		{

			StringBuilder sbScript = new StringBuilder();
			sbScript.Append("\r\n<SCRIPT LANGUAGE=javascript>\r\n");

			// Starts at day 1 and jumps 27 days ahead to land on day 28, with the count at 28. It
			// then steps one day at a time until the month changes. For February 2023 the first
			// step reaches 1 March, giving 28. For March it counts up to 31.
			sbScript.Append("function daysinmonth(lnMonth,lnYear) {\r\n");
			sbScript.Append("var dt1, cmn1, cmn2, dtt, lflag, dycnt, lmn;\r\n");
			sbScript.Append("lmn = lnMonth-1;\r\n");
			sbScript.Append("dt1 = new Date(lnYear,lmn,1);\r\n");
			sbScript.Append("cmn1 = dt1.getMonth();\r\n");
			sbScript.Append("dtt=dt1.getTime()+2332800000;\r\n");
			sbScript.Append("lflag = true;\r\n");
			sbScript.Append("dycnt=28;\r\n");
			sbScript.Append("while (lflag) {\r\n");
			sbScript.Append("   dtt = dtt + 86400000;\r\n");
			sbScript.Append("   dt1.setTime(dtt);\r\n");
			sbScript.Append("   cmn2 = dt1.getMonth();\r\n");
			sbScript.Append("   if (cmn1!=cmn2) {\r\n");
			sbScript.Append("      lflag = false; }\r\n");
			sbScript.Append("   else {dycnt = dycnt + 1}}\r\n");
			sbScript.Append("if (dycnt > 31) {dycnt = 31}\r\n");
			sbScript.Append("return dycnt;\r\n");
			sbScript.Append("}\r\n");
			sbScript.Append("\r\n");

			// In JavaScript the later three-argument declaration replaces this one. The
			// two-argument startup call therefore reaches it with sender undefined, and the !=
			// null test treats that as no sender.
			sbScript.Append("function setdays(sobjname, datemode){\r\n");
			sbScript.Append("  setdays(sobjname, datemode, this);\r\n");
			sbScript.Append("};\r\n");
			sbScript.Append("\r\n");

			sbScript.Append("function setdays(sobjname, datemode, sender){\r\n");
			sbScript.Append("  if (!document.getElementById(sobjname + \"_day\")) {sobjname = sobjname.split(\"$\").join(\":\");}\r\n");
			sbScript.Append("  var dobj = document.getElementById(sobjname + \"_day\");\r\n");
			sbScript.Append("  var mobj = document.getElementById(sobjname + \"_month\");\r\n");
			sbScript.Append("  var yobj = document.getElementById(sobjname + \"_year\");\r\n");
			sbScript.Append("  var hobj = document.getElementById(sobjname);\r\n");
			sbScript.Append("  var hobjconv = document.getElementById(sobjname + \"_string\");\r\n");
			sbScript.Append("  var monthdays = daysinmonth(mobj.options[mobj.selectedIndex].value,yobj.options[yobj.selectedIndex].value);\r\n");
			// When a real value is picked while the other lists still show "---", those lists jump
			// to their first real entry. The year list prefers the current year.
			sbScript.Append("  if (sender != null){\r\n");
			sbScript.Append("    var curValue = sender.options[sender.selectedIndex].value;\r\n");
			sbScript.Append("    if (curValue != null && curValue != ''){\r\n");
			sbScript.Append("      //if some value is empty, set default\r\n");
			sbScript.Append("      if (dobj.options[dobj.selectedIndex].value == null || dobj.options[dobj.selectedIndex].value == ''){\r\n");
			sbScript.Append("          dobj.selectedIndex = 1;}\r\n");
			sbScript.Append("      if (mobj.options[mobj.selectedIndex].value == null || mobj.options[mobj.selectedIndex].value == ''){\r\n");
			sbScript.Append("          mobj.selectedIndex = 1;}\r\n");
			sbScript.Append("      if (yobj.options[yobj.selectedIndex].value == null || yobj.options[yobj.selectedIndex].value == ''){\r\n");
			sbScript.Append("          //set current year\r\n");
			sbScript.Append("          var curyear = new Date().getFullYear().toString();\r\n");
			sbScript.Append("          for(var i = 1; i<yobj.options.length; i++){\r\n");
			sbScript.Append("              if (yobj.options[i].value == curyear){\r\n");
			sbScript.Append("                  yobj.selectedIndex = i;\r\n");
			sbScript.Append("                  break;\r\n");
			sbScript.Append("              }\r\n");
			sbScript.Append("          }\r\n");
			sbScript.Append("          if (yobj.selectedIndex == 0)\r\n");
			sbScript.Append("              yobj.selectedIndex = 1;\r\n");
			sbScript.Append("      }\r\n");
			sbScript.Append("    }else{\r\n");
			sbScript.Append("      //current combo is set to empty, so empty all combos\r\n");
			sbScript.Append("      dobj.selectedIndex = 0;\r\n");
			sbScript.Append("      mobj.selectedIndex = 0;\r\n");
			sbScript.Append("      yobj.selectedIndex = 0;\r\n");
			sbScript.Append("      hobj.value = '';\r\n");
			sbScript.Append("      hobjconv.value = '';\r\n");
			sbScript.Append("      return;\r\n");
			sbScript.Append("    }\r\n");
			sbScript.Append("  }\r\n");
			// dofs is 1 when the first day option is the empty "---" entry, so day positions are
			// shifted past it.
			sbScript.Append("  var dofs = (dobj.length > 0 && dobj.options[0].value == '') ? 1 : 0;\r\n");
			sbScript.Append("  var selectdays = dobj.length - dofs;\r\n");
			sbScript.Append("  var curdy = dobj.options[dobj.selectedIndex].value;\r\n");
			// Day and month are zero-padded so every format has fixed-width parts, for example "7"
			// becomes "07".
			sbScript.Append("  if (curdy.length==1) {curdy = \"0\"+curdy};\r\n");
			sbScript.Append("  var curmn = mobj.options[mobj.selectedIndex].value;\r\n");
			sbScript.Append("  if (curmn.length==1) {curmn = \"0\"+curmn};\r\n");
			sbScript.Append("  var curyr = yobj.options[yobj.selectedIndex].value;\r\n");
			// Trims or extends the day options to fit the month. The option count leaves out a "---"
			// entry when there is one.
			sbScript.Append("  if (selectdays > monthdays) {\r\n");
			sbScript.Append("    for (var dlp=selectdays; dlp > monthdays; dlp--) {\r\n");
			sbScript.Append("       dobj.options[dlp-1+dofs] = null }}\r\n");
			sbScript.Append("  else if (monthdays > selectdays) {\r\n");
			sbScript.Append("    for (var dlp=selectdays; dlp < monthdays; dlp++) {\r\n");
			sbScript.Append("       dobj.options[dlp+dofs] = new Option(dlp+1,dlp+1); }}\r\n");
			// If the chosen day is beyond the new month's length, the last day is selected
			// instead. For example, 31 with April picked becomes 30.
			sbScript.Append("  if (curdy > monthdays) {\r\n");
			sbScript.Append("    dobj.options[monthdays-1+dofs].selected = true;\r\n");
			sbScript.Append("    curdy = monthdays; }\r\n");
			// This second value is always in "dd.MM.yyyy" form, whatever DateMode is, because
			// LoadPostData parses exactly that pattern.
			sbScript.Append("  var curdateconv = curdy+\".\"+curmn+\".\"+curyr;\r\n");
			// For 7 March 2024, mode 1 gives "03/07/2024", mode 2 gives "07/03/2024" and mode 3
			// gives "20240307".
			sbScript.Append("  if (datemode==1) {\r\n");
			sbScript.Append("    var curdate = curmn+\"/\"+curdy+\"/\"+curyr }\r\n");
			sbScript.Append("  else if (datemode==2) {\r\n");
			sbScript.Append("    var curdate = curdy+\"/\"+curmn+\"/\"+curyr }\r\n");
			sbScript.Append("  else if (datemode==3) {\r\n");
			sbScript.Append("    var curdate = curyr+curmn+curdy }\r\n");
			sbScript.Append("  else if (datemode==4) {\r\n");
			sbScript.Append("    var cdate = new Date(curyr,curmn-1,curdy);\r\n");
			sbScript.Append("    var curdate = cdate.toGMTString(); }\r\n");
			sbScript.Append("  hobj.value = curdate;\r\n");
			sbScript.Append("  hobjconv.value = curdateconv;\r\n");
			sbScript.Append("}\r\n");

			sbScript.Append("</SCRIPT>\r\n");
			sbScript.Append("\r\n");

			return sbScript.ToString();
		}
	}
}
