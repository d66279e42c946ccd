using GALREVAN.CategorizationFileService.Business;
using GALREVAN.FileManagementService.Entities;
using GALREVAN.Framework.Entities;
using static Categorization.Tests.Platform;

namespace Categorization.Tests;

public class CategorizerRulesTests
{
    [Fact]
    public async Task LabelWithoutKeywords_IsNeverAttached()
    {
        using var platform = new Platform(Label("Urgent", "urgent"), Label("Misc"));
        platform.Files.Add(new FileEntity { Id = Guid.NewGuid(), ApplicationId = AppId, Name = "f", FileContent = "urgent" });
        platform.Nodes.Add(new NodeEntity { Id = Guid.NewGuid(), ApplicationId = AppId, Name = "n", Content = "urgent" });

        await platform.Get<IFileMngCategorizer>().CategorizeFiles(AppId);
        await platform.Get<INodeEntityCategorizer>().CategorizeNodes(AppId);

        Assert.Equal(new[] { "Urgent" }, Values(platform.Files[0].LabelsObjs));
        Assert.Equal(new[] { "Urgent" }, Values(platform.Nodes[0].LabelsObjs));
    }

    [Fact]
    public async Task WithNoUsableLabels_RunsSaveNothing()
    {
        var inactive = Label("Urgent", "urgent");
        inactive.IsActive = false;
        using var platform = new Platform(inactive, Label("Misc"));
        var fileLabels = new List<LabelsObj> { Attached(inactive) };
        var nodeLabels = new List<LabelsObj> { Attached(inactive) };
        platform.Files.Add(new FileEntity { Id = Guid.NewGuid(), ApplicationId = AppId, Name = "f", FileContent = "urgent", LabelsObjs = fileLabels });
        platform.Nodes.Add(new NodeEntity { Id = Guid.NewGuid(), ApplicationId = AppId, Name = "n", Content = "urgent", LabelsObjs = nodeLabels });
        var files = platform.Get<IFileMngCategorizer>();
        var nodes = platform.Get<INodeEntityCategorizer>();

        await files.CategorizeFiles(AppId);
        await files.CategorizeFile(AppId, platform.Files[0].Id);
        await nodes.CategorizeNodes(AppId);
        await nodes.CategorizeNode(AppId, platform.Nodes[0].Id);

        Assert.Same(fileLabels, platform.Files[0].LabelsObjs);
        Assert.Same(nodeLabels, platform.Nodes[0].LabelsObjs);
    }

    [Fact]
    public async Task UnknownIds_AreLoggedAndNothingThrows()
    {
        using var platform = new Platform(Label("Urgent", "urgent"));

        await platform.Get<IFileMngCategorizer>().CategorizeFile(AppId, Guid.NewGuid());
        await platform.Get<INodeEntityCategorizer>().CategorizeNode(AppId, Guid.NewGuid());

        Assert.Contains("Error: Failed to categorize the file.", platform.Log.Lines);
        Assert.Contains("Error: Failed to categorize the node.", platform.Log.Lines);
    }
}
