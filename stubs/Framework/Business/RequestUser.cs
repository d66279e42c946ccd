// Stand-in for the platform's shared framework: the acting user handed to upload interceptors.
namespace GALREVAN.Framework.Business;

public class RequestUser
{
}
