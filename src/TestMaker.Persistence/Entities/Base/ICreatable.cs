/*
 * Audit fields recording who created a row, by id, email and name, and when.
 */
namespace TestMaker.Persistence.Entities.Base;

public interface ICreatable
{
    string CreatedById { get; set; }
    string CreatedByEmail { get; set; }
    string CreatedByFirstName { get; set; }
    string CreatedByLastName { get; set; }
    DateTime CreatedAt { get; set; }
}
