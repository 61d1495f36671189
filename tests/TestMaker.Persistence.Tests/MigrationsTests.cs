/*
 * Checks the SQL Server script that the migrations generate, built from the design-time factory's
 * context without touching a database. For Up, it checks that each table is created in its schema
 * and that the default company seed comes after the tables. It also checks that each lookup name
 * is seeded for that company and that no dbo reference or company key cascades on delete. Seed
 * dates must come out in sortable form even under a Thai culture. For Down, it checks that the
 * default company's rows are deleted in order before the tables are dropped.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using TestMaker.Domain.Entities;
using TestMaker.Identity.Constants;
using TestMaker.Persistence.Contexts;

namespace TestMaker.Persistence.Tests;

public class MigrationsTests
{
    /// <summary>
    /// Tables expected in the identity schema.
    /// </summary>
    private static readonly string[] IdentityTables =
    [
        "Companies", "AspNetRoles", "AspNetUsers", "AspNetRoleClaims", "AspNetUserClaims",
        "AspNetUserLogins", "AspNetUserRoles", "AspNetUserTokens", "RefreshTokens"
    ];

    /// <summary>
    /// Tables expected in the dbo schema.
    /// </summary>
    private static readonly string[] DboTables =
    [
        "Levels", "Subjects", "Skills", "QuestionTypes", "DifficultyLevels",
        "SubjectLevels", "Questions", "FileResources", "QuestionFiles"
    ];

    /// <summary>
    /// Null for both migrations scripts everything from an empty database up to the latest
    /// migration.
    /// </summary>
    private static string Script(string fromMigration, string toMigration)
    {
        using var context = new TestMakerDbContextFactory().CreateDbContext([]);
        return context.GetService<IMigrator>().GenerateScript(fromMigration, toMigration);
    }

    [Fact]
    public void Up_CreatesEachTableInItsSchemaThenSeedsTheDefaultCompany()
    {
        var script = Script(null, null);

        foreach (var table in IdentityTables)
        {
            Assert.Contains($"CREATE TABLE [identity].[{table}]", script);
        }
        foreach (var table in DboTables)
        {
            Assert.Contains($"CREATE TABLE [dbo].[{table}]", script);
        }
        // If the seed text is missing, IndexOf returns -1 and the next assertion fails.
        var seed = script.IndexOf($"Values('{DefaultCompanyConstants.Id}','{DefaultCompanyConstants.Name}'", StringComparison.Ordinal);
        Assert.True(seed > script.IndexOf("CREATE TABLE [dbo].[SubjectLevels]", StringComparison.Ordinal));
        // Every enum name, plus True/False, must appear as a seed row with a NEWID key and the
        // default company's id.
        var names = Enum.GetNames<Level>().Concat(Enum.GetNames<Skill>()).Concat(Enum.GetNames<QuestionType>())
            .Concat(Enum.GetNames<DifficultyLevel>()).Append("True/False");
        foreach (var name in names)
        {
            Assert.Contains($"(NEWID(),'{name}','{DefaultCompanyConstants.Id}'", script);
        }
        // SQL Server refuses a table reached by two cascade paths.
        Assert.DoesNotContain(script.Split('\n'), line => line.Contains("REFERENCES [dbo]") && line.Contains("CASCADE"));
        // No foreign key to the Companies key may cascade on delete.
        Assert.DoesNotContain(script.Split('\n'), line => line.Contains("[Companies] ([Id]) ON DELETE CASCADE"));
    }

    [Fact]
    public void Up_WritesTheSeedDatesTheSameWayInADayFirstCulture()
    {
        // The culture is saved here and restored in finally, so other tests on this thread keep
        // the original.
        var current = CultureInfo.CurrentCulture;
        // Day first, and years of the Buddhist calendar.
        CultureInfo.CurrentCulture = new CultureInfo("th-TH");
        try
        {
            // Collects each quoted value that sits directly before a one-digit value closing a
            // row.
            var dates = Regex.Matches(Script(null, null), @"'([^']*)',\d\)[,;]").Select(match => match.Groups[1].Value).ToList();

            // The enum names give 6 + 7 + 3 + 3 seed rows; adding True/False and the company gives
            // 21 dates.
            Assert.Equal(1 + 6 + 7 + 4 + 3, dates.Count);
            // Each date must parse in the invariant sortable format "s" and fall within the last
            // five minutes. A Buddhist-calendar year or a day-first layout would fail this check.
            Assert.All(dates, date =>
                Assert.InRange(DateTime.ParseExact(date, "s", CultureInfo.InvariantCulture), DateTime.UtcNow.AddMinutes(-5), DateTime.UtcNow));
        }
        finally
        {
            CultureInfo.CurrentCulture = current;
        }
    }

    [Fact]
    public void Down_DeletesTheDefaultCompanyDataThenDropsEachTable()
    {
        // Scripts the Down steps from AddQuestionTables back to an empty database.
        var script = Script("AddQuestionTables", Migration.InitialDatabase);

        // The company row must be deleted after its dbo.Levels rows and before the Levels table is
        // dropped.
        var delete = script.IndexOf($"Delete [identity].Companies Where Id='{DefaultCompanyConstants.Id}'", StringComparison.Ordinal);
        Assert.True(delete > script.IndexOf($"Delete dbo.Levels Where CompanyId='{DefaultCompanyConstants.Id}'", StringComparison.Ordinal));
        Assert.True(delete < script.IndexOf("DROP TABLE [dbo].[Levels]", StringComparison.Ordinal));
        foreach (var table in IdentityTables)
        {
            Assert.Contains($"DROP TABLE [identity].[{table}]", script);
        }
        foreach (var table in DboTables)
        {
            Assert.Contains($"DROP TABLE [dbo].[{table}]", script);
        }
    }
}
