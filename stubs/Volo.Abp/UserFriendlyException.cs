// Stand-in for ABP's UserFriendlyException.
namespace Volo.Abp;

public class UserFriendlyException(string message) : Exception(message);
