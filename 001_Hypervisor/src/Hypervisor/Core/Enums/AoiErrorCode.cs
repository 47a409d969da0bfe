namespace Hypervisor.Core.Enums;

/// <summary>
/// NONE is 0 and SUCCESS 1, so a default value does not mean success; members are numbered in
/// order, so inserting one shifts all later codes.
/// </summary>
public enum AoiErrorCode
{
    NONE = 0,
    SUCCESS,
    FAILED,
    NO_PERMISSION,
    FILE_NOT_FOUND,
    DIRECTORY_NOT_FOUND,
    FILE_ALREADY_EXISTS,
    DIRECTORY_ALREADY_EXISTS,
    INVALID_FILE_PATH,
    FILE_OPERATION_FAILED,
    OUT_OF_MEMORY,
    DISK_FULL,
    FILE_READ_FAILED,
    FILE_WRITE_FAILED,
    UNSUPPORTED_FILE_FORMAT,
    DIRECTORY_READ_FAILED,
    UPLOADING,
    MISS_FILE_ALL_CHUNK,
    MISS_FILE_PART_CHUNK,
    UPLOAD_RESET,
    PARENT_DIRECTORY_NOT_EXISTS,
    MISS_PARAM_SOURCEPATH,
    CHMOD_FAILED,
    MISS_PARAM_FSOPREQ,
    CHOWN_FAILED,
    NO_RECURSIVE,
    PROCESSING
};
