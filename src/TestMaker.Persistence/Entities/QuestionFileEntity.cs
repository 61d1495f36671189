/*
 * A join row linking a question to a file resource; it has no audit fields, soft-delete flag or
 * company scope of its own.
 */
namespace TestMaker.Persistence.Entities;

public class QuestionFileEntity
{
    public Guid QuestionId { get; set; }
    public Guid FileResourceId { get; set; }
    
    public virtual QuestionEntity Question { get; set; }
    public virtual FileResourceEntity File { get; set; }
}
