using Microsoft.EntityFrameworkCore.Migrations;

namespace TestMaker.Persistence.Migrations
{
    public partial class AddQuestionTables : Migration
    {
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
