/*
 * Maps questions to the dbo.Questions table, applies the same security-based soft-delete and
 * company filter as the other lookups, and wires each question to its classification entities and
 * its company. The relationships rely on foreign-key naming conventions, not explicit key
 * settings.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using TestMaker.Persistence.Entities;
using TestMaker.Security;

namespace TestMaker.Persistence.EntityConfigurations;

public class QuestionEntityConfiguration : IEntityTypeConfiguration<QuestionEntity>
{
    private readonly ISecurityContext _securityContext;

    public QuestionEntityConfiguration(ISecurityContext securityContext)
    {
        _securityContext = securityContext ?? throw new ArgumentNullException(nameof(securityContext));
    }
    
    public void Configure(EntityTypeBuilder<QuestionEntity> builder)
    {
        builder.HasKey(x => x.Id);
        builder.ToTable("Questions", "dbo");

        // The check runs once per call to Configure, so the filter shape (all companies, or only
        // the current user's company) is fixed for the model it builds.
        if (_securityContext.IsSysAdmin)
        {
            builder.HasQueryFilter(x => !x.IsDeleted);
        }
        else
        {
            builder.HasQueryFilter(x => !x.IsDeleted && x.CompanyId == _securityContext.CurrentUser.CompanyId);
        }

        // Questions saved with a default Guid Id get one generated on insert.
        builder.Property(x => x.Id).IsRequired().ValueGeneratedOnAdd();

        builder.Property(x => x.QuestionText).IsRequired();
        builder.Property(w => w.AnswerText).IsRequired();
        // This is a database default, so EF omits the column from an insert whose value is the CLR
        // default. For example, an insert with IncludedQuestionCount 0 is stored as 1, while an
        // insert with 3 is stored as 3.
        builder.Property(w => w.IncludedQuestionCount).IsRequired().HasDefaultValue(1);
        
        // Foreign keys come by convention from LevelId, SubjectId, SkillId, QuestionTypeId and
        // DifficultyLevelId. Because these are non-nullable Guids, each relationship is required.
        builder.HasOne(w => w.Level);
        builder.HasOne(w => w.Subject);
        builder.HasOne(w => w.Skill);
        builder.HasOne(w => w.QuestionType);
        builder.HasOne(w => w.DifficultyLevel);
        
        builder.HasOne(w => w.Company);
    }
}
