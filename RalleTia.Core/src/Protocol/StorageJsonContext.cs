namespace RalleTia.Core.Protocol {
  using RalleTia.Core.Identity;
  using RalleTia.Core.Settings;
  using System.Collections.Generic;
  using System.Text.Json.Serialization;

  [JsonSourceGenerationOptions(WriteIndented = true, UseStringEnumConverter = true)]
  [JsonSerializable(typeof(TransferSettings))]
  [JsonSerializable(typeof(List<TrustedDevice>))]
  [JsonSerializable(typeof(TrustedDevice))]
  internal sealed partial class StorageJsonContext : JsonSerializerContext {
  }
}
