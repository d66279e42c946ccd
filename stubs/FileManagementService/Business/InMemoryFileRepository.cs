// Stand-in for the file-management host: its file store, kept in the list it is given instead of
// the host's database.
using GALREVAN.FileManagementService.Entities;
using GALREVAN.FileManagementService.Models;
using GALREVAN.Framework.Entities;

namespace GALREVAN.FileManagementService.Business;

public class InMemoryFileRepository : IFileRepository
{
    private readonly List<FileEntity> _files;

    public InMemoryFileRepository(List<FileEntity> files)
    {
        _files = files;
    }

    public Task<PagedResult<FileEntity>> GetAllAsync(Guid applicationId, FileQueryModel query)
    {
        var files = _files.Where(f => f.ApplicationId == applicationId).ToList();
        return Task.FromResult(new PagedResult<FileEntity>
        {
            Content = files.Skip((query.CurrentPage - 1) * query.PageSize).Take(query.PageSize).ToList(),
            TotalPages = (int)Math.Ceiling(files.Count / (double)query.PageSize)
        });
    }

    public Task<FileEntity> FindAsync(Guid applicationId, Guid fileId)
    {
        return Task.FromResult(_files.FirstOrDefault(f => f.ApplicationId == applicationId && f.Id == fileId));
    }

    /// <summary>
    /// Puts each patch's non-null fields onto the stored file with the patch's Id.
    /// </summary>
    public async Task PatchUpdateAsync(Guid applicationId, IEnumerable<FileEntity> files, Guid userId)
    {
        foreach (var patch in files)
        {
            var file = await FindAsync(applicationId, patch.Id);
            if (file == null)
            {
                continue;
            }

            file.Name = patch.Name ?? file.Name;
            file.Description = patch.Description ?? file.Description;
            file.Content = patch.Content ?? file.Content;
            file.FileContent = patch.FileContent ?? file.FileContent;
            file.LabelsObjs = patch.LabelsObjs ?? file.LabelsObjs;
        }
    }
}
