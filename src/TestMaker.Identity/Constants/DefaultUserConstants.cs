/*
 * Fixed id, email and names of the system administrator account, grouped under SysAdmin so callers
 * read them as DefaultUserConstants.SysAdmin.Email and the like.
 */
namespace TestMaker.Identity.Constants;

public static class DefaultUserConstants
{
    public static class SysAdmin
    {
        public static readonly Guid Id = new("7c4e2a91-3b8d-4f16-a5e0-9d2c6b1f8e37");
        public const string Email = "sysadmin@testmaker.local";
        public const string FirstName = "System";
        public const string LastName = "Administrator";
    }
}
