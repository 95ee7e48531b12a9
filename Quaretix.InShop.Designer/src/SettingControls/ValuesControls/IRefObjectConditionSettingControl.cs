namespace Quaretix.InShop.Designer.SettingControls.ValuesControls
{
    /// <summary>
    /// Editor hodnoty, ktery krome hodnoty drzi i objekt, na ktery hodnota odkazuje (napr. parametr).
    /// </summary>
    public interface IRefObjectConditionSettingControl
    {
        object RefObject { get; }
    }
}
