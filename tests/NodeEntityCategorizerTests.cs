using GALREVAN.CategorizationFileService.Business;
using GALREVAN.FileManagementService.Entities;
using GALREVAN.FileManagementService.Models;
using static Categorization.Tests.Platform;

namespace Categorization.Tests;

public class NodeEntityCategorizerTests
{
    private static Platform WithNodes(int count)
    {
        var platform = new Platform(Label("Urgent", "urgent"));
        for (var i = 0; i < count; i++)
        {
            platform.Nodes.Add(new NodeEntity { Id = Guid.NewGuid(), ApplicationId = AppId, Name = $"n{i}", Content = "<p>urgent</p>" });
        }
        return platform;
    }

    [Fact]
    public async Task CategorizeNodes_FromStartPage_LeavesEarlierPagesAlone()
    {
        using var platform = WithNodes(60);

        await platform.Get<INodeEntityCategorizer>().CategorizeNodes(AppId, 2);

        Assert.All(platform.Nodes.Take(50), n => Assert.Null(n.LabelsObjs));
        Assert.All(platform.Nodes.Skip(50), n => Assert.Equal(new[] { "Urgent" }, Values(n.LabelsObjs)));
    }

    [Fact]
    public async Task CategorizeNodes_WithCallerQuery_RunsEveryPageOfItsSize()
    {
        using var platform = WithNodes(5);

        await platform.Get<INodeEntityCategorizer>().CategorizeNodes(AppId, 1, new NodeQueryModel { PageSize = 2, CurrentPage = 1 });

        Assert.All(platform.Nodes, n => Assert.Equal(new[] { "Urgent" }, Values(n.LabelsObjs)));
    }

    [Fact]
    public async Task CategorizeNode_ById_SavesLabelsOnStoredNode()
    {
        using var platform = WithNodes(2);

        await platform.Get<INodeEntityCategorizer>().CategorizeNode(AppId, platform.Nodes[1].Id);

        Assert.Null(platform.Nodes[0].LabelsObjs);
        Assert.Equal(new[] { "Urgent" }, Values(platform.Nodes[1].LabelsObjs));
    }

    [Fact]
    public async Task CategorizeNode_Entity_SetsLabelsInMemory()
    {
        using var platform = WithNodes(0);
        var node = new NodeEntity { Id = Guid.NewGuid(), ApplicationId = AppId, Name = "new", Description = "Urgent call" };
        var empty = new NodeEntity { Id = Guid.NewGuid(), ApplicationId = AppId, Name = "empty", LabelsObjs = new() { Attached(Label("Kept")) } };

        await platform.Get<INodeEntityCategorizer>().CategorizeNode(node);
        await platform.Get<INodeEntityCategorizer>().CategorizeNode(empty);

        Assert.Equal(new[] { "Urgent" }, Values(node.LabelsObjs));
        Assert.Equal(new[] { "Kept" }, Values(empty.LabelsObjs));
    }
}
