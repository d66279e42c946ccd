// Stand-in for the file-management host: the store of content nodes.
using GALREVAN.FileManagementService.Entities;
using GALREVAN.FileManagementService.Models;
using GALREVAN.Framework.Entities;

namespace GALREVAN.FileManagementService.Business;

public interface INodeRepository
{
    Task<int> GetCountAsync(Guid applicationId, NodeQueryModel query);
    Task<IEnumerable<NodeEntity>> ListAllAsync(Guid applicationId, NodeQueryModel query);
    Task<NodeEntity> FindAsync(Guid applicationId, Guid nodeId);
    Task SaveLabelsAsync(Guid applicationId, Guid nodeId, List<LabelsObj> labels, Guid userId);
}
