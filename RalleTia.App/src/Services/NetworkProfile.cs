/*
 * Reports whether any network the PC is connected to has the Public category, through the Network
 * List Manager COM object. The method asks only for connected networks, pulls them one at a time
 * from the enumerator and stops at the first public one. The nested interfaces declare vtable
 * slots only up to the ones the method calls.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Marshalling;

namespace RalleTia.App.Services;

/// <summary>The category (Public, Private, Domain) of the networks this PC is on, from the Network List Manager.</summary>
internal static partial class NetworkProfile
{
    private static readonly Guid NetworkListManagerClass = new("DCB00C01-570F-4A9B-8D69-199FDBA5723B");
    private const int Connected = 1;    // NLM_ENUM_NETWORK_CONNECTED
    private const int Public = 0;       // NLM_NETWORK_CATEGORY_PUBLIC

    /// <summary>
    /// Returns false when no network is connected, since the enumerator then yields nothing.
    /// </summary>
    public static bool IsAnyConnectedNetworkPublic()
    {
        var manager = NativeMethods.CreateComObject<INetworkListManager>(NetworkListManagerClass);
        var networks = manager.GetNetworks(Connected);
        while (networks.Next(1, out var network, out var fetched) == 0 && fetched == 1)
        {
            // A null network is passed over by the null-conditional, and so is any other category,
            // such as private (1) or domain (2).
            if (network?.GetCategory() == Public)
            {
                return true;
            }
        }

        return false;
    }

    // Members up to the last one used, in vtable order; the unused ones only hold their slot.
    [GeneratedComInterface, Guid("DCB00000-570F-4A9B-8D69-199FDBA5723B")]
    internal partial interface INetworkListManager : IDispatch
    {
        IEnumNetworks GetNetworks(int flags);
    }

    [GeneratedComInterface, Guid("DCB00003-570F-4A9B-8D69-199FDBA5723B")]
    internal partial interface IEnumNetworks : IDispatch
    {
        void GetNewEnum();
        /// <summary>
        /// PreserveSig hands back S_FALSE (1) at the end of the list as a value, which ends the
        /// loop instead of throwing.
        /// </summary>
        [PreserveSig] int Next(uint count, out INetwork? network, out uint fetched);
    }

    [GeneratedComInterface, Guid("DCB00002-570F-4A9B-8D69-199FDBA5723B")]
    internal partial interface INetwork : IDispatch
    {
        void GetName();
        void SetName();
        void GetDescription();
        void SetDescription();
        void GetNetworkId();
        void GetDomainType();
        void GetNetworkConnections();
        void GetTimeCreatedAndConnected();
        void GetIsConnectedToInternet();
        void GetIsConnected();
        void GetConnectivity();
        int GetCategory();
    }
}
