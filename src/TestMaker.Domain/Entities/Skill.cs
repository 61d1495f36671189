/*
 * Seven skill names; the migration tests expect one seed row per name.
 */
namespace TestMaker.Domain.Entities;

public enum Skill
{
    Essay,
    Grammar,
    Listening,
    Reading,
    Speaking,
    Vacabulary,
    Writing
}
