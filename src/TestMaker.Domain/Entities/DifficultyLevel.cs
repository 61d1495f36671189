/*
 * Three difficulty names; the migration tests expect one seed row for each name.
 */
namespace TestMaker.Domain.Entities;

public enum DifficultyLevel
{
    Easy,
    Medium,
    Hard
}
