/*
 * SplitCsvGrid must split on \r\n, \n and \r, skip blank and non-numeric rows, and drop a trailing
 * text cell.
 */
using System.Collections.Generic;
using Xunit;

public class CSVReaderTests
{
    [Fact]
    public void SplitCsvGridKeepsRowsThatStartWithANumberAndSkipsTheRest()
    {
        string csv = "lane1,lane2,lane3,lane4,lane5\r\n1,0,0,7,0\n\n0,8,0,0,1,extra\rnote,1,1,1,1\n";

        List<int> enemies = CSVReader.SplitCsvGrid(csv);

        Assert.Equal(new List<int> { 1, 0, 0, 7, 0, 0, 8, 0, 0, 1 }, enemies);
    }
}
