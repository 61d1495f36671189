/*
 * Entity Framework context over the ASP.NET Identity tables and the question-bank tables, and its
 * model depends on the ISecurityContext given to the constructor. OnModelCreating passes that
 * security context to each entity configuration that takes one, and the configurations choose
 * their query filters from it. OnConfiguring replaces the model cache key factory with one keyed
 * on the same security data. Entity Framework therefore builds and caches a model for each pair of
 * sysadmin flag and company. Without this, the model built for the first user would serve every
 * later context.
 */
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using TestMaker.Identity.Persistence.Entities;
using TestMaker.Persistence.Entities;
using TestMaker.Persistence.EntityConfigurations;
using TestMaker.Security;

namespace TestMaker.Persistence.Contexts;

public class TestMakerDbContext : IdentityDbContext
{
    private readonly ISecurityContext _securityContext;

    public TestMakerDbContext(DbContextOptions<TestMakerDbContext> options, ISecurityContext securityContext)
        : base(options)
    {
        // Fails at construction, because both model building and the cache key factory read this
        // field.
        _securityContext = securityContext ?? throw new ArgumentNullException(nameof(securityContext));
    }

    public DbSet<CompanyEntity> Companies { get; set; }
    public DbSet<LevelEntity> Levels { get; set; }
    public DbSet<SubjectEntity> Subjects { get; set; }
    public DbSet<SkillEntity> Skills { get; set; }
    public DbSet<QuestionTypeEntity> QuestionTypes { get; set; }
    public DbSet<DifficultyLevelEntity> DifficultyLevels { get; set; }
    public DbSet<SubjectLevelEntity> SubjectLevels { get; set; }
    public DbSet<QuestionEntity> Questions { get; set; }
    public DbSet<FileResourceEntity> FileResources { get; set; }
    public DbSet<QuestionFileEntity> QuestionFiles { get; set; }

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        // The default key covers only the context type and the design-time flag. Without this
        // replacement, every user would share the filters of whichever model was built first.
        optionsBuilder.ReplaceService<IModelCacheKeyFactory, SecurityModelCacheKeyFactory>();
    }

    protected override void OnModelCreating(ModelBuilder builder)
    {
        base.OnModelCreating(builder);
        // Tables whose configuration names no schema land in identity. The migration tests expect
        // the question tables in dbo instead.
        builder.HasDefaultSchema("identity");

        builder.ApplyConfiguration(new LevelEntityConfiguration(_securityContext));
        builder.ApplyConfiguration(new SubjectEntityConfiguration(_securityContext));
        builder.ApplyConfiguration(new SkillEntityConfiguration(_securityContext));
        builder.ApplyConfiguration(new QuestionTypeEntityConfiguration(_securityContext));
        builder.ApplyConfiguration(new DifficultyLevelEntityConfiguration(_securityContext));
        // The subject-level and question-file join configurations take no security context.
        builder.ApplyConfiguration(new SubjectLevelEntityConfiguration());
        builder.ApplyConfiguration(new QuestionEntityConfiguration(_securityContext));
        builder.ApplyConfiguration(new FileResourceEntityConfiguration(_securityContext));
        builder.ApplyConfiguration(new QuestionFileEntityConfiguration());
    }

    // The configurations pick their query filters from the security context, so each user's model is cached apart.
    private class SecurityModelCacheKeyFactory : IModelCacheKeyFactory
    {
        public object Create(DbContext context, bool designTime)
        {
            // The cast holds because this factory is only registered by TestMakerDbContext.
            var securityContext = ((TestMakerDbContext)context)._securityContext;
            // Every sysadmin maps to one key whatever its company. For example, sysadmins with two
            // different CompanyId values share one model, while two company users get two.
            var companyId = securityContext.IsSysAdmin ? Guid.Empty : securityContext.CurrentUser.CompanyId;
            // A value tuple compares by its contents, so equal security data finds the cached
            // model.
            return (context.GetType(), securityContext.IsSysAdmin, companyId, designTime);
        }
    }
}
