/*
 * Answers whether a DMZ routing policy uses any Secure Gateway access method or any
 * address-translation method, checking each rule in order and then the policy's default. The
 * wizard reads these answers to decide which optional pages to show.
 */
using System;
using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.CMI.WIExt.WIForms.SecureAccess.ClientAddress;

namespace Obrotro.CMI.WIExt.WIForms.SecureAccess.Wizard
{
    internal static class SecureClientAccessConfigHelpers
    {
        /// <summary>
        /// Stops at the first matching rule; with no rules, or none matching, the default alone
        /// decides. Each rule is wrapped in ClientRuleListViewItem only to read its Method.
        /// </summary>
        internal static bool HasSGRule(IConnectionRoutingPolicy DMZRoutingPolicy)
        {
            bool isValid = false;
            foreach (IConnectionRoutingRule routingRule in DMZRoutingPolicy.Rules)
            {
                ClientRuleListViewItem clientRule = new ClientRuleListViewItem(routingRule);
                isValid = isMethodSG(clientRule.Method);
                if (isValid)
                {
                    break;
                }
            }
            // If we didn't find one, check if the default value uses it
            if (!isValid)
            {
                ClientRuleListViewItem clientRule = new ClientRuleListViewItem(DMZRoutingPolicy.Default);
                isValid = isMethodSG(clientRule.Method);
            }
            return isValid;
        }

        /// <summary>
        /// SGTranslated counts here and also in isMethodTranslation, so a policy whose only rule
        /// uses SGTranslated makes both HasSGRule and HasTranslationRule true.
        /// </summary>
        private static bool isMethodSG(AccessMethod method)
        {
            bool isValid = false;
            if (AccessMethod.SGDirect.Equals(method))
            {
                isValid = true;
            }
            else if (AccessMethod.SGAlternate.Equals(method))
            {
                isValid = true;
            }
            else if (AccessMethod.SGTranslated.Equals(method))
            {
                isValid = true;
            }
            return isValid;
        }

        /// <summary>
        /// Same scan as HasSGRule but matching Translated or SGTranslated: with a first rule using
        /// SGDirect and a second using Translated, it returns true at the second rule without
        /// reading the default.
        /// </summary>
        internal static bool HasTranslationRule(IConnectionRoutingPolicy DMZRoutingPolicy)
        {
            bool isValid = false;
            foreach (IConnectionRoutingRule routingRule in DMZRoutingPolicy.Rules)
            {
                ClientRuleListViewItem clientRule = new ClientRuleListViewItem(routingRule);
                isValid = isMethodTranslation(clientRule.Method);
                if (isValid)
                {
                    break;
                }
            }
            // If we didn't find one, check if the default value uses it
            if (!isValid)
            {
                ClientRuleListViewItem clientRule = new ClientRuleListViewItem(DMZRoutingPolicy.Default);
                isValid = isMethodTranslation(clientRule.Method);
            }
            return isValid;
        }

        private static bool isMethodTranslation(AccessMethod method)
        {
            bool isValid = false;
            if (AccessMethod.Translated.Equals(method))
            {
                isValid = true;
            }
            else if (AccessMethod.SGTranslated.Equals(method))
            {
                isValid = true;
            }
            return isValid;
        }
    }
}
