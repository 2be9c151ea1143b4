using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using RalleTia.Core.Diagnostics;
using RalleTia.Core.Protocol;

namespace RalleTia.Core.Settings;

// The files this install keeps: written whole or not at all, and kept aside when unreadable.
public static class StoredFiles
{
    public static string ReadAllText(string path) => File.ReadAllText(path);

    public static void WriteAtomically(string path, byte[] content)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path))!);
        var temporary = path + ".tmp";
        File.WriteAllBytes(temporary, content);
        File.Move(temporary, path, overwrite: true);
    }

    // A copy beside the file, so a later save can't overwrite what could not be read.
    public static void KeepUnreadableCopy(string path)
    {
        try { File.Copy(path, $"{path}.{DateTime.Now:yyyyMMdd-HHmmss}.unreadable", overwrite: true); }
        catch (Exception error) when (error is IOException or UnauthorizedAccessException)
        {
            TransferLog.Error("storage", "could not keep a copy of " + Path.GetFileName(path) + ": " + error.Message);
        }
    }

    // The object with every member that reads; each member that doesn't is left at its default
    // and named in `warnings`. Null when the object can't be made at all.
    public static T? ReadObject<T>(JsonObject entry, JsonTypeInfo<T> typeInfo, List<string> warnings) where T : class
    {
        var remaining = (JsonObject)entry.DeepClone();
        while (true)
        {
            try
            {
                return remaining.Deserialize(typeInfo);
            }
            catch (JsonException error)
            {
                warnings.Add(error.Message);
                var member = error.Path is { } path && path.StartsWith("$.", StringComparison.Ordinal)
                    ? path[2..].Split('.', '[')[0].Trim('[', ']', '\'')
                    : null;
                if (member is null || !remaining.Remove(member))
                    return null;
            }
        }
    }
}

// Stored enums: written by wire value, read by wire value or member name; anything else reads
// as Unknown, so one odd value doesn't cost a whole entry.
public sealed class StoredEnumConverter<T> : JsonConverter<T> where T : struct, Enum
{
    public override T Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        if (reader.TokenType != JsonTokenType.String)
        {
            reader.Skip();
            return default;
        }

        var text = reader.GetString();
        var value = WireEnum.FromWire<T>(text);
        if (!value.Equals(default(T)))
            return value;
        return Enum.TryParse<T>(text, ignoreCase: true, out var named) && Enum.IsDefined(named) ? named : default;
    }

    public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options) =>
        writer.WriteStringValue(value.ToWire() ?? value.ToString());
}
