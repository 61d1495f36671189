/*
 * Audit fields for the last update: who made it, by id, email and name, and a nullable time.
 */
namespace TestMaker.Persistence.Entities.Base;

public interface IUpdatable
{
    string UpdatedById { get; set; }
    string UpdatedByEmail { get; set; }
    string UpdatedByFirstName { get; set; }
    string UpdatedByLastName { get; set; }
    DateTime? UpdatedAt { get; set; }
}
