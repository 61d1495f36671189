/*
 * A company-scoped record of a stored file, holding a display name, a path and a file type.
 */
using TestMaker.Identity.Persistence.Entities;
using TestMaker.Persistence.Entities.Base;

namespace TestMaker.Persistence.Entities;

public class FileResourceEntity : EntityBase<Guid>, ICompanyEntity
{
    public string FriendlyName { get; set; }
    public string Path { get; set; }
    public FileResourceType Type { get; set; }
    public Guid CompanyId { get; set; }
    
    public virtual CompanyEntity Company { get; set; }

    /// <summary>
    /// Sets only the name, path and company, so Type and the inherited audit fields are left at
    /// their defaults.
    /// </summary>
    public FileResourceEntity(string friendlyName, string path, Guid companyId)
    {
        FriendlyName = friendlyName;
        Path = path;
        CompanyId = companyId;
    }
}
