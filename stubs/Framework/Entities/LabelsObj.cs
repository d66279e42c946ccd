// Stand-in for the platform's shared framework: a label attached to a file or node.
namespace GALREVAN.Framework.Entities;

public class LabelsObj
{
    public LabelsObj(string objectCode, string key, string value, string color)
    {
        ObjectCode = objectCode;
        Key = key;
        Value = value;
        Color = color;
    }

    public string ObjectCode { get; set; }
    public string Key { get; set; }
    public string Value { get; set; }
    public string Color { get; set; }
}
