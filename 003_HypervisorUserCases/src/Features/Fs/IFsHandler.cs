using Hypervisor.Core.Enums;
using Hypervisor.Core.Models;
using Hypervisor.UserCases.Infrastructure.Request;
using Hypervisor.UserCases.Infrastructure.Response;
using Hypervisor.UserCases.Infrastructure.Results;

namespace Hypervisor.UserCases.Features.Fs;

/// <summary>
///  文件系统处理器
/// </summary>
public interface IFsHandler
{
    /// <summary>
    /// 获取系统类型
    /// </summary>
    /// <returns></returns>
    Task<ResponseBase<LogTypesDto>> GetSystemTypes();

    /// <summary>
    /// 获取系统日志
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    Task<ResponseBase<LogInfosDto>> GetSystemLogs(string type);

    /// <summary>
    /// 获取系统文件
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    Task<ResponseBase<FileInfosDto>> GetSystemFiles(string path);

    /// <summary>
    /// 获取系统文件
    /// </summary>
    /// <param name="path"></param>
    /// <param name="pageNumber"></param>
    /// <param name="pageSize"></param>
    /// <param name="orderBy"></param>
    /// <param name="orderType"></param>
    /// <returns></returns>
    Task<ResponseBase<FileInfosWithPagiationDtoDto>> GetSystemFiles(string path, int pageNumber, int pageSize, FileOrderBy orderBy, FileOrderType orderType);

    /// <summary>
    /// 下载
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    Task<FileChunk> DownloadFile(string path);

    /// <summary>
    /// 下载 
    /// </summary>
    /// <param name="path"></param>
    /// <param name="chunkId"></param>
    /// <returns></returns>
    Task<FileChunk> DownloadFile(string path, int chunkId);

    /// <summary>
    /// 文件上传
    /// </summary>
    /// <param name="path"></param>
    /// <param name="fileName"></param>
    /// <param name="datas"></param>
    /// <param name="md5check"></param>
    /// <returns></returns>
    Task<(bool, string)> FileUploadAsync(string path, string fileName, byte[] datas, string md5check);

    /// <summary>
    /// 系统文件属性计算
    /// </summary>
    /// <param name="path"></param>
    /// <param name="userName"></param>
    /// <returns></returns>
    Task<ResponseBase<string>> Calc(string path, string userName);

    /// <summary>
    /// 系统文件属性修改
    /// </summary>
    /// <param name="filePath"></param>
    /// <param name="fileType"></param>
    /// <param name="userName"></param>
    /// <returns></returns>
    Task<ResponseBase<FilePropertyDto>> Property(string filePath, FileType fileType, string userName);

    /// <summary>
    /// 文件操作
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    Task<ResponseBase<BoolValueObject>> Operate(FileOperateRequest request);

    /// <summary>
    /// 上传文件切片
    /// </summary>
    /// <param name="req"></param>
    /// <returns></returns>
    Task<ResponseBase<BoolValueObject>> UploadFileChunk(FileChunkUploadRequest req);

    /// <summary>
    /// 文件分片上传
    /// </summary>
    /// <param name="path">路径</param>
    /// <returns></returns>
    Task<ResponseBase<FileUploadStatusResponse>> UploadStatus(string path);

    /// <summary>
    /// 文件内容
    /// </summary>
    /// <param name="path"></param>
    /// <param name="line"></param>
    /// <param name="num"></param>
    /// <returns></returns>
    Task<ResponseBase<FileContentDto>> FileContent(string path, int line, int num);
}
