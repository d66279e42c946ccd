/*
 * Declares node categorization operations, covering all nodes of an application, a run starting
 * from a given page with or without a NodeQueryModel, one node by id, or a node entity.
 */
using GALREVAN.FileManagementService.Entities;
using GALREVAN.FileManagementService.Models;

namespace GALREVAN.CategorizationFileService.Business
{
    public interface INodeEntityCategorizer
    {
        Task CategorizeNodes(Guid applicationId);
        Task CategorizeNodes(Guid applicationId, int startPage);
        Task CategorizeNodes(Guid applicationId, int startPage, NodeQueryModel query);
        Task CategorizeNode(Guid applicationId, Guid nodeId);
        Task CategorizeNode(NodeEntity nodeEntity);
    }
}
