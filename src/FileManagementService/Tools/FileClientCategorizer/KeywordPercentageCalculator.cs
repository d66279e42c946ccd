/*
 * Counts how often each keyword, which may span several words, appears in a text. The text is
 * split into words on whitespace and punctuation. Each lowercased keyword is matched as a run of
 * consecutive words, ignoring case. The counts are then turned into per-keyword rates or an
 * average count.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GALREVAN.FileManagementService.Tools.FileClientCategorizer;

public static class KeywordPercentageCalculator
{
    public static int CalculatePercentageOfKeywords(string inputString, IEnumerable<string> keywords)
    {
        // Integer division of the total count by the number of keywords: counts of 3 and 2 over
        // two keywords give 5 / 2 = 2.
        return CalculateRateOfKeywords(inputString, keywords).Sum(x=>x.CountInString) / keywords.Count();
    }

    public static List<KeywordRateResult> CalculateRateOfKeywords(string inputString, IEnumerable<string> keywords)
    {
        // Split the input string into words, considering all delimiters
        string[] words = inputString.Split(new[] { ' ', '\n', '\r', '\t', '.', ',', ';', ':', '(', ')', '[', ']', '{', '}', '<', '>', '/', '\\', '|', '-', '_', '=', '+', '*', '&', '^', '%', '$', '#', '@', '!', '?', '"' },
            StringSplitOptions.RemoveEmptyEntries);

        // Convert the keywords to lowercase for case-insensitive search
        var keywordList = keywords.Select(k => k.ToLowerInvariant()).ToList();
        
        // Keyed by the lowercased keyword, so keywords that differ only in case share one entry
        // and one result.
        var keywordOccurrences = new Dictionary<string, int>();

        // Search for each keyword and count occurrences
        foreach (var keyword in keywordList)
        {
            int count = CountKeywordOccurrences(words, keyword);
            keywordOccurrences[keyword] = count;
        }

        // Calculate the percentage for each keyword
        List<KeywordRateResult> rate = new();
        foreach (var entry in keywordOccurrences)
        {
            // Rate is the count divided by the keyword's word count, times 100: "due date" found 3
            // times gives 3 / 2 * 100 = 150.
            var percentageIndex = (double)entry.Value / entry.Key.Split(' ').Length * 100;
       
            rate.Add(new KeywordRateResult()
            {
                Keyword = entry.Key,
                CountInString = entry.Value,
                Rate = Math.Round(percentageIndex, 2)
            });
        }

        return rate;
    }

    private static int CountKeywordOccurrences(string[] words, string keyword)
    {
        int occurrences = 0;
        var keywordWords = keyword.Split(' ');

        for (int i = 0; i <= words.Length - keywordWords.Length; i++)
        {
            bool match = true;
            for (int j = 0; j < keywordWords.Length; j++)
            {
                if (!string.Equals(words[i + j], keywordWords[j], StringComparison.OrdinalIgnoreCase))
                {
                    match = false;
                    break;
                }
            }

            if (match)
            {
                occurrences++;
                // Matches do not overlap: for the words a a a and the keyword "a a", the match at
                // index 0 jumps past index 1, so the count is 1.
                i += keywordWords.Length - 1; // Skip the already counted words
            }
        }

        return occurrences;
    }

    public class KeywordRateResult
    {
        public string Keyword { get; set; }
        public int CountInString { get; set; }
        public double Rate { get; set; }
    }
}
