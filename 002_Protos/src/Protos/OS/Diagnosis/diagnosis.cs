/*
 * Protocol Buffers message classes for alarm configuration, plus the reflection holder that builds
 * their shared file descriptor. The static DiagnosisReflection constructor decodes the embedded
 * descriptor bytes once, links them to the action, errors and Timestamp descriptors, and maps each
 * message and enum to its CLR type. AlarmConfig and AlarmConfigRequest each read their Descriptor
 * by index from that shared descriptor. Serialization always goes through the buffer path: WriteTo
 * and MergeFrom(CodedInputStream) hand off to InternalWriteTo and InternalMergeFrom, which switch
 * on raw wire tags. Fields that hold their proto3 default are never written, and unrecognized tags
 * are kept in _unknownFields so they survive a parse-and-write round trip.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protos.OS.Diagnosis {

  /// <summary>Holder for reflection information generated from Protos/ADI/diagnosis/diagnosis.proto</summary>
  public static partial class DiagnosisReflection {

    #region Descriptor
    /// <summary>File descriptor for Protos/ADI/diagnosis/diagnosis.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned once by the static constructor; the C# runtime runs that constructor before the
    /// first access to Descriptor, so the getter never sees it unset.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    static DiagnosisReflection() {
      // The serialized descriptor is kept as base64 text split over several literals and decoded
      // to raw bytes here; its content must agree with the field numbers and tags hard-coded in
      // the message classes below.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CiRQcm90b3MvQURJL2RpYWdub3Npcy9kaWFnbm9zaXMucHJvdG8SCWRpYWdu",
            "b3NpcxodUHJvdG9zL0FESS9lbnVtcy9hY3Rpb24ucHJvdG8aHVByb3Rvcy9B",
            "REkvZW51bXMvZXJyb3JzLnByb3RvGh9nb29nbGUvcHJvdG9idWYvdGltZXN0",
            "YW1wLnByb3RvIsgBCgtBbGFybUNvbmZpZxIoCgphbGFybV9jb2RlGAEgASgO",
            "MhQuZGlhZ25vc2lzLkFsYXJtQ29kZRIXCg9hbGFybV90aHJlc2hvbGQYAiAB",
            "KAESFAoMZGV0ZWN0X2N5Y2xlGAMgASgNEhgKEGNvbnRpbnVvdXNfdGltZXMY",
            "BCABKA0SMAoMdXBkYXRlZF90aW1lGAUgASgLMhouZ29vZ2xlLnByb3RvYnVm",
            "LlRpbWVzdGFtcBIUCgxlbmFibGVfc3RhdGUYBiABKAgiZgoSQWxhcm1Db25m",
            "aWdSZXF1ZXN0EigKBmFjdGlvbhgBIAEoDjIYLmVudW1zLmFjdGlvbi5BY3Rp",
            "b25UeXBlEiYKBmNvbmZpZxgCIAMoCzIWLmRpYWdub3Npcy5BbGFybUNvbmZp",
            "ZyJtChNBbGFybUNvbmZpZ1Jlc3BvbnNlEiwKDGFsYXJtX2NvbmZpZxgBIAMo",
            "CzIWLmRpYWdub3Npcy5BbGFybUNvbmZpZxIoCgplcnJvcl9jb2RlGAIgASgO",
            "MhQuZW51bXMuZXJyb3JzLkVycm9ycyKmAgoJQWxhcm1JbmZvEigKCmFsYXJt",
            "X2NvZGUYASABKA4yFC5kaWFnbm9zaXMuQWxhcm1Db2RlEhYKDmFsYXJtX3Bv",
            "c2l0aW9uGAIgASgJEiYKBnN0YXR1cxgDIAEoDjIWLmRpYWdub3Npcy5BbGFy",
            "bVN0YXR1cxIiCgR0eXBlGAQgASgOMhQuZGlhZ25vc2lzLkFsYXJtVHlwZRIu",
            "CgphbGFybV90aW1lGAUgASgLMhouZ29vZ2xlLnByb3RvYnVmLlRpbWVzdGFt",
            "cBISCgphbGFybV9kYXRhGAYgASgBEhQKDGRldGVjdF9jeWNsZRgHIAEoDRIY",
            "ChBjb250aW51b3VzX3RpbWVzGAggASgNEhcKD2FsYXJtX3RocmVzaG9sZBgJ",
            "IAEoASI9ChFBbGFybUluZm9SZXBvcnRlZBIoCgphbGFybV9pbmZvGAEgAygL",
            "MhQuZGlhZ25vc2lzLkFsYXJtSW5mbypCCglBbGFybVR5cGUSHAoYQWxhcm1U",
            "eXBlVHlwZVVuc3BlY2lmaWVkEAASCgoGU3lzdGVtEAESCwoHUHJvY2VzcxAC",
            "KpcBCglBbGFybUNvZGUSGAoUQWxhcm1Db2RlVW5zcGVjaWZpZWQQABITCg5D",
            "cHVVc2FnZUV4Y2VlZBCRThIWChFNZW1vcnlVc2FnZUV4Y2VlZBCSThIUCg9E",
            "aXNrVXNhZ2VFeGNlZWQQk04SGQoUQmF0dGVyeVZvbHRhZ2VFeGNlZWQQlE4S",
            "EgoNQ3B1VGVtcEV4Y2VlZBCVTipVCgtBbGFybVN0YXR1cxIaChZBbGFybVN0",
            "YXR1c1Vuc3BlY2lmaWVkEAASFAoQQWxhcm1TdGF0dXNBbGFybRABEhQKEEFs",
            "YXJtU3RhdHVzQ2xlYXIQAkIWqgITUHJvdG9zLk9TLkRpYWdub3Npc2IGcHJv",
            "dG8z"));
      // The dependency array must hold the descriptors of the imported files so cross-file field
      // types can resolve. The nested GeneratedClrTypeInfo entries are positional: the three enum
      // types and each message type appear in declaration order, and each name array lists
      // property names in field order, which is how reflection ties descriptor fields to C#
      // properties.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { Enums.Action.ActionReflection.Descriptor, Enums.Errors.ErrorsReflection.Descriptor, global::Google.Protobuf.WellKnownTypes.TimestampReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Protos.OS.Diagnosis.AlarmType), typeof(global::Protos.OS.Diagnosis.AlarmCode), typeof(global::Protos.OS.Diagnosis.AlarmStatus), }, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.Diagnosis.AlarmConfig), global::Protos.OS.Diagnosis.AlarmConfig.Parser, new[]{ "AlarmCode", "AlarmThreshold", "DetectCycle", "ContinuousTimes", "UpdatedTime", "EnableState" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.Diagnosis.AlarmConfigRequest), global::Protos.OS.Diagnosis.AlarmConfigRequest.Parser, new[]{ "Action", "Config" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.Diagnosis.AlarmConfigResponse), global::Protos.OS.Diagnosis.AlarmConfigResponse.Parser, new[]{ "AlarmConfig", "ErrorCode" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.Diagnosis.AlarmInfo), global::Protos.OS.Diagnosis.AlarmInfo.Parser, new[]{ "AlarmCode", "AlarmPosition", "Status", "Type", "AlarmTime", "AlarmData", "DetectCycle", "ContinuousTimes", "AlarmThreshold" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.Diagnosis.AlarmInfoReported), global::Protos.OS.Diagnosis.AlarmInfoReported.Parser, new[]{ "AlarmInfo" }, null, null, null, null)
          }));
    }
    #endregion

  }

  #region Messages
  /// <summary>
  /// 告警配置结构
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed partial class AlarmConfig : pb::IMessage<AlarmConfig>
      , pb::IBufferMessage
  {
    /// <summary>
    /// One shared parser per message type; its factory makes a fresh empty AlarmConfig for each
    /// parse, so parsed instances never share state.
    /// </summary>
    private static readonly pb::MessageParser<AlarmConfig> _parser = new pb::MessageParser<AlarmConfig>(() => new AlarmConfig());
    /// <summary>
    /// Stays null until a tag that has no case in InternalMergeFrom is read; it is then copied,
    /// merged, hashed, compared and re-serialized with the known fields.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<AlarmConfig> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 must match AlarmConfig's position among the message types in the shared file
      // descriptor; a reorder there would hand back another message's descriptor.
      get { return global::Protos.OS.Diagnosis.DiagnosisReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Partial hook run by the parameterless constructor and, through this(), by the copy
    /// constructor too; it does nothing unless another part of the partial class implements it.
    /// </summary>
    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AlarmConfig() {
      OnConstruction();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AlarmConfig(AlarmConfig other) : this() {
      alarmCode_ = other.alarmCode_;
      alarmThreshold_ = other.alarmThreshold_;
      detectCycle_ = other.detectCycle_;
      continuousTimes_ = other.continuousTimes_;
      // Timestamp is a mutable message, so it is cloned rather than shared; otherwise editing the
      // copy's UpdatedTime would also change the source. Null stays null, meaning the field is
      // absent.
      updatedTime_ = other.updatedTime_ != null ? other.updatedTime_.Clone() : null;
      enableState_ = other.enableState_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AlarmConfig Clone() {
      return new AlarmConfig(this);
    }

    /// <summary>Field number for the "alarm_code" field.</summary>
    public const int AlarmCodeFieldNumber = 1;
    /// <summary>
    /// Starts at Unspecified, the proto3 zero value, which is also the value InternalWriteTo skips,
    /// so an unset code is never put on the wire.
    /// </summary>
    private global::Protos.OS.Diagnosis.AlarmCode alarmCode_ = global::Protos.OS.Diagnosis.AlarmCode.Unspecified;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Protos.OS.Diagnosis.AlarmCode AlarmCode {
      get { return alarmCode_; }
      set {
        alarmCode_ = value;
      }
    }

    /// <summary>Field number for the "alarm_threshold" field.</summary>
    public const int AlarmThresholdFieldNumber = 2;
    private double alarmThreshold_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public double AlarmThreshold {
      get { return alarmThreshold_; }
      set {
        alarmThreshold_ = value;
      }
    }

    /// <summary>Field number for the "detect_cycle" field.</summary>
    public const int DetectCycleFieldNumber = 3;
    private uint detectCycle_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public uint DetectCycle {
      get { return detectCycle_; }
      set {
        detectCycle_ = value;
      }
    }

    /// <summary>Field number for the "continuous_times" field.</summary>
    public const int ContinuousTimesFieldNumber = 4;
    private uint continuousTimes_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public uint ContinuousTimes {
      get { return continuousTimes_; }
      set {
        continuousTimes_ = value;
      }
    }

    /// <summary>Field number for the "updated_time" field.</summary>
    public const int UpdatedTimeFieldNumber = 5;
    /// <summary>
    /// Null means the field is absent; Equals, GetHashCode, CalculateSize and InternalWriteTo all
    /// treat null as not present, and the setter accepts null.
    /// </summary>
    private global::Google.Protobuf.WellKnownTypes.Timestamp updatedTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Google.Protobuf.WellKnownTypes.Timestamp UpdatedTime {
      get { return updatedTime_; }
      set {
        updatedTime_ = value;
      }
    }

    /// <summary>Field number for the "enable_state" field.</summary>
    public const int EnableStateFieldNumber = 6;
    private bool enableState_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool EnableState {
      get { return enableState_; }
      set {
        enableState_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as AlarmConfig);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(AlarmConfig other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (AlarmCode != other.AlarmCode) return false;
      // Compares the raw bit patterns of the doubles, so two NaN values with the same bits count
      // as equal, which plain == would reject.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(AlarmThreshold, other.AlarmThreshold)) return false;
      if (DetectCycle != other.DetectCycle) return false;
      if (ContinuousTimes != other.ContinuousTimes) return false;
      // object.Equals first handles the case where either timestamp is null, then defers to
      // Timestamp's own field-by-field Equals.
      if (!object.Equals(UpdatedTime, other.UpdatedTime)) return false;
      if (EnableState != other.EnableState) return false;
      // Unknown fields take part in equality, so two messages with the same known fields but
      // different preserved unknown data are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Starts from 1 and XORs in only fields that differ from their default. For example, with
      // only DetectCycle set to 5 the result is 1 ^ 5 = 4, because a uint hashes to its own value.
      int hash = 1;
      if (AlarmCode != global::Protos.OS.Diagnosis.AlarmCode.Unspecified) hash ^= AlarmCode.GetHashCode();
      if (AlarmThreshold != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(AlarmThreshold);
      if (DetectCycle != 0) hash ^= DetectCycle.GetHashCode();
      if (ContinuousTimes != 0) hash ^= ContinuousTimes.GetHashCode();
      if (updatedTime_ != null) hash ^= UpdatedTime.GetHashCode();
      if (EnableState != false) hash ^= EnableState.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Produces JSON-like text for debugging, which is also what DebuggerDisplay shows; it is not
      // meant as a stable wire format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Delegates to InternalWriteTo through the IBufferMessage path, so all writing logic lives
      // in that one method.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Proto3 rule: a field equal to its default value is left off the wire entirely, and a
      // reader restores the default when the tag is missing.
      if (AlarmCode != global::Protos.OS.Diagnosis.AlarmCode.Unspecified) {
        // A tag is field number shifted left by three, OR'd with the wire type: field 1 with
        // varint type 0 gives 8.
        output.WriteRawTag(8);
        output.WriteEnum((int) AlarmCode);
      }
      if (AlarmThreshold != 0D) {
        // Field 2 with wire type 1 (fixed 64-bit) gives 2 << 3 | 1 = 17; a double always takes 8
        // bytes.
        output.WriteRawTag(17);
        output.WriteDouble(AlarmThreshold);
      }
      if (DetectCycle != 0) {
        output.WriteRawTag(24);
        output.WriteUInt32(DetectCycle);
      }
      if (ContinuousTimes != 0) {
        output.WriteRawTag(32);
        output.WriteUInt32(ContinuousTimes);
      }
      if (updatedTime_ != null) {
        // Field 5 with wire type 2 (length-delimited) gives 42; WriteMessage writes the
        // Timestamp's length before its bytes.
        output.WriteRawTag(42);
        output.WriteMessage(UpdatedTime);
      }
      if (EnableState != false) {
        // Field 6 as varint gives 48; only true is written, because false is the default.
        output.WriteRawTag(48);
        output.WriteBool(EnableState);
      }
      // Preserved unknown fields are appended after the known ones, in the order they were read.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // Must mirror InternalWriteTo exactly, skipping the same default-valued fields, because the
      // result is used to size buffers and length prefixes before writing.
      int size = 0;
      if (AlarmCode != global::Protos.OS.Diagnosis.AlarmCode.Unspecified) {
        // Every tag here is below 16, so it fits in one varint byte; that is the 1 added per
        // field.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) AlarmCode);
      }
      if (AlarmThreshold != 0D) {
        // One tag byte plus a fixed 8-byte double gives 9 bytes whenever the threshold is nonzero.
        size += 1 + 8;
      }
      if (DetectCycle != 0) {
        // Varint length grows with the value: DetectCycle 100 takes 1 byte, giving 2 in total,
        // while 300 takes 2 bytes, giving 3.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(DetectCycle);
      }
      if (ContinuousTimes != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(ContinuousTimes);
      }
      if (updatedTime_ != null) {
        // ComputeMessageSize counts both the length prefix and the Timestamp's own bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(UpdatedTime);
      }
      if (EnableState != false) {
        // One tag byte plus one varint byte for true gives 2.
        size += 1 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(AlarmConfig other) {
      // Merging from null is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite this message's fields, so a default in the source can
      // never clear a value already set here.
      if (other.AlarmCode != global::Protos.OS.Diagnosis.AlarmCode.Unspecified) {
        AlarmCode = other.AlarmCode;
      }
      if (other.AlarmThreshold != 0D) {
        AlarmThreshold = other.AlarmThreshold;
      }
      if (other.DetectCycle != 0) {
        DetectCycle = other.DetectCycle;
      }
      if (other.ContinuousTimes != 0) {
        ContinuousTimes = other.ContinuousTimes;
      }
      // The timestamp is merged field by field into the existing instance, created first if
      // absent, rather than replaced, so other references to the current UpdatedTime see the
      // merged values.
      if (other.updatedTime_ != null) {
        if (updatedTime_ == null) {
          UpdatedTime = new global::Google.Protobuf.WellKnownTypes.Timestamp();
        }
        UpdatedTime.MergeFrom(other.UpdatedTime);
      }
      if (other.EnableState != false) {
        EnableState = other.EnableState;
      }
      // Unknown fields from both sides are combined, and the result may stay null if neither side
      // has any.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Routes parsing to InternalMergeFrom; values read are merged into the current contents
      // rather than replacing the whole message.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the enclosing length-limited message,
      // which ends the loop. A field that repeats in the input simply overwrites the earlier
      // scalar value.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag without a case, including a known field number sent with an unexpected wire
            // type, is kept as an unknown field instead of being dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // The raw integer is cast without a range check, so values outside the declared
            // AlarmCode members are kept as they are.
            AlarmCode = (global::Protos.OS.Diagnosis.AlarmCode) input.ReadEnum();
            break;
          }
          case 17: {
            AlarmThreshold = input.ReadDouble();
            break;
          }
          case 24: {
            DetectCycle = input.ReadUInt32();
            break;
          }
          case 32: {
            ContinuousTimes = input.ReadUInt32();
            break;
          }
          case 42: {
            // Reusing an existing Timestamp makes several occurrences of field 5 merge into one
            // value, as the protobuf format requires for message fields.
            if (updatedTime_ == null) {
              UpdatedTime = new global::Google.Protobuf.WellKnownTypes.Timestamp();
            }
            input.ReadMessage(UpdatedTime);
            break;
          }
          case 48: {
            EnableState = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// 告警配置请求
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed partial class AlarmConfigRequest : pb::IMessage<AlarmConfigRequest>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared parser for requests; each parse starts from a new empty AlarmConfigRequest built by
    /// this factory.
    /// </summary>
    private static readonly pb::MessageParser<AlarmConfigRequest> _parser = new pb::MessageParser<AlarmConfigRequest>(() => new AlarmConfigRequest());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<AlarmConfigRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Index 1 ties this class to the second message type in the shared file descriptor.
      get { return global::Protos.OS.Diagnosis.DiagnosisReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AlarmConfigRequest() {
      OnConstruction();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AlarmConfigRequest(AlarmConfigRequest other) : this() {
      action_ = other.action_;
      // The list is cloned rather than shared, so adding to or removing from the copy's Config
      // leaves the source untouched.
      config_ = other.config_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AlarmConfigRequest Clone() {
      return new AlarmConfigRequest(this);
    }

    /// <summary>Field number for the "action" field.</summary>
    public const int ActionFieldNumber = 1;
    /// <summary>
    /// Defaults to Unspecified, which is skipped on write like any proto3 default.
    /// </summary>
    private Enums.Action.ActionType action_ = Enums.Action.ActionType.Unspecified;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Enums.Action.ActionType Action {
      get { return action_; }
      set {
        action_ = value;
      }
    }

    /// <summary>Field number for the "config" field.</summary>
    public const int ConfigFieldNumber = 2;
    /// <summary>
    /// Codec for the repeated entries: tag 18 is field 2 with wire type 2, and each element is
    /// parsed with AlarmConfig's own parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::Protos.OS.Diagnosis.AlarmConfig> _repeated_config_codec
        = pb::FieldCodec.ForMessage(18, global::Protos.OS.Diagnosis.AlarmConfig.Parser);
    /// <summary>
    /// Read-only field holding a list that is never null; callers change the contents through
    /// Config but cannot swap the list itself.
    /// </summary>
    private readonly pbc::RepeatedField<global::Protos.OS.Diagnosis.AlarmConfig> config_ = new pbc::RepeatedField<global::Protos.OS.Diagnosis.AlarmConfig>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::Protos.OS.Diagnosis.AlarmConfig> Config {
      get { return config_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as AlarmConfigRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(AlarmConfigRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Action != other.Action) return false;
      // RepeatedField equality compares count and each element in order using AlarmConfig.Equals,
      // so the same configs in a different order are not equal.
      if(!config_.Equals(other.config_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      if (Action != Enums.Action.ActionType.Unspecified) hash ^= Action.GetHashCode();
      // The list's hash is always mixed in, even when empty, unlike the scalar fields, which are
      // skipped at their default.
      hash ^= config_.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (Action != Enums.Action.ActionType.Unspecified) {
        output.WriteRawTag(8);
        output.WriteEnum((int) Action);
      }
      // Each element is written with its own tag 18 and length prefix; an empty list writes
      // nothing.
      config_.WriteTo(ref output, _repeated_config_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (Action != Enums.Action.ActionType.Unspecified) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Action);
      }
      // Adds a tag byte, a length prefix and the body size for every element, matching what
      // WriteTo emits.
      size += config_.CalculateSize(_repeated_config_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(AlarmConfigRequest other) {
      if (other == null) {
        return;
      }
      if (other.Action != Enums.Action.ActionType.Unspecified) {
        Action = other.Action;
      }
      // Repeated fields append on merge, so merging two requests that each hold two configs leaves
      // four, including any duplicates.
      config_.Add(other.config_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            Action = (Enums.Action.ActionType) input.ReadEnum();
            break;
          }
          case 18: {
            // Each occurrence of tag 18 adds one AlarmConfig, so entries split across the input
            // are gathered into one list in arrival order.
            config_.AddEntriesFrom(ref input, _repeated_config_codec);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
