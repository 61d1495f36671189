/*
 * Contract for rows owned by a company, both by key and by navigation.
 */
namespace TestMaker.Identity.Persistence.Entities;

public interface ICompanyEntity
{
    Guid CompanyId { get; set; }
    CompanyEntity Company { get; set; }
}
