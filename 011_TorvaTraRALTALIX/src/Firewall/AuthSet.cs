/*
 * Builds the list of authentication proposals for an IPsec auth set, either straight from given
 * method strings or from registry data found by auth set ID. The abstract base picks a lookup by
 * policy store type and turns each returned string into an AuthSetProposal. AuthSetPhase1 and
 * AuthSetPhase2 supply the two lookups through RegFirewall and differ only in the fixed GUID they
 * test and the RegFirewall calls they make. Entries whose Method is Anonymous are removed from
 * Proposals and reported through HasAnonymous instead.
 */
using TorvaTra.RALTALIX.RegistryAccess;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;

namespace TorvaTra.RALTALIX.Firewall
{
    public abstract class AuthSet
    {
        private string _authSetId;
        /// <summary>
        /// Each lookup returns the method strings for an auth set ID, or null; null leads
        /// SetProperties to a single proposal built from null.
        /// </summary>
        protected abstract string[] GetIPsecRuleAuthSetSubKeysArr(string authSetId);
        protected abstract string[] GetIPsecRuleAuthSetSubKeysArrGpo(string authSetId);

        private List<AuthSetProposal> _proposals;
        public List<AuthSetProposal> Proposals
        {
            get { return this._proposals; }
        }

        /// <summary>
        /// Holds the text "True" or "False". The SetProperties paths that return early, for an
        /// empty ID or a null lookup result, leave it null.
        /// </summary>
        private string _hasAnonymous;
        public string HasAnonymous
        {
            get { return this._hasAnonymous; }
        }

        protected AuthSet()
        { }

        /// <summary>
        /// Uses the given strings as Method values, one proposal each, with no registry lookup and
        /// no Anonymous filtering. A null array becomes one proposal with a null Method, while an
        /// empty array leaves Proposals empty.
        /// </summary>
        protected void SetPropertiesDefault(string[] arr)
        {
            if (arr == null) { arr = new string[] { null }; }
            this._proposals = new List<AuthSetProposal>();
            foreach (string str in arr)
            {
                AuthSetProposal o = new AuthSetProposal(null);
                o.Method = str;
                this._proposals.Add(o);
            }
            this._hasAnonymous = "False";
        }

        /// <summary>
        /// Parses the store type name ignoring case. Anything Enum.TryParse rejects, including
        /// null, becomes None, which skips both lookups and yields one proposal built from null.
        /// </summary>
        protected void SetProperties(string authSetId, string value)
        {
            FirewallConst.PolicyStoreSourceType storeType;
            if (!Enum.TryParse(value, true, out storeType))
            {
                storeType = FirewallConst.PolicyStoreSourceType.None;
            }
            this.SetProperties(authSetId, storeType);
        }

        /// <summary>
        /// GroupPolicy picks the GPO lookup, None picks neither, and any other store type picks the
        /// other lookup. Every path here leaves at least one proposal in the list.
        /// </summary>
        protected void SetProperties(string authSetId, FirewallConst.PolicyStoreSourceType type)
        {
            List<AuthSetProposal> list = new List<AuthSetProposal>();
            if (string.IsNullOrEmpty(authSetId))
            {
                list.Add(new AuthSetProposal(null));
                this._proposals = list;
                return;
            }
            this._authSetId = authSetId;
            string[] arr = null;
            if (type == FirewallConst.PolicyStoreSourceType.GroupPolicy)
            {
                arr = this.GetIPsecRuleAuthSetSubKeysArrGpo(this._authSetId);
            }
            else if (type != FirewallConst.PolicyStoreSourceType.None)
            {
                arr = this.GetIPsecRuleAuthSetSubKeysArr(this._authSetId);
            }
            if (arr == null)
            {
                list.Add(new AuthSetProposal(null));
                this._proposals = list;
                return;
            }
            List<AuthSetProposal> tmp = new List<AuthSetProposal>();
            foreach (string str in arr)
            {
                tmp.Add(new AuthSetProposal(str));
            }
            // For example, lookup results whose Methods are "Anonymous" and "X" give Proposals
            // holding only X and set HasAnonymous to "True". If Anonymous was the only entry, the
            // emptied list gets one proposal built from null.
            this._proposals = tmp
                ?.Where(o => !"Anonymous".Equals(o.Method, StringComparison.OrdinalIgnoreCase))
                .ToList();
            if (this._proposals.Count == 0) { this._proposals.Add(new AuthSetProposal(null)); }
            this._hasAnonymous = "False";
            if (tmp.Exists(o => "Anonymous".Equals(o.Method, StringComparison.OrdinalIgnoreCase)))
            {
                this._hasAnonymous = "True";
            }
        }

    }

    public class AuthSetPhase2 : AuthSet
    {
        public AuthSetPhase2(string str) : this(new string[] { str })
        { }

        public AuthSetPhase2(string[] arr)
        {
            base.SetPropertiesDefault(arr);
        }

        public AuthSetPhase2(string authSetId, string value)
        {
            base.SetProperties(authSetId, value);
        }

        /// <summary>
        /// For the fixed GUID, a non-empty GPO data value replaces the ID for a GPO subkey lookup.
        /// Otherwise, and for any other ID, the subkeys are read by the ID through the non-GPO
        /// call.
        /// </summary>
        protected override string[] GetIPsecRuleAuthSetSubKeysArr(string authSetId)
        {
            if ("{E5A5D32A-4BCE-4e4d-B07F-4AB1BA7E5FE4}".Equals(authSetId, StringComparison.OrdinalIgnoreCase))
            {
                string ipsecQuickModeCryptoSetEx = RegFirewall.GetIPsecRuleP2AuthSetDataGpo(authSetId);
                if (!string.IsNullOrEmpty(ipsecQuickModeCryptoSetEx))
                {
                    return RegFirewall.GetIPsecRuleP2AuthSetSubKeyGpo(ipsecQuickModeCryptoSetEx);
                }
            }
            return RegFirewall.GetIPsecRuleP2AuthSetSubKey(authSetId);
        }

        /// <summary>
        /// For the fixed GUID, the GPO data value becomes the ID for the GPO subkey lookup; when
        /// that value is empty, this falls back to the non-GPO call with the original ID. Any other
        /// ID goes to the GPO call unchanged.
        /// </summary>
        protected override string[] GetIPsecRuleAuthSetSubKeysArrGpo(string authSetId)
        {
            string id;
            if ("{E5A5D32A-4BCE-4e4d-B07F-4AB1BA7E5FE4}".Equals(authSetId, StringComparison.OrdinalIgnoreCase))
            {
                id = RegFirewall.GetIPsecRuleP2AuthSetDataGpo(authSetId);
                if (string.IsNullOrEmpty(id))
                {
                    return RegFirewall.GetIPsecRuleP2AuthSetSubKey(authSetId);
                }
            }
            else
            {
                id = authSetId;
            }
            return RegFirewall.GetIPsecRuleP2AuthSetSubKeyGpo(id);
        }

    }

    /// <summary>
    /// Follows AuthSetPhase2 step for step, with its own fixed GUID and the P1 RegFirewall calls.
    /// </summary>
    public class AuthSetPhase1 : AuthSet
    {
        public AuthSetPhase1(string str) : this(new string[] { str })
        { }

        public AuthSetPhase1(string[] arr)
        {
            base.SetPropertiesDefault(arr);
        }

        public AuthSetPhase1(string authSetId, string value)
        {
            base.SetProperties(authSetId, value);
        }

        protected override string[] GetIPsecRuleAuthSetSubKeysArr(string authSetId)
        {
            if ("{E5A5D32A-4BCE-4e4d-B07F-4AB1BA7E5FE3}".Equals(authSetId, StringComparison.OrdinalIgnoreCase))
            {
                string ipsecMainModeCryptoSetEx = RegFirewall.GetIPsecRuleP1AuthSetDataGpo(authSetId);
                if (!string.IsNullOrEmpty(ipsecMainModeCryptoSetEx))
                {
                    return RegFirewall.GetIPsecRuleP1AuthSetSubKeyGpo(ipsecMainModeCryptoSetEx);
                }
            }
            return RegFirewall.GetIPsecRuleP1AuthSetSubKey(authSetId);
        }

        protected override string[] GetIPsecRuleAuthSetSubKeysArrGpo(string authSetId)
        {
            string id;
            if ("{E5A5D32A-4BCE-4e4d-B07F-4AB1BA7E5FE3}".Equals(authSetId, StringComparison.OrdinalIgnoreCase))
            {
                id = RegFirewall.GetIPsecRuleP1AuthSetDataGpo(authSetId);
                if (string.IsNullOrEmpty(id))
                {
                    return RegFirewall.GetIPsecRuleP1AuthSetSubKey(authSetId);
                }
            }
            else
            {
                id = authSetId;
            }
            return RegFirewall.GetIPsecRuleP1AuthSetSubKeyGpo(id);
        }

    }
}
