// Replacement for the CSV-to-table tool whose parser the tb*.cs tables use and whose code
// generator C2TDemo calls. Parsing is handed on to the framework's TextFieldParser.
using System.Collections.Generic;
using System.IO;
using System.Text;
using Microsoft.VisualBasic.FileIO;

public static class CsvParser2
{
	/// <summary>One array of fields per line; quoted fields may hold commas, doubled quotes and line breaks.</summary>
	public static string[][] Parse(string text)
	{
		List<string[]> rows = new List<string[]>();
		using (TextFieldParser parser = new TextFieldParser(new StringReader(text)))
		{
			parser.SetDelimiters(",");
			parser.HasFieldsEnclosedInQuotes = true;
			parser.TrimWhiteSpace = false;
			while (!parser.EndOfData) rows.Add(parser.ReadFields());
		}
		return rows.ToArray();
	}
}

public static class TableCodeGen
{
	/// <summary>C# source of a table class with a string field per column of the CSV's header row.</summary>
	public static string Generate(string csvText, string className)
	{
		string[] cols = CsvParser2.Parse(csvText)[0];
		StringBuilder s = new StringBuilder();
		s.Append("using UnityEngine;\nusing System.Collections.Generic;\n\npublic class " + className + " {\n    public class Row {\n");
		foreach (string c in cols) s.Append("        \n        public string " + c + ";\n");
		s.Append("    }\n    \n    private bool isLoaded;\n    \n    private List<Row> rowList = new List<Row>();\n    \n");
		s.Append("    public bool IsLoaded() {\n        return isLoaded;\n    }\n    \n");
		s.Append("    public List<Row> GetRowList() {\n        return rowList;\n    }\n    \n");
		s.Append("    public void Load(TextAsset csv) {\n        rowList.Clear();\n        string[][] grid = CsvParser2.Parse(csv.text);\n");
		s.Append("        for(int i = 1 ; i < grid.Length ; i++) {\n            Row row = new Row();\n");
		for (int i = 0; i < cols.Length; i++) s.Append("            row." + cols[i] + " = grid[i][" + i + "];\n");
		s.Append("            rowList.Add(row);\n        }\n        isLoaded = true;\n    }\n    \n");
		s.Append("    public int NumRows() {\n        return rowList.Count;\n    }\n    \n");
		s.Append("    public Row GetAt(int i) {\n        if(rowList.Count <= i) {\n            return null;\n        }\n        return rowList[i];\n    }\n    \n");
		foreach (string c in cols)
		{
			s.Append("    public Row Find_" + c + "(string find) {\n        return rowList.Find(x => x." + c + " == find);\n    }\n");
			s.Append("    public List<Row> FindAll_" + c + "(string find) {\n        return rowList.FindAll(x => x." + c + " == find);\n    }\n");
		}
		s.Append("}\n");
		return s.ToString();
	}
}
