using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using TestMaker.Persistence.Contexts;

namespace TestMaker.Persistence.Migrations
{
    [DbContext(typeof(TestMakerDbContext))]
    [Migration("20221109235536_InitDb")]
    public partial class InitDb : Migration
    {
    }
}
