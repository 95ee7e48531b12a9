namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    /// <summary>
    /// Item of a combo box of the settings pages: the text shown (DisplayMember "Name") and the value it stands
    /// for (ValueMember "Value").
    /// </summary>
    public class ComboItem
    {
        public ComboItem(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }

        public object Value { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
