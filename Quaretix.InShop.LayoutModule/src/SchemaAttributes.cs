/*
 * Serializable field store of a schema, with IDSchema as the primary key.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    [Serializable]
    public class SchemaAttributes : ISObjectBaseAttributes
    {
        public int IDSchema = int.MinValue;
        public string Name = string.Empty;
        public string Directory = string.Empty;
        public int IDOriginalSchema = int.MinValue;
        public string LayoutIdentifiers = string.Empty;
        public string PossibleSchemata = string.Empty;
        public string InsertedLayoutCss = string.Empty;
        /// <summary>
        /// SelectedLayout starts at 0, while the identifier fields start at int.MinValue and the
        /// string fields start empty.
        /// </summary>
        public int SelectedLayout = 0;
        public string FilesPath = string.Empty;

        public override int GetPrimaryKey() { return IDSchema; }

        public override void SetPrimaryKey(int Value) { IDSchema = Value; }
    }
}
