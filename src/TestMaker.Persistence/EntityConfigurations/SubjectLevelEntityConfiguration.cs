/*
 * Maps subject-level links to the dbo.SubjectLevels table with a composite key of level id then
 * subject id, so each pair occurs once. The relationships come from the navigation properties by
 * convention.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using TestMaker.Persistence.Entities;

namespace TestMaker.Persistence.EntityConfigurations;

public class SubjectLevelEntityConfiguration : IEntityTypeConfiguration<SubjectLevelEntity>
{
    public void Configure(EntityTypeBuilder<SubjectLevelEntity> builder)
    {
        builder.ToTable("SubjectLevels", "dbo");
        builder.HasKey(table => new { table.LevelId, table.SubjectId });
    }
}
