/*
 * Six level names from A1 to C2; the migration tests expect each one seeded.
 */
namespace TestMaker.Domain.Entities;

public enum Level
{
    A1,
    A2,
    B1,
    B2,
    C1,
    C2
}
