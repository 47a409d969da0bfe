#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protos.OS.FileTransfer {

/// <summary>
/// Static, so it is never instantiated; its only state is the descriptor built by the type
/// initializer.
/// </summary>
public static class AoiFiletransferReflection {

  #region Descriptor
  /// <summary>
  /// Reading this property triggers the static constructor on first access, so callers never see an
  /// unbuilt descriptor, and every caller gets the same shared instance.
  /// </summary>
  public static pbr::FileDescriptor Descriptor {
    get { return descriptor; }
  }
  /// <summary>
  /// Assigned only inside the static constructor and never replaced afterwards.
  /// </summary>
  private static pbr::FileDescriptor descriptor;

  /// <summary>
  /// The runtime runs a static constructor at most once, even with concurrent first access. If it
  /// throws, every later use of this class fails with a TypeInitializationException instead of
  /// retrying.
  /// </summary>
  static AoiFiletransferReflection() {
    // The concatenated text is a base64 form of the serialized descriptor. Decoding it yields the
    // raw bytes, and malformed base64 would throw a FormatException here.
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "CiFQcm90b3MvQU9JL2FvaV9maWxldHJhbnNmZXIucHJvdG8SDGZpbGV0cmFu",
          "c2ZlchodUHJvdG9zL0FPSS9hb2lfbWV0YW9zZnMucHJvdG8aG1Byb3Rvcy9B",
          "T0kvYW9pX2NvbW1vbi5wcm90bxofZ29vZ2xlL3Byb3RvYnVmL3RpbWVzdGFt",
          "cC5wcm90byInChNGaWxlVHJhbnNmZXJSZXF1ZXN0EhAKCEZpbGVwYXRoGAEg",
          "ASgJImkKCUZpbGVDaHVuaxIQCghmaWxlbmFtZRgBIAEoCRIQCghjaHVua19p",
          "ZBgCIAEoBRIMCgRkYXRhGAMgASgMEhQKDHRvdGFsX2NodW5rcxgEIAEoBRIU",
          "CgxtZDVfY2hlY2tzdW0YBSABKAkicAoURmlsZVRyYW5zZmVyUmVzcG9uc2US",
          "MAoGc3RhdHVzGAEgASgOMiAuZmlsZXRyYW5zZmVyLkZpbGV0cmFuc2ZlclN0",
          "YXR1cxImCgVjaHVuaxgCIAEoCzIXLmZpbGV0cmFuc2Zlci5GaWxlQ2h1bmsi",
          "QQoVUmV0cmFuc21pc3Npb25SZXF1ZXN0EhAKCGZpbGVuYW1lGAEgASgJEhYK",
          "Dm1pc3NpbmdfY2h1bmtzGAIgAygFIloKEUZpbGVVcGxvYWRSZXF1ZXN0EhAK",
          "CEZpbGVQYXRoGAEgASgJEhAKCEZpbGVOYW1lGAIgASgJEgwKBERhdGEYAyAB",
          "KAwSEwoLTWQ1Q2hlY2tzdW0YBCABKAkiOwoSRmlsZVVwbG9hZFJlc3BvbnNl",
          "Eg8KB1N1Y2Nlc3MYASABKAgSFAoMRXJyb3JNZXNzYWdlGAIgASgJIosBCgdG",
          "c0NodW5rEhAKCGZpbGVuYW1lGAEgASgJEhAKCGNodW5rX2lkGAIgASgFEgwK",
          "BGRhdGEYAyABKAwSFAoMdG90YWxfY2h1bmtzGAQgASgFEhQKDG1kNV9jaGVj",
          "a3N1bRgFIAEoCRIOCgZvZmZzZXQYBiABKAQSEgoKY2h1bmtfc2l6ZRgHIAEo",
          "DSJ9CgtGc1VwbG9hZFJlcRImCgdmc0NodW5rGAEgASgLMhUuZmlsZXRyYW5z",
          "ZmVyLkZzQ2h1bmsSEAoIZmlsZVBhdGgYAiABKAkSEAoIdXNlck5hbWUYAyAB",
          "KAkSDAoEc2l6ZRgEIAEoBBIUCgxtZDVfY2hlY2tzdW0YBSABKAkiPQoLRnNV",
          "cGxvYWRSc3ASLgoMYW9pRXJyb3JDb2RlGAEgASgOMhguYW9pX2NvbW1vbi5B",
          "b2lFcnJvckNvZGUiJQoRRnNVcGxvYWRTdGF0dXNSZXESEAoIZmlsZVBhdGgY",
          "ASABKAkizgEKEUZzVXBsb2FkU3RhdHVzUnNwEiYKB2ZzQ2h1bmsYASADKAsy",
          "FS5maWxldHJhbnNmZXIuRnNDaHVuaxIuCgxhb2lFcnJvckNvZGUYAiADKA4y",
          "GC5hb2lfY29tbW9uLkFvaUVycm9yQ29kZRIxCg9hbGxBb2lFcnJvckNvZGUY",
          "AyABKA4yGC5hb2lfY29tbW9uLkFvaUVycm9yQ29kZRIuCgpsYXN0QWNjZXNz",
          "GAQgASgLMhouZ29vZ2xlLnByb3RvYnVmLlRpbWVzdGFtcCIzCg1Gc0Rvd25s",
          "b2FkUmVxEhAKCGZpbGVQYXRoGAEgASgJEhAKCGNodW5rX2lkGAIgASgFIpwB",
          "Cg1Gc0Rvd25sb2FkUnNwEiYKB2ZzQ2h1bmsYASABKAsyFS5maWxldHJhbnNm",
          "ZXIuRnNDaHVuaxIPCgdkaXJQYXRoGAIgASgJEgwKBHNpemUYBCABKAQSFAoM",
          "bWQ1X2NoZWNrc3VtGAUgASgJEi4KDGFvaUVycm9yQ29kZRgGIAEoDjIYLmFv",
          "aV9jb21tb24uQW9pRXJyb3JDb2RlIiQKEEZzRXh0cmFjdERvd25SZXESEAoI",
          "ZmlsZVBhdGgYASABKAkqLQoSRmlsZXRyYW5zZmVyU3RhdHVzEgsKB1NVQ0NF",
          "U1MQABIKCgZGQUlMRUQQAUIZqgIWUHJvdG9zLk9TLkZpbGVUcmFuc2ZlcmIG",
          "cHJvdG8z"));
    // The dependency array supplies the already-built descriptors this one refers to; reading each
    // Descriptor property initializes that reflection class first. The outer GeneratedClrTypeInfo
    // registers the file's one top-level enum, FiletransferStatus, with no extensions (null). The
    // inner list maps each message to its CLR type, its static parser and its C# property names,
    // listed in the same order as the fields. For example, FsChunk lists seven names, Filename
    // through ChunkSize. The four trailing nulls on each entry mean that message has no oneofs,
    // nested enums, extensions or nested types. The list order has to match the order of the
    // messages inside the descriptor bytes, since the entries are paired by position.
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { global::Protos.OS.File.AoiMetaosfsReflection.Descriptor, global::Protos.AoiCommon.AoiCommonReflection.Descriptor, global::Google.Protobuf.WellKnownTypes.TimestampReflection.Descriptor, },
        new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Protos.OS.FileTransfer.FiletransferStatus), }, null, new pbr::GeneratedClrTypeInfo[] {
          new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.FileTransfer.FileTransferRequest), global::Protos.OS.FileTransfer.FileTransferRequest.Parser, new[]{ "Filepath" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.FileTransfer.FileChunk), global::Protos.OS.FileTransfer.FileChunk.Parser, new[]{ "Filename", "ChunkId", "Data", "TotalChunks", "Md5Checksum" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.FileTransfer.FileTransferResponse), global::Protos.OS.FileTransfer.FileTransferResponse.Parser, new[]{ "Status", "Chunk" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.FileTransfer.RetransmissionRequest), global::Protos.OS.FileTransfer.RetransmissionRequest.Parser, new[]{ "Filename", "MissingChunks" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.FileTransfer.FileUploadRequest), global::Protos.OS.FileTransfer.FileUploadRequest.Parser, new[]{ "FilePath", "FileName", "Data", "Md5Checksum" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.FileTransfer.FileUploadResponse), global::Protos.OS.FileTransfer.FileUploadResponse.Parser, new[]{ "Success", "ErrorMessage" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.FileTransfer.FsChunk), global::Protos.OS.FileTransfer.FsChunk.Parser, new[]{ "Filename", "ChunkId", "Data", "TotalChunks", "Md5Checksum", "Offset", "ChunkSize" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.FileTransfer.FsUploadReq), global::Protos.OS.FileTransfer.FsUploadReq.Parser, new[]{ "FsChunk", "FilePath", "UserName", "Size", "Md5Checksum" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.FileTransfer.FsUploadRsp), global::Protos.OS.FileTransfer.FsUploadRsp.Parser, new[]{ "AoiErrorCode" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.FileTransfer.FsUploadStatusReq), global::Protos.OS.FileTransfer.FsUploadStatusReq.Parser, new[]{ "FilePath" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.FileTransfer.FsUploadStatusRsp), global::Protos.OS.FileTransfer.FsUploadStatusRsp.Parser, new[]{ "FsChunk", "AoiErrorCode", "AllAoiErrorCode", "LastAccess" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.FileTransfer.FsDownloadReq), global::Protos.OS.FileTransfer.FsDownloadReq.Parser, new[]{ "FilePath", "ChunkId" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.FileTransfer.FsDownloadRsp), global::Protos.OS.FileTransfer.FsDownloadRsp.Parser, new[]{ "FsChunk", "DirPath", "Size", "Md5Checksum", "AoiErrorCode" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::Protos.OS.FileTransfer.FsExtractDownReq), global::Protos.OS.FileTransfer.FsExtractDownReq.Parser, new[]{ "FilePath" }, null, null, null, null)
        }));
  }
  #endregion
}

}

#endregion Designer generated code
