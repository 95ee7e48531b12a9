namespace Quaretix.InShop.Designer.Modules.Exchange
{
    /// <summary>
    /// Infrastruktura Designeru pro okno vymeny (ExchangeForm bez parametru): nastavuji ji moduly a ulohy planovace,
    /// ktere vymenu se serverem obchodu spousti, a po vymene ji zase uvolni.
    /// </summary>
    public class InstanceInfo
    {
        public static DesignerInfrastructure Infrastructure;
    }
}
