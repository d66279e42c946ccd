using GALREVAN.FileManagementService.Tools.FileClientCategorizer;

namespace Categorization.Tests;

public class KeywordPercentageCalculatorTests
{
    [Fact]
    public void CountsMultiWordKeywordsCaseInsensitivelyWithoutOverlap()
    {
        var rates = KeywordPercentageCalculator.CalculateRateOfKeywords("Due date, due DATE; a a a", new[] { "due date", "a a" });

        Assert.Equal(new[] { 2, 1 }, rates.Select(r => r.CountInString));
    }

    [Fact]
    public void PercentageOfKeywords_IsWholeNumberMeanOfHits()
    {
        Assert.Equal(2, KeywordPercentageCalculator.CalculatePercentageOfKeywords("x x x y", new[] { "x", "y" }));
        Assert.Equal(1, KeywordPercentageCalculator.CalculatePercentageOfKeywords("x x x y", new[] { "x", "z" }));
    }
}
