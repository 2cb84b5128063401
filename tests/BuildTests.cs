/*
 * Checks the C2TDemo scene's table-code generator against the table classes in src, and checks CSV
 * loading of a quoted field.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BuildTests : GameTest
{
	/// <summary>
	/// Walks up from the test binaries' folder to the first folder that holds src/Game.csproj.
	/// </summary>
	static string Root()
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "src", "Game.csproj"))) dir = Path.GetDirectoryName(dir);
		return dir;
	}

	static string[] CodeLines(string source)
	{
		// Lines that start with a comment are dropped, so generated and source code are compared
		// on code lines only.
		return source.Split('\n').Where(line => !line.TrimStart().StartsWith("//")).ToArray();
	}

	[Theory]
	[InlineData("tbStageInfo")]
	[InlineData("tbUnitSynastry")]
	[InlineData("tbUnitTable")]
	public void C2TDemoGeneratesEachTableFromItsHeader(string table)
	{
		string source = File.ReadAllText(Path.Combine(Root(), "src", table + ".cs"));
		// The header is rebuilt from the table class's public string fields, in their source
		// order.
		string header = string.Join(",", Regex.Matches(source, @"public string (\w+);").Select(m => m.Groups[1].Value));
		Load("C2TDemo");
		Find("input").GetComponent<InputField>().text = header + "\n";
		Do("click Generate");
		Assert.Equal(CodeLines(source), CodeLines(TextOf("output").Replace("class SampleTable", "class " + table)));
	}

	[Fact]
	public void C2TDemoLeavesTheOutputEmptyForEmptyInput()
	{
		Load("C2TDemo");
		Assert.StartsWith("index,sceneName", Find("input").GetComponent<InputField>().text);
		Do("type input", "click Generate");
		Assert.Equal(string.Empty, TextOf("output"));
		NoErrors();
	}

	[Fact]
	public void TableLoadKeepsAQuotedFieldWithACommaAsOneField()
	{
		tbStageInfo table = new tbStageInfo();
		// The first row's sceneName is quoted and holds a comma and doubled quotes, which the
		// loader turns into one field with single quotes.
		table.Load(new TextAsset { text = "index,sceneName,useEnemyTableIndex,bossIndex\r\n1,\"Battle, \"\"night\"\"\",1/2/3,0/0/1\r\n2,Battle,4/5/6,0/0/0\r\n" });
		Assert.Equal(2, table.NumRows());
		Assert.Equal("Battle, \"night\"", table.Find_index("1").sceneName);
		Assert.Equal("0/0/1", table.Find_index("1").bossIndex);
	}
}
