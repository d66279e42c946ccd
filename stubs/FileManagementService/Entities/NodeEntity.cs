// Stand-in for the file-management host: a stored content node.
using GALREVAN.Framework.Entities;

namespace GALREVAN.FileManagementService.Entities;

public class NodeEntity
{
    public Guid Id { get; set; }
    public Guid ApplicationId { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public string Content { get; set; }
    public string Type { get; set; }
    public string Status { get; set; }
    public List<LabelsObj> LabelsObjs { get; set; }
}
