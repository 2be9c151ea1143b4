using System.Runtime.InteropServices;
using RalleTia.Core.Protocol;

namespace RalleTia.App.Services;

/// <summary>The shape of this PC, from the chassis type in its SMBIOS tables.</summary>
internal static partial class Chassis
{
    private const uint RSMB = 0x52534D42;       // the raw SMBIOS firmware table provider
    private const byte SystemEnclosure = 3;

    /// <summary>Laptop, Desktop or Tower; null when the firmware doesn't say.</summary>
    public static DeviceForm? LocalForm()
    {
        var size = GetSystemFirmwareTable(RSMB, 0, null, 0);
        var table = new byte[size];
        if (size == 0 || GetSystemFirmwareTable(RSMB, 0, table, size) != size)
        {
            return null;
        }

        // An 8-byte header, then the structures: type, length, handle and the formatted part,
        // followed by their strings, which end with two zero bytes.
        var i = 8;
        while (i + 4 <= table.Length)
        {
            var type = table[i];
            var length = table[i + 1];
            if (type == SystemEnclosure && length > 5 && i + 5 < table.Length)
            {
                return FormOf(table[i + 5] & 0x7F);
            }

            var j = i + length;
            while (j + 1 < table.Length && (table[j] != 0 || table[j + 1] != 0))
            {
                j++;
            }

            i = j + 2;
        }

        return null;
    }

    // The SMBIOS chassis types.
    private static DeviceForm? FormOf(int chassis) => chassis switch
    {
        8 or 9 or 10 or 14 or 30 or 31 or 32 => DeviceForm.Laptop,   // portable, laptop, notebook, sub notebook, tablet, convertible, detachable
        6 or 7 or 17 => DeviceForm.Tower,                           // mini tower, tower, main server chassis
        3 or 4 or 5 or 13 or 15 or 16 or 24 or 35 or 36 => DeviceForm.Desktop,  // desktop, low profile, pizza box, all in one, space-saving, lunch box, sealed-case, mini PC, stick PC
        _ => null,
    };

    [LibraryImport("kernel32.dll")]
    private static partial uint GetSystemFirmwareTable(uint provider, uint id, byte[]? buffer, uint size);
}
