// Stand-in for the file-management host: its node store, kept in the list it is given instead of
// the host's database.
using GALREVAN.FileManagementService.Entities;
using GALREVAN.FileManagementService.Models;
using GALREVAN.Framework.Entities;

namespace GALREVAN.FileManagementService.Business;

public class InMemoryNodeRepository : INodeRepository
{
    private readonly List<NodeEntity> _nodes;

    public InMemoryNodeRepository(List<NodeEntity> nodes)
    {
        _nodes = nodes;
    }

    public Task<int> GetCountAsync(Guid applicationId, NodeQueryModel query)
    {
        return Task.FromResult(_nodes.Count(n => n.ApplicationId == applicationId));
    }

    public Task<IEnumerable<NodeEntity>> ListAllAsync(Guid applicationId, NodeQueryModel query)
    {
        return Task.FromResult<IEnumerable<NodeEntity>>(_nodes.Where(n => n.ApplicationId == applicationId)
            .Skip((query.CurrentPage - 1) * query.PageSize).Take(query.PageSize).ToList());
    }

    public Task<NodeEntity> FindAsync(Guid applicationId, Guid nodeId)
    {
        return Task.FromResult(_nodes.FirstOrDefault(n => n.ApplicationId == applicationId && n.Id == nodeId));
    }

    public async Task SaveLabelsAsync(Guid applicationId, Guid nodeId, List<LabelsObj> labels, Guid userId)
    {
        var node = await FindAsync(applicationId, nodeId);
        if (node != null)
        {
            node.LabelsObjs = labels;
        }
    }
}
