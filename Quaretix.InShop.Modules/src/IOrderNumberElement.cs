/*
 * One part of an order number: it renders its own text and saves or restores its settings as a
 * single string.
 */
namespace Quaretix.InShop.Modules
{
    public interface IOrderNumberElement
    {
        OrderNumberElementType ElementType { get; }
        bool ReadConfig(string s);
        string SaveConfig();
        string Format();
        object Tag { get; set; }
        object SettingsTab { get; set; }
    }
}
