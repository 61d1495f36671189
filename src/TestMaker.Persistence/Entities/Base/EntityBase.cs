/*
 * Base class for persisted records: a key of the type given by the subclass, plus audit columns
 * recording who created, last updated and soft-deleted a row and when. It is exposed through the
 * creatable, updatable and soft-delete interfaces.
 */
namespace TestMaker.Persistence.Entities.Base;

public class EntityBase<TKey>: ICreatable, IUpdatable, ISoftDelete
{
    public TKey Id { get; set; }

    public string CreatedById { get; set; }
    public string CreatedByEmail { get; set; }
    public string CreatedByFirstName { get; set; }
    public string CreatedByLastName { get; set; }
    public DateTime CreatedAt { get; set; }

    public string DeletedById { get; set; }
    public string DeletedByEmail { get; set; }
    public string DeletedByFirstName { get; set; }
    public string DeletedByLastName { get; set; }

    /// <summary>
    /// The soft-delete flag. Each entity configuration's query filter excludes rows where this is
    /// true, so deleted rows stay in the table but drop out of queries.
    /// </summary>
    public bool IsDeleted { get; set; }
    public DateTime? DeletedAt { get; set; }

    public string UpdatedById { get; set; }
    public string UpdatedByEmail { get; set; }
    public string UpdatedByFirstName { get; set; }
    public string UpdatedByLastName { get; set; }
    public DateTime? UpdatedAt { get; set; }
}
