// Stand-in for the platform's system-parameters service: reads the parameters from the
// configuration section SysParams instead of the service's database.
using GALREVAN.Dictionary.Models;
using GALREVAN.Framework.Entities;
using Microsoft.Extensions.Configuration;

namespace GALREVAN.Dictionary.SystemParameters.Business;

public class SysParamService : ISysParamService
{
    private readonly IConfiguration _configuration;

    public SysParamService(IConfiguration configuration)
    {
        _configuration = configuration;
    }

    public Task<PagedResult<SysParamModel>> GetAllAsync(Guid applicationId, SysParamQueryModel query)
    {
        var matches = (_configuration.GetSection("SysParams").Get<List<SysParamModel>>() ?? new())
            .Where(p => (query.ApplicationId == null || p.ApplicationId == query.ApplicationId)
                        && (query.CategoryKey == null || p.CategoryKey == query.CategoryKey)
                        && (query.IsActive == null || p.IsActive == query.IsActive)
                        && (query.IsDeleted == null || p.IsDeleted == query.IsDeleted))
            .ToList();

        return Task.FromResult(new PagedResult<SysParamModel>
        {
            Content = matches.Skip((query.CurrentPage - 1) * query.PageSize).Take(query.PageSize).ToList(),
            TotalPages = (int)Math.Ceiling(matches.Count / (double)query.PageSize)
        });
    }
}
