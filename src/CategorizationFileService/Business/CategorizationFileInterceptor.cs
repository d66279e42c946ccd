/*
 * Hooks file categorization into the upload pipeline: when the interceptor runs, it hands the
 * uploaded file's entity to the injected categorizer and awaits it, so an exception thrown there
 * propagates to whoever called Intercept.
 */
using System;
using System.IO;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using GALREVAN.FileManagementService.Business;
using GALREVAN.FileManagementService.Entities;
using GALREVAN.FileManagementService.StorageProviders.Business;
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Constants;
using System.Threading.Tasks;
using GALREVAN.CategorizationNodeService.Business;
using GALREVAN.Dictionary.Business;
using GALREVAN.FileManagementService.Models;
using GALREVAN.Framework.Entities;
using GALREVAN.Framework.Hangfire;

namespace GALREVAN.CategorizationFileService.Business;

public class CategorizationFileInterceptor: IFileUploadInterceptor
{
    private readonly IConfiguration _configuration;
    private readonly IFileMngCategorizer _fileMngCategorizer;
    private readonly ILogger<CategorizationFileInterceptor> _logger;
    public CategorizationFileInterceptor(IConfiguration configuration, IFileMngCategorizer fileMngCategorizer, ILogger<CategorizationFileInterceptor> logger)
    {
        _configuration = configuration;
        _fileMngCategorizer = fileMngCategorizer;
        _logger = logger;
    }
    
    public int Order => 99;
    
    public async Task Intercept(IStorageProvider storageProvider, FileEntity fileInfo, Stream stream, string filePath,
        RequestUser actor)
    {
        // Only the file entity is passed on; the storage provider, stream, path and acting user
        // are not, so categorization works only from what the entity carries.
        await _fileMngCategorizer.CategorizeFile(fileInfo);
    }
}
