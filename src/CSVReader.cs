/*
 * Turns CSV text into one flat list of integers: each non-empty line whose first field parses as
 * an integer adds its first five fields, in line order.
 */
using System.Collections.Generic;

public class CSVReader
{
	public static string[] cacheSpaceCharacter = {
		"\r\n",
		"\r",
		"\n"
	};

	public static List<int> listEnemy = new List<int>(60);

	public static List<int> SplitCsvGrid(string csvText)
	{
		string[] lines = csvText.Split(cacheSpaceCharacter, System.StringSplitOptions.None);

		// The same static list is cleared and returned on every call, so an earlier result held by
		// a caller is overwritten.
		listEnemy.Clear ();
		for (int i = 0; i < lines.Length; i++) 
		{
			if (lines[i] != string.Empty) 
			{
				string[] temp = lines[i].Split(new char[] { ',' });
				int indexEnemy;
                if (temp.Length > 0 && int.TryParse(temp[0], out indexEnemy))
                {
					for (int j = 0; j < 5; j++) 
					{
						listEnemy.Add(int.Parse(temp[j]));
					}
				}
			}
		}

		return listEnemy;
	}
}
