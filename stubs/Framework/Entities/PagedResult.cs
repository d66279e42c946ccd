// Stand-in for the platform's shared framework: one page of a paged query.
namespace GALREVAN.Framework.Entities;

public class PagedResult<T>
{
    public List<T> Content { get; set; } = new();
    public int TotalPages { get; set; }
}
