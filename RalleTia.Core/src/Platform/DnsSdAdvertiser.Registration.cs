using System.Runtime.InteropServices;

namespace RalleTia.Core.Platform;

public sealed partial class DnsSdAdvertiser
{
  private sealed partial class Registration
  {
    /// <summary>
    /// Builds the service instance (through DnsServiceConstructInstance, which copies what it is
    /// given) and the register request that points at it. False when dnsapi built no instance.
    /// </summary>
    private unsafe bool Build(int port, IReadOnlyDictionary<string, string> txt)
    {
      // The strings are only needed for the call that copies them, so they are freed after it.
      var strings = new List<nint>();
      char* Native(string value)
      {
        var pointer = Marshal.StringToHGlobalUni(value);
        strings.Add(pointer);
        return (char*)pointer;
      }

      try
      {
        var keys = new nint[txt.Count];
        var values = new nint[txt.Count];
        int i = 0;
        foreach (var (key, value) in txt)
        {
          keys[i] = (nint)Native(key);
          values[i++] = (nint)Native(value);
        }

        fixed (nint* keyArray = keys, valueArray = values)
        {
          // No addresses are given, so the service is advertised with the host's own.
          _instance = DnsApi.DnsServiceConstructInstance(Native(_serviceName),
            Native(Environment.MachineName + ".local"), null, null, (ushort)port, 0, 0,
            (uint)txt.Count, (char**)keyArray, (char**)valueArray);
        }
      }
      finally
      {
        foreach (var pointer in strings) Marshal.FreeHGlobal(pointer);
      }

      if (_instance == null) return false;

      _request = (DnsApi.RegisterRequest*)NativeMemory.AllocZeroed((nuint)sizeof(DnsApi.RegisterRequest));
      _request->Version = DnsApi.RequestVersion1;
      _request->ServiceInstance = _instance;
      _request->Callback = &OnComplete;
      _request->QueryContext = Context(deregistering: false);
      return true;
    }
  }
}
