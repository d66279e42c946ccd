// Stand-in for the file-management host: where an uploaded file is stored. The categorizers call
// none of its members.
namespace GALREVAN.FileManagementService.StorageProviders.Business;

public interface IStorageProvider
{
}
