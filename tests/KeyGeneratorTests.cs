using Security;
using Xunit;

public class KeyGeneratorTests
{
    readonly KeyGenerator generator = new KeyGenerator("library user", "library key");

    [Fact]
    public void GenerateGivesEachNameItsOwnKey()
    {
        string key = generator.Generate("alice");
        Assert.Equal(key, new KeyGenerator("library user", "library key").Generate("alice"));
        Assert.NotEqual(key, generator.Generate("bob"));
        Assert.Matches(@"^\d{4}.*\d{4}$", key); // four digits, the table's value, four digits
    }

    [Fact]
    public void StableHashStaysNonNegativeBelowOneBillion()
    {
        // Worked out by hand: "a" mixes to 1,442,201,244.
        Assert.Equal(442201244, generator.GetStableHash("a"));
        // 10,000 chars wrap past uint's range many times and end at 2,833,429,815, above int.MaxValue.
        Assert.Equal(833429815, generator.GetStableHash(new string('x', 10000)));
    }
}
