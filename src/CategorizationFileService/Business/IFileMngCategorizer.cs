/*
 * Declares the file categorization entry points: a whole application, one file by id, or a file
 * entity already in memory.
 */
using GALREVAN.FileManagementService.Entities;

namespace GALREVAN.CategorizationFileService.Business
{
    public interface IFileMngCategorizer
    {
        Task CategorizeFiles(Guid applicationId);
        Task CategorizeFile(Guid applicationId, Guid fileId);
        Task CategorizeFile(FileEntity fileEntity);
    }
}
