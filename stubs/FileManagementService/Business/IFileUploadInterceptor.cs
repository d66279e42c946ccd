// Stand-in for the file-management host: a hook that the host calls, in Order, on every upload.
using GALREVAN.FileManagementService.Entities;
using GALREVAN.FileManagementService.StorageProviders.Business;
using GALREVAN.Framework.Business;

namespace GALREVAN.FileManagementService.Business;

public interface IFileUploadInterceptor
{
    int Order { get; }
    Task Intercept(IStorageProvider storageProvider, FileEntity fileInfo, Stream stream, string filePath, RequestUser actor);
}
