/*
 * Manages inbound Windows Firewall rules through the firewall's COM policy object: it adds an
 * allow rule for TCP ports, and looks up, checks and removes rules by name. Each public method
 * gets a fresh policy object from GetFirewallPolicy, so no state is shared between calls. All
 * lookups go through GetRule, which turns a failed lookup into null.
 */
using System;
using NetFwTypeLib;

namespace Valrinor.Admin
{
    /// <summary>
    /// Windows Güvenlik Duvarı Kural Yönetimi (NetFwPolicy2 COM Interop)
    /// </summary>
    public static class FirewallHelper
    {
        #region Fabrika

        private static INetFwPolicy2 GetFirewallPolicy()
        {
            // The policy is created late-bound from its ProgID, and each call returns a new
            // instance.
            Type type = Type.GetTypeFromProgID("HNetCfg.FwPolicy2");
            return (INetFwPolicy2)Activator.CreateInstance(type);
        }

        #endregion

        #region Kural Yönetimi

        /// <summary>
        /// Belirtilen isimle bir güvenlik duvarı kuralı ekler.
        /// </summary>
        public static void AddRule(string name, string description, string ports)
        {
            // The rule object is built separately from the policy and only takes effect once it is
            // added to the policy's rule collection.
            INetFwRule rule = (INetFwRule)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FWRule"));
            rule.Name = name;
            rule.Description = description;
            rule.Action = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
            rule.Direction = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN;
            rule.Enabled = true;
            rule.InterfaceTypes = "All";
            rule.Protocol = (int)NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP;
            rule.Profiles = (int)NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_ALL;
            rule.LocalAddresses = "*";
            // The string is passed straight through as the firewall's port list, for example
            // "80,443" or a range such as "5000-5010".
            rule.LocalPorts = ports;

            var policy = GetFirewallPolicy();

            policy.Rules.Add(rule);
        }

        /// <summary>
        /// Belirtilen isimle bir kural bulur.
        /// </summary>
        public static INetFwRule GetRule(string name)
        {
            var policy = GetFirewallPolicy();

            INetFwRule rule = null;
            try
            {
                // When no rule has this name, Item throws; the empty catch turns that, and any
                // other failure, into a null result.
                rule = policy.Rules.Item(name);
            }
            catch { }

            return rule;
        }

        /// <summary>
        /// Kural var mı kontrol eder.
        /// </summary>
        public static bool IsRuleExists(string name)
        {
            return GetRule(name) != null;
        }

        /// <summary>
        /// Kural etkin mi kontrol eder.
        /// </summary>
        public static bool IsRuleEnabled(string name)
        {
            var rule = GetRule(name);
            // A missing rule counts as not enabled.
            return rule != null && rule.Enabled;
        }

        /// <summary>
        /// Belirtilen kuralı siler.
        /// </summary>
        public static void RemoveRule(string name)
        {
            var policy = GetFirewallPolicy();

            // Remove is only called when a rule with this name is found; the check goes through
            // GetRule, which creates a second policy object.
            if (IsRuleExists(name))
            {
                policy.Rules.Remove(name);
            }
        }

        #endregion
    }
}
