namespace Hypervisor.Core.Enums;

/// <summary>
/// None is 0 and RequestSuccess 1, so a default value does not mean success; members are numbered in
/// order, so inserting one shifts all later codes.
/// </summary>
public enum AoiErrorCode
{
    None = 0,
    RequestSuccess,
    Failed,
    NoPermission,
    FileNotFound,
    DirectoryNotFound,
    FileAlreadyExists,
    DirectoryAlreadyExists,
    InvalidFilePath,
    FileOperationFailed,
    OutOfMemory,
    DiskFull,
    FileReadFailed,
    FileWriteFailed,
    UnsupportedFileFormat,
    DirectoryReadFailed,
    Uploading,
    MissFileAllChunk,
    MissFilePartChunk,
    UploadReset,
    ParentDirectoryNotExists,
    MissParamSourcepath,
    ChmodFailed,
    MissParamFsopreq,
    ChownFailed,
    NoRecursive,
    Processing
};
