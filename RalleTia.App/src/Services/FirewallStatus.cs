/*
 * Decides whether Windows Firewall blocks inbound TCP to a program by reading the firewall policy
 * through COM. IsInboundBlocked creates the policy object and walks its rule collection through an
 * IEnumVARIANT. For each enabled inbound TCP or any-protocol rule whose expanded application path
 * matches, it keeps the rule's profile mask and whether it allows. It then checks each active
 * profile that has the firewall on against those rules and the profile's block-all and default
 * settings. The nested interfaces mirror the COM vtables only as far as the last slot the method
 * calls.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Marshalling;

namespace RalleTia.App.Services;

/// <summary>Whether Windows Firewall lets other devices reach a program, over INetFwPolicy2.</summary>
internal static partial class FirewallStatus
{
    private static readonly Guid PolicyClass = new("E2B3C97F-6AE1-41AC-817A-F6F92166D7DD");
    private const int Inbound = 1;
    private const int Block = 0;
    private const int Tcp = 6;
    private const int AnyProtocol = 256;
    /// <summary>
    /// The variant type tag for an IDispatch pointer, which is the form each rule arrives in from
    /// the enumerator.
    /// </summary>
    private const ushort VT_DISPATCH = 9;

    /// <summary>
    /// True when, in a firewall profile now in use, inbound TCP to the program is blocked: all
    /// inbound is blocked, a rule blocks the program, or no rule allows it and the default blocks.
    /// </summary>
    public static unsafe bool IsInboundBlocked(string programPath)
    {
        var policy = NativeMethods.CreateComObject<INetFwPolicy2>(PolicyClass);
        // One entry per matching rule, holding its profile bit mask and whether it allows;
        // duplicates are kept because a single block entry is enough to decide.
        var rules = new List<(int Profiles, bool Allow)>();
        var items = policy.Rules().NewEnum();
        // Next returns 0 (S_OK) only when it filled the one requested slot, so S_FALSE or an error
        // ends the loop; fetched guards against a success that returned nothing.
        while (items.Next(1, out var item, out var fetched) == 0 && fetched == 1)
        {
            if (item.Type != VT_DISPATCH)
            {
                continue;
            }

            try
            {
                // The managed wrapper holds its own reference, so the variant's reference is
                // released in the finally whether the rule matched, missed or one of its getters
                // threw.
                var rule = ComInterfaceMarshaller<INetFwRule>.ConvertToManaged((void*)item.Value)!;
                // Rule paths may hold environment variables, so they are expanded before the
                // case-insensitive comparison; a rule with no application name never matches.
                if (rule.Enabled() && rule.Direction() == Inbound && rule.Protocol() is Tcp or AnyProtocol
                    && rule.ApplicationName() is { } application
                    && string.Equals(Environment.ExpandEnvironmentVariables(application), programPath, StringComparison.OrdinalIgnoreCase))
                {
                    rules.Add((rule.Profiles(), rule.Action() != Block));
                }
            }
            finally
            {
                Marshal.Release(item.Value);
            }
        }

        // A bit mask of the profiles in force now, and more than one bit can be set at once.
        var current = policy.CurrentProfileTypes();
        foreach (var profile in new[] { 1, 2, 4 })   // domain, private, public
        {
            if ((current & profile) == 0 || !policy.FirewallEnabled(profile))
            {
                continue;
            }

            // For example, a rule with Profiles 3 (domain and private) applies when profile is 1
            // or 2, but not when it is 4.
            var applying = rules.Where(r => (r.Profiles & profile) != 0).ToList();
            // A block rule wins over an allow rule.
            if (policy.BlockAllInboundTraffic(profile) || applying.Any(r => !r.Allow)
                || (applying.Count == 0 && policy.DefaultInboundAction(profile) == Block))
            {
                // The first blocking profile decides the answer, and a later profile that allows
                // cannot undo it.
                return true;
            }
        }

        // Also reached when no profile is active or the firewall is off in every active profile.
        return false;
    }

    /// <summary>
    /// Matches the VARIANT layout: the tag, three reserved words, then the payload, where Value
    /// holds the interface pointer for VT_DISPATCH; _rest pads the struct to 24 bytes on 64-bit and
    /// 16 on 32-bit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct Variant
    {
        public ushort Type;
        private ushort _reserved1, _reserved2, _reserved3;
        public nint Value;
        private nint _rest;
    }

    // Members up to the last one used, in vtable order; the unused ones only hold their slot.
    [GeneratedComInterface, Guid("98325047-C671-4174-8D81-DEFCD3F03186")]
    internal partial interface INetFwPolicy2 : IDispatch
    {
        int CurrentProfileTypes();
        [return: MarshalAs(UnmanagedType.VariantBool)] bool FirewallEnabled(int profile);
        void PutFirewallEnabled();
        void GetExcludedInterfaces();
        void PutExcludedInterfaces();
        [return: MarshalAs(UnmanagedType.VariantBool)] bool BlockAllInboundTraffic(int profile);
        void PutBlockAllInboundTraffic();
        void GetNotificationsDisabled();
        void PutNotificationsDisabled();
        void GetUnicastResponsesDisabled();
        void PutUnicastResponsesDisabled();
        INetFwRules Rules();
        void GetServiceRestriction();
        void EnableRuleGroup();
        void IsRuleGroupEnabled();
        void RestoreLocalFirewallDefaults();
        /// <summary>
        /// Returns the profile's default action as a NET_FW_ACTION value, which the caller compares
        /// against Block (0).
        /// </summary>
        int DefaultInboundAction(int profile);
    }

    [GeneratedComInterface, Guid("9C4C6277-5027-441E-AFAE-CA1F542DA009")]
    internal partial interface INetFwRules : IDispatch
    {
        void GetCount();
        void Add();
        void Remove();
        void Item();
        IEnumVARIANT NewEnum();
    }

    [GeneratedComInterface, Guid("00020404-0000-0000-C000-000000000046")]
    internal partial interface IEnumVARIANT
    {
        /// <summary>
        /// PreserveSig keeps the HRESULT as the return value, so S_FALSE at the end of the list is
        /// not turned into an exception.
        /// </summary>
        [PreserveSig] int Next(uint count, out Variant item, out uint fetched);
    }

    [GeneratedComInterface, Guid("AF230D27-BABA-4E42-ACED-F524F22CFCE2")]
    internal partial interface INetFwRule : IDispatch
    {
        void GetName();
        void PutName();
        void GetDescription();
        void PutDescription();
        [return: MarshalAs(UnmanagedType.BStr)] string? ApplicationName();
        void PutApplicationName();
        void GetServiceName();
        void PutServiceName();
        int Protocol();
        void PutProtocol();
        void GetLocalPorts();
        void PutLocalPorts();
        void GetRemotePorts();
        void PutRemotePorts();
        void GetLocalAddresses();
        void PutLocalAddresses();
        void GetRemoteAddresses();
        void PutRemoteAddresses();
        void GetIcmpTypesAndCodes();
        void PutIcmpTypesAndCodes();
        int Direction();
        void PutDirection();
        void GetInterfaces();
        void PutInterfaces();
        void GetInterfaceTypes();
        void PutInterfaceTypes();
        [return: MarshalAs(UnmanagedType.VariantBool)] bool Enabled();
        void PutEnabled();
        void GetGrouping();
        void PutGrouping();
        int Profiles();
        void PutProfiles();
        void GetEdgeTraversal();
        void PutEdgeTraversal();
        int Action();
    }
}
