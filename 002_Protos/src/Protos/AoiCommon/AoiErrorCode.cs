/*
 * Lists the result codes of the Aoi side, 0 to 30 with no gaps. The C# members are PascalCase,
 * while OriginalName keeps the upper-case proto names such as "FILE_NOT_FOUND". Google.Protobuf
 * uses that upper-case spelling when it formats or parses these values as JSON.
 */
using Google.Protobuf.Reflection;
namespace Protos.AoiCommon
{
    public enum AoiErrorCode
    {
        [OriginalName("NONE")] None = 0,
        /// <summary>
        /// Success is 1, not 0. The default value of the type is None, so a zero or unset code does
        /// not compare equal to Success.
        /// </summary>
        [OriginalName("SUCCESS")] Success = 1,
        [OriginalName("FAILED")] Failed = 2,
        [OriginalName("NO_PERMISSION")] NoPermission = 3,
        [OriginalName("FILE_NOT_FOUND")] FileNotFound = 4,
        [OriginalName("DIRECTORY_NOT_FOUND")] DirectoryNotFound = 5,
        [OriginalName("FILE_ALREADY_EXISTS")] FileAlreadyExists = 6,
        [OriginalName("DIRECTORY_ALREADY_EXISTS")] DirectoryAlreadyExists = 7,
        [OriginalName("INVALID_FILE_PATH")] InvalidFilePath = 8,
        [OriginalName("FILE_OPERATION_FAILED")] FileOperationFailed = 9,
        [OriginalName("OUT_OF_MEMORY")] OutOfMemory = 10,
        [OriginalName("DISK_FULL")] DiskFull = 11,
        [OriginalName("FILE_READ_FAILED")] FileReadFailed = 12,
        [OriginalName("FILE_WRITE_FAILED")] FileWriteFailed = 13,
        [OriginalName("UNSUPPORTED_FILE_FORMAT")] UnsupportedFileFormat = 14,
        [OriginalName("DIRECTORY_READ_FAILED")] DirectoryReadFailed = 15,
        /// <summary>
        /// Uploading at 16 and Processing at 26 are codes other than Success too, so a check that
        /// treats every value except Success as a failure also counts these two.
        /// </summary>
        [OriginalName("UPLOADING")] Uploading = 16,
        [OriginalName("MISS_FILE_ALL_CHUNK")] MissFileAllChunk = 17,
        [OriginalName("MISS_FILE_PART_CHUNK")] MissFilePartChunk = 18,
        [OriginalName("UPLOAD_RESET")] UploadReset = 19,
        [OriginalName("PARENT_DIRECTORY_NOT_EXISTS")] ParentDirectoryNotExists = 20,
        [OriginalName("MISS_PARAM_SOURCEPATH")] MissParamSourcepath = 21,
        [OriginalName("CHMOD_FAILED")] ChmodFailed = 22,
        [OriginalName("MISS_PARAM_FSOPREQ")] MissParamFsopreq = 23,
        [OriginalName("CHOWN_FAILED")] ChownFailed = 24,
        [OriginalName("NO_RECURSIVE")] NoRecursive = 25,
        [OriginalName("PROCESSING")] Processing = 26,
        [OriginalName("CALL_SYSTEM_FAILED")] CallSystemFailed = 27,
        [OriginalName("PARSE_PARM_FAILED")] ParseParmFailed = 28,
        [OriginalName("INVALID_PARM")] InvalidParm = 29,
        [OriginalName("DB_OP_ERROR")] DbOpError = 30,
    }
}
