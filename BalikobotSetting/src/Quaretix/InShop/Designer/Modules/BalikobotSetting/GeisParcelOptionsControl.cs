/*
 * Edits a parcel's options for a single carrier: a drop-down of manipulation units whose selected
 * code is kept under the "mu_type" key of an options dictionary. The unit list is taken first from
 * the designer cache, then from a local XML file written less than 24 hours ago, and otherwise
 * from a web service; a server result is sorted, cached and written back to that file. Assigning
 * Options selects the matching unit, and reading Options copies the current selection back into
 * the same dictionary. A lock counter keeps selection changes made by code from raising
 * OnDataChanged, so only user choices reach subscribers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Xml;
using Quaretix.InShop.BusinessLayer.ParcelServices;
using Quaretix.InShop.Misc.General;
using BalikobotSetting.cz.fennomex;

namespace Quaretix.InShop.Designer.Modules.BalikobotSetting
{
	public partial class GeisParcelOptionsControl : UserControl, IOptionsEditControl
	{

        /// <summary>
        /// The dictionary built by this control ignores case, so "MU_TYPE" also matches; a
        /// dictionary supplied through the Options setter keeps its own comparer.
        /// </summary>
        const string MUPARAMNAME = "mu_type";
        
        /// <summary>
        /// Code is what gets stored in the options, Name is what the drop-down shows through
        /// cbManipulationUnits_Format.
        /// </summary>
        internal class ManipulationUnit : ICodeNameDescription
        {
        
            public string Code { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }

            /// <summary>
            /// Code and Name are always written, Description only when non-empty, so a unit without
            /// one is saved with no Description element.
            /// </summary>
            public void SaveToXml(XmlNode node)
            {
                XmlNode child;

                child = node.OwnerDocument.CreateElement("Code");
                child.InnerText = this.Code;
                node.AppendChild(child);

                child = node.OwnerDocument.CreateElement("Name");
                child.InnerText = this.Name;
                node.AppendChild(child);
                if (!String.IsNullOrEmpty(this.Description))
                {
                    child = node.OwnerDocument.CreateElement("Description");
                    child.InnerText = this.Description;
                    node.AppendChild(child);
                }
            }

            /// <summary>
            /// Reads the same three element names SaveToXml writes; what a missing element yields
            /// is left to StaticFunctions.GetNodeValue.
            /// </summary>
            public void LoadFromXml(XmlNode node)
            {
                this.Code = StaticFunctions.GetNodeValue(node, "Code");
                this.Name = StaticFunctions.GetNodeValue(node, "Name");
                this.Description = StaticFunctions.GetNodeValue(node, "Description");
            }

        }

        /// <summary>
        /// Persists as a Units root holding one Unit element per item, the layout LoadFromXml
        /// expects back.
        /// </summary>
        private class ManipulationUnitList : List<ManipulationUnit>
        {
            /// <summary>
            /// The directory is created first so the first save under a fresh user profile does not
            /// fail; doc.Save overwrites any existing file.
            /// </summary>
            public void SaveToXml(string fileName)
            {
                XmlDocument doc = new XmlDocument();
                XmlNode root = doc.CreateElement("Units");
                doc.AppendChild(root);

                foreach (ManipulationUnit unt in this)
                {
                    XmlNode node = doc.CreateElement("Unit");
                    unt.SaveToXml(node);
                    root.AppendChild(node);
                }

                string fileDir = Path.GetDirectoryName(fileName);
                if (!Directory.Exists(fileDir)) Directory.CreateDirectory(fileDir);
                doc.Save(fileName);
            }

            /// <summary>
            /// Clears first, so loading replaces the list instead of appending; exceptions from
            /// XmlDocument.Load reach the caller.
            /// </summary>
            public void LoadFromXml(string fileName)
            {
                this.Clear();
                XmlDocument doc = new XmlDocument();
                doc.Load(fileName);
                XmlNodeList nodeList = doc.SelectNodes("/Units/Unit");
                foreach (XmlNode node in nodeList)
                {
                    ManipulationUnit unt = new ManipulationUnit();
                    unt.LoadFromXml(node);
                    base.Add(unt);
                }
            }
        }

        private DesignerInfrastructure _infrastructure;

        /// <summary>
        /// Same object the Options getter returns, so edits made through acceptValues are seen by
        /// whoever passed the dictionary in.
        /// </summary>
        private Dictionary<string, string> _Options = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);

        /// <summary>
        /// Nesting counter: every lockEvents is paired with unlockEvents in a finally block, and
        /// unlockEvents never takes it below zero.
        /// </summary>
        private int _eventsLock = 0;

        private void lockEvents()
        {
            _eventsLock++;
        }

        private void unlockEvents()
        {
            if (_eventsLock > 0) _eventsLock--;
        }

        private bool isEventsLocked()
        {
            return _eventsLock > 0;
        }

        /// <summary>
        /// Set only after a successful fill; while false, acceptValues leaves the options alone, so
        /// a failed load does not delete a stored code merely because nothing can be selected.
        /// </summary>
        private bool _listLoaded = false;

        /// <summary>
        /// The getter writes the selection into the dictionary before returning it; the setter
        /// treats null as an empty case-insensitive dictionary and then selects the stored unit.
        /// </summary>
        public Dictionary<string, string> Options
        {
            get 
            {
                acceptValues();
                return _Options; 
            }
            set 
            {
                if (value == null)
                    _Options = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
                else
                    _Options = value; 
                showValues();
            }
        }


        /// <summary>
        /// Raised only for selection changes that happen while events are not locked.
        /// </summary>
        public event EventHandler OnDataChanged;

        /// <summary>
        /// Fills no list, so _listLoaded stays false and the Options getter returns the dictionary
        /// unchanged.
        /// </summary>
        public GeisParcelOptionsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the drop-down at construction, before any Options assignment can select a unit.
        /// </summary>
        public GeisParcelOptionsControl(DesignerInfrastructure infrastructure)
        {
            InitializeComponent();
            this._infrastructure = infrastructure;
            fillManipulationUnits();
        }


        /// <summary>
        /// Null when nothing is selected or when the selected item is not a ManipulationUnit.
        /// </summary>
        internal ManipulationUnit SelectedUnit
        {
            get 
            {
                if (cbManipulationUnits.SelectedIndex != -1)
                {
                    ManipulationUnit unt = cbManipulationUnits.SelectedItem as ManipulationUnit;
                    return unt;
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// The setter does not lock events, so a real index change here raises OnDataChanged; an
        /// unknown code gives index -1 and clears the selection.
        /// </summary>
        public string SelectedCode
        {
            get
            {
                if (SelectedUnit != null)
                    return SelectedUnit.Code;
                else
                    return String.Empty;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                    cbManipulationUnits.SelectedIndex = -1;
                else
                {
                    int i = getIndexInCombo(value);
                    cbManipulationUnits.SelectedIndex = i;
                }
            }
        }

        /// <summary>
        /// Runs under the lock so restoring a saved value is not reported as a user edit; with
        /// "mu_type" = "x1", a unit coded "X1" is selected, and a missing or empty value clears the
        /// selection.
        /// </summary>
        private void showValues()
        {
            lockEvents();
            try
            {
                string code;
                if (!_Options.TryGetValue(MUPARAMNAME,out code)) code=String.Empty;
                if (!String.IsNullOrEmpty(code) )
                {
                    int i = getIndexInCombo(code);
                    cbManipulationUnits.SelectedIndex = i;
                }
                else
                    cbManipulationUnits.SelectedIndex = -1;
            }
            finally
            {
                unlockEvents();
            }
        }

        /// <summary>
        /// An empty selection removes the key and any other selection sets or adds it; selecting a
        /// unit coded "X1" leaves _Options["mu_type"] = "X1".
        /// </summary>
        private void acceptValues()
        {
            if (!_listLoaded) return;
            string code = SelectedCode;
            if (_Options.ContainsKey(MUPARAMNAME))
            {
                if (String.IsNullOrEmpty(code))
                    _Options.Remove(MUPARAMNAME);
                else
                    _Options[MUPARAMNAME] = code;
            }
            else
            {
                if (!String.IsNullOrEmpty(code)) _Options.Add(MUPARAMNAME, code);
            }
        }

        /// <summary>
        /// Linear, case-insensitive search returning the first match, or -1 when no item's Code
        /// matches.
        /// </summary>
        private int getIndexInCombo(string code)
        {
            for (int i = 0; i < cbManipulationUnits.Items.Count; i++)
            {
                ManipulationUnit unt = cbManipulationUnits.Items[i] as ManipulationUnit;
                if (unt != null)
                    if (String.Compare(unt.Code, code, true) == 0) return i;
            }
            return -1;
        }

        /// <summary>
        /// The combo is cleared even when loading fails, and the early return still passes through
        /// finally, so EndUpdate and unlockEvents always run.
        /// </summary>
        private void fillManipulationUnits()
        {
            _listLoaded = false;
            ManipulationUnitList unitList = getManipulationUnits();
            cbManipulationUnits.BeginUpdate();
            lockEvents();
            try
            {
                cbManipulationUnits.Items.Clear();
                if (unitList == null)
                {
                    showTempWarning(String.Format("Nepodařilo se získat seznam manipulačních jednotek dopravce '{0}'", "Geis"));
                    return;
                }


                foreach (ManipulationUnit unt in unitList)
                {
                    cbManipulationUnits.Items.Add(unt);
                }
                _listLoaded = true;
            }
            finally
            {
                cbManipulationUnits.EndUpdate();
                unlockEvents();
            }
        }

        private void showTempWarning(string msg)
        { }

        /// <summary>
        /// Cache, file and server are tried in that order; the file counts only if written within
        /// 24 hours and non-empty, so a file written at 10:00 is used until 10:00 the next day.
        /// When the file is stale and the server fails, the result is null and nothing is cached,
        /// so the next call tries the server again.
        /// </summary>
        private ManipulationUnitList getManipulationUnits()
        {
            string carrierCode = "geis";
            ManipulationUnitList units = null;
            object o = InstanceInfo.Infrastructure.CacheManager.Get("ManipulationUnitList", carrierCode);
            if (o != null)
                units = o as ManipulationUnitList;

            if (units == null)
            {
                string localFileName = getFileNameForManipulationUnitsXml(carrierCode);
                bool fromFile = false;
                if (File.Exists(localFileName))
                {
                    if (File.GetLastWriteTime(localFileName).AddHours(24) > DateTime.Now)
                    {
                        ManipulationUnitList fileList = new ManipulationUnitList();
                        fileList.LoadFromXml(localFileName);
                        if (fileList.Count > 0)
                        {
                            units = fileList;
                            fromFile = true;
                        }
                    }
                }

                if (!fromFile)
                    units = getManipulationUnitsFromServer(carrierCode);

                if (units != null)
                {
                    // Sorting compares Name values with the current culture; a file-loaded list is
                    // sorted again, which leaves its order unchanged.
                    units.Sort(delegate(ManipulationUnit item1, ManipulationUnit item2) { return item1.Name.CompareTo(item2.Name); });
                    InstanceInfo.Infrastructure.CacheManager.Add("ManipulationUnitList", carrierCode, units);
                    // The file is rewritten only when the list came from the server, so loading
                    // from the file does not restart its 24-hour window.
                    if (!fromFile && File.Exists(localFileName)) File.Delete(localFileName);
                    if (!fromFile) units.SaveToXml(localFileName);
                }
            }
            return units;
        }

        /// <summary>
        /// Resolves to LocalUser\Externals\Balikobot_&lt;carrier code&gt;_manipulationunits.xml,
        /// one file per carrier code.
        /// </summary>
        private static string getFileNameForManipulationUnitsXml(string carrierCode)
        {
            string fileName = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.LocalUser, "Externals",
                    String.Format("Balikobot_{0}_manipulationunits.xml", carrierCode));
            return fileName;
        }

        /// <summary>
        /// The cookie container lets the session created by Login carry over to the following call;
        /// the shop's exchange credentials log in, while the parcel service's username and API key
        /// go with the request.
        /// </summary>
        private ManipulationUnitList getManipulationUnitsFromServer(string carrierCode)
        {
            try
            {
                Quaretix.InShop.BusinessLayer.ParcelServices.ParcelService ps = new Quaretix.InShop.BusinessLayer.ParcelServices.ParcelService(InstanceInfo.Infrastructure.BusinessCore, "BALIKOBOT");

                WebAdmin webAdmin1 = new WebAdmin();
                webAdmin1.CookieContainer = new CookieContainer();
                webAdmin1.Url = InstanceInfo.Infrastructure.ShopInfo.getWebServiceUrl("webadmin.asmx");
                webAdmin1.Login(InstanceInfo.Infrastructure.ShopInfo.ExchangeUser, InstanceInfo.Infrastructure.ShopInfo.ExchangePassword);

                string language = String.Empty;
                global::BalikobotSetting.cz.fennomex.ManipulationUnit[] units = webAdmin1.PARCEL_GetManipulationUnits("BALIKOBOT", carrierCode, language, ps.Username, ps.ApiKey);
                ManipulationUnitList result = new ManipulationUnitList();
                // Only Code and Name are copied, so units from the server have no Description.
                foreach (global::BalikobotSetting.cz.fennomex.ManipulationUnit unt in units)
                {
                    ManipulationUnit u = new ManipulationUnit();
                    u.Code = unt.Code;
                    u.Name = unt.Name;
                    result.Add(u);
                }
                return result;
            }
            catch (Exception)
            {
                // Any failure, from login to conversion, becomes null, which the caller treats as
                // no list.
                return null;
            }
        }

        
        private void cbManipulationUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isEventsLocked()) return;
            dataChanged();
        }

        private void dataChanged()
        {
            if (!isEventsLocked() && OnDataChanged != null)
                OnDataChanged(this, EventArgs.Empty);
            
        }

        /// <summary>
        /// Shows the unit's Name instead of the item's ToString text.
        /// </summary>
        private void cbManipulationUnits_Format(object sender, ListControlConvertEventArgs e)
        {
            if (e.ListItem is ManipulationUnit) {
                ManipulationUnit unt = e.ListItem as ManipulationUnit;
                e.Value = unt.Name;
            }
        }


    }
}
