/*
 * A company-scoped named level, linked to subjects through subject-level rows and referenced by
 * questions through LevelId.
 */
using TestMaker.Identity.Persistence.Entities;
using TestMaker.Persistence.Entities.Base;

namespace TestMaker.Persistence.Entities;

public class LevelEntity : EntityBase<Guid>, ICompanyEntity
{
    public string Name { get; set; }
    
    public Guid CompanyId { get; set; }
    
    public virtual CompanyEntity Company { get; set; }
}
