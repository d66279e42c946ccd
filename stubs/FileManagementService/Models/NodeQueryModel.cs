// Stand-in for the file-management host: a paged query of nodes.
namespace GALREVAN.FileManagementService.Models;

public class NodeQueryModel
{
    public int PageSize { get; set; }
    public int CurrentPage { get; set; }
}
