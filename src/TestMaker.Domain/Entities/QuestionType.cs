/*
 * Three question type names; the migration tests expect a seed row for each.
 */
namespace TestMaker.Domain.Entities;

public enum QuestionType
{
    Article,
    Essay,
    Passage
}
