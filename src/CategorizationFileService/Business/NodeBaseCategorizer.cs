/*
 * Provides the shared pieces of the categorizers: loading an application's label parameters that
 * carry keywords, and three tests of text against a keyword list. A derived categorizer calls
 * GetAllNodeLabels once per run, then checks each item's text against each label's Keywords with
 * one of these tests.
 */
using GALREVAN.Dictionary.Models;
using GALREVAN.Dictionary.SystemParameters.Business;
using GALREVAN.FileManagementService.Entities;
using GALREVAN.FileManagementService.Models;
using GALREVAN.FileManagementService.Tools.FileClientCategorizer;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.Constants;
using GALREVAN.Framework.Entities;

namespace GALREVAN.CategorizationFileService.Business
{
    public class NodeBaseCategorizer
    {
        protected readonly ISysParamService _sysParamService;

        public NodeBaseCategorizer(ISysParamService sysParamService)
        {
            _sysParamService = sysParamService;
        }

        /// <summary>
        /// Requests the active, undeleted parameters in the file-labels category with PageSize
        /// int.MaxValue so all of them fit in the first page, then drops those whose Keywords list
        /// is null or empty.
        /// </summary>
        protected async Task<IEnumerable<SysParamModel>> GetAllNodeLabels(Guid applicationId)
        {
            var queryModel = new SysParamQueryModel()
            {
                PageSize = int.MaxValue,
                CategoryKey = "file-labels",
                ApplicationId = applicationId,
                IsActive = true,
                IsDeleted = false
            };

            return (await _sysParamService.GetAllAsync(applicationId, queryModel)).Content.Where(x => x.Keywords != null && x.Keywords.Any());
        }

        /// <summary>
        /// True only when input is non-blank and holds every keyword, ignoring case; an empty
        /// keyword list yields true for any non-blank input.
        /// </summary>
        protected bool StringContainsAll(string input, List<string> keywords)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return false;
            }
            foreach (var keyword in keywords)
            {
                if (!input.Contains(keyword, StringComparison.OrdinalIgnoreCase))
                {
                    //Quit if it is already false
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// True when any keyword occurs, ignoring case; blank input or an empty list yields false.
        /// </summary>
        protected bool StringContainsAtLeast(string input, List<string> keywords)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return false;
            }
            foreach (var keyword in keywords)
            {
                if (input.Contains(keyword, StringComparison.OrdinalIgnoreCase))
                {
                    //Quit if it is already true
                    return true;
                }
            }

            return false;
        }

        protected bool StringContainsByRate(string input, List<string> keywords)
        {
            // Delegates scoring to KeywordPercentageCalculator and passes once the returned rate
            // reaches 1; unlike the other two tests it does no blank-input check of its own.
            var rate = KeywordPercentageCalculator.CalculatePercentageOfKeywords(input, keywords);

            return rate >= 1;
        }
    }
}
