using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Remembers the placement of forms and chosen properties of controls in the user's SQL configuration
    /// (SQLConfig, section "FormPlacement.&lt;form or control type&gt;[.&lt;context&gt;]"). Values written here
    /// are kept in memory by SQLConfig and stored by its ApplyChanges; erasing deletes them at once.
    /// Without a SQLConfig every call does nothing.
    /// </summary>
    public class FormPlacementManager
    {
        private const string SectionPrefix = "FormPlacement";
        private const string GlobalSection = "Global";

        /// <summary>
        /// Property lists given to LoadProperties, used again by SaveProperties of the same control.
        /// </summary>
        private readonly Dictionary<Control, string[]> _registeredProperties = new Dictionary<Control, string[]>();

        public DBEngine DBEngine { get; set; }

        public SQLConfig SQLConfig { get; set; }

        #region forms

        /// <summary>
        /// Restores the size, position and window state saved for the form's type.
        /// </summary>
        public void LoadFormPlacement(Form form, int idAccount)
        {
            LoadFormPlacement(form, idAccount, false);
        }

        /// <param name="onlySize">true: only the size is restored, the form keeps its own start position.</param>
        /// <param name="context">kept apart from the form type's other uses (RegisterForm)</param>
        public void LoadFormPlacement(Form form, int idAccount, bool onlySize, string context = null)
        {
            string section = formSection(form, idAccount, context);
            string bounds = loadValue(section, "Bounds") as string;
            if (string.IsNullOrEmpty(bounds)) return;

            Rectangle rect = (Rectangle)TypeDescriptor.GetConverter(typeof(Rectangle)).ConvertFromInvariantString(bounds);
            if (onlySize || !Screen.FromRectangle(rect).WorkingArea.IntersectsWith(rect))
            {
                form.Size = rect.Size;
            }
            else
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Bounds = rect;
            }
            if (!onlySize && loadValue(section, "WindowState") as string == FormWindowState.Maximized.ToString())
                form.WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Saves the size, position and window state of the form under its type (its normal bounds when maximized).
        /// </summary>
        public void SaveFormPlacement(Form form, int idAccount, string context = null)
        {
            string section = formSection(form, idAccount, context);
            Rectangle rect = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
            saveValue(section, "Bounds", TypeDescriptor.GetConverter(typeof(Rectangle)).ConvertToInvariantString(rect));
            saveValue(section, "WindowState", form.WindowState == FormWindowState.Minimized ? FormWindowState.Normal.ToString() : form.WindowState.ToString());
        }

        /// <summary>
        /// The form's placement is restored when it loads and saved when it closes, for the logged-in account, apart
        /// for each context (e.g. each codebook's MasterEditForm).
        /// </summary>
        public void RegisterForm(Form form, string context)
        {
            form.Load += delegate { LoadFormPlacement(form, accountID(), false, context); };
            form.FormClosing += delegate { SaveFormPlacement(form, accountID(), context); };
        }

        #endregion

        #region control properties

        /// <summary>
        /// Restores the listed properties of the control ("Property" or "childName.Property", the child found
        /// as a field of the control or by its Name) and remembers the list for SaveProperties.
        /// </summary>
        public void LoadProperties(Control control, string context, string[] properties)
        {
            _registeredProperties[control] = properties;
            string section = getSection(control, context);
            foreach (string path in properties)
            {
                object value = loadValue(section, path);
                if (value == null) continue;

                object target;
                PropertyInfo property = findProperty(control, path, out target);
                if (property == null || !property.CanWrite) continue;
                property.SetValue(target, convert(value, property.PropertyType), null);
            }
        }

        public void SaveProperties(Control control)
        {
            SaveProperties(control, null, false);
        }

        public void SaveProperties(Control control, string context)
        {
            SaveProperties(control, context, false);
        }

        /// <summary>
        /// Saves the properties listed by LoadProperties for this control.
        /// </summary>
        /// <param name="applyChanges">true: SQLConfig stores the changes in the database at once.</param>
        public void SaveProperties(Control control, string context, bool applyChanges)
        {
            string[] properties;
            if (SQLConfig == null || !_registeredProperties.TryGetValue(control, out properties)) return;

            string section = getSection(control, context);
            foreach (string path in properties)
            {
                object target;
                PropertyInfo property = findProperty(control, path, out target);
                if (property == null) continue;
                object value = property.GetValue(target, null);
                saveValue(section, path, value == null ? null : TypeDescriptor.GetConverter(property.PropertyType).ConvertToInvariantString(value));
            }
            if (applyChanges) SQLConfig.ApplyChanges();
        }

        /// <summary>
        /// Deletes the saved values of the listed properties.
        /// </summary>
        public void EraseProperties(Control control, string context, string[] properties)
        {
            string section = getSection(control, context);
            foreach (string path in properties)
                saveValue(section, path, null);
        }

        /// <summary>
        /// One named value of a control (or, with null, of the application) in the given context.
        /// </summary>
        public void saveProperty(Control control, string context, string name, object value)
        {
            saveValue(getSection(control, context), name, value);
        }

        /// <returns>The saved value, or null when nothing is saved.</returns>
        public object loadProperty(Control control, string context, string name)
        {
            return loadValue(getSection(control, context), name);
        }

        /// <summary>
        /// As saveProperty, for an owner given by its key instead of a control.
        /// </summary>
        public void savePropertyEx(string key, string parentContext, string name, object value)
        {
            saveValue(section(key, parentContext), name, value);
        }

        public object loadPropertyEx(string key, string parentContext, string name)
        {
            return loadValue(section(key, parentContext), name);
        }

        /// <summary>
        /// The nearest user control or form holding the control, or null.
        /// </summary>
        public Control getParent(Control control)
        {
            for (Control parent = control.Parent; parent != null; parent = parent.Parent)
                if (parent is UserControl || parent is Form) return parent;
            return null;
        }

        #endregion

        #region helpers

        private int accountID()
        {
            return SQLConfig == null ? 0 : SQLConfig.AccountID;
        }

        private static string formSection(Form form, int idAccount, string context)
        {
            string owner = string.IsNullOrEmpty(context) ? form.GetType().FullName : form.GetType().FullName + "." + context;
            return section(owner, idAccount.ToString(CultureInfo.InvariantCulture));
        }

        private static string getSection(Control control, string context)
        {
            return section(control == null ? GlobalSection : control.GetType().FullName, context);
        }

        private static string section(string owner, string context)
        {
            string name = SectionPrefix + "." + owner;
            return string.IsNullOrEmpty(context) ? name : name + "." + context;
        }

        private object loadValue(string section, string key)
        {
            if (SQLConfig == null || !SQLConfig.ValueExists(section, key)) return null;
            return SQLConfig.ReadValue(section, key);
        }

        private void saveValue(string section, string key, object value)
        {
            if (SQLConfig != null) SQLConfig.WriteValue(section, key, value);
        }

        /// <summary>
        /// The property named by the last part of the path, on the control or on the child the earlier parts name.
        /// </summary>
        private static PropertyInfo findProperty(Control control, string path, out object target)
        {
            target = control;
            string[] parts = path.Split('.');
            for (int i = 0; i < parts.Length - 1 && target != null; i++)
            {
                FieldInfo field = target.GetType().GetField(parts[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null)
                {
                    target = field.GetValue(target);
                }
                else
                {
                    Control[] found = target is Control ? ((Control)target).Controls.Find(parts[i], true) : new Control[0];
                    target = found.Length > 0 ? found[0] : null;
                }
            }
            if (target == null) return null;
            return target.GetType().GetProperty(parts[parts.Length - 1], BindingFlags.Instance | BindingFlags.Public);
        }

        private static object convert(object value, Type type)
        {
            if (type.IsInstanceOfType(value)) return value;
            return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        #endregion
    }
}
