/*
 * Defines the first EF Core migration for this database. Up creates an identity schema with
 * company, user, role, login, token and refresh-token tables, and a dbo schema with per-company
 * lookup tables, then seeds default data. Down deletes that seed data and drops every table Up
 * creates. Repeated table shapes come from helpers: CreateClaimsTable builds the two claim tables,
 * and CreateNamedTable passes a Name column to CreateCompanyTable, which adds the key, audit
 * columns and CompanyId. Call order matters throughout: tables come after the tables their foreign
 * keys point to, seeding runs only after every table exists, and Down removes rows and dependent
 * tables before the tables they reference.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using TestMaker.Domain.Entities;
using TestMaker.Identity.Constants;

#nullable disable

namespace TestMaker.Persistence.Migrations
{
    /// <inheritdoc />
    public partial class InitDb : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // EnsureSchema creates a schema only when it is missing, and both schemas must exist
            // before any CreateTable below names them.
            migrationBuilder.EnsureSchema(
                name: "identity");

            migrationBuilder.EnsureSchema(
                name: "dbo");

            // Companies is created first because every dbo table built by CreateCompanyTable has a
            // foreign key to its Id. Status is a plain int with no constraint, and the seed writes
            // 1 into it.
            migrationBuilder.CreateTable(
                name: "Companies",
                schema: "identity",
                columns: table => new
                {
                    Id = table.Column<Guid>(),
                    Name = table.Column<string>(nullable: true),
                    CreatedAt = table.Column<DateTime>(),
                    Status = table.Column<int>()
                },
                constraints: table => table.PrimaryKey("PK_Companies", x => x.Id));

            // Role and user Ids are strings capped at 450 characters. Every column that points
            // back to them (RoleId, UserId and the claim owner columns) uses the same 450 limit,
            // so key and foreign-key columns match.
            migrationBuilder.CreateTable(
                name: "AspNetRoles",
                schema: "identity",
                columns: table => new
                {
                    Id = table.Column<string>(maxLength: 450),
                    Name = table.Column<string>(maxLength: 256, nullable: true),
                    NormalizedName = table.Column<string>(maxLength: 256, nullable: true),
                    ConcurrencyStamp = table.Column<string>(nullable: true)
                },
                constraints: table => table.PrimaryKey("PK_AspNetRoles", x => x.Id));

            // No foreign key ties AspNetUsers to Companies here. The only links involving it are
            // the tables below that reference its Id.
            migrationBuilder.CreateTable(
                name: "AspNetUsers",
                schema: "identity",
                columns: table => new
                {
                    Id = table.Column<string>(maxLength: 450),
                    UserName = table.Column<string>(maxLength: 256, nullable: true),
                    NormalizedUserName = table.Column<string>(maxLength: 256, nullable: true),
                    Email = table.Column<string>(maxLength: 256, nullable: true),
                    NormalizedEmail = table.Column<string>(maxLength: 256, nullable: true),
                    EmailConfirmed = table.Column<bool>(),
                    PasswordHash = table.Column<string>(nullable: true),
                    SecurityStamp = table.Column<string>(nullable: true),
                    ConcurrencyStamp = table.Column<string>(nullable: true),
                    PhoneNumber = table.Column<string>(nullable: true),
                    PhoneNumberConfirmed = table.Column<bool>(),
                    TwoFactorEnabled = table.Column<bool>(),
                    LockoutEnd = table.Column<DateTimeOffset>(nullable: true),
                    LockoutEnabled = table.Column<bool>(),
                    AccessFailedCount = table.Column<int>()
                },
                constraints: table => table.PrimaryKey("PK_AspNetUsers", x => x.Id));

            // Both claim tables reference AspNetRoles or AspNetUsers, so these calls must stay
            // after those two tables. The first call yields AspNetRoleClaims with a RoleId column
            // and FK_AspNetRoleClaims_AspNetRoles_RoleId.
            CreateClaimsTable(migrationBuilder, "AspNetRoleClaims", "RoleId", "AspNetRoles");
            CreateClaimsTable(migrationBuilder, "AspNetUserClaims", "UserId", "AspNetUsers");

            migrationBuilder.CreateTable(
                name: "AspNetUserLogins",
                schema: "identity",
                columns: table => new
                {
                    LoginProvider = table.Column<string>(maxLength: 450),
                    ProviderKey = table.Column<string>(maxLength: 450),
                    ProviderDisplayName = table.Column<string>(nullable: true),
                    UserId = table.Column<string>(maxLength: 450)
                },
                constraints: table =>
                {
                    // The key is the pair (LoginProvider, ProviderKey), so one external login maps
                    // to at most one row, while a single user may hold many logins through UserId.
                    table.PrimaryKey("PK_AspNetUserLogins", x => new { x.LoginProvider, x.ProviderKey });
                    // Cascade means deleting a user row also deletes its login rows; the same
                    // holds for user roles, tokens, refresh tokens and claims.
                    table.ForeignKey("FK_AspNetUserLogins_AspNetUsers_UserId", x => x.UserId, principalSchema: "identity", principalTable: "AspNetUsers", principalColumn: "Id", onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AspNetUserRoles",
                schema: "identity",
                columns: table => new
                {
                    UserId = table.Column<string>(maxLength: 450),
                    RoleId = table.Column<string>(maxLength: 450)
                },
                constraints: table =>
                {
                    // The composite key (UserId, RoleId) stores each user-role pairing once, and
                    // deleting either the user or the role cascades to the pairing rows.
                    table.PrimaryKey("PK_AspNetUserRoles", x => new { x.UserId, x.RoleId });
                    table.ForeignKey("FK_AspNetUserRoles_AspNetRoles_RoleId", x => x.RoleId, principalSchema: "identity", principalTable: "AspNetRoles", principalColumn: "Id", onDelete: ReferentialAction.Cascade);
                    table.ForeignKey("FK_AspNetUserRoles_AspNetUsers_UserId", x => x.UserId, principalSchema: "identity", principalTable: "AspNetUsers", principalColumn: "Id", onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AspNetUserTokens",
                schema: "identity",
                columns: table => new
                {
                    UserId = table.Column<string>(maxLength: 450),
                    LoginProvider = table.Column<string>(maxLength: 450),
                    Name = table.Column<string>(maxLength: 450),
                    Value = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // A user can hold many tokens, but only one per (LoginProvider, Name) pair.
                    table.PrimaryKey("PK_AspNetUserTokens", x => new { x.UserId, x.LoginProvider, x.Name });
                    table.ForeignKey("FK_AspNetUserTokens_AspNetUsers_UserId", x => x.UserId, principalSchema: "identity", principalTable: "AspNetUsers", principalColumn: "Id", onDelete: ReferentialAction.Cascade);
                });

            // RefreshTokens is keyed on its own Guid rather than on UserId, so one user may have
            // several refresh tokens at once. Token has no length limit and no index.
            migrationBuilder.CreateTable(
                name: "RefreshTokens",
                schema: "identity",
                columns: table => new
                {
                    Id = table.Column<Guid>(),
                    UserId = table.Column<string>(maxLength: 450),
                    Token = table.Column<string>(),
                    ExpiresAt = table.Column<DateTime>()
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_RefreshTokens", x => x.Id);
                    table.ForeignKey("FK_RefreshTokens_AspNetUsers_UserId", x => x.UserId, principalSchema: "identity", principalTable: "AspNetUsers", principalColumn: "Id", onDelete: ReferentialAction.Cascade);
                });

            // The filter lets any number of roles have a null NormalizedName while keeping
            // non-null names unique. The bracketed column name in the filter is SQL Server syntax.
            migrationBuilder.CreateIndex(
                name: "RoleNameIndex",
                schema: "identity",
                table: "AspNetRoles",
                column: "NormalizedName",
                unique: true,
                filter: "[NormalizedName] IS NOT NULL");

            // The same rule applies to users: no two users can share a non-null
            // NormalizedUserName.
            migrationBuilder.CreateIndex(
                name: "UserNameIndex",
                schema: "identity",
                table: "AspNetUsers",
                column: "NormalizedUserName",
                unique: true,
                filter: "[NormalizedUserName] IS NOT NULL");

            // Unlike the two indexes above, this one is not unique, so the database itself accepts
            // two users with the same NormalizedEmail.
            migrationBuilder.CreateIndex(
                name: "EmailIndex",
                schema: "identity",
                table: "AspNetUsers",
                column: "NormalizedEmail");

            // Each call creates a dbo table with an Id, a Name of the given maximum length and the
            // shared company columns. Levels caps Name at 50 characters and the others at 255.
            // Subjects is created but gets no seed rows below.
            CreateNamedTable(migrationBuilder, "Levels", 50);
            CreateNamedTable(migrationBuilder, "Subjects", 255);
            CreateNamedTable(migrationBuilder, "Skills", 255);
            CreateNamedTable(migrationBuilder, "QuestionTypes", 255);
            CreateNamedTable(migrationBuilder, "DifficultyLevels", 255);

            // SubjectLevels links Subjects and Levels many-to-many, so it must be created after
            // both of them.
            migrationBuilder.CreateTable(
                name: "SubjectLevels",
                schema: "dbo",
                columns: table => new
                {
                    SubjectId = table.Column<Guid>(),
                    LevelId = table.Column<Guid>()
                },
                constraints: table =>
                {
                    // The key order is (LevelId, SubjectId), so the key leads with LevelId, and
                    // each level-subject pair can be stored only once.
                    table.PrimaryKey("PK_SubjectLevels", x => new { x.LevelId, x.SubjectId });
                    // These two foreign keys set no onDelete, which EF Core migrations treat as no
                    // referential action. A level or subject still referenced here cannot be
                    // deleted until its SubjectLevels rows are gone.
                    table.ForeignKey("FK_SubjectLevels_Levels_LevelId", x => x.LevelId, principalSchema: "dbo", principalTable: "Levels", principalColumn: "Id");
                    table.ForeignKey("FK_SubjectLevels_Subjects_SubjectId", x => x.SubjectId, principalSchema: "dbo", principalTable: "Subjects", principalColumn: "Id");
                });

            // Seeding runs last because its inserts target Companies and the dbo tables created
            // above.
            SeedDefaultCompanyData(migrationBuilder);
        }

        /// <summary>
        /// Inserts the default company, then six levels, seven skills, four question types and
        /// three difficulty levels. Every one of these rows is owned by that company and credited
        /// to the SysAdmin user as creator.
        /// </summary>
        private void SeedDefaultCompanyData(MigrationBuilder migrationBuilder)
        {
            // The company insert must come before the others, since every later row's CompanyId
            // references it. {DateTime.UtcNow:s} renders the current UTC time as
            // "yyyy-MM-ddTHH:mm:ss" without fractional seconds, and each occurrence is evaluated
            // separately as the string is built.
            migrationBuilder.Sql($"Insert Into [identity].Companies(Id, Name, CreatedAt, Status) Values('{DefaultCompanyConstants.Id}','{DefaultCompanyConstants.Name}','{DateTime.UtcNow:s}',1);");
            // NEWID() gives each row its own Guid on the server. Name comes from nameof, so the
            // stored value is the member name exactly; nameof(Level.A1) stores "A1". The Deleted
            // and Updated columns are left out and stay null, while IsDeleted is written as 0.
            migrationBuilder.Sql("Insert Into dbo.Levels(Id, Name, CompanyId, CreatedById, CreatedByEmail, CreatedByFirstName, CreatedByLastName, CreatedAt, IsDeleted) Values" +
                $"(NEWID(),'{nameof(Level.A1)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow:s}',0)," +
                $"(NEWID(),'{nameof(Level.A2)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow:s}',0)," +
                $"(NEWID(),'{nameof(Level.B1)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow:s}',0)," +
                $"(NEWID(),'{nameof(Level.B2)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow:s}',0)," +
                $"(NEWID(),'{nameof(Level.C1)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow:s}',0)," +
                $"(NEWID(),'{nameof(Level.C2)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow:s}',0);");

            // These rows have the same shape as the levels. nameof(Skill.Vacabulary) stores the
            // member's spelling "Vacabulary" as it stands, and renaming any of these members
            // changes what a fresh database receives.
            migrationBuilder.Sql("Insert Into dbo.Skills(Id, Name, CompanyId, CreatedById, CreatedByEmail, CreatedByFirstName, CreatedByLastName, CreatedAt, IsDeleted) Values" +
                $"(NEWID(),'{nameof(Skill.Essay)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow:s}',0)," +
                $"(NEWID(),'{nameof(Skill.Grammar)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow:s}',0)," +
                $"(NEWID(),'{nameof(Skill.Listening)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow:s}',0)," +
                $"(NEWID(),'{nameof(Skill.Reading)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow:s}',0)," +
                $"(NEWID(),'{nameof(Skill.Speaking)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow:s}',0)," +
                $"(NEWID(),'{nameof(Skill.Vacabulary)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow:s}',0)," +
                $"(NEWID(),'{nameof(Skill.Writing)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow:s}',0);");

            // The fourth row's Name is written as the literal 'True/False', since a slash cannot
            // be part of a C# member name for nameof to return.
            migrationBuilder.Sql("Insert Into dbo.QuestionTypes(Id, Name, CompanyId, CreatedById, CreatedByEmail, CreatedByFirstName, CreatedByLastName, CreatedAt, IsDeleted) Values" +
                $"(NEWID(),'{nameof(QuestionType.Article)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow:s}',0)," +
                $"(NEWID(),'{nameof(QuestionType.Essay)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow:s}',0)," +
                $"(NEWID(),'{nameof(QuestionType.Passage)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow:s}',0)," +
                $"(NEWID(),'True/False','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow:s}',0);");
            
            // Difficulty levels follow the same pattern and produce three rows.
            migrationBuilder.Sql("Insert Into dbo.DifficultyLevels(Id, Name, CompanyId, CreatedById, CreatedByEmail, CreatedByFirstName, CreatedByLastName, CreatedAt, IsDeleted) Values" +
                $"(NEWID(),'{nameof(DifficultyLevel.Easy)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow:s}',0)," +
                $"(NEWID(),'{nameof(DifficultyLevel.Medium)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow:s}',0)," +
                $"(NEWID(),'{nameof(DifficultyLevel.Hard)}','{DefaultCompanyConstants.Id}','{DefaultUserConstants.SysAdmin.Id}','{DefaultUserConstants.SysAdmin.Email}','{DefaultUserConstants.SysAdmin.FirstName}','{DefaultUserConstants.SysAdmin.LastName}','{DateTime.UtcNow:s}',0);");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Seed rows are deleted first, while the tables and their foreign keys still exist.
            DeleteDefaultCompanyData(migrationBuilder);

            // Tables that hold foreign keys are dropped before the tables they reference. The
            // claim, login, user-role, token and refresh-token tables go before AspNetRoles and
            // AspNetUsers.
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

            // These dbo tables reference only Companies, so they can be dropped anywhere before
            // Companies is.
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

            // Dropping SubjectLevels here, before Levels and Subjects, removes the last foreign
            // keys that point at those two tables.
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

            // Companies is dropped last because every dbo table's CompanyId referenced it.
            migrationBuilder.DropTable(
                name: "Companies",
                schema: "identity");
        }

        /// <summary>
        /// Finds rows by the default company's Id, which is the CompanyId value that
        /// SeedDefaultCompanyData wrote into each seeded row.
        /// </summary>
        private void DeleteDefaultCompanyData(MigrationBuilder migrationBuilder)
        {
            // The child-table deletes must run before the Companies delete. The company row cannot
            // be removed while any row still references it.
            migrationBuilder.Sql($"Delete dbo.Levels Where CompanyId='{DefaultCompanyConstants.Id}'");
            migrationBuilder.Sql($"Delete dbo.Skills Where CompanyId='{DefaultCompanyConstants.Id}'");
            migrationBuilder.Sql($"Delete dbo.QuestionTypes Where CompanyId='{DefaultCompanyConstants.Id}'");
            migrationBuilder.Sql($"Delete dbo.DifficultyLevels Where CompanyId='{DefaultCompanyConstants.Id}'");
            // [identity] is bracketed here and in the seed insert because IDENTITY is a reserved
            // word in T-SQL.
            migrationBuilder.Sql($"Delete [identity].Companies Where Id='{DefaultCompanyConstants.Id}'");
        }

        /// <summary>
        /// Builds a claims table in the identity schema whose owner column and foreign key take
        /// their names from the arguments. ownerTable must already exist with a string Id column.
        /// </summary>
        private static void CreateClaimsTable(MigrationBuilder migrationBuilder, string name, string ownerColumn, string ownerTable)
        {
            // Id is an int the database fills itself, through the SQL Server identity annotation
            // starting at 1 and stepping by 1. The Owner property has the explicit name
            // ownerColumn, so the column gets that name rather than "Owner", while the constraints
            // still refer to it as x.Owner.
            migrationBuilder.CreateTable(
                name: name,
                schema: "identity",
                columns: table => new
                {
                    Id = table.Column<int>().Annotation("SqlServer:Identity", "1, 1"),
                    Owner = table.Column<string>(name: ownerColumn, maxLength: 450),
                    ClaimType = table.Column<string>(nullable: true),
                    ClaimValue = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // Constraint names are built from the arguments. For example, name
                    // "AspNetUserClaims", ownerTable "AspNetUsers" and ownerColumn "UserId" give
                    // PK_AspNetUserClaims and FK_AspNetUserClaims_AspNetUsers_UserId.
                    table.PrimaryKey($"PK_{name}", x => x.Id);
                    // Cascade delete means removing a role or user also removes its claims.
                    table.ForeignKey($"FK_{name}_{ownerTable}_{ownerColumn}", x => x.Owner, principalSchema: "identity", principalTable: ownerTable, principalColumn: "Id", onDelete: ReferentialAction.Cascade);
                });
        }

        /// <summary>
        /// Shortcut for company tables whose only column of their own is a Name string of the given
        /// maximum length.
        /// </summary>
        private static void CreateNamedTable(MigrationBuilder migrationBuilder, string name, int nameMaxLength)
        {
            // The Name column is added to the table as soon as Column is called, so the Action
            // passed here can discard the lambda's return value.
            CreateCompanyTable(migrationBuilder, name, table => table.Column<string>(name: "Name", maxLength: nameMaxLength));
        }

        // A company's table: Id, the given columns, the EntityBase columns and CompanyId, referencing [identity].Companies.
        internal static void CreateCompanyTable(MigrationBuilder migrationBuilder, string name, Action<ColumnsBuilder> columns)
        {
            // EF Core's ColumnsBuilder adds a column to the table on every Column call, so the
            // audit columns below exist even though the returned object lists only Id and
            // CompanyId. Those two are returned so they take their names from the property names
            // and so the constraints below can refer to them.
            migrationBuilder.CreateTable(
                name: name,
                schema: "dbo",
                columns: table =>
                {
                    // Id is created before the caller's columns, so the table's column order is
                    // Id, the caller's columns, the audit columns, then CompanyId.
                    var id = table.Column<Guid>();
                    // The caller's columns are added in the order the columns action calls Column.
                    columns(table);
                    table.Column<string>(name: "CreatedById", nullable: true);
                    table.Column<string>(name: "CreatedByEmail", nullable: true);
                    table.Column<string>(name: "CreatedByFirstName", nullable: true);
                    table.Column<string>(name: "CreatedByLastName", nullable: true);
                    // CreatedAt and IsDeleted are the only non-null audit columns, so every insert
                    // must supply both, as the seed statements do.
                    table.Column<DateTime>(name: "CreatedAt");
                    table.Column<string>(name: "DeletedById", nullable: true);
                    table.Column<string>(name: "DeletedByEmail", nullable: true);
                    table.Column<string>(name: "DeletedByFirstName", nullable: true);
                    table.Column<string>(name: "DeletedByLastName", nullable: true);
                    table.Column<bool>(name: "IsDeleted");
                    table.Column<DateTime>(name: "DeletedAt", nullable: true);
                    table.Column<string>(name: "UpdatedById", nullable: true);
                    table.Column<string>(name: "UpdatedByEmail", nullable: true);
                    table.Column<string>(name: "UpdatedByFirstName", nullable: true);
                    table.Column<string>(name: "UpdatedByLastName", nullable: true);
                    table.Column<DateTime>(name: "UpdatedAt", nullable: true);
                    // Because CompanyId is built inside the returned object, it is added after
                    // every other column.
                    return new { Id = id, CompanyId = table.Column<Guid>() };
                },
                constraints: table =>
                {
                    table.PrimaryKey($"PK_{name}", x => x.Id);
                    // No onDelete is given, so deleting a company fails while this table still has
                    // rows with its Id. DeleteDefaultCompanyData therefore removes those rows
                    // before the company.
                    table.ForeignKey($"FK_{name}_Companies_CompanyId", x => x.CompanyId, principalSchema: "identity", principalTable: "Companies", principalColumn: "Id");
                });
        }
    }
}
