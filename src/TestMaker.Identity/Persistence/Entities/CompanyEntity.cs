/*
 * Company row that company-owned rows point to through their CompanyId value.
 */
namespace TestMaker.Identity.Persistence.Entities;

public class CompanyEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public DateTime CreatedAt { get; set; }
    public int Status { get; set; }
}
