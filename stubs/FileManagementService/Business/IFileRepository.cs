// Stand-in for the file-management host: the store of files.
using GALREVAN.FileManagementService.Entities;
using GALREVAN.FileManagementService.Models;
using GALREVAN.Framework.Entities;

namespace GALREVAN.FileManagementService.Business;

public interface IFileRepository
{
    Task<PagedResult<FileEntity>> GetAllAsync(Guid applicationId, FileQueryModel query);
    Task<FileEntity> FindAsync(Guid applicationId, Guid fileId);
    Task PatchUpdateAsync(Guid applicationId, IEnumerable<FileEntity> files, Guid userId);
}
