/*
 * Maps levels to the dbo.Levels table and sets a security-dependent query filter when the model is
 * built. The filter drops soft-deleted rows and, for users who are not administrators, rows of
 * other companies.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using TestMaker.Persistence.Entities;
using TestMaker.Security;

namespace TestMaker.Persistence.EntityConfigurations;

public class LevelEntityConfiguration : IEntityTypeConfiguration<LevelEntity>
{
    private readonly ISecurityContext _securityContext;

    public LevelEntityConfiguration(ISecurityContext securityContext)
    {
        _securityContext = securityContext ?? throw new ArgumentNullException(nameof(securityContext));
    }
    
    public void Configure(EntityTypeBuilder<LevelEntity> builder)
    {
        builder.HasKey(x => x.Id);
        builder.ToTable("Levels", "dbo");

        // Administrators get a filter that checks only IsDeleted; every other user's filter also
        // requires the row's CompanyId to equal the current user's.
        if (_securityContext.IsSysAdmin)
        {
            builder.HasQueryFilter(x => !x.IsDeleted);
        }
        else
        {
            builder.HasQueryFilter(x => !x.IsDeleted && x.CompanyId == _securityContext.CurrentUser.CompanyId);
        }
        
        // A default Guid Id is replaced with a generated one on insert.
        builder.Property(x => x.Id).IsRequired().ValueGeneratedOnAdd();

        // Level names are limited to 50 characters, tighter than the 255 used for the other named
        // lookups.
        builder.Property(x => x.Name).IsRequired().HasMaxLength(50);
        
        builder.HasOne(w => w.Company);
    }
}
