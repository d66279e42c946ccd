// The host's part, and no more: loads SETTINGS.json, registers the categorizers beside the
// in-memory repositories, runs one job and prints the stored files' and nodes' labels.
using GALREVAN.CategorizationFileService.Business;
using GALREVAN.FileManagementService.Business;
using GALREVAN.FileManagementService.Entities;
using GALREVAN.FileManagementService.Models;
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Entities;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

if (args.Length < 2)
{
    Console.Error.WriteLine("usage: SETTINGS.json files | file ID | upload PATH | nodes [START [PAGESIZE]] | node ID | new-node PATH");
    return 2;
}

var configuration = new ConfigurationBuilder().AddJsonFile(Path.GetFullPath(args[0])).Build();
var applicationId = configuration.GetValue<Guid>("ApplicationId");
var files = configuration.GetSection("Files").Get<List<FileEntity>>() ?? new();
var nodes = configuration.GetSection("Nodes").Get<List<NodeEntity>>() ?? new();

var services = new ServiceCollection()
    .AddLogging(logging => logging.AddConsole())
    .AddSingleton<IConfiguration>(configuration)
    .AddSingleton<IFileRepository>(new InMemoryFileRepository(files))
    .AddSingleton<INodeRepository>(new InMemoryNodeRepository(nodes))
    .RegisterFileCategorizerComponents(configuration);

// What to print once the provider is disposed and the console log flushed: by default every stored
// file and node.
Action report = () =>
{
    files.ForEach(f => Print("file", f.Name, f.LabelsObjs));
    nodes.ForEach(n => Print("node", n.Name, n.LabelsObjs));
};

using (var provider = services.BuildServiceProvider())
using (var scope = provider.CreateScope())
{
    var fileCategorizer = scope.ServiceProvider.GetRequiredService<IFileMngCategorizer>();
    var nodeCategorizer = scope.ServiceProvider.GetRequiredService<INodeEntityCategorizer>();
    switch (args[1])
    {
        case "files":
            await fileCategorizer.CategorizeFiles(applicationId);
            break;
        case "file":
            await fileCategorizer.CategorizeFile(applicationId, Guid.Parse(args[2]));
            break;
        case "upload":
            var uploaded = new FileEntity { Id = Guid.NewGuid(), ApplicationId = applicationId, Name = Path.GetFileName(args[2]), FileContent = File.ReadAllText(args[2]) };
            using (var stream = File.OpenRead(args[2]))
            {
                foreach (var interceptor in scope.ServiceProvider.GetServices<IFileUploadInterceptor>().OrderBy(i => i.Order))
                {
                    await interceptor.Intercept(null, uploaded, stream, args[2], new RequestUser());
                }
            }
            report = () => Print("uploaded file", uploaded.Name, uploaded.LabelsObjs);
            break;
        case "nodes" when args.Length > 3:
            var start = int.Parse(args[2]);
            await nodeCategorizer.CategorizeNodes(applicationId, start, new NodeQueryModel { PageSize = int.Parse(args[3]), CurrentPage = start });
            break;
        case "nodes" when args.Length > 2:
            await nodeCategorizer.CategorizeNodes(applicationId, int.Parse(args[2]));
            break;
        case "nodes":
            await nodeCategorizer.CategorizeNodes(applicationId);
            break;
        case "node":
            await nodeCategorizer.CategorizeNode(applicationId, Guid.Parse(args[2]));
            break;
        case "new-node":
            var node = new NodeEntity { Id = Guid.NewGuid(), ApplicationId = applicationId, Name = Path.GetFileName(args[2]), Content = File.ReadAllText(args[2]) };
            await nodeCategorizer.CategorizeNode(node);
            report = () => Print("new node", node.Name, node.LabelsObjs);
            break;
        default:
            Console.Error.WriteLine($"unknown job: {args[1]}");
            return 2;
    }
}

report();
return 0;

static void Print(string kind, string name, List<LabelsObj> labels)
{
    Console.WriteLine($"{kind} {name}: {(labels == null || labels.Count == 0 ? "-" : string.Join(", ", labels.Select(l => l.Value)))}");
}
