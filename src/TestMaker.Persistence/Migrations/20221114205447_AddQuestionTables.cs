/*
 * Adds an EF Core schema migration for questions and their attached files. Up creates a Questions
 * table tied to five lookup tables, a FileResources table, and a QuestionFiles join table linking
 * the two. Down removes all three in an order that respects their foreign keys.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace TestMaker.Persistence.Migrations
{
    public partial class AddQuestionTables : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            InitDb.CreateCompanyTable(migrationBuilder, "Questions", table =>
            {
                table.Column<Guid>(name: "LevelId");
                table.Column<Guid>(name: "SubjectId");
                table.Column<Guid>(name: "SkillId");
                table.Column<Guid>(name: "QuestionTypeId");
                table.Column<Guid>(name: "DifficultyLevelId");
                table.Column<string>(name: "QuestionText");
                table.Column<string>(name: "AnswerText");
                // Rows inserted without this column get 1.
                table.Column<int>(name: "IncludedQuestionCount", defaultValue: 1);
            });

            // Each name is pluralised by appending "s". For example, "QuestionType" yields column
            // QuestionTypeId, principal table dbo.QuestionTypes and key
            // FK_Questions_QuestionTypes_QuestionTypeId. The migration fails if any of those
            // lookup tables is absent.
            foreach (var lookup in new[] { "Level", "Subject", "Skill", "QuestionType", "DifficultyLevel" })
            {
                migrationBuilder.AddForeignKey(
                    name: $"FK_Questions_{lookup}s_{lookup}Id",
                    schema: "dbo",
                    table: "Questions",
                    column: $"{lookup}Id",
                    principalSchema: "dbo",
                    principalTable: $"{lookup}s",
                    principalColumn: "Id");
            }

            InitDb.CreateCompanyTable(migrationBuilder, "FileResources", table =>
            {
                table.Column<string>(name: "FriendlyName", maxLength: 255);
                table.Column<string>(name: "Path");
                table.Column<int>(name: "Type");
            });

            // The join table gives a many-to-many link between questions and file resources.
            migrationBuilder.CreateTable(
                name: "QuestionFiles",
                schema: "dbo",
                columns: table => new
                {
                    QuestionId = table.Column<Guid>(),
                    FileResourceId = table.Column<Guid>()
                },
                constraints: table =>
                {
                    // The composite key stops the same file from being attached to one question
                    // twice.
                    table.PrimaryKey("PK_QuestionFiles", x => new { x.QuestionId, x.FileResourceId });
                    // Both foreign keys target an Id column, so FileResources and Questions must
                    // be created before this table.
                    table.ForeignKey("FK_QuestionFiles_FileResources_FileResourceId", x => x.FileResourceId, principalSchema: "dbo", principalTable: "FileResources", principalColumn: "Id");
                    table.ForeignKey("FK_QuestionFiles_Questions_QuestionId", x => x.QuestionId, principalSchema: "dbo", principalTable: "Questions", principalColumn: "Id");
                });
        }

        /// <summary>
        /// QuestionFiles is dropped first because its foreign keys reference the other two tables.
        /// The lookup tables stay.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "QuestionFiles",
                schema: "dbo");

            migrationBuilder.DropTable(
                name: "FileResources",
                schema: "dbo");

            migrationBuilder.DropTable(
                name: "Questions",
                schema: "dbo");
        }
    }
}
