/*
 * Id and name of the default company that the migrations seed along with its lookup rows.
 */
namespace TestMaker.Identity.Constants;

public static class DefaultCompanyConstants
{
    public static readonly Guid Id = new("0f9b3c1e-6a52-4d7e-9c8a-1b2d3e4f5a60");
    public const string Name = "TestMaker";
}
