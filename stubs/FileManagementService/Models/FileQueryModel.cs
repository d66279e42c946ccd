// Stand-in for the file-management host: a paged query of files.
namespace GALREVAN.FileManagementService.Models;

public class FileQueryModel
{
    public int PageSize { get; set; }
    public int CurrentPage { get; set; }
}
