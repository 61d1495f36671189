/*
 * User data that the security context exposes; here that is only the owning company's id.
 */
namespace TestMaker.Security;

public class CurrentUser
{
    public Guid CompanyId { get; set; }
}
