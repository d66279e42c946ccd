using GALREVAN.CategorizationFileService.Business;
using GALREVAN.Dictionary.Models;
using GALREVAN.FileManagementService.Business;
using GALREVAN.FileManagementService.Entities;
using GALREVAN.Framework.Entities;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Categorization.Tests;

/// <summary>
/// The services as the example host builds them: the labels in configuration, the in-memory
/// repositories holding Files and Nodes, logging and RegisterFileCategorizerComponents.
/// </summary>
public sealed class Platform : IDisposable
{
    public static readonly Guid AppId = Guid.NewGuid();

    private readonly ServiceProvider _provider;
    private readonly IServiceScope _scope;

    public Platform(params SysParamModel[] labels)
    {
        var settings = new Dictionary<string, string>();
        for (var i = 0; i < labels.Length; i++)
        {
            var prefix = $"SysParams:{i}:";
            settings[prefix + "Id"] = labels[i].Id.ToString();
            settings[prefix + "ApplicationId"] = labels[i].ApplicationId.ToString();
            settings[prefix + "CategoryKey"] = labels[i].CategoryKey;
            settings[prefix + "Value"] = labels[i].Value;
            settings[prefix + "IsActive"] = labels[i].IsActive.ToString();
            for (var j = 0; j < labels[i].Keywords.Count; j++)
            {
                settings[$"{prefix}Keywords:{j}"] = labels[i].Keywords[j];
            }
        }

        var configuration = new ConfigurationBuilder().AddInMemoryCollection(settings).Build();
        _provider = new ServiceCollection()
            .AddLogging(logging => logging.AddProvider(Log))
            .AddSingleton<IConfiguration>(configuration)
            .AddSingleton<IFileRepository>(new InMemoryFileRepository(Files))
            .AddSingleton<INodeRepository>(new InMemoryNodeRepository(Nodes))
            .RegisterFileCategorizerComponents(configuration)
            .BuildServiceProvider();
        _scope = _provider.CreateScope();
    }

    public List<FileEntity> Files { get; } = new();
    public List<NodeEntity> Nodes { get; } = new();
    public ListLoggerProvider Log { get; } = new();

    public static SysParamModel Label(string value, params string[] keywords) => new()
    {
        Id = Guid.NewGuid(), ApplicationId = AppId, CategoryKey = "file-labels", Key = value.ToLowerInvariant(),
        Value = value, Keywords = keywords.ToList(), IsActive = true
    };

    public static LabelsObj Attached(SysParamModel label) => new(label.Id.ToString(), label.Key, label.Value, label.Color);

    /// <summary>
    /// The labels' values, or null where the entity has none.
    /// </summary>
    public static string[] Values(List<LabelsObj> labels) => labels?.Select(l => l.Value).ToArray();

    public T Get<T>() => _scope.ServiceProvider.GetRequiredService<T>();

    public void Dispose() => _provider.Dispose();
}
