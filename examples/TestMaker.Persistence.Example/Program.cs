// Plays the back end's part: in-memory SQLite stands in for SQL Server, and each user gets a security context.
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using TestMaker.Identity.Persistence.Entities;
using TestMaker.Persistence.Contexts;
using TestMaker.Persistence.Entities;
using TestMaker.Security;

// An in-memory SQLite database lives only while its connection is open, so every context below
// shares this one connection in order to see the same data.
using var connection = new SqliteConnection("DataSource=:memory:");
// The connection is opened before any context uses it, so EF does not close it between contexts
// and drop the database.
connection.Open();

// Builds a fresh context for the given user over the shared connection. Its model is picked by
// that user's cache key.
TestMakerDbContext Context(ISecurityContext securityContext) =>
    new(new DbContextOptionsBuilder<TestMakerDbContext>().UseSqlite(connection).Options, securityContext);

var sysAdmin = new SecurityContext(true, Guid.Empty);
// Each company gets a new random id. Status is set to 1 as it stands.
var companies = new[] { "Alpha", "Beta" }
    .Select(name => new CompanyEntity { Id = Guid.NewGuid(), Name = name, CreatedAt = DateTime.UtcNow, Status = 1 })
    .ToArray();

// Seeding runs as sysadmin.
using (var context = Context(sysAdmin))
{
    context.Database.EnsureCreated();
    foreach (var company in companies)
    {
        // Each company gets its own lookup rows, tagged with its CompanyId, so a company user sees
        // only its own.
        var level = new LevelEntity { Name = "B1", CompanyId = company.Id };
        var subject = new SubjectEntity { Name = $"{company.Name} travel", CompanyId = company.Id };
        var skill = new SkillEntity { Name = "Reading", CompanyId = company.Id };
        var questionType = new QuestionTypeEntity { Name = "Passage", CompanyId = company.Id };
        var difficultyLevel = new DifficultyLevelEntity { Name = "Medium", CompanyId = company.Id };
        // Both questions of a company reuse the same lookup instances, so they point to the same
        // lookup rows rather than duplicating them.
        QuestionEntity Question(string text, bool isDeleted) => new()
        {
            Level = level, Subject = subject, Skill = skill, QuestionType = questionType, DifficultyLevel = difficultyLevel,
            QuestionText = text, AnswerText = "See the map.", IsDeleted = isDeleted, CompanyId = company.Id
        };
        var question = Question($"Where is {company.Name}'s office?", false);
        var file = new FileResourceEntity($"{company.Name} map.png", $"/files/{company.Id}/map.png", company.Id)
        {
            Type = FileResourceType.Image
        };
        // AddRange also tracks the lookups reachable from each question and the subject and level
        // that the SubjectLevel links. The second question is stored with IsDeleted set.
        context.AddRange(company, question, Question($"{company.Name}'s deleted question", true), file,
            new SubjectLevelEntity { Subject = subject, Level = level });
        // The file link is set by key values, not navigations. It comes after AddRange, once
        // question and file are tracked.
        context.QuestionFiles.Add(new QuestionFileEntity { QuestionId = question.Id, FileResourceId = file.Id });
    }
    // A single SaveChanges writes both companies' graphs.
    context.SaveChanges();
}

var users = new (string Name, ISecurityContext SecurityContext)[]
{
    ("Alpha's user", new SecurityContext(false, companies[0].Id)),
    ("Beta's user", new SecurityContext(false, companies[1].Id)),
    ("The system administrator", sysAdmin)
};
// Each user gets a new context, so the query filters come from the model for that user's security
// context.
foreach (var user in users)
{
    using var context = Context(user.SecurityContext);
    Console.WriteLine($"{user.Name} sees:");
    // Which questions come back is decided by this user's query filters. The Include calls load
    // the five lookups in the same query.
    var questions = context.Questions
        .Include(x => x.Level).Include(x => x.Subject).Include(x => x.Skill)
        .Include(x => x.QuestionType).Include(x => x.DifficultyLevel)
        .OrderBy(x => x.QuestionText).ToList();
    foreach (var question in questions)
    {
        // Runs one query per question to fetch the friendly names of its attached files.
        var files = context.QuestionFiles.Where(x => x.QuestionId == question.Id).Select(x => x.File.FriendlyName).ToList();
        Console.WriteLine($"  {question.QuestionText} [{question.Level.Name}, {question.Subject.Name}, {question.Skill.Name}, " +
            $"{question.QuestionType.Name}, {question.DifficultyLevel.Name}] files: {string.Join(", ", files)}");
    }
}

record SecurityContext(bool IsSysAdmin, Guid CompanyId) : ISecurityContext
{
    /// <summary>
    /// Returns a new CurrentUser on every read, carrying only the record's CompanyId.
    /// </summary>
    public CurrentUser CurrentUser => new() { CompanyId = CompanyId };
}
