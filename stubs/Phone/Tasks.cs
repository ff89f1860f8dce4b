// Stands in for the phone's Microsoft.Phone.Tasks: the app imports the namespace and uses nothing
// from it, so it only has to exist.
namespace Microsoft.Phone.Tasks
{
    internal static class Tasks
    {
    }
}
