using System;

namespace Quaretix.InShop.Designer.Modules.BackupRestore
{
    /// <summary>
    /// Zapis do logu v quiet modu (naplanovana uloha bez GUI): zprava, vyjimka, nebo obe; chybejici je null.
    /// </summary>
    public delegate void Logging(string message, Exception exception);
}
