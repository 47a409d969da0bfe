/*
 * Adapts the file-system service's results into response DTOs for log listings, directory
 * listings, downloads, uploads, size calculation, properties, file operations and content reads.
 * Most methods make a single IFsService call and map the entities it returns. Calc, Property,
 * Operate and the paged GetSystemFiles check the returned AoiErrorCode; on anything other than
 * RequestSuccess they return Code -1 with the converted message and no Data. Times are formatted
 * as "yyyy-MM-dd HH:mm:ss", and sizes in the newer DTOs go through UnitConvert.ConvertSize. The
 * handler keeps only the service reference and holds no state between calls.
 */
using System.Text.RegularExpressions;
using Hypervisor.Core.Common.Extensions;
using System.Runtime.Intrinsics.X86;
using Hypervisor.Core.Enums;
using Hypervisor.Core.Fs.Services;
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Models;
using Hypervisor.UserCases.Infrastructure.Request;
using Hypervisor.UserCases.Tools;
using Hypervisor.UserCases.Infrastructure.Response;
using Hypervisor.UserCases.Infrastructure.Results;
using AutoMapper;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Primitives;

namespace Hypervisor.UserCases.Features.Fs;

public class FsHandler: IFsHandler
{
    private readonly IFsService _fsService;

    public FsHandler( IFsService fsService,ILogger<FsHandler> logger)
    {
        _fsService = fsService;
    }

    public async Task<ResponseBase<LogTypesDto>> GetSystemTypes()
    {
        var response = await _fsService.GetLogsTypes();
        return new ResponseBase<LogTypesDto>()
        {
            Data = new LogTypesDto()
            {
               Types = response
            }
        };
    }

    /// <summary>
    /// Name is shortened to the bare file name only when the path exists on this process's local
    /// disk. For example, an existing "/var/log/app.log" becomes "app.log", while a path that does
    /// not exist keeps the full string as its Name.
    /// </summary>
    public async Task<ResponseBase<LogInfosDto>> GetSystemLogs(string type)
    {
        
          var response= await _fsService.GetSystemLogs(type);
        var logs = response.Select(x =>
        {
            var name = x.Path;
            if (File.Exists(x.Path))
            {
                name = Path.GetFileName(x.Path);
            }

            return new LogInfo()
            {
                Date = x.DateTime.ToString("yyyy-MM-dd HH:mm:ss"),
                Id = x.Id,
                Type = x.LogType,
                Path = x.Path,
                Name = name,
                Size =x.Size
            };
        }).ToList();
        return new ResponseBase<LogInfosDto>()
        {
            Data = new LogInfosDto()
            {
                Logs = logs
            }
        };
    }

    /// <summary>
    /// No error code is checked here, and ConvertAll keeps the service's list order.
    /// </summary>
    public async Task<ResponseBase<FileInfosDto>> GetSystemFiles(string path)
    {
        var response = await _fsService.GetSystemFiles(path);
       var fileSystemEntries= response.ConvertAll(x =>
        {
            return new FileInfoDto()
            {
                ModifiedTime = x.ModifiedTime.ToString("yyyy-MM-dd HH:mm:ss"),
                Name = x.Name,
                Type = x.Type,
                Permissions = x.Permissions
            };
        }) ;
        return new ResponseBase<FileInfosDto>()
        {
            Data = new FileInfosDto()
            {
                Entries = fileSystemEntries
            }
        };
    }

    /// <summary>
    /// Joins every chunk's bytes, in the order the service lists them, into one array and takes the
    /// file name from the first chunk. An empty chunk list returns a FileChunk whose Data and
    /// FileName were never set.
    /// </summary>
    public async Task<FileChunk> DownloadFile(string path)
    {
        var chunks= await _fsService.DownLoadFile(path);
        var chunk = new FileChunk();
        if (chunks.Count > 0)
        {
            chunk.Data = ConcatenateByteArrays(chunks.Select(x => x.Data).ToList());
            chunk.FileName = chunks[0].FileName;
        }
        
        return chunk;
    }

    /// <summary>
    /// Returns the service's single chunk as it is, without assembling anything.
    /// </summary>
    public async Task<FileChunk> DownloadFile(string path, int chunkId)
    {
        return await _fsService.DownLoadFile(path, chunkId);
    }
    
    /// <summary>
    /// Worked example: chunks of 3 and 2 bytes give a 5-byte array, with the second chunk copied
    /// starting at index 3. The total is summed as an int.
    /// </summary>
    static byte[] ConcatenateByteArrays(List<byte[]> byteArrayList)
    {
        // Calculate the total length of the combined byte array
        int totalLength = byteArrayList.Sum(byteArray => byteArray.Length);

        // Create a new byte array to hold the combined bytes
        byte[] combinedByteArray = new byte[totalLength];

        // Copy each byte array into the combined byte array
        int currentIndex = 0;
        foreach (var byteArray in byteArrayList)
        {
            Array.Copy(byteArray, 0, combinedByteArray, currentIndex, byteArray.Length);
            currentIndex += byteArray.Length;
        }

        return combinedByteArray;
    }

    public async Task<ResponseBase<FileInfosWithPagiationDtoDto>> GetSystemFiles(string path, int pageNumber,
        int pageSize, FileOrderBy orderBy, FileOrderType orderType)
    {
        // On a failure code Data stays unset. On success, PageNumber and PageSzie echo the request
        // values rather than the number of entries returned, while TotalCount comes from the
        // service.
        var (total, fileEntries,code)= await _fsService.GetSystemFiles(path, pageNumber, pageSize, orderBy, orderType);
        if (code != AoiErrorCode.RequestSuccess)
         return new ResponseBase<FileInfosWithPagiationDtoDto>()
         {
             Code = -1,
             Message = AoiErrorCodeConvert.Convert(code)
         };
        var fileSystemEntries= fileEntries.Select(x =>
        {
            return new FileInfoDto()
            {
                ModifiedTime = x.ModifiedTime.ToString("yyyy-MM-dd HH:mm:ss"),
                Name = x.Name,
                Type = x.Type,
                Permissions = x.Permissions,
                Owner = x.Owner,
                Size = UnitConvert.ConvertSize(x.Size)
            };
        }).ToList() ;

        return new ResponseBase<FileInfosWithPagiationDtoDto>()
        {
            Data = new FileInfosWithPagiationDtoDto()
            {
                PageNumber = pageNumber,
                PageSzie = pageSize,
                TotalCount = total,
                Entries =fileSystemEntries 
            }
        };
    }

    /// <summary>
    /// The service's (bool, string) tuple is returned without being inspected.
    /// </summary>
    public async Task<(bool, string)> FileUploadAsync(string path, string fileName, byte[] datas,
        string md5check )
    {
        return await _fsService.FileUploadAsync(path, fileName, datas, md5check);
    }

    public async Task<ResponseBase<string>> Calc(string path, string userName)
    {
        // On success the byte total is turned into a readable size string by
        // UnitConvert.ConvertSize.
        var (size, code) = await _fsService.Calc(path, userName);
         switch (code)
         {
             case AoiErrorCode.RequestSuccess:
                 return new ResponseBase<string>()
                 {
                     Data = UnitConvert.ConvertSize(size)
                 };
             default:
                 return new ResponseBase<string>()
                 {
                     Code = -1,
                     Message = AoiErrorCodeConvert.Convert(code)
                 };
         }
    }

   
    public async Task<ResponseBase<FilePropertyDto>> Property(string filePath, FileType fileType, string userName)
    {
        var (property, code) = await _fsService.Property(filePath, fileType, userName);
        switch (code)
        {
            case AoiErrorCode.RequestSuccess:
                return new ResponseBase<FilePropertyDto>()
                {
                    Data =
                        new FilePropertyDto()
                        {
                            AccessedTime = property.AccessedTime,
                            CreateTime = property.CreateTime,
                            FileType = property.FileType,
                            Group = property.Group,
                            ModifiedTime = property.ModifiedTime,
                            Owner = property.Owner,
                            Path = property.Path,
                            Permissions = property.Permissions,
                            Size = UnitConvert.ConvertSize(property.Size)
                        }
                };
            default:
                return new ResponseBase<FilePropertyDto>()
                {
                    Code = -1,
                    Message = AoiErrorCodeConvert.Convert(code)
                };
        }
    }

    /// <summary>
    /// Request fields are copied one-to-one into FileOperate.
    /// </summary>
    public async Task<ResponseBase<BoolValueObject>> Operate(FileOperateRequest request)
    {
        var (succeed, code) = await _fsService.Operate(new FileOperate()
        {
            FileOperateType = request.Operate,
            FileType = request.FileType,
            Permission = request.Permission,
            Recursive = request.Recursive,
            SourcePath = request.SourcePath,
            TargetPath = request.TargetPath,
            UserName = request.UserName,
            Owner = request.Owner
        });
        switch (code)
        {
            // A RequestSuccess code can still carry succeed false, so callers must read IsSucceed
            // as well as Code.
            case AoiErrorCode.RequestSuccess:
                return new ResponseBase<BoolValueObject>()
                {
                    Data = new BoolValueObject()
                    {
                        IsSucceed = succeed
                    }
                };
            default:
                return new ResponseBase<BoolValueObject>()
                {
                    Code = -1,
                    Message = AoiErrorCodeConvert.Convert(code)
                };
        }
        
    }

    public async Task<ResponseBase<BoolValueObject>> UploadFileChunk(FileChunkUploadRequest req)
    {
        var (success, code) =await _fsService.FileChunkUpload(req);
        // The outcome follows the success flag, not the code, and Data is left unset in both
        // branches.
        if(success)
            return new ResponseBase<BoolValueObject>()
            {
                Code = 0
            };
        return new ResponseBase<BoolValueObject>()
        {
            Code = -1,
            Message = AoiErrorCodeConvert.Convert(code)
        };
    }

    /// <summary>
    /// Data is always non-null. When the service returns no chunk entries, the response keeps its
    /// default values.
    /// </summary>
    public async Task<ResponseBase<FileUploadStatusResponse>> UploadStatus(string path)
    {
       var response=new ResponseBase<FileUploadStatusResponse>();
       response.Data=new FileUploadStatusResponse();

        var (status,codes, fileUploadStatus) = await _fsService.FsStatus(path);
        if (status.Length == 0) return response;
        // Overall Success is true only when the upload status is Success, whatever the individual
        // chunk codes are.
        response.Data.FileUploadStatus = fileUploadStatus;
        response.Data.Success = fileUploadStatus == FileUploadStatus.Success;
        var index = 0;
        foreach (var chunk in status)
        {
            // FileName is taken from the first chunk that is seen.
            if(response.Data.FileName==null) response.Data.FileName = chunk.FileName;
            response.Data.FileChunkUploadStatus.Add(new FileChunkUploadStatus
            {
                ChunkId = chunk.ChunkId,
                ChunkSize = chunk.ChunkSize,
                Offset = chunk.Offset,
                Success = codes[index] == AoiErrorCode.RequestSuccess,
                Message = $"{chunk.FileName} : {chunk.ChunkId} {AoiErrorCodeConvert.Convert(codes[index])}"
            });
            index++;
        }

        return response;
    }

    public async Task<ResponseBase<FileContentDto>> FileContent(string path, int line, int num)
    {
        // line and num are passed through unchanged. Item1 becomes Content and Item2 becomes Has.
        var response= await _fsService.FileContent(path, line, num);
        return new ResponseBase<FileContentDto>()
        {
            Data = new FileContentDto()
            {
                Content = response.Item1,
                Has = response.Item2,
            }
        };
    }
}
