/*
 * Collects what decides whether a tag's output may be cached. This covers template paths, per-tag
 * caching options, a validity end, and variables that are set, read or left unevaluated, each
 * queried by variable kind.
 */
using System;

namespace Quaretix.InShop.Modules
{
    public interface ITagCachingContext
    {
        void AddTemplatePath(String templatePath);
        void SetTagCachingOption(String tagName, ITagCachingOption value);
        void SetTagCachingValidity(DateTime validTo);

        Boolean IsCachingPossible
        {
            get;
        }

        /// <summary>
        /// Nullable, so callers must handle the case where no end time is available.
        /// </summary>
        DateTime? ValidTo
        {
            get;
        }

        void SetVariable(string varName, EnumVariableTypeForCachingContext varType);
        /// <summary>
        /// Records a variable read together with the value seen, kept apart by variable kind, as
        /// the set, unset and initial-value queries are.
        /// </summary>
        void ReadVariable(string varName, Object value, EnumVariableTypeForCachingContext varType);

        string[] GetUnsetVariables(EnumVariableTypeForCachingContext varType);

        string GetInitialVariableValue(string varName, EnumVariableTypeForCachingContext varType);

        bool PostProcessingRequired { get; set; }

        void AddUnevaluatedVariable(string name);
        bool IsUnevaluatedVariable(string name);

        int AuxID1 { get; set; }
        int AuxID2 { get; set; }
    }
}
