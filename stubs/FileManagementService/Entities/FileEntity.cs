// Stand-in for the file-management host: a stored file.
using GALREVAN.Framework.Entities;

namespace GALREVAN.FileManagementService.Entities;

public class FileEntity
{
    public Guid Id { get; set; }
    public Guid ApplicationId { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public string Content { get; set; }
    public string FileContent { get; set; }
    public List<LabelsObj> LabelsObjs { get; set; }
}
