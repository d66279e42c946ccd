/*
 * Assigns labels to stored files by matching each file's text against the keyword sets of an
 * application's label parameters. All three entry points first load those labels through the base
 * class and stop early when none has keywords. They then pass files to CategorizeFilePages, which
 * builds the merged label list for each file. The paged and by-id paths write results back with
 * PatchUpdateAsync, while the entity overload only sets LabelsObjs on the object it was given.
 */
using Microsoft.Extensions.Logging;
using GALREVAN.Dictionary.Models;
using GALREVAN.FileManagementService.Business;
using GALREVAN.FileManagementService.Entities;
using GALREVAN.FileManagementService.Models;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.Constants;
using GALREVAN.Framework.Entities;
using GALREVAN.Framework.Hangfire;

namespace GALREVAN.CategorizationFileService.Business
{
    /// <summary>
    /// Label loading and the keyword test come from NodeBaseCategorizer; the logger is typed on
    /// CategorizationFileInterceptor, so entries are written under that category.
    /// </summary>
    public class FileMngCategorizer : NodeBaseCategorizer, IFileMngCategorizer
    {
        private readonly IFileRepository _fileRepository;
        private readonly ILogger<CategorizationFileInterceptor> _logger;

        public FileMngCategorizer(IFileRepository fileRepository, Dictionary.SystemParameters.Business.ISysParamService sysParamService, ILogger<CategorizationFileInterceptor> logger) : base(sysParamService)
        {
            _fileRepository = fileRepository;
            _logger = logger;
        }

        /// <summary>
        /// Walks every page of the application's files, 100 per page, and patches only the files
        /// that come back from CategorizeFilePages.
        /// </summary>
        [DisableMultipleQueuedItemsFilter]
        public async Task CategorizeFiles(Guid applicationId)
        {
            _logger.LogInformation("Getting the file labels and keyword...");
            var labels = await GetAllNodeLabels(applicationId);
            _logger.LogInformation($"Found {labels.Count()} labels.");
            if (labels == null || !labels.Any())
            {
                _logger.LogInformation("There is no labels with keywords so quitting to categorize.");

                return;
            }
            _logger.LogInformation("Categorizing the files...");
            try
            {
                var currentPage = 1;
                var pageSize = 100;

                // Page 1 is fetched before the loop because its TotalPages decides how many more
                // requests follow; when TotalPages is 1 or less, the loop below never runs.
                var queryModel = new FileQueryModel() { PageSize = pageSize, CurrentPage = currentPage };
                var files = await _fileRepository.GetAllAsync(applicationId, queryModel);
                var pageCount = files.TotalPages;
                _logger.LogInformation($"-- Found {pageCount} pages.");

                _logger.LogInformation($"-- Categorizing files page {currentPage}");
                var updatedFiles = CategorizeFilePages(applicationId, files.Content.ToList(), labels);
                if (updatedFiles.Any())
                {
                    await _fileRepository.PatchUpdateAsync(applicationId, updatedFiles, Constants.UserConstants.AdministratorId);
                    _logger.LogInformation($"---- Categorized {updatedFiles.Count()} files.");
                }
                _logger.LogInformation($"-- Finish categorizing files page {currentPage}");
                // Each later page reuses queryModel with only CurrentPage changed and has its own
                // try/catch, so a failed page is logged and the next page still runs; a failure on
                // page 1 instead reaches the outer catch and ends the whole run.
                for (currentPage = 2; currentPage <= pageCount; currentPage++)
                {
                    try
                    {
                        queryModel.CurrentPage = currentPage;
                        _logger.LogInformation($"-- Getting files page {currentPage}");
                        files = await _fileRepository.GetAllAsync(applicationId, queryModel);
                        _logger.LogInformation($"-- Categorizing files page {currentPage}");
                        updatedFiles = CategorizeFilePages(applicationId, files.Content.ToList(), labels);
                        if (updatedFiles.Any())
                        {
                            await _fileRepository.PatchUpdateAsync(applicationId, updatedFiles, Constants.UserConstants.AdministratorId);
                            _logger.LogInformation($"---- Categorized {updatedFiles.Count()} files.");
                        }
                        _logger.LogInformation($"-- Finish categorizing files page {currentPage}");
                    }
                    catch (Exception ex)
                    {
                        _logger.LogError(ex, $"Page {currentPage} | Failed to categorize the files.");
                    }
                }

            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to categorize the files.");
            }
            _logger.LogInformation("Finish categorizing files.");
        }
        /// <summary>
        /// Categorizes one file looked up by id; a failure in lookup, matching or patching is
        /// logged, and the method returns before the final log line.
        /// </summary>
        public async Task CategorizeFile(Guid applicationId, Guid fileId)
        {
            _logger.LogInformation("Getting the file labels and keyword...");
            var labels = await GetAllNodeLabels(applicationId);
            _logger.LogInformation($"Found {labels.Count()} labels which have keywords.");
            if (labels == null || !labels.Any())
            {
                _logger.LogInformation("There is no labels with keywords so quitting to categorize.");

                return;
            }
            _logger.LogInformation("Categorizing the file...");
            try
            {
                var fileEntity = await _fileRepository.FindAsync(applicationId, fileId);
                _logger.LogInformation($"-- Categorizing file {fileEntity.Name}");

                var updatedFiles = CategorizeFilePages(applicationId, new List<FileEntity>() { fileEntity }, labels);
                if (updatedFiles.Any())
                {
                    await _fileRepository.PatchUpdateAsync(applicationId, updatedFiles, Constants.UserConstants.AdministratorId);
                    _logger.LogInformation($"---- Categorized file: {fileEntity.Name}.");
                }
                _logger.LogInformation($"-- Finish categorizing file {fileEntity.Name}.");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to categorize the file.");
                return;
            }

            _logger.LogInformation("Finish categorizing file.");
        }

        /// <summary>
        /// Unlike the other overloads, nothing is saved and no exception is caught here: the result
        /// is only written into LabelsObjs of the entity passed in.
        /// </summary>
        public async Task CategorizeFile(FileEntity fileEntity)
        {
            var labels = await GetAllNodeLabels(fileEntity.ApplicationId);
            if (labels == null || !labels.Any())
            {
                _logger.LogInformation("There is no labels with keywords so quitting to categorize.");

                return;
            }
            var updatedFiles = CategorizeFilePages(fileEntity.ApplicationId, new List<FileEntity>() { fileEntity }, labels);
            // When the file has no content or no label matches, LabelsObjs keeps what it had.
            fileEntity.LabelsObjs = updatedFiles?.FirstOrDefault()?.LabelsObjs ?? fileEntity.LabelsObjs;
        }

        /// <summary>
        /// Returns one slim FileEntity per file that ends with any label, holding only Id and the
        /// merged LabelsObjs; files with blank FileContent are skipped and never returned, even if
        /// they already had labels.
        /// </summary>
        private IEnumerable<FileEntity> CategorizeFilePages(Guid applicationId, IEnumerable<FileEntity> files, IEnumerable<SysParamModel> labels)
        {
            var newFiles = new List<FileEntity>();
            foreach (var file in files)
            {
                //Checking if file have valid content
                if (string.IsNullOrWhiteSpace(file.FileContent))
                {
                    continue;
                }
                var newLabels = new List<LabelsObj>();
                // Existing labels go in first so that, in the de-duplication below, an existing
                // label wins over a new match with the same ObjectCode.
                if (file.LabelsObjs != null && file.LabelsObjs.Any())
                {
                    newLabels.AddRange(file.LabelsObjs);
                }

                // The match text joins stripped FileContent, Description and Content with spaces;
                // only FileContent is required to be non-blank.
                var content = Utils.StripHTML(file.FileContent);

                content += " " + Utils.StripHTML(file.Description);

                content += " " + Utils.StripHTML(file.Content);

                foreach (var label in labels)
                {
                    // Every keyword of the label must appear as a case-insensitive substring: with
                    // keywords invoice and paid, the text Invoice was PAID matches, while Invoice
                    // pending does not.
                    if (StringContainsAll(content, label.Keywords))
                    {
                        newLabels.Add(new LabelsObj(label.Id.ToString(), label.Key, label.Value, label.Color));
                    }
                }
                // A file that already had labels is returned even when no new keyword matched, so
                // it is patched with the same labels.
                if (newLabels.Any())
                {
                    // Keeps the first label per ObjectCode: existing [A] plus matches A and B
                    // gives [A, A, B], reduced to [A, B] with the original A kept.
                    var newLabelObjs = newLabels.GroupBy(l => new { l.ObjectCode }).Select(g => g.First()).ToList();
                    newFiles.Add(new FileEntity() { Id = file.Id, LabelsObjs = newLabelObjs });
                    _logger.LogInformation($"---- Found {file.Name} with category {string.Join(",", newLabels.Select(x => x.ObjectCode))}.");
                }
            }

            return newFiles;
        }
    }
}
