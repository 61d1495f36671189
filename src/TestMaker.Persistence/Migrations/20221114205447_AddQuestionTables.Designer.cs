using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using TestMaker.Persistence.Contexts;

namespace TestMaker.Persistence.Migrations
{
    [DbContext(typeof(TestMakerDbContext))]
    [Migration("20221114205447_AddQuestionTables")]
    public partial class AddQuestionTables : Migration
    {
    }
}
