// Stand-in for the platform's shared framework: marks a background job that may be queued only
// once. The scheduler that reads it belongs to the platform's host and is not rebuilt here; the
// example calls the jobs directly, so the attribute has no effect.
namespace GALREVAN.Framework.Hangfire;

[AttributeUsage(AttributeTargets.Method)]
public class DisableMultipleQueuedItemsFilter : Attribute
{
}
