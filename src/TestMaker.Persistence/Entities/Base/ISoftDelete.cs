/*
 * Soft-delete flag plus who deleted a row and when. The tests show that rows with IsDeleted set
 * are hidden by the query filters.
 */
namespace TestMaker.Persistence.Entities.Base;

public interface ISoftDelete
{
    string DeletedById { get; set; }
    string DeletedByEmail { get; set; }
    string DeletedByFirstName { get; set; }
    string DeletedByLastName { get; set; }
    bool IsDeleted { get; set; }
    DateTime? DeletedAt { get; set; }
}
