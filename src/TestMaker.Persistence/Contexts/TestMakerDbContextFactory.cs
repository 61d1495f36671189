/*
 * Design-time factory used by the EF tools and by MigrationsTests to build the context for
 * migrations. It takes the SQL Server connection string from TESTMAKER_CONNECTION_STRING and falls
 * back to a local default when that variable is unset. It passes a sysadmin security context so
 * the model is built as it is for a sysadmin.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using TestMaker.Identity.Constants;
using TestMaker.Security;

namespace TestMaker.Persistence.Contexts;

public class TestMakerDbContextFactory : IDesignTimeDbContextFactory<TestMakerDbContext>
{
    public const string ConnectionStringVariable = "TESTMAKER_CONNECTION_STRING";

    public TestMakerDbContext CreateDbContext(string[] args)
    {
        var connectionString = Environment.GetEnvironmentVariable(ConnectionStringVariable)
            ?? "Server=localhost;Database=TestMaker;Trusted_Connection=True;TrustServerCertificate=True";
        var options = new DbContextOptionsBuilder<TestMakerDbContext>().UseSqlServer(connectionString).Options;
        return new TestMakerDbContext(options, new SysAdminSecurityContext());
    }

    private class SysAdminSecurityContext : ISecurityContext
    {
        public bool IsSysAdmin => true;
        /// <summary>
        /// The cache key ignores this company because IsSysAdmin is true.
        /// </summary>
        public CurrentUser CurrentUser { get; } = new() { CompanyId = DefaultCompanyConstants.Id };
    }
}
