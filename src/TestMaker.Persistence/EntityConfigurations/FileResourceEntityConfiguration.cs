/*
 * Maps file resources to the dbo.FileResources table and picks a query filter from the security
 * context while the model is configured. Soft-deleted files are always hidden, and files of other
 * companies are hidden from users who are not system administrators.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using TestMaker.Persistence.Entities;
using TestMaker.Security;

namespace TestMaker.Persistence.EntityConfigurations;

public class FileResourceEntityConfiguration : IEntityTypeConfiguration<FileResourceEntity>
{
    private readonly ISecurityContext _securityContext;

    public FileResourceEntityConfiguration(ISecurityContext securityContext)
    {
        _securityContext = securityContext ?? throw new ArgumentNullException(nameof(securityContext));
    }
    
    public void Configure(EntityTypeBuilder<FileResourceEntity> builder)
    {
        builder.HasKey(x => x.Id);
        builder.ToTable("FileResources", "dbo");

        // With the administrator branch, a query returns undeleted files across all companies;
        // with the other branch, a user whose CompanyId is C sees only undeleted files with
        // CompanyId C.
        if (_securityContext.IsSysAdmin)
        {
            builder.HasQueryFilter(x => !x.IsDeleted);
        }
        else
        {
            builder.HasQueryFilter(x => !x.IsDeleted && x.CompanyId == _securityContext.CurrentUser.CompanyId);
        }
        
        // An Id left at the default Guid gets a generated value when the entity is added.
        builder.Property(x => x.Id).IsRequired().ValueGeneratedOnAdd();

        builder.Property(x => x.FriendlyName).IsRequired().HasMaxLength(255);
        // Required, but no maximum length is set, unlike FriendlyName's cap of 255.
        builder.Property(x => x.Path).IsRequired();
        // The enum is stored as its underlying numeric value by default.
        builder.Property(x => x.Type).IsRequired();
        
        builder.HasOne(w => w.Company);
    }
}
