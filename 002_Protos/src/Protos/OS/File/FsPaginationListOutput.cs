/*
 * Carries a total count, a list of FileEntry records and an error code, serialised in protobuf
 * wire format, with its schema taken from entry 7 of AoiMetaosfsReflection's shared descriptor.
 * Reading goes through InternalMergeFrom, which appends each FileEntry record as it arrives.
 * Writing goes through InternalWriteTo, and CalculateSize reports the same byte count. Scalar
 * fields at their default are skipped on write and on merge, while entries are always appended and
 * never replaced.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Protos.OS.File;

/// <summary>
/// 分页列出文件的结果
/// </summary>
[DebuggerDisplay("{ToString(),nq}")]
public sealed class FsPaginationListOutput : IMessage<FsPaginationListOutput>, IBufferMessage
{
    /// <summary>
    /// Each parse starts from a fresh empty instance filled by InternalMergeFrom.
    /// </summary>
    private static readonly MessageParser<FsPaginationListOutput> _parser =
        new MessageParser<FsPaginationListOutput>(() => new FsPaginationListOutput());

    /// <summary>
    /// Unrecognised wire fields, null until one is read, written back after the known fields.
    /// </summary>
    private UnknownFieldSet _unknownFields;

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public static MessageParser<FsPaginationListOutput> Parser => _parser;

    /// <summary>
    /// Index 7 selects this message within that descriptor, so the message order there must stay in
    /// step with this number.
    /// </summary>
    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public static MessageDescriptor Descriptor => AoiMetaosfsReflection.Descriptor.MessageTypes[7];

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    MessageDescriptor IMessage.Descriptor => Descriptor;

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public FsPaginationListOutput()
    {
    }

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public FsPaginationListOutput(FsPaginationListOutput other) : this()
    {
        total_ = other.total_;
        // The list is cloned, so adding to or removing from the copy's list does not change the
        // source list.
        entries_ = other.entries_.Clone();
        aoiErrorCode_ = other.aoiErrorCode_;
        _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
    }

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public FsPaginationListOutput Clone()
    {
        return new FsPaginationListOutput(this);
    }

    /// <summary>Field number for the "Total" field.</summary>
    public const int TotalFieldNumber = 1;
    /// <summary>
    /// Zero counts as unset and is not written.
    /// </summary>
    private long total_;

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public long Total
    {
        get { return total_; }
        set { total_ = value; }
    }

    /// <summary>Field number for the "Entries" field.</summary>
    public const int EntriesFieldNumber = 2;
    /// <summary>
    /// Tag 18 = (2 &lt;&lt; 3) | 2: each FileEntry is written as its own length-delimited record,
    /// with one tag per entry.
    /// </summary>
    private static readonly FieldCodec<FileEntry> _repeated_entries_codec =
        FieldCodec.ForMessage(18, FileEntry.Parser);
    /// <summary>
    /// Readonly with no property setter; callers change the contents through Entries rather than
    /// replacing the list.
    /// </summary>
    private readonly RepeatedField<FileEntry> entries_ = new RepeatedField<FileEntry>();

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public RepeatedField<FileEntry> Entries
    {
        get { return entries_; }
    }

    /// <summary>Field number for the "AoiErrorCode" field.</summary>
    public const int AoiErrorCodeFieldNumber = 3;
    /// <summary>
    /// Enum value 0 is treated as unset, so it is neither written nor copied by MergeFrom.
    /// </summary>
    private global::Protos.AoiCommon.AoiErrorCode aoiErrorCode_;

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public global::Protos.AoiCommon.AoiErrorCode AoiErrorCode
    {
        get { return aoiErrorCode_; }
        set { aoiErrorCode_ = value; }
    }

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public override bool Equals(object other)
    {
        return Equals(other as FsPaginationListOutput);
    }

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public bool Equals(FsPaginationListOutput other)
    {
        if (ReferenceEquals(other, null))
        {
            return false;
        }
        if (ReferenceEquals(other, this))
        {
            return true;
        }
        if (Total != other.Total) return false;
        // Lists compare element by element, in order.
        if (!entries_.Equals(other.entries_)) return false;
        if (AoiErrorCode != other.AoiErrorCode) return false;
        return Equals(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public override int GetHashCode()
    {
        int hash = 1;
        // A fresh instance hashes as 1 XORed with the empty list's hash, since Total 0 and error
        // code 0 add nothing.
        if (Total != 0L) hash ^= Total.GetHashCode();
        hash ^= entries_.GetHashCode();
        if (AoiErrorCode != default) hash ^= AoiErrorCode.GetHashCode();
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
        // Fields go out in field-number order: Total, then each entry, then the error code.
        if (Total != 0L)
        {
            output.WriteRawTag(8);
            output.WriteInt64(Total);
        }
        // An empty list writes nothing.
        entries_.WriteTo(ref output, _repeated_entries_codec);
        if (AoiErrorCode != default)
        {
            output.WriteRawTag(24);
            output.WriteEnum((int)AoiErrorCode);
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
        if (Total != 0L)
        {
            // For example, Total = 300 encodes as a 2-byte varint, so the field adds 1 + 2 = 3
            // bytes; a negative Total takes 10 varint bytes.
            size += 1 + CodedOutputStream.ComputeInt64Size(Total);
        }
        size += entries_.CalculateSize(_repeated_entries_codec);
        if (AoiErrorCode != default)
        {
            size += 1 + CodedOutputStream.ComputeEnumSize((int)AoiErrorCode);
        }
        if (_unknownFields != null)
        {
            size += _unknownFields.CalculateSize();
        }
        return size;
    }

    [DebuggerNonUserCode, GeneratedCode("protoc", null)]
    public void MergeFrom(FsPaginationListOutput other)
    {
        if (other == null)
        {
            return;
        }
        if (other.Total != 0L)
        {
            Total = other.Total;
        }
        // Appends instead of replacing, so merging the same source twice duplicates every entry.
        entries_.Add(other.entries_);
        if (other.AoiErrorCode != default)
        {
            AoiErrorCode = other.AoiErrorCode;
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
        while ((tag = input.ReadTag()) != 0)
        {
            switch (tag)
            {
                default:
                    _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                    break;
                case 8:
                    Total = input.ReadInt64();
                    break;
                case 18:
                    // Each tag-18 record adds one FileEntry, so entries accumulate in the order
                    // they appear on the wire.
                    entries_.AddEntriesFrom(ref input, _repeated_entries_codec);
                    break;
                case 24:
                    // The cast does no range check, so a number AoiErrorCode does not define is
                    // kept as a bare value.
                    AoiErrorCode = (global::Protos.AoiCommon.AoiErrorCode)input.ReadEnum();
                    break;
            }
        }
    }
}
