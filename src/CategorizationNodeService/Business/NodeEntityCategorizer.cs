/*
 * Assigns keyword-based labels to an application's nodes. Each entry point first loads the
 * application's labels through the base class and stops when there are none. CategorizeNodePages
 * then merges each node's current labels with every label whose keywords StringContainsByRate
 * accepts for the node's text. The batch path pages through the repository and saves with the
 * internal system user, the by-id path saves one node as the administrator, and the entity
 * overload only writes labels back onto the passed object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using GALREVAN.CategorizationFileService.Business;
using GALREVAN.Dictionary.Business;
using GALREVAN.Dictionary.SystemParameters.Business;
using GALREVAN.FileManagementService.Business;
using GALREVAN.FileManagementService.Entities;
using GALREVAN.FileManagementService.Models;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.Constants;
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Entities;
using GALREVAN.Framework.Hangfire;

namespace GALREVAN.CategorizationNodeService.Business
{
    public class NodeEntityCategorizer : NodeBaseCategorizer, INodeEntityCategorizer
    {
        private readonly INodeRepository _nodeRepository;
        private readonly ILogger<NodeEntityCategorizer> _logger;
        /// <summary>
        /// Page size used when CategorizeNodes is called without a query; it is a mutable public
        /// field, so changing it affects later runs on the same instance.
        /// </summary>
        public int DefaultPage = 50;
        public NodeEntityCategorizer(INodeRepository nodeRepository, ISysParamService sysParamService, ILogger<NodeEntityCategorizer> logger) : base(sysParamService)
        {
            _nodeRepository = nodeRepository;
            _logger = logger;
        }

        [DisableMultipleQueuedItemsFilter]
        public virtual async Task CategorizeNodes(Guid applicationId)
        {
            await CategorizeNodes(applicationId, 1);
        }

        [DisableMultipleQueuedItemsFilter]
        public virtual async Task CategorizeNodes(Guid applicationId, int startPage, NodeQueryModel query)
        {
            _logger.LogInformation("Getting the Node labels and keyword...");
            var labels = await GetAllNodeLabels(applicationId);

            _logger.LogInformation($"Found {labels.Count()} labels.");
            if (labels == null || !labels.Any())
            {
                _logger.LogInformation($"There is no labels with keywords so quitting to categorize.");
                return;
            }

            _logger.LogInformation("Categorizing the Nodes...");

            try
            {
                var currentPage = 1;
                var count = await _nodeRepository.GetCountAsync(applicationId, query);
                // The page count is rounded up: 120 nodes with PageSize 50 give 120 / 50.0 = 2.4,
                // so 3 pages. The count is taken once before the loop, so totalPages stays fixed
                // while paging.
                var totalPages = (int)Math.Ceiling(count / (double)query.PageSize);
                _logger.LogInformation($"-- Found {totalPages} pages.");

                _logger.LogInformation($"-- Categorizing nodes page {currentPage}");

                // Paging resumes at startPage; a startPage above totalPages means no page is
                // processed.
                currentPage = startPage;

                while (currentPage <= totalPages)
                {
                    // Errors are caught per page, so a failed page is logged and the loop moves on
                    // to the next page instead of ending the run.
                    try
                    {
                        // The caller's query object is mutated here, so after the call its
                        // CurrentPage holds the last page requested.
                        query.CurrentPage = currentPage;


                        _logger.LogInformation($"-- Getting nodes page {currentPage}/{totalPages}");

                        var pageNodes = await _nodeRepository.ListAllAsync(applicationId, query);
                        _logger.LogInformation($"-- Categorizing nodes page {currentPage}/{totalPages}");

                        var nodes = CategorizeNodePages(applicationId, pageNodes, labels);

                        if (!nodes.Any())
                        {
                            currentPage++;
                            continue;
                        }

                        foreach (var node in nodes)
                        {
                            // Each node is saved separately, so an exception on one node abandons
                            // the rest of that page, while the nodes before it have already been
                            // passed to SaveLabelsAsync.
                            await _nodeRepository.SaveLabelsAsync(applicationId, node.Id, node.LabelsObjs, Constants.UserConstants.InternalSystemUserId);
                        }
                    }
                    catch (Exception e)
                    {
                        _logger.LogError(e, $"Pages {currentPage}/{totalPages} | Failed to categorize the nodes.");
                    }

                    _logger.LogInformation($"-- Finish Categorizing nodes page {currentPage}/{totalPages}.");

                    currentPage++;
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, $"Failed to categorize the nodes.");
            }

            _logger.LogInformation($"Finish Categorizing nodes.");
        }

        [DisableMultipleQueuedItemsFilter]
        public virtual Task CategorizeNodes(Guid applicationId, int startPage)
        {
            // CurrentPage is overwritten with each page number inside the loop, so only PageSize
            // matters here.
            var query = new NodeQueryModel
            {
                PageSize = DefaultPage,
                CurrentPage = 1
            };

            return CategorizeNodes(applicationId, startPage, query);
        }

        public async Task CategorizeNode(Guid applicationId, Guid nodeId)
        {
            _logger.LogInformation("Getting the Node labels and keyword...");
            var labels = await GetAllNodeLabels(applicationId);

            _logger.LogInformation($"Found {labels.Count()} labels which have keywords.");
            if (labels == null || !labels.Any())
            {
                _logger.LogInformation($"There is no labels with keywords so quitting to categorize.");
                return;
            }

            _logger.LogInformation("Categorizing the Node...");

            try
            {
                var nodeEntity = await _nodeRepository.FindAsync(applicationId, nodeId);

                _logger.LogInformation("-- Categorizing node " + nodeEntity.Name);
                var categorizedPage = CategorizeNodePages(applicationId, new[] { nodeEntity }, labels);

                // No result means the node has no description or content text, or has neither an
                // existing nor a matched label, so nothing is saved.
                if (!categorizedPage.Any())
                {
                    return;
                }

                var categorizedNode = categorizedPage.First();
                // Unlike the batch path, the single-node save is attributed to the administrator
                // user.
                await _nodeRepository.SaveLabelsAsync(applicationId, categorizedNode.Id, categorizedNode.LabelsObjs, Constants.UserConstants.AdministratorId);


                _logger.LogInformation("-- Finish categorizing node " + nodeEntity.Name + ".");
            }
            catch (Exception e)
            {
                _logger.LogError(e, $"Failed to categorize the node.");
                return;
            }

            _logger.LogInformation($"Finish categorizing node.");
        }

        /// <summary>
        /// Works on an in-memory entity: nothing is saved, exceptions are not caught here, and the
        /// caller must persist LabelsObjs itself.
        /// </summary>
        public async Task CategorizeNode(NodeEntity nodeEntity)
        {
            var labels = await GetAllNodeLabels(nodeEntity.ApplicationId);
            
            if (labels == null || !labels.Any())
            {
                _logger.LogInformation($"There is no labels with keywords so quitting to categorize.");
                return;
            }

            var result = CategorizeNodePages(nodeEntity.ApplicationId, new[] { nodeEntity }, labels);
            // If no label matched, LabelsObjs keeps the labels the entity already had.
            nodeEntity.LabelsObjs = result.FirstOrDefault()?.LabelsObjs ?? nodeEntity.LabelsObjs;
        }

        /// <summary>
        /// Returns new NodeEntity objects that carry only Id, Type, Status and the merged labels,
        /// not the input nodes, so callers must not treat them as full entities.
        /// </summary>
        private IEnumerable<NodeEntity> CategorizeNodePages(Guid applicationId, IEnumerable<NodeEntity> nodes, IEnumerable<Dictionary.Models.SysParamModel> labels)
        {
            var nodeCategories = new List<NodeEntity>();
            // A node is skipped when its Description and Content are both blank, even when its
            // Name has text.
            foreach (var node in nodes)
                if (!string.IsNullOrWhiteSpace(node.Content) || !string.IsNullOrWhiteSpace(node.Description))
                {
                    var categories = new List<LabelsObj>();
                    
                    // Existing labels are added first, so they are kept; matching only adds labels
                    // and never removes them.
                    if (node.LabelsObjs != null && node.LabelsObjs.Any())
                    {
                        categories.AddRange(node.LabelsObjs);
                    }
                    
                    
                    // Name, stripped description and stripped content are joined with spaces into
                    // one text that is tested against each label's keywords.
                    var text = node.Name;
                    text += " " + Utils.StripHTML(node.Description);
                    text += " " + Utils.StripHTML(node.Content);
                    
                    // Replace string characters which are causing false search results
                    text = text.Replace("  ", " ")
                        .Replace("\n", " ")
                        .Replace("\t", " ")
                        .Replace("&#160;", " ")
                        .Replace("&#58;", " ");

                    foreach (var label in labels)
                        if (StringContainsByRate(text, label.Keywords))
                            categories.Add(new LabelsObj(label.Id.ToString(), label.Key, label.Value, label.Color));

                    // Any node with at least one label is returned, even when no keyword matched,
                    // so existing labels alone still cause a save.
                    if (categories.Any())
                    {
                        // Duplicates are removed by ObjectCode and the first one is kept, so an
                        // existing label wins over a matched label with the same code.
                        var noDuplicates = categories.GroupBy(l => l.ObjectCode).Select(g => g.First()).ToList();
                        nodeCategories.Add(new NodeEntity()
                        {
                            Id = node.Id,
                            Type = node.Type,
                            Status = node.Status,
                            LabelsObjs = noDuplicates
                        });
                        _logger.LogInformation($"---- Found {node.Name} with category {string.Join(",", categories.Select(x => x.ObjectCode))}.");
                    }
                }

            return nodeCategories;
        }
    }
}
