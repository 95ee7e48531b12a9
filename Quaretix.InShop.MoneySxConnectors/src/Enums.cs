/*
 * Numeric enums for the connector. MSxOwnField numbers custom-field slots in one continuous range.
 * Two parallel enums choose what to do about a missing ID on either side, and MSxLookupEnum names
 * a single lookup kind.
 */
namespace Quaretix.InShop.MoneySxConnectors
{
    public enum MSxOwnField
    { 
        // odpovídají fieldlib polím POLE_ED_VLASTNI_POLE...33 (33 je už kapacitně plné, navíc se mohou portovat v dashboardu)
        Text1 = 1,
        Text2 = 2,
        Text3 = 3,

        Text4 = 4,
        Text5 = 5,
        Text6 = 6,

        Text7 = 7,
        Text8 = 8,
        Text9 = 9,

        Text10 = 10,

        /// <summary>
        /// Number slots continue straight after Text10 at 11, so text, number and date slots share
        /// one gap-free range from 1 to 18.
        /// </summary>
        Number1 = 11,
        Number2 = 12,
        Number3 = 13,

        Number4 = 14,
        Number5 = 15,

        /// <summary>
        /// Date slots take 16 to 18. A cast from any other int still succeeds but names no member.
        /// </summary>
        Date1 = 16,
        Date2 = 17,
        Date3 = 18,
    }

    /// <summary>
    /// Provádí se, pokud ještě nemám vytvořen záznam v tabulce propojení.
    /// </summary>
    public enum GenerateMoneySxID
    {
        NoAction = 1,

        /// <summary>
        /// The values match GenerateInshopID member for member: 1 means no action, 2 means convert
        /// and 3 means generate.
        /// </summary>
        ConvertToMoneyID=2,


        /// <summary>
        /// Zkus vygenerovat nové ID a ulož. Může se nepovést, pokud bude provedeno ve špatném pořadí a bude se znovu propojovat - výjimkou je erase a pak teprve
        /// </summary>
        GenereteNewMoneyID = 3
    }

    /// <summary>
    /// Provádí se, pokud ještě nemám vytvořen záznam v tabulce propojení.
    /// </summary>
    public enum GenerateInshopID
    {
        /// <summary>
        /// Nic se nestane - záznam musí v propojovací tabulce existovat
        /// </summary>
        NoAction = 1,

        ConvertToInshopID = 2,


        /// <summary>
        /// Zkus vygenerovat nové ID a ulož. Může se nepovést, pokud bude provedeno ve špatném pořadí a bude se znovu propojovat -  výjimkou je erase a pak teprve
        /// </summary>
        GenereteNewInshopID = 3
    }



    public enum MSxLookupEnum
    {
        /// <summary>
        /// This is the only member, and it is 0, so an uninitialised MSxLookupEnum field already
        /// holds DeliveryPayment.
        /// </summary>
        DeliveryPayment = 0
    }
}
