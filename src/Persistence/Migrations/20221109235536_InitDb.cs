using System;
using Microsoft.EntityFrameworkCore.Migrations;
using TestMaker.Domain.Entities;
using TestMaker.Identity.Constants;

#nullable disable

namespace TestMaker.Persistence.Migrations
{
    /// <inheritdoc />
    public partial class InitDb : Migration
    {
        private void SeedDefaultCompanyData(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.Sql($"Insert Into [identity].Companies(Id, Name, CreatedAt, Status) Values('{DefaultCompanyConstants.Id}','{DefaultCompanyConstants.Name}','{DateTime.UtcNow}',1);");
            migrationBuilder.Sql("Insert Into dbo.Levels(Id, Name, CompanyId, CreatedById, CreatedByEmail, CreatedByFirstName, CreatedByLastName, CreatedAt, IsDeleted) Values" +
                $"(NEWID(),'{nameof(Level.A1)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow}',0)," +
                $"(NEWID(),'{nameof(Level.A2)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow}',0)," +
                $"(NEWID(),'{nameof(Level.B1)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow}',0)," +
                $"(NEWID(),'{nameof(Level.B2)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow}',0)," +
                $"(NEWID(),'{nameof(Level.C1)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow}',0)," +
                $"(NEWID(),'{nameof(Level.C2)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow}',0);");

            migrationBuilder.Sql("Insert Into dbo.Skills(Id, Name, CompanyId, CreatedById, CreatedByEmail, CreatedByFirstName, CreatedByLastName, CreatedAt, IsDeleted) Values" +
                $"(NEWID(),'{nameof(Skill.Essay)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow}',0)," +
                $"(NEWID(),'{nameof(Skill.Grammar)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow}',0)," +
                $"(NEWID(),'{nameof(Skill.Listening)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow}',0)," +
                $"(NEWID(),'{nameof(Skill.Reading)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow}',0)," +
                $"(NEWID(),'{nameof(Skill.Speaking)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow}',0)," +
                $"(NEWID(),'{nameof(Skill.Vacabulary)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow}',0)," +
                $"(NEWID(),'{nameof(Skill.Writing)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow}',0);");

            migrationBuilder.Sql("Insert Into dbo.QuestionTypes(Id, Name, CompanyId, CreatedById, CreatedByEmail, CreatedByFirstName, CreatedByLastName, CreatedAt, IsDeleted) Values" +
                $"(NEWID(),'{nameof(QuestionType.Article)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow}',0)," +
                $"(NEWID(),'{nameof(QuestionType.Essay)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow}',0)," +
                $"(NEWID(),'{nameof(QuestionType.Passage)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow}',0)," +
                $"(NEWID(),'True/False','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow}',0);");
            
            migrationBuilder.Sql("Insert Into dbo.DifficultyLevels(Id, Name, CompanyId, CreatedById, CreatedByEmail, CreatedByFirstName, CreatedByLastName, CreatedAt, IsDeleted) Values" +
                $"(NEWID(),'{nameof(DifficultyLevel.Easy)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow}',0)," +
                $"(NEWID(),'{nameof(DifficultyLevel.Medium)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow}',0)," +
                $"(NEWID(),'{nameof(DifficultyLevel.Hard)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow}',0);");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            DeleteDefaultCompanyData(migrationBuilder);

            migrationBuilder.DropTable(
                name: "AspNetRoleClaims",
                schema: "identity");

            migrationBuilder.DropTable(
                name: "AspNetUserClaims",
                schema: "identity");

            migrationBuilder.DropTable(
                name: "AspNetUserLogins",
                schema: "identity");

            migrationBuilder.DropTable(
                name: "AspNetUserRoles",
                schema: "identity");

            migrationBuilder.DropTable(
                name: "AspNetUserTokens",
                schema: "identity");

            migrationBuilder.DropTable(
                name: "DifficultyLevels",
                schema: "dbo");

            migrationBuilder.DropTable(
                name: "QuestionTypes",
                schema: "dbo");

            migrationBuilder.DropTable(
                name: "RefreshTokens",
                schema: "identity");

            migrationBuilder.DropTable(
                name: "Skills",
                schema: "dbo");

            migrationBuilder.DropTable(
                name: "SubjectLevels",
                schema: "dbo");

            migrationBuilder.DropTable(
                name: "AspNetRoles",
                schema: "identity");

            migrationBuilder.DropTable(
                name: "AspNetUsers",
                schema: "identity");

            migrationBuilder.DropTable(
                name: "Levels",
                schema: "dbo");

            migrationBuilder.DropTable(
                name: "Subjects",
                schema: "dbo");

            migrationBuilder.DropTable(
                name: "Companies",
                schema: "identity");
        }

        private void DeleteDefaultCompanyData(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.Sql($"Delete dbo.Levels Where CompanyId='{DefaultCompanyConstants.Id}'");
            migrationBuilder.Sql($"Delete dbo.Skills Where CompanyId='{DefaultCompanyConstants.Id}'");
            migrationBuilder.Sql($"Delete dbo.QuestionTypes Where CompanyId='{DefaultCompanyConstants.Id}'");
            migrationBuilder.Sql($"Delete dbo.DifficultyLevels Where CompanyId='{DefaultCompanyConstants.Id}'");
            migrationBuilder.Sql($"Delete [identity].Companies Where Id='{DefaultCompanyConstants.Id}'");
        }
    }
}
