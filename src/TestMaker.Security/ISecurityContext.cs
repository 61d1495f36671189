/*
 * Describes who is asking: a sysadmin flag, and the current user whose company the query filters
 * use.
 */
namespace TestMaker.Security;

public interface ISecurityContext
{
    bool IsSysAdmin { get; }
    CurrentUser CurrentUser { get; }
}
