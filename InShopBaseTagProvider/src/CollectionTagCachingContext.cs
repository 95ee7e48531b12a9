using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Caching context of a collection tag (ShopManager.TagCachingContext while its items are
    /// made): collects what the tags inside report (their caching options, templates, variables
    /// they set and read, validity) and answers whether the written list may be cached.
    /// </summary>
    public class CollectionTagCachingContext : ITagCachingContext
    {
        private readonly Dictionary<string, ITagCachingOption> _options = new Dictionary<string, ITagCachingOption>(StringComparer.OrdinalIgnoreCase);
        private readonly List<string> _templatePaths = new List<string>();
        private readonly Dictionary<EnumVariableTypeForCachingContext, HashSet<string>> _setVariables = new Dictionary<EnumVariableTypeForCachingContext, HashSet<string>>();
        private readonly Dictionary<EnumVariableTypeForCachingContext, Dictionary<string, object>> _initialValues = new Dictionary<EnumVariableTypeForCachingContext, Dictionary<string, object>>();
        private readonly HashSet<string> _unevaluated = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private DateTime? _validTo;

        public virtual void AddTemplatePath(string templatePath)
        {
            if (!string.IsNullOrEmpty(templatePath) && !_templatePaths.Contains(templatePath))
                _templatePaths.Add(templatePath);
        }

        public IList<string> TemplatePaths { get { return _templatePaths; } }

        /// <summary>
        /// Option of a tag processed inside; the options of one tag add up.
        /// </summary>
        public virtual void SetTagCachingOption(string tagName, ITagCachingOption value)
        {
            ITagCachingOption previous;
            if (_options.TryGetValue(tagName, out previous) && previous.Option != value.Option)
                value = new TagCachingOption(previous.Option | value.Option);
            _options[tagName] = value;
        }

        /// <summary>
        /// The earliest validity any tag inside set.
        /// </summary>
        public void SetTagCachingValidity(DateTime validTo)
        {
            if (!_validTo.HasValue || validTo < _validTo.Value)
                _validTo = validTo;
        }

        public DateTime? ValidTo { get { return _validTo; } }

        /// <summary>
        /// No tag inside refused caching, no variable stayed unevaluated and the validity has not
        /// passed.
        /// </summary>
        public virtual bool IsCachingPossible
        {
            get
            {
                if (_options.Values.Any(o => (o.Option & EnumTagCachingOption.disable_cache) != 0))
                    return false;
                if (_unevaluated.Count > 0)
                    return false;
                return !_validTo.HasValue || _validTo.Value > DateTime.Now;
            }
        }

        public void SetVariable(string varName, EnumVariableTypeForCachingContext varType)
        {
            HashSet<string> set;
            if (!_setVariables.TryGetValue(varType, out set))
                _setVariables[varType] = set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            set.Add(varName);
        }

        /// <summary>
        /// A variable read before the tags inside set it comes from outside: its value is kept.
        /// </summary>
        public void ReadVariable(string varName, object value, EnumVariableTypeForCachingContext varType)
        {
            HashSet<string> set;
            if (_setVariables.TryGetValue(varType, out set) && set.Contains(varName))
                return;
            Dictionary<string, object> values;
            if (!_initialValues.TryGetValue(varType, out values))
                _initialValues[varType] = values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            if (!values.ContainsKey(varName))
                values[varName] = value;
        }

        /// <summary>
        /// Variables the tags inside read without setting them.
        /// </summary>
        public string[] GetUnsetVariables(EnumVariableTypeForCachingContext varType)
        {
            Dictionary<string, object> values;
            return _initialValues.TryGetValue(varType, out values) ? values.Keys.ToArray() : new string[0];
        }

        public string GetInitialVariableValue(string varName, EnumVariableTypeForCachingContext varType)
        {
            Dictionary<string, object> values;
            object value;
            if (_initialValues.TryGetValue(varType, out values) && values.TryGetValue(varName, out value) && value != null)
                return value.ToString();
            return null;
        }

        public bool PostProcessingRequired { get; set; }

        public void AddUnevaluatedVariable(string name)
        {
            _unevaluated.Add(name);
        }

        public bool IsUnevaluatedVariable(string name)
        {
            return _unevaluated.Contains(name);
        }

        public int AuxID1 { get; set; }
        public int AuxID2 { get; set; }
    }
}
