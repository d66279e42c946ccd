// Stand-in for the platform's system-parameters service.
using GALREVAN.Dictionary.Models;
using GALREVAN.Framework.Entities;

namespace GALREVAN.Dictionary.SystemParameters.Business;

public interface ISysParamService
{
    Task<PagedResult<SysParamModel>> GetAllAsync(Guid applicationId, SysParamQueryModel query);
}
