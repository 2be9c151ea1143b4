#pragma warning disable CS0618

namespace RalleTia.Core.Protocol
{
    /// <summary>Defines the source generated JSON serialization contract metadata for a given type.</summary>
    #nullable disable
    [global::System.Text.Json.Serialization.JsonSourceGenerationOptionsAttribute(DefaultIgnoreCondition = global::System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull, RespectNullableAnnotations = true, NumberHandling = global::System.Text.Json.Serialization.JsonNumberHandling.Strict, PropertyNameCaseInsensitive = false, MaxDepth = 16)]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::RalleTia.Core.Protocol.AnnounceMessage))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::RalleTia.Core.Protocol.ChallengeMessage))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::RalleTia.Core.Protocol.ProofMessage))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::RalleTia.Core.Protocol.AcceptMessage))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::RalleTia.Core.Protocol.DenyMessage))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::RalleTia.Core.Protocol.SendRequestMessage))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::RalleTia.Core.Protocol.SendResponseMessage))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::RalleTia.Core.Protocol.FileHeaderMessage))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::RalleTia.Core.Protocol.FileAckMessage))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::RalleTia.Core.Protocol.DoneMessage))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::RalleTia.Core.Protocol.CancelMessage))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::RalleTia.Core.Protocol.ErrorMessage))]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Text.Json.SourceGeneration", "10.0.15.504")]
    internal sealed partial class ProtocolJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
    {
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<bool> _Boolean;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.AcceptMessage> _AcceptMessage;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.AlternateRole> _AlternateRole;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.AnnounceMessage> _AnnounceMessage;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.CancelMessage> _CancelMessage;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.ChallengeMessage> _ChallengeMessage;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.DenyMessage> _DenyMessage;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.DenyReason> _DenyReason;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.DeviceForm> _DeviceForm;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Nullable<global::RalleTia.Core.Protocol.DeviceForm>> _NullableDeviceForm;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.DeviceType> _DeviceType;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.DoneMessage> _DoneMessage;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.ErrorMessage> _ErrorMessage;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.FileAckMessage> _FileAckMessage;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.FileHeaderMessage> _FileHeaderMessage;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.FileStatus> _FileStatus;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.ManifestAlternate> _ManifestAlternate;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.ManifestItem> _ManifestItem;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.MediaKind> _MediaKind;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.ProofMessage> _ProofMessage;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.SendRequestMessage> _SendRequestMessage;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.SendResponseMessage> _SendResponseMessage;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.SendResponseReason> _SendResponseReason;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Nullable<global::RalleTia.Core.Protocol.SendResponseReason>> _NullableSendResponseReason;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.StructureMode> _StructureMode;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<int> _Int32;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Nullable<int>> _NullableInt32;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<string> _String;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<string[]> _StringArray;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<string[][]> _StringArrayArray;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Nullable<ulong>> _NullableUInt64;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<ulong> _UInt64;
        private const global::System.Reflection.BindingFlags InstanceMemberBindingFlags = global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic;

        /// <summary>Defines the source generated JSON serialization contract metadata for type <see cref="bool"/></summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<bool> Boolean => _Boolean ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<bool>)Options.GetTypeInfo(typeof(bool));

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<bool> Create_Boolean(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<bool>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<bool> jsonTypeInfo))
            {
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateValueInfo<bool>(options, global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.BooleanConverter);
            }

            jsonTypeInfo.OriginatingResolver = this;

            return jsonTypeInfo;
        }

        /// <summary>Defines the source generated JSON serialization contract metadata for type <see cref="global::RalleTia.Core.Protocol.AcceptMessage"/></summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.AcceptMessage> AcceptMessage => _AcceptMessage ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.AcceptMessage>)Options.GetTypeInfo(typeof(global::RalleTia.Core.Protocol.AcceptMessage));

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.AcceptMessage> Create_AcceptMessage(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::RalleTia.Core.Protocol.AcceptMessage>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.AcceptMessage> jsonTypeInfo))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::RalleTia.Core.Protocol.AcceptMessage>
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new global::RalleTia.Core.Protocol.AcceptMessage()
                    {
                        V = (global::System.Nullable<int>)args[0],
                        DeviceId = (string)args[1],
                        DeviceName = (string)args[2],
                        DeviceType = (global::RalleTia.Core.Protocol.DeviceType)args[3],
                        Fingerprint = (string)args[4],
                        Trusted = (bool)args[5],
                        Form = (global::System.Nullable<global::RalleTia.Core.Protocol.DeviceForm>)args[6],
                        Features = (string[])args[7],
                    },
                    PropertyMetadataInitializer = _ => AcceptMessagePropInit(options),
                    ConstructorParameterMetadataInitializer = AcceptMessageCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(global::RalleTia.Core.Protocol.AcceptMessage).GetConstructor(InstanceMemberBindingFlags, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = AcceptMessageSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::RalleTia.Core.Protocol.AcceptMessage>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;

            return jsonTypeInfo;
        }

        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] AcceptMessagePropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[9];

            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Nullable<int>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::RalleTia.Core.Protocol.AcceptMessage),
                Converter = null,
                Getter = static obj => ((global::RalleTia.Core.Protocol.AcceptMessage)obj).V,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "V",
                JsonPropertyName = "v",
                AttributeProviderFactory = static () => typeof(global::RalleTia.Core.Protocol.AcceptMessage).GetProperty("V", InstanceMemberBindingFlags, binder: null, typeof(global::System.Nullable<int>), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };

            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Nullable<int>>(options, info0);

            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::RalleTia.Core.Protocol.AcceptMessage),
                Converter = null,
                Getter = static obj => ((global::RalleTia.Core.Protocol.AcceptMessage)obj).DeviceId,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "DeviceId",
                JsonPropertyName = "deviceId",
                AttributeProviderFactory = static () => typeof(global::RalleTia.Core.Protocol.AcceptMessage).GetProperty("DeviceId", InstanceMemberBindingFlags, binder: null, typeof(string), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };

            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info1);
            properties[1].IsRequired = true;
            properties[1].IsGetNullable = false;
            properties[1].IsSetNullable = false;

            var info2 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::RalleTia.Core.Protocol.AcceptMessage),
                Converter = null,
                Getter = static obj => ((global::RalleTia.Core.Protocol.AcceptMessage)obj).DeviceName,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "DeviceName",
                JsonPropertyName = "deviceName",
                AttributeProviderFactory = static () => typeof(global::RalleTia.Core.Protocol.AcceptMessage).GetProperty("DeviceName", InstanceMemberBindingFlags, binder: null, typeof(string), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };

            properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info2);
            properties[2].IsRequired = true;
            properties[2].IsGetNullable = false;
            properties[2].IsSetNullable = false;

            var info3 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::RalleTia.Core.Protocol.DeviceType>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::RalleTia.Core.Protocol.AcceptMessage),
                Converter = null,
                Getter = static obj => ((global::RalleTia.Core.Protocol.AcceptMessage)obj).DeviceType,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "DeviceType",
                JsonPropertyName = "deviceType",
                AttributeProviderFactory = static () => typeof(global::RalleTia.Core.Protocol.AcceptMessage).GetProperty("DeviceType", InstanceMemberBindingFlags, binder: null, typeof(global::RalleTia.Core.Protocol.DeviceType), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };

            properties[3] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::RalleTia.Core.Protocol.DeviceType>(options, info3);
            properties[3].IsRequired = true;

            var info4 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::RalleTia.Core.Protocol.AcceptMessage),
                Converter = null,
                Getter = static obj => ((global::RalleTia.Core.Protocol.AcceptMessage)obj).Fingerprint,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Fingerprint",
                JsonPropertyName = "fingerprint",
                AttributeProviderFactory = static () => typeof(global::RalleTia.Core.Protocol.AcceptMessage).GetProperty("Fingerprint", InstanceMemberBindingFlags, binder: null, typeof(string), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };

            properties[4] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info4);
            properties[4].IsRequired = true;
            properties[4].IsGetNullable = false;
            properties[4].IsSetNullable = false;

            var info5 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::RalleTia.Core.Protocol.AcceptMessage),
                Converter = null,
                Getter = static obj => ((global::RalleTia.Core.Protocol.AcceptMessage)obj).Trusted,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Trusted",
                JsonPropertyName = "trusted",
                AttributeProviderFactory = static () => typeof(global::RalleTia.Core.Protocol.AcceptMessage).GetProperty("Trusted", InstanceMemberBindingFlags, binder: null, typeof(bool), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };

            properties[5] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info5);
            properties[5].IsRequired = true;

            var info6 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Nullable<global::RalleTia.Core.Protocol.DeviceForm>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::RalleTia.Core.Protocol.AcceptMessage),
                Converter = null,
                Getter = static obj => ((global::RalleTia.Core.Protocol.AcceptMessage)obj).Form,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Form",
                JsonPropertyName = "form",
                AttributeProviderFactory = static () => typeof(global::RalleTia.Core.Protocol.AcceptMessage).GetProperty("Form", InstanceMemberBindingFlags, binder: null, typeof(global::System.Nullable<global::RalleTia.Core.Protocol.DeviceForm>), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };

            properties[6] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Nullable<global::RalleTia.Core.Protocol.DeviceForm>>(options, info6);

            var info7 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::RalleTia.Core.Protocol.AcceptMessage),
                Converter = null,
                Getter = static obj => ((global::RalleTia.Core.Protocol.AcceptMessage)obj).Features,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Features",
                JsonPropertyName = "features",
                AttributeProviderFactory = static () => typeof(global::RalleTia.Core.Protocol.AcceptMessage).GetProperty("Features", InstanceMemberBindingFlags, binder: null, typeof(string[]), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };

            properties[7] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string[]>(options, info7);

            var info8 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::RalleTia.Core.Protocol.ControlMessage),
                Converter = null,
                Getter = static obj => ((global::RalleTia.Core.Protocol.ControlMessage)obj).Type,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Type",
                JsonPropertyName = "type",
                AttributeProviderFactory = static () => typeof(global::RalleTia.Core.Protocol.ControlMessage).GetProperty("Type", InstanceMemberBindingFlags, binder: null, typeof(string), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };

            properties[8] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info8);
            properties[8].Order = -1;
            properties[8].IsGetNullable = false;

            return properties;
        }

        private void AcceptMessageSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::RalleTia.Core.Protocol.AcceptMessage value)
        {
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();

            {
                string valueOuter__Type = ((global::RalleTia.Core.Protocol.ControlMessage)value).Type;

                if (valueOuter__Type != null)
                {
                    writer.WriteString(PropName_type, valueOuter__Type);
                }
            }

            {
                global::System.Nullable<int> valueOuter_V = ((global::RalleTia.Core.Protocol.AcceptMessage)value).V;

                if (valueOuter_V.HasValue)
                {
                    writer.WritePropertyName(PropName_v);
                    global::System.Text.Json.JsonSerializer.Serialize(writer, valueOuter_V, NullableInt32);
                }
            }

            {
                string valueOuter_DeviceId = ((global::RalleTia.Core.Protocol.AcceptMessage)value).DeviceId;

                if (valueOuter_DeviceId != null)
                {
                    writer.WriteString(PropName_deviceId, valueOuter_DeviceId);
                }
            }

            {
                string valueOuter_DeviceName = ((global::RalleTia.Core.Protocol.AcceptMessage)value).DeviceName;

                if (valueOuter_DeviceName != null)
                {
                    writer.WriteString(PropName_deviceName, valueOuter_DeviceName);
                }
            }

            {
                global::RalleTia.Core.Protocol.DeviceType valueOuter_DeviceType = ((global::RalleTia.Core.Protocol.AcceptMessage)value).DeviceType;

                writer.WritePropertyName(PropName_deviceType);
                global::System.Text.Json.JsonSerializer.Serialize(writer, valueOuter_DeviceType, this.DeviceType);
            }

            {
                string valueOuter_Fingerprint = ((global::RalleTia.Core.Protocol.AcceptMessage)value).Fingerprint;

                if (valueOuter_Fingerprint != null)
                {
                    writer.WriteString(PropName_fingerprint, valueOuter_Fingerprint);
                }
            }

            {
                bool valueOuter_Trusted = ((global::RalleTia.Core.Protocol.AcceptMessage)value).Trusted;
                writer.WriteBoolean(PropName_trusted, valueOuter_Trusted);
            }

            {
                global::System.Nullable<global::RalleTia.Core.Protocol.DeviceForm> valueOuter_Form = ((global::RalleTia.Core.Protocol.AcceptMessage)value).Form;

                if (valueOuter_Form.HasValue)
                {
                    writer.WritePropertyName(PropName_form);
                    global::System.Text.Json.JsonSerializer.Serialize(writer, valueOuter_Form, NullableDeviceForm);
                }
            }

            {
                string[] valueOuter_Features = ((global::RalleTia.Core.Protocol.AcceptMessage)value).Features;

                if (valueOuter_Features != null)
                {
                    writer.WritePropertyName(PropName_features);
                    StringArraySerializeHandler(writer, valueOuter_Features);
                }
            }

            writer.WriteEndObject();
        }

        private static global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[] AcceptMessageCtorParamInit() => new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[]
        {
            new()
            {
                Name = "V",
                ParameterType = typeof(int?),
                Position = 0,
                IsNullable = true,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "DeviceId",
                ParameterType = typeof(string),
                Position = 1,
                IsNullable = false,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "DeviceName",
                ParameterType = typeof(string),
                Position = 2,
                IsNullable = false,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "DeviceType",
                ParameterType = typeof(global::RalleTia.Core.Protocol.DeviceType),
                Position = 3,
                IsNullable = false,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "Fingerprint",
                ParameterType = typeof(string),
                Position = 4,
                IsNullable = false,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "Trusted",
                ParameterType = typeof(bool),
                Position = 5,
                IsNullable = false,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "Form",
                ParameterType = typeof(global::RalleTia.Core.Protocol.DeviceForm?),
                Position = 6,
                IsNullable = true,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "Features",
                ParameterType = typeof(string[]),
                Position = 7,
                IsNullable = true,
                IsMemberInitializer = true,
            },
        };

        /// <summary>Defines the source generated JSON serialization contract metadata for the enum <see cref="global::RalleTia.Core.Protocol.AlternateRole"/></summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.AlternateRole> AlternateRole => _AlternateRole ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.AlternateRole>)Options.GetTypeInfo(typeof(global::RalleTia.Core.Protocol.AlternateRole));

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.AlternateRole> Create_AlternateRole(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::RalleTia.Core.Protocol.AlternateRole>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.AlternateRole> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.JsonConverter converter = ExpandConverter(typeof(global::RalleTia.Core.Protocol.AlternateRole), new LenientEnumConverter<global::RalleTia.Core.Protocol.AlternateRole>(), options, true);
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateValueInfo<global::RalleTia.Core.Protocol.AlternateRole>(options, converter);
            }

            jsonTypeInfo.OriginatingResolver = this;

            return jsonTypeInfo;
        }

        /// <summary>Defines the source generated JSON serialization contract metadata for type <see cref="global::RalleTia.Core.Protocol.AnnounceMessage"/></summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.AnnounceMessage> AnnounceMessage => _AnnounceMessage ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.AnnounceMessage>)Options.GetTypeInfo(typeof(global::RalleTia.Core.Protocol.AnnounceMessage));

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.AnnounceMessage> Create_AnnounceMessage(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::RalleTia.Core.Protocol.AnnounceMessage>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::RalleTia.Core.Protocol.AnnounceMessage> jsonTypeInfo))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::RalleTia.Core.Protocol.AnnounceMessage>
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new global::RalleTia.Core.Protocol.AnnounceMessage()
                    {
                        V = (int)args[0],
                        DeviceId = (string)args[1],
                        DeviceName = (string)args[2],
                        DeviceType = (global::RalleTia.Core.Protocol.DeviceType)args[3],
                        Os = (string)args[4],
                        Fingerprint = (string)args[5],
                        Form = (global::System.Nullable<global::RalleTia.Core.Protocol.DeviceForm>)args[6],
                        Alg = (string)args[7],
                        PublicKey = (string)args[8],
                        Nonce = (string)args[9],
                    },
                    PropertyMetadataInitializer = _ => AnnounceMessagePropInit(options),
                    ConstructorParameterMetadataInitializer = AnnounceMessageCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(global::RalleTia.Core.Protocol.AnnounceMessage).GetConstructor(InstanceMemberBindingFlags, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = AnnounceMessageSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::RalleTia.Core.Protocol.AnnounceMessage>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;

            return jsonTypeInfo;
        }
    }
}
