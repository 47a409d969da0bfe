/*
 * Defines the desktop-control protocol's request and result messages and the class that ties them
 * to a protobuf file descriptor. AoiDesktopReflection's static constructor builds that descriptor
 * once from embedded serialized bytes and binds each listed CLR type and property name to it. Each
 * message's Descriptor then picks its own entry from the shared descriptor by index. DesktopInput
 * and DesktopOutput read bytes through InternalMergeFrom and write through InternalWriteTo, and
 * CalculateSize reports the same byte count the writer emits. Fields at their default value are
 * skipped on write and on merge, and unrecognised fields read from the wire are kept in
 * _unknownFields so they are written back out.
 */
using Google.Protobuf;
using Google.Protobuf.Reflection;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Protos.OS.Desktop;

/// <summary>
/// 桌面控制协议的描述信息
/// </summary>
public static class AoiDesktopReflection
{
    /// <summary>
    /// Assigned only in the static constructor, which the runtime runs before the first access to
    /// Descriptor, so readers never see it unset.
    /// </summary>
    private static FileDescriptor descriptor;

    public static FileDescriptor Descriptor
    {
        get { return descriptor; }
    }

    /// <summary>
    /// The property-name arrays must name the CLR properties in the same order as the fields in the
    /// descriptor, or reflection-based access such as JSON formatting binds to the wrong members.
    /// </summary>
    static AoiDesktopReflection()
    {
        // The Base64 pieces are joined before decoding. A malformed piece makes
        // Convert.FromBase64String throw, which surfaces as a TypeInitializationException on first
        // use of Descriptor.
        byte[] descriptorData = Convert.FromBase64String(string.Concat(
            "ChxQcm90b3MvQU9JL2FvaV9kZXNrdG9wLnByb3RvEgdkZXNrdG9wIkUKDERl",
            "c2t0b3BJbnB1dBIPCgdFbmFibGVkGAEgASgIEiQKBlN0YXR1cxgCIAEoDjIU",
            "LmRlc2t0b3AuRGVza3RvcEN0cmwiNgoNRGVza3RvcE91dHB1dBIUCgxJc1N1",
            "Y2Nlc3NmdWwYASABKAgSDwoHTWVzc2FnZRgCIAEoCSJGCg1EZXNrdG9wU3Rh",
            "dHVzEg8KB0VuYWJsZWQYASABKAgSJAoGU3RhdHVzGAIgASgOMhQuZGVza3Rv",
            "cC5EZXNrdG9wQ3RybCJQChtEZXNrdG9wU3RhdHVzQ2hhbmdlZFB1Ymxpc2gS",
            "MQoGU3RhdHVzGAEgASgOMiEuZGVza3RvcC5EZXNrdG9wU3RhdHVzQ2hhbmdl",
            "ZFR5cGUqQQoLRGVza3RvcEN0cmwSDAoIVW5kZWZpbmUQABIJCgVTdGFydBAB",
            "EgsKB1Jlc3RhcnQQAhIMCghTaHV0ZG93bhADKkMKGERlc2t0b3BTdGF0dXND",
            "aGFuZ2VkVHlwZRIRCg1DaGFuZ2VkVG9TdG9wEAASFAoQQ2hhbmdlZFRvUnVu",
            "bmluZxABQhSqAhFQcm90b3MuT1MuRGVza3RvcGIGcHJvdG8z"));
        // The empty array means the descriptor depends on no other proto files. The outer entry
        // lists the file's two enums, passes no extensions, and nests one entry per message with
        // its parser and property names.
        descriptor = FileDescriptor.FromGeneratedCode(descriptorData,
            new FileDescriptor[] { },
            new GeneratedClrTypeInfo(new[] { typeof(DesktopCtrl), typeof(DesktopStatusChangedType) }, null, new GeneratedClrTypeInfo[]
            {
                new GeneratedClrTypeInfo(typeof(DesktopInput), DesktopInput.Parser, new[] { "Enabled", "Status" }, null, null, null, null),
                new GeneratedClrTypeInfo(typeof(DesktopOutput), DesktopOutput.Parser, new[] { "IsSuccessful", "Message" }, null, null, null, null),
                new GeneratedClrTypeInfo(typeof(DesktopStatus), DesktopStatus.Parser, new[] { "Enabled", "Status" }, null, null, null, null),
                new GeneratedClrTypeInfo(typeof(DesktopStatusChangedPublish), DesktopStatusChangedPublish.Parser, new[] { "Status" }, null, null, null, null)
            }));
    }
}

/// <summary>
/// 桌面控制请求
/// </summary>
[DebuggerDisplay("{ToString(),nq}")]
public sealed class DesktopInput : IMessage<DesktopInput>, IBufferMessage
{
    /// <summary>
    /// Shared parser whose factory creates a fresh empty DesktopInput for each parse, which
    /// InternalMergeFrom then fills.
    /// </summary>
    private static readonly MessageParser<DesktopInput> _parser =
        new MessageParser<DesktopInput>(() => new DesktopInput());

    /// <summary>
    /// Holds fields read from the wire whose tags this class does not recognise. It stays null
    /// until the first such field arrives, and it is written back after the known fields.
    /// </summary>
    private UnknownFieldSet _unknownFields;

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public static MessageParser<DesktopInput> Parser => _parser;

    /// <summary>
    /// Index 0 ties this class to the first message in the file descriptor; reordering the messages
    /// there would point this at another message's schema.
    /// </summary>
    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public static MessageDescriptor Descriptor => AoiDesktopReflection.Descriptor.MessageTypes[0];

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    MessageDescriptor IMessage.Descriptor => Descriptor;

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public DesktopInput()
    {
    }

    /// <summary>
    /// Both fields are value types, so plain assignment copies them. The unknown field set goes
    /// through UnknownFieldSet.Clone, which keeps null as null.
    /// </summary>
    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public DesktopInput(DesktopInput other) : this()
    {
        enabled_ = other.enabled_;
        status_ = other.status_;
        _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
    }

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public DesktopInput Clone()
    {
        return new DesktopInput(this);
    }

    /// <summary>Field number for the "Enabled" field.</summary>
    public const int EnabledFieldNumber = 1;
    private bool enabled_;

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public bool Enabled
    {
        get { return enabled_; }
        set { enabled_ = value; }
    }

    /// <summary>Field number for the "Status" field.</summary>
    public const int StatusFieldNumber = 2;
    /// <summary>
    /// Enum value 0 counts as unset: it is never written and never overrides a value during
    /// MergeFrom.
    /// </summary>
    private DesktopCtrl status_;

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public DesktopCtrl Status
    {
        get { return status_; }
        set { status_ = value; }
    }

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public override bool Equals(object other)
    {
        return Equals(other as DesktopInput);
    }

    /// <summary>
    /// Compares the fields first and then the unknown field sets. Two messages with equal Enabled
    /// and Status still differ if one carried extra unrecognised fields from the wire.
    /// </summary>
    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public bool Equals(DesktopInput other)
    {
        if (ReferenceEquals(other, null))
        {
            return false;
        }
        if (ReferenceEquals(other, this))
        {
            return true;
        }
        if (Enabled != other.Enabled) return false;
        if (Status != other.Status) return false;
        return Equals(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public override int GetHashCode()
    {
        // Starts at 1 and XORs in only non-default fields, so a fresh instance hashes to 1 and
        // messages equal under Equals get the same hash.
        int hash = 1;
        if (Enabled) hash ^= Enabled.GetHashCode();
        if (Status != default) hash ^= Status.GetHashCode();
        if (_unknownFields != null)
        {
            hash ^= _unknownFields.GetHashCode();
        }
        return hash;
    }

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public override string ToString()
    {
        // JSON diagnostic form; the DebuggerDisplay attribute makes this what the debugger shows
        // too.
        return JsonFormatter.ToDiagnosticString(this);
    }

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public void WriteTo(CodedOutputStream output)
    {
        // The library calls back into InternalWriteTo below to produce the bytes.
        output.WriteRawMessage(this);
    }

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    void IBufferMessage.InternalWriteTo(ref WriteContext output)
    {
        // Tag 8 is field 1 shifted left three bits with varint wire type 0: (1 << 3) | 0 = 8. A
        // false Enabled is omitted entirely, which a reader decodes as false anyway.
        if (Enabled)
        {
            output.WriteRawTag(8);
            output.WriteBool(Enabled);
        }
        if (Status != default)
        {
            // Tag 16 = (2 << 3) | 0, for field 2 encoded as a varint enum.
            output.WriteRawTag(16);
            output.WriteEnum((int)Status);
        }
        if (_unknownFields != null)
        {
            _unknownFields.WriteTo(ref output);
        }
    }

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public int CalculateSize()
    {
        // Must match byte for byte what InternalWriteTo emits, since the library relies on it to
        // size buffers and length prefixes.
        int size = 0;
        if (Enabled)
        {
            // One tag byte plus one byte for the boolean varint, which is 0 or 1.
            size += 1 + 1;
        }
        if (Status != default)
        {
            // Negative enum values encode as 10-byte varints, so the size is computed rather than
            // fixed.
            size += 1 + CodedOutputStream.ComputeEnumSize((int)Status);
        }
        if (_unknownFields != null)
        {
            size += _unknownFields.CalculateSize();
        }
        return size;
    }

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public void MergeFrom(DesktopInput other)
    {
        // A null source is ignored rather than throwing.
        if (other == null)
        {
            return;
        }
        // Only non-default values overwrite, so merging a source whose Enabled is false never
        // clears a true Enabled here. To reset a field, assign it directly.
        if (other.Enabled)
        {
            Enabled = other.Enabled;
        }
        if (other.Status != default)
        {
            Status = other.Status;
        }
        _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public void MergeFrom(CodedInputStream input)
    {
        input.ReadRawMessage(this);
    }

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    void IBufferMessage.InternalMergeFrom(ref ParseContext input)
    {
        uint tag;
        // ReadTag returns 0 at the end of the input, which ends the loop. Fields may arrive in any
        // order, and a repeated tag overwrites the earlier value.
        while ((tag = input.ReadTag()) != 0)
        {
            switch (tag)
            {
                default:
                    // Unrecognised tags are stored rather than rejected, so their bytes survive a
                    // read-write round trip.
                    _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                    break;
                case 8:
                    Enabled = input.ReadBool();
                    break;
                case 16:
                    // The cast does no range check, so a number DesktopCtrl does not define is
                    // kept as a bare value.
                    Status = (DesktopCtrl)input.ReadEnum();
                    break;
            }
        }
    }
}

/// <summary>
/// 桌面控制结果
/// </summary>
[DebuggerDisplay("{ToString(),nq}")]
public sealed class DesktopOutput : IMessage<DesktopOutput>, IBufferMessage
{
    /// <summary>
    /// Same pattern as DesktopInput: each parse starts from a fresh empty DesktopOutput.
    /// </summary>
    private static readonly MessageParser<DesktopOutput> _parser =
        new MessageParser<DesktopOutput>(() => new DesktopOutput());

    private UnknownFieldSet _unknownFields;

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public static MessageParser<DesktopOutput> Parser => _parser;

    /// <summary>
    /// Index 1 selects the second message in the shared descriptor.
    /// </summary>
    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public static MessageDescriptor Descriptor => AoiDesktopReflection.Descriptor.MessageTypes[1];

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    MessageDescriptor IMessage.Descriptor => Descriptor;

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public DesktopOutput()
    {
    }

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public DesktopOutput(DesktopOutput other) : this()
    {
        isSuccessful_ = other.isSuccessful_;
        // Strings are immutable, so sharing the reference is enough for a copy.
        message_ = other.message_;
        _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
    }

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public DesktopOutput Clone()
    {
        return new DesktopOutput(this);
    }

    /// <summary>Field number for the "IsSuccessful" field.</summary>
    public const int IsSuccessfulFieldNumber = 1;
    private bool isSuccessful_;

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public bool IsSuccessful
    {
        get { return isSuccessful_; }
        set { isSuccessful_ = value; }
    }

    /// <summary>Field number for the "Message" field.</summary>
    public const int MessageFieldNumber = 2;
    /// <summary>
    /// Starts as empty, and the setter refuses null, so Message is never null and the Length checks
    /// below cannot throw.
    /// </summary>
    private string message_ = "";

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public string Message
    {
        get { return message_; }
        // CheckNotNull throws ArgumentNullException on null; assign an empty string to clear the
        // message instead.
        set { message_ = ProtoPreconditions.CheckNotNull(value, "value"); }
    }

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public override bool Equals(object other)
    {
        return Equals(other as DesktopOutput);
    }

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public bool Equals(DesktopOutput other)
    {
        if (ReferenceEquals(other, null))
        {
            return false;
        }
        if (ReferenceEquals(other, this))
        {
            return true;
        }
        if (IsSuccessful != other.IsSuccessful) return false;
        // C# string inequality compares ordinally, character by character.
        if (Message != other.Message) return false;
        return Equals(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public override int GetHashCode()
    {
        int hash = 1;
        if (IsSuccessful) hash ^= IsSuccessful.GetHashCode();
        if (Message.Length != 0) hash ^= Message.GetHashCode();
        if (_unknownFields != null)
        {
            hash ^= _unknownFields.GetHashCode();
        }
        return hash;
    }

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public override string ToString()
    {
        return JsonFormatter.ToDiagnosticString(this);
    }

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public void WriteTo(CodedOutputStream output)
    {
        output.WriteRawMessage(this);
    }

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    void IBufferMessage.InternalWriteTo(ref WriteContext output)
    {
        if (IsSuccessful)
        {
            output.WriteRawTag(8);
            output.WriteBool(IsSuccessful);
        }
        // An empty message is treated as unset and is not written.
        if (Message.Length != 0)
        {
            // Tag 18 = (2 << 3) | 2: field 2 with the length-delimited wire type, followed by the
            // UTF-8 byte length and the bytes.
            output.WriteRawTag(18);
            output.WriteString(Message);
        }
        if (_unknownFields != null)
        {
            _unknownFields.WriteTo(ref output);
        }
    }

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public int CalculateSize()
    {
        int size = 0;
        if (IsSuccessful)
        {
            size += 1 + 1;
        }
        if (Message.Length != 0)
        {
            // ComputeStringSize covers the length prefix plus the UTF-8 bytes. For example, "ok"
            // gives 1 + 2 = 3, so the field costs 4 bytes with its tag.
            size += 1 + CodedOutputStream.ComputeStringSize(Message);
        }
        if (_unknownFields != null)
        {
            size += _unknownFields.CalculateSize();
        }
        return size;
    }

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public void MergeFrom(DesktopOutput other)
    {
        if (other == null)
        {
            return;
        }
        if (other.IsSuccessful)
        {
            IsSuccessful = other.IsSuccessful;
        }
        // As with IsSuccessful, an empty source Message leaves this one unchanged.
        if (other.Message.Length != 0)
        {
            Message = other.Message;
        }
        _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public void MergeFrom(CodedInputStream input)
    {
        input.ReadRawMessage(this);
    }

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    void IBufferMessage.InternalMergeFrom(ref ParseContext input)
    {
        uint tag;
        // Same loop as in DesktopInput: reading stops when ReadTag returns 0, and a repeated field
        // overwrites the earlier value.
        while ((tag = input.ReadTag()) != 0)
        {
            switch (tag)
            {
                default:
                    _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                    break;
                case 8:
                    IsSuccessful = input.ReadBool();
                    break;
                case 18:
                    Message = input.ReadString();
                    break;
            }
        }
    }
}
