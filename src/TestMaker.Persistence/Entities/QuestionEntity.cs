/*
 * A company-scoped question holding question and answer text. It is classified by level, subject,
 * skill, question type and difficulty, each through a Guid foreign key paired with a navigation
 * property.
 */
using TestMaker.Identity.Persistence.Entities;
using TestMaker.Persistence.Entities.Base;

namespace TestMaker.Persistence.Entities;

public class QuestionEntity : EntityBase<Guid>, ICompanyEntity
{
    public Guid LevelId { get; set; }
    public Guid SubjectId { get; set; }
    public Guid SkillId { get; set; }
    public Guid QuestionTypeId { get; set; }
    public Guid DifficultyLevelId { get; set; }
    
    public string QuestionText { get; set; }
    public string AnswerText { get; set; }

    /// <summary>
    /// Starts at 1 in code, which matches the database default set in the configuration, so a newly
    /// created question counts as one question unless it is changed.
    /// </summary>
    public int IncludedQuestionCount { get; set; } = 1;
    
    public virtual LevelEntity Level { get; set; }
    public virtual SubjectEntity Subject { get; set; }
    public virtual SkillEntity Skill { get; set; }
    public virtual QuestionTypeEntity QuestionType { get; set; }
    public virtual DifficultyLevelEntity DifficultyLevel { get; set; }
    
    public Guid CompanyId { get; set; }
    
    public virtual CompanyEntity Company { get; set; }
}
