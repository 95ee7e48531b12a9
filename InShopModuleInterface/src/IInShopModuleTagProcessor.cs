/*
 * Contract for a module that handles tags. Once registered and initialized with the module
 * infrastructure, it turns a tag name and a parameter table into a single object or a collection,
 * and lists the tags it supports.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.Collections;

namespace Quaretix.InShop.Modules
{
    public interface IInShopModuleTagProcessor
    {
        bool RegisterTagProcessor();
        bool Initialize(InShopModuleInfrastructure infrastructure);
        Object ProcessTag(String tagName, InShopModuleParametersTable parameters);
        /// <summary>
        /// Same as the two-argument form, but it also receives the identity string of the enclosing
        /// parent.
        /// </summary>
        Object ProcessTag(string parentIdentity, String tagName, InShopModuleParametersTable parameters);
        IInShopCollection GetCollection(String tagName, InShopModuleParametersTable parameters);
        /// <summary>
        /// Collection form that takes an extra identity string alongside the tag name and
        /// parameters.
        /// </summary>
        IInShopCollection GetCollection(String tagName, String Identity, InShopModuleParametersTable parameters);
        List<InShopModuleTagInfo> GetSupportedTags();
    }
}
