/*
 * Checks that RandomExtensions.Shuffle reorders an array in place and keeps exactly the same
 * items.
 */
using System.Linq;
using Xunit;

public class RandomExtensionsTests : Play
{
    [Fact]
    public void ShuffleReordersWithoutLosingItems()
    {
        string[] words = { "SURA", "DIRA", "JAYA", "NINGRAT", "LEBUR", "DENING", "PANGASTUTI" };
        string[] shuffled = (string[])words.Clone();

        // The fixed seed makes the resulting order repeatable.
        RandomExtensions.Shuffle(new System.Random(3), shuffled);

        Assert.NotEqual(words, shuffled);
        Assert.Equal(words.OrderBy(w => w), shuffled.OrderBy(w => w));
    }
}
