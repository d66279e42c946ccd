// Stand-in for the platform's system-parameters service: a stored parameter, such as a label.
namespace GALREVAN.Dictionary.Models;

public class SysParamModel
{
    public Guid Id { get; set; }
    public Guid ApplicationId { get; set; }
    public string CategoryKey { get; set; }
    public string Key { get; set; }
    public string Value { get; set; }
    public string Color { get; set; }
    public List<string> Keywords { get; set; }
    public bool IsActive { get; set; }
    public bool IsDeleted { get; set; }
}
