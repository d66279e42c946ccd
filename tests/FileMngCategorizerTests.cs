using GALREVAN.CategorizationFileService.Business;
using GALREVAN.FileManagementService.Business;
using GALREVAN.FileManagementService.Entities;
using GALREVAN.Framework.Business;
using static Categorization.Tests.Platform;

namespace Categorization.Tests;

public class FileMngCategorizerTests
{
    [Fact]
    public async Task CategorizeFiles_LabelsMatchingFilesOnEveryPage()
    {
        using var platform = new Platform(Label("Invoice", "invoice"));
        for (var i = 0; i < 150; i++)
        {
            platform.Files.Add(new FileEntity { Id = Guid.NewGuid(), ApplicationId = AppId, Name = $"f{i}", FileContent = "meeting notes" });
        }
        platform.Files[120].FileContent = "Invoice 7";
        platform.Files[130].FileContent = " ";
        platform.Files[130].Description = "invoice";

        await platform.Get<IFileMngCategorizer>().CategorizeFiles(AppId);

        Assert.Equal(new[] { "Invoice" }, Values(platform.Files[120].LabelsObjs));
        Assert.Single(platform.Files, f => f.LabelsObjs != null);
    }

    [Fact]
    public async Task CategorizeFile_SavesNewLabelsAndKeepsAnExistingOneOnce()
    {
        var invoice = Label("Invoice", "invoice");
        using var platform = new Platform(invoice, Label("Urgent", "urgent"));
        var file = new FileEntity { Id = Guid.NewGuid(), ApplicationId = AppId, Name = "a.txt", FileContent = "urgent invoice", LabelsObjs = new() { Attached(invoice) } };
        platform.Files.Add(file);

        await platform.Get<IFileMngCategorizer>().CategorizeFile(AppId, file.Id);

        Assert.Equal(new[] { "Invoice", "Urgent" }, Values(file.LabelsObjs));
    }

    [Fact]
    public async Task UploadInterceptor_AttachesOnlyLabelsWhoseKeywordsAllOccur()
    {
        var contract = Label("Contract", "contract", "signature");
        using var platform = new Platform(Label("Invoice", "invoice", "amount due"), contract);
        var file = new FileEntity { Id = Guid.NewGuid(), ApplicationId = AppId, Name = "up.txt", FileContent = "Invoice: <b>amount due</b>", Description = "no contract yet" };
        var blank = new FileEntity { Id = Guid.NewGuid(), ApplicationId = AppId, Name = "scan.pdf", LabelsObjs = new() { Attached(contract) } };

        var interceptor = Assert.Single(platform.Get<IEnumerable<IFileUploadInterceptor>>());
        await interceptor.Intercept(null, file, Stream.Null, "up.txt", new RequestUser());
        await interceptor.Intercept(null, blank, Stream.Null, "scan.pdf", new RequestUser());

        Assert.Equal(new[] { "Invoice" }, Values(file.LabelsObjs));
        Assert.Equal(new[] { "Contract" }, Values(blank.LabelsObjs));
    }
}
