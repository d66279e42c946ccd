// Stand-in for the platform's system-parameters service: its registration.
using GALREVAN.Dictionary.SystemParameters.Business;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace GALREVAN.Dictionary.Business;

public static class DictionaryServiceCollectionExtensions
{
    public static IServiceCollection RegisterDictionaryServiceComponents(this IServiceCollection services, IConfiguration configuration)
    {
        return services.AddScoped<ISysParamService>(_ => new SysParamService(configuration));
    }
}
