/*
 * Tests that the rows a query returns follow the security context, and that a question's graph
 * saves and loads back through the model. xUnit creates an instance per test, so each test gets
 * its own in-memory SQLite connection. The constructor creates the schema and seeds two companies
 * as sysadmin. Contexts are built over that connection and disposed in turn, and Dispose closes
 * the connection, which drops the database.
 */
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using TestMaker.Identity.Persistence.Entities;
using TestMaker.Persistence.Contexts;
using TestMaker.Persistence.Entities;
using TestMaker.Security;

namespace TestMaker.Persistence.Tests;

// In-memory SQLite stands in for SQL Server.
public sealed class DataAccessTests : IDisposable
{
    /// <summary>
    /// The ids are static and shared by every test. Each test still starts from an empty database
    /// holding only these two companies.
    /// </summary>
    private static readonly Guid CompanyA = Guid.NewGuid();
    private static readonly Guid CompanyB = Guid.NewGuid();
    private static readonly ISecurityContext SysAdmin = new SecurityContext(true, Guid.Empty);

    private readonly SqliteConnection _connection = new("DataSource=:memory:");

    public DataAccessTests()
    {
        // The connection must be open before the first context so that the in-memory database
        // survives across the contexts of a test.
        _connection.Open();
        using var context = Context(SysAdmin);
        context.Database.EnsureCreated();
        // Only Id and Name are set. These rows exist so that the test data can reference them
        // through CompanyId.
        context.Companies.AddRange(new CompanyEntity { Id = CompanyA, Name = "A" }, new CompanyEntity { Id = CompanyB, Name = "B" });
        context.SaveChanges();
    }

    public void Dispose() => _connection.Dispose();

    private TestMakerDbContext Context(ISecurityContext securityContext) =>
        new(new DbContextOptionsBuilder<TestMakerDbContext>().UseSqlite(_connection).Options, securityContext);

    /// <summary>
    /// Sorting by name makes the assertions independent of row order. The query passes through the
    /// caller's filters.
    /// </summary>
    private static string[] LevelNames(TestMakerDbContext context) =>
        context.Levels.OrderBy(x => x.Name).Select(x => x.Name).ToArray();

    [Fact]
    public void EachUserSeesTheRowsOfItsOwnSecurityContext()
    {
        using (var context = Context(SysAdmin))
        {
            // A1 is live in company A, A2 is soft-deleted in company A, and B1 belongs to company
            // B.
            context.Levels.AddRange(
                new LevelEntity { Name = "A1", CompanyId = CompanyA },
                new LevelEntity { Name = "A2", CompanyId = CompanyA, IsDeleted = true },
                new LevelEntity { Name = "B1", CompanyId = CompanyB });
            context.SaveChanges();
            // Even a sysadmin does not see the soft-deleted A2.
            Assert.Equal(["A1", "B1"], LevelNames(context));
        }

        using (var context = Context(new SecurityContext(false, CompanyA)))
        {
            // Company A's user sees only its own live row.
            Assert.Equal(["A1"], LevelNames(context));
        }
        using (var context = Context(new SecurityContext(false, CompanyB)))
        {
            Assert.Equal(["B1"], LevelNames(context));
        }
        using (var context = Context(SysAdmin))
        {
            // A later sysadmin context reuses the cached sysadmin model and gets the same result
            // as before the company users ran.
            Assert.Equal(["A1", "B1"], LevelNames(context));
        }
    }

    [Fact]
    public void QuestionLoadsWithItsLookupsAndFiles_SubjectLevelWithItsSubjectAndLevel()
    {
        // Level and subject are held in variables so that the question and the SubjectLevel share
        // the same instances.
        var level = new LevelEntity { Name = "B2", CompanyId = CompanyA };
        var subject = new SubjectEntity { Name = "Travel", CompanyId = CompanyA };
        var question = new QuestionEntity
        {
            Level = level,
            Subject = subject,
            Skill = new SkillEntity { Name = "Reading", CompanyId = CompanyA },
            QuestionType = new QuestionTypeEntity { Name = "Passage", CompanyId = CompanyA },
            DifficultyLevel = new DifficultyLevelEntity { Name = "Hard", CompanyId = CompanyA },
            QuestionText = "Where?",
            AnswerText = "Here.",
            CompanyId = CompanyA
        };
        var file = new FileResourceEntity("map.png", "/files/map.png", CompanyA) { Type = FileResourceType.Image };
        using (var context = Context(SysAdmin))
        {
            context.AddRange(question, file, new SubjectLevelEntity { Subject = subject, Level = level });
            // The join row is linked by key values after the question and file are tracked.
            context.QuestionFiles.Add(new QuestionFileEntity { QuestionId = question.Id, FileResourceId = file.Id });
            context.SaveChanges();
        }

        // The rows are read back as a company A user to show that its filters let company A rows
        // through.
        using (var context = Context(new SecurityContext(false, CompanyA)))
        {
            // Include paths that go through Question load the question and all five of its lookups
            // together with the file.
            var questionFile = context.QuestionFiles
                .Include(x => x.File)
                .Include(x => x.Question.Level)
                .Include(x => x.Question.Subject)
                .Include(x => x.Question.Skill)
                .Include(x => x.Question.QuestionType)
                .Include(x => x.Question.DifficultyLevel)
                .Single();
            var loaded = questionFile.Question;
            Assert.Equal(["B2", "Travel", "Reading", "Passage", "Hard"],
                [loaded.Level.Name, loaded.Subject.Name, loaded.Skill.Name, loaded.QuestionType.Name, loaded.DifficultyLevel.Name]);
            // The test expects IncludedQuestionCount to be 1 for a question saved without setting
            // it.
            Assert.Equal(1, loaded.IncludedQuestionCount);
            Assert.Equal("map.png", questionFile.File.FriendlyName);
            Assert.Equal(FileResourceType.Image, questionFile.File.Type);

            // Single fails unless exactly one subject-level row is visible.
            var subjectLevel = context.SubjectLevels.Include(x => x.Subject).Include(x => x.Level).Single();
            Assert.Equal(("Travel", "B2"), (subjectLevel.Subject.Name, subjectLevel.Level.Name));
        }
    }

    /// <summary>
    /// CurrentUser is created once per instance from the primary constructor parameters.
    /// </summary>
    private sealed class SecurityContext(bool isSysAdmin, Guid companyId) : ISecurityContext
    {
        public bool IsSysAdmin => isSysAdmin;
        public CurrentUser CurrentUser { get; } = new() { CompanyId = companyId };
    }
}
