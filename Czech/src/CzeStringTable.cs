/*
 * Maps numeric text ids to the Czech strings of the data exchange. Czech.GetString(int) looks an
 * id up here and returns an empty string for any id that is missing. The ids equal the StringId
 * enum values; for example, 2176 is IDS_ESFORM_LOGIN. The map is built once by the type
 * initializer and shared by all callers.
 */
using System.Collections.Generic;

namespace Quaretix.InShop.Designer.Languages
{
    /// <summary>
    /// Ceske cislovane texty programu datove vymeny; cisla jsou stejna jako v ostatnich jazycich.
    /// </summary>
    public static class CzeStringTable
    {
        /// <summary>
        /// Keys must be unique, because a repeated key makes this collection initializer throw
        /// ArgumentException inside the type initializer, and every later use of the class would
        /// then fail with TypeInitializationException. Equal texts under different ids are allowed,
        /// as 2171, 2180 and 2184 show. Entries 1913 and 2391 contain a {0} format item that has to
        /// stay in the text. Only the reference is readonly, so code can still add or replace
        /// entries at run time, which changes them for the whole process. The Czech letters depend
        /// on the source file being saved in an encoding the compiler reads correctly.
        /// </summary>
        public static readonly Dictionary<int, string> Texts = new Dictionary<int, string>()
        {
            { 0, "Quaretix InShop Manager 4" },
            { 10, "&OK" },
            { 13, "&Storno" },
            { 74, "&Zavřít" },
            { 424, "Chyba" },
            { 950, "Způsoby platby" },
            { 1168, "Nastavení nelze uložit." },
            { 1890, "Nelze načíst informace o souboru." },
            { 1913, "Soubor '{0}' neexistuje." },
            { 2170, "Vyberte datový sklad" },
            { 2171, "Připojení k datovému skladu" },
            { 2172, "Před datovou výměnou se musíte přihlásit k datovému skladu" },
            { 2173, "Přihlášení do systému inShop 4" },
            { 2174, "Přihlásit automaticky" },
            { 2175, "Požadovat jméno a heslo" },
            { 2176, "Přihlašovací jméno" },
            { 2177, "Heslo" },
            { 2178, " Uložit přihlašovací údaje a okno znovu nezobrazovat" },
            { 2179, "Nastavit v Manageru" },
            { 2180, "Připojení k datovému skladu" },
            { 2181, "Datová výměna přes ekonomický systém není nastavena! Nastavení změníte v programu Quaretix inShop Manager v části Datová výměna//ekonomické systémy" },
            { 2182, "Datová výměna není nastavena" },
            { 2183, "Neplatné přihlašovací údaje. Zkontrolujte je a zadejte je znovu." },
            { 2184, "Připojení k datovému skladu" },
            { 2185, "Některé přihlašovací údaje nebyly zadány." },
            { 2186, "Výchozí sklad" },
            { 2389, "Odeslání protokolu" },
            { 2390, "Protokol byl úspěšně odeslán" },
            { 2391, "Protokol nelze odeslat (chyba {0}). Zkuste to znovu, nebo použijte svůj e-mailový program." },
            { 2392, "Neúspěšný přenos" },
            { 2393, "Doplňující informace a poznámky, které nám chcete poslat" },
            { 2394, "Předmět e-mailu" },
            { 2395, "Vaše e-mailová adresa. Na tuto adresu pošleme řešení problému." },
            { 2398, "Formulářem pošlete protokol o neúspěšném přenosu dat na hotline QUARETIX" },
            { 2399, "Musíte vyplnit e-mailovou adresu a předmět zprávy." },
            { 2414, "Protokol" },
            { 2415, "Uložit protokol" },
            { 2416, "Odeslat protokol" },
            { 2971, "OpenSearch" },
            { 3120, "Google Analytics" },
            { 3549, "Odesílání SMS" },
            { 3580, "Webová administrace" },
            { 3801, "počet skupin zákazníků" },
            { 3803, "počet podmínek použití vzhledu" },
            { 3804, "počet objemových slev" },
            { 3805, "Heureka" },
            { 3806, "počet vstupních podmínek" },
            { 3807, "počet jazyků" },
            { 3809, "počet ceníků" },
            { 3810, "počet výrobků" },
            { 3811, "RSS kanál" },
            { 3833, "počet uživatelů přihlášených do Manageru současně" },
            { 3842, "Data nelze odeslat na server, protože data obchodu překračují omezení vaší licence." },
            { 3845, "Byla porušena tato licenční omezení: " },
            { 3846, "Nebylo možné stáhnout aktuální informace ze serveru, proto musí být pokus o odeslání dat na server zamítnut." },
            { 3847, "Aktuální informace o licenci se nepodařilo stáhnout ze serveru. Data nyní nelze odeslat na server. Zkuste to prosím později." },
            { 4679, "datová výměna s Money" }
        };
    }
}
