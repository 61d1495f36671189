/*
 * Maps question-file links to the dbo.QuestionFiles table, keyed by question id and file id
 * together, so a given file can be attached to a given question only once.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using TestMaker.Persistence.Entities;

namespace TestMaker.Persistence.EntityConfigurations;

public class QuestionFileEntityConfiguration : IEntityTypeConfiguration<QuestionFileEntity>
{
    public void Configure(EntityTypeBuilder<QuestionFileEntity> builder)
    {
        builder.ToTable("QuestionFiles", "dbo");
        builder.HasKey(table => new { table.QuestionId, table.FileResourceId });
        // Each file can appear in many links. FileResourceId is named explicitly because it does
        // not follow the File navigation's naming convention.
        builder.HasOne(x => x.File).WithMany().HasForeignKey(x => x.FileResourceId);
    }
}
