/*
 * Maps skills to the dbo.Skills table and adds a query filter chosen by the security context when
 * configured. The filter removes soft-deleted skills and, unless the user is a system
 * administrator, skills belonging to other companies.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using TestMaker.Persistence.Entities;
using TestMaker.Security;

namespace TestMaker.Persistence.EntityConfigurations;

public class SkillEntityConfiguration : IEntityTypeConfiguration<SkillEntity>
{
    private readonly ISecurityContext _securityContext;

    public SkillEntityConfiguration(ISecurityContext securityContext)
    {
        _securityContext = securityContext ?? throw new ArgumentNullException(nameof(securityContext));
    }
    
    public void Configure(EntityTypeBuilder<SkillEntity> builder)
    {
        builder.HasKey(x => x.Id);
        builder.ToTable("Skills", "dbo");

        // For a non-administrator in company C, a skill is returned only if IsDeleted is false and
        // its CompanyId is C.
        if (_securityContext.IsSysAdmin)
        {
            builder.HasQueryFilter(x => !x.IsDeleted);
        }
        else
        {
            builder.HasQueryFilter(x => !x.IsDeleted && x.CompanyId == _securityContext.CurrentUser.CompanyId);
        }
        
        // A default Guid Id is given a generated value on insert.
        builder.Property(x => x.Id).IsRequired().ValueGeneratedOnAdd();

        // Skill names are required and limited to 255 characters.
        builder.Property(x => x.Name).IsRequired().HasMaxLength(255);
        
        builder.HasOne(w => w.Company);
    }
}
