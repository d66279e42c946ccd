// Stand-in for the platform's system-parameters service: a filtered, paged query; a filter left
// null matches every parameter.
namespace GALREVAN.Dictionary.Models;

public class SysParamQueryModel
{
    public int PageSize { get; set; }
    public int CurrentPage { get; set; } = 1;
    public string CategoryKey { get; set; }
    public Guid? ApplicationId { get; set; }
    public bool? IsActive { get; set; }
    public bool? IsDeleted { get; set; }
}
