/*
 * Loads an attack-type CSV into string rows of four columns and offers lookups on each column.
 * Load clears earlier rows, parses the text with CsvParser2 and turns every line after the header
 * into a Row. Cells 0-3 map to attackTypeString, attackTypeEnum, moreDmg and lessDmg.
 */
using UnityEngine;
using System.Collections.Generic;

public class tbUnitSynastry {
    public class Row {
        
        public string attackTypeString;
        
        public string attackTypeEnum;
        
        public string moreDmg;
        
        public string lessDmg;
    }
    
    private bool isLoaded;
    
    /// <summary>
    /// Each Load replaces the rows instead of appending, because it clears the list first.
    /// </summary>
    private List<Row> rowList = new List<Row>();
    
    public bool IsLoaded() {
        return isLoaded;
    }
    
    public List<Row> GetRowList() {
        return rowList;
    }
    
    public void Load(TextAsset csv) {
        rowList.Clear();
        string[][] grid = CsvParser2.Parse(csv.text);
        // Row 0 is the header; a data row with fewer than four cells makes indexing throw.
        for(int i = 1 ; i < grid.Length ; i++) {
            Row row = new Row();
            row.attackTypeString = grid[i][0];
            row.attackTypeEnum = grid[i][1];
            row.moreDmg = grid[i][2];
            row.lessDmg = grid[i][3];
            rowList.Add(row);
        }
        isLoaded = true;
    }
    
    public int NumRows() {
        return rowList.Count;
    }
    
    public Row GetAt(int i) {
        // An index equal to or past the count gives null; a negative one throws.
        if(rowList.Count <= i) {
            return null;
        }
        return rowList[i];
    }
    
    /// <summary>
    /// Matching is exact, case-sensitive string equality on the raw cell text.
    /// </summary>
    public Row Find_attackTypeString(string find) {
        return rowList.Find(x => x.attackTypeString == find);
    }
    public List<Row> FindAll_attackTypeString(string find) {
        return rowList.FindAll(x => x.attackTypeString == find);
    }
    public Row Find_attackTypeEnum(string find) {
        return rowList.Find(x => x.attackTypeEnum == find);
    }
    public List<Row> FindAll_attackTypeEnum(string find) {
        return rowList.FindAll(x => x.attackTypeEnum == find);
    }
    public Row Find_moreDmg(string find) {
        return rowList.Find(x => x.moreDmg == find);
    }
    public List<Row> FindAll_moreDmg(string find) {
        return rowList.FindAll(x => x.moreDmg == find);
    }
    public Row Find_lessDmg(string find) {
        return rowList.Find(x => x.lessDmg == find);
    }
    public List<Row> FindAll_lessDmg(string find) {
        return rowList.FindAll(x => x.lessDmg == find);
    }
}
