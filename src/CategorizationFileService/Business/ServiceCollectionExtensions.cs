/*
 * Registers the categorizer services with the dependency injection container, all scoped, so each
 * scope gets its own instances.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using GALREVAN.CategorizationNodeService.Business;
using GALREVAN.Dictionary.Business;
using GALREVAN.FileManagementService.Business;

namespace GALREVAN.CategorizationFileService.Business
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// All services that registers the Categorizer component. 
        /// </summary>
        public static IServiceCollection RegisterFileCategorizerComponents(this IServiceCollection services, IConfiguration configuration)
        {
            // Dictionary components are registered first; the categorizers take ISysParamService
            // from that Dictionary namespace.
            services.RegisterDictionaryServiceComponents(configuration);
            services.AddScoped<INodeEntityCategorizer, NodeEntityCategorizer>();
            services.AddScoped<IFileMngCategorizer, FileMngCategorizer>();
            // CategorizationFileInterceptor is resolved only through IFileUploadInterceptor.
            services.AddScoped<IFileUploadInterceptor, CategorizationFileInterceptor>();

            return services;
        }
    }
}
