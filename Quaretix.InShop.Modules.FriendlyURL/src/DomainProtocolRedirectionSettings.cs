using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules.FriendlyURL
{
    /// <summary>
    /// settings for domain redirection (e.g. no-www)
    /// </summary>
    public class DomainRedirectionSettingsByDomain : ConcurrentDictionary<string, DomainRedirectionSettings>
    {
        /// <summary>
        /// Starts as an empty settings object, so the indexer has a non-null fallback before
        /// SetBaseSettings is first called.
        /// </summary>
        private DomainRedirectionSettings _baseSettings = new DomainRedirectionSettings();
        private object _locker = new object();

        // base section without specific domain
        public DomainRedirectionSettingsByDomain() : base(StringComparer.InvariantCultureIgnoreCase) { }

        // we need to synchronize because base setting is one value, not multiple values
        public DomainRedirectionSettings BaseSettings { get { lock (_locker) { return _baseSettings; } } }

        /// <summary>
        /// for given domain get settings, works as for InvariantCultureIgnoreCase dictionary
        /// will return settings if domain is saved,
        /// will return setting for domain without "www" subdomain
        /// will return default setting in any other case
        /// </summary>
        public new DomainRedirectionSettings this[string domain]
        {
            get
            {
                // With no domain entries the lookup is skipped, so even a null domain returns the
                // base settings here instead of reaching TryGetValue.
                if (Count == 0) return _baseSettings;

                DomainRedirectionSettings domainsetting;
                // The dictionary compares keys ignoring case, so "Shop.Example" finds an entry
                // saved as "shop.example".
                bool done = this.TryGetValue(domain, out domainsetting);
                if (done) return domainsetting;

                // if no value was found yet, continue ignoring subdomain "www" and return settings for domain without "www"
                // if domain name starts with "www"
                if (domain.ToLower().StartsWith("www."))
                {
                    // calculate substring for domain without "www"
                    // 4 = length of "www."
                    string nowwwdomain = domain.Substring(4);

                    if (this.TryGetValue(nowwwdomain, out domainsetting))
                        return domainsetting;
                }

                // return base settings by default
                return _baseSettings;
            }
        }

        /// <summary>
        /// set new base settings
        /// </summary>
        /// <param name="NewDomainRedirectionSettings"></param>
        internal void SetBaseSettings(DomainRedirectionSettings NewDomainRedirectionSettings)
        {
            lock (_locker)
            {
                // The whole object is swapped; readers holding the previous instance keep seeing
                // its values.
                _baseSettings = NewDomainRedirectionSettings;
            }
        }

        /// <summary>
        /// set new settings to dictionary and remove all old values
        /// </summary>
        /// <param name="listDomainRedirectionSettings"></param>
        internal void Update(List<Tuple<string, DomainRedirectionSettings>> listDomainRedirectionSettings)
        {
            // first update all known values
            Dictionary<string, bool> updatedDomains = new Dictionary<string, bool>(StringComparer.InvariantCultureIgnoreCase);
            foreach (Tuple<string, DomainRedirectionSettings> domain in listDomainRedirectionSettings)
            {
                string domainname = domain.Item1;
                DomainRedirectionSettings settings = domain.Item2;
                if (!updatedDomains.ContainsKey(domainname)) updatedDomains.Add(domainname, true);
                // AddOrUpdate replaces any stored value for the key, so when the list names a
                // domain twice, the last entry wins; updatedDomains keeps only one key per domain
                // for the removal pass below.
                this.AddOrUpdate(domainname, settings, (key, oldsetting) => settings);
            }

            // remove all unknown values
            List<string> alldomains = new List<string>(this.Keys);
            // New values are stored before stale keys are removed, so a domain that is in both the
            // old and the new list can be looked up at every moment of the update. The loop walks
            // a copy of the keys taken after the adds, so domains just added are matched against
            // updatedDomains and kept.
            foreach (string domain in alldomains)
            {
                // Both sets compare keys ignoring case, so "Shop.example" in the list keeps a
                // stored "shop.example".
                if (!updatedDomains.ContainsKey(domain))
                {
                    DomainRedirectionSettings oldsetting;
                    this.TryRemove(domain, out oldsetting);
                }
            }

        }
    }

    /// <summary>
    /// include type of redirection and target new domain
    /// </summary>
    public class DomainRedirectionSettings
    {
        public DomainRedirectionType DomainRedirection;
        public string TargetDomain;

        public DomainRedirectionSettings()
        {
        }

        /// <summary>
        /// Copies field by field; TargetDomain is a string, so the copy can be changed without
        /// touching InitSettings.
        /// </summary>
        public DomainRedirectionSettings(DomainRedirectionSettings InitSettings)
        {
            this.DomainRedirection = InitSettings.DomainRedirection;
            this.TargetDomain = InitSettings.TargetDomain;
        }
    }

    /// <summary>
    /// settings for protocol redirection (http, https)
    /// </summary>
    public class ProtocolRedirectionSettingsByDomain : ConcurrentDictionary<string, ProtocolRedirectionSettings>
    {
        private ProtocolRedirectionSettings _baseSettings = new ProtocolRedirectionSettings();
        private object _locker = new object();

        // base section without specific domain
        public ProtocolRedirectionSettingsByDomain() : base(StringComparer.InvariantCultureIgnoreCase) { }

        // we need to synchronize because base setting is one value, not multiple values
        public ProtocolRedirectionSettings BaseSettings { get { lock (_locker) { return _baseSettings; } } }


        /// <summary>
        /// for given domain get settings, works as for InvariantCultureIgnoreCase dictionary
        /// will return settings if domain is saved,
        /// will return setting for domain without "www" subdomain
        /// will return default setting in any other case
        /// </summary>
        public new ProtocolRedirectionSettings this[string domain]
        {
            get
            {
                // With no domain entries the lookup is skipped and the base settings are returned
                // for any domain, null included.
                if (Count == 0) return _baseSettings;

                ProtocolRedirectionSettings domainsetting;
                bool done = this.TryGetValue(domain, out domainsetting);
                if (done) return domainsetting;

                // if no value was found yet, continue ignoring subdomain "www" and return settings for domain without "www"
                // if domain name starts with "www"
                if (domain.ToLower().StartsWith("www."))
                {
                    string nowwwdomain = domain.Substring(4);
                    if (this.TryGetValue(nowwwdomain, out domainsetting))
                        return domainsetting;
                }

                // return base settings by default
                return _baseSettings;
            }
        }

        /// <summary>
        /// sets new value for setting, works only for base settings
        /// </summary>
        /// <param name="value"></param>
        public void SetBaseSettings(ProtocolRedirectionSettings value)
        {
            lock (_locker)
            {
                // The whole object is swapped, so the excluded-domains list read below always
                // comes from the current base settings, never from a domain entry.
                _baseSettings = value;
            }
        }

        /// <summary>
        /// set new settings to dictionary and remove all old values
        /// </summary>
        /// <param name="listProtocolRedirectionSettings"></param>
        internal void Update(List<Tuple<string, ProtocolRedirectionSettings>> listProtocolRedirectionSettings)
        {
            Dictionary<string, bool> updatedDomains = new Dictionary<string, bool>(StringComparer.InvariantCultureIgnoreCase);
            foreach (Tuple<string, ProtocolRedirectionSettings> item in listProtocolRedirectionSettings)
            {
                string domainname = item.Item1;
                ProtocolRedirectionSettings settings = item.Item2;
                if (!updatedDomains.ContainsKey(domainname)) updatedDomains.Add(domainname, true);
                // AddOrUpdate replaces any stored value, so for a domain listed twice the last
                // entry wins.
                this.AddOrUpdate(domainname, settings, (key, oldsetting) => settings);
            }

            // remove all unknown values
            List<string> alldomains = new List<string>(this.Keys);
            // Stale keys are removed only after all new values are stored, working on a copy of
            // the keys, so a domain in both the old and the new list never stops resolving.
            foreach (string domain in alldomains)
            {
                if (!updatedDomains.ContainsKey(domain))
                {
                    ProtocolRedirectionSettings oldsetting;
                    this.TryRemove(domain, out oldsetting);
                }
            }
        }

        /// <summary>
        /// get list of domains for which is not valid protocol redirection
        /// </summary> 
        public string[] DisableProtocolRedirectionForDomains { get { return _baseSettings.DisableProtocolRedirectionForDomains; } }
    }

    /// <summary>
    /// include type of redirection and array of excluded domains
    /// </summary>
    public class ProtocolRedirectionSettings
    {
        /// <summary>
        /// Left at the enum's default value when built with the parameterless constructor.
        /// </summary>
        public ProtocolRedirectionType ProtocolRedirection;
        public string[] DisableProtocolRedirectionForDomains;

        public ProtocolRedirectionSettings()
        {
        }

        /// <summary>
        /// Copies field by field; InitSettings must not be null.
        /// </summary>
        public ProtocolRedirectionSettings(ProtocolRedirectionSettings InitSettings)
        {
            this.ProtocolRedirection = InitSettings.ProtocolRedirection;
            // The array reference is copied, so both instances share one array and a change to its
            // elements shows in both.
            this.DisableProtocolRedirectionForDomains = InitSettings.DisableProtocolRedirectionForDomains;
        }
    }
}
