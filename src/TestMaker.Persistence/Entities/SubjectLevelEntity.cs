/*
 * A join row pairing a subject with a level, keyed by both ids, with no audit or company data.
 */
namespace TestMaker.Persistence.Entities;

public class SubjectLevelEntity
{
    public Guid SubjectId { get; set; }
    public Guid LevelId { get; set; }
    
    public virtual SubjectEntity Subject { get; set; }
    public virtual LevelEntity Level { get; set; }
}
