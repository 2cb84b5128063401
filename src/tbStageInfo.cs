/*
 * Holds the rows of a stage CSV as strings and looks them up by any column. Load parses the text
 * with CsvParser2, skips the header row and maps the first four cells of each row in order. The
 * Find methods return the first matching row or null, and the FindAll methods return every match.
 */
using UnityEngine;
using System.Collections.Generic;

public class tbStageInfo {
    public class Row {
        
        public string index;
        
        public string sceneName;
        
        public string useEnemyTableIndex;
        
        public string bossIndex;
    }
    
    /// <summary>
    /// Set only after Load has processed every row.
    /// </summary>
    private bool isLoaded;
    
    private List<Row> rowList = new List<Row>();
    
    public bool IsLoaded() {
        return isLoaded;
    }
    
    /// <summary>
    /// Returns the live list, so changes made by callers affect later lookups.
    /// </summary>
    public List<Row> GetRowList() {
        return rowList;
    }
    
    public void Load(TextAsset csv) {
        rowList.Clear();
        string[][] grid = CsvParser2.Parse(csv.text);
        // Starts at 1 to skip the header; each data row needs at least four cells, or indexing
        // throws.
        for(int i = 1 ; i < grid.Length ; i++) {
            Row row = new Row();
            row.index = grid[i][0];
            row.sceneName = grid[i][1];
            row.useEnemyTableIndex = grid[i][2];
            row.bossIndex = grid[i][3];
            rowList.Add(row);
        }
        isLoaded = true;
    }
    
    public int NumRows() {
        return rowList.Count;
    }
    
    public Row GetAt(int i) {
        // Returns null at or past the end; a negative index still throws from the list.
        if(rowList.Count <= i) {
            return null;
        }
        return rowList[i];
    }
    
    public Row Find_index(string find) {
        return rowList.Find(x => x.index == find);
    }
    public List<Row> FindAll_index(string find) {
        return rowList.FindAll(x => x.index == find);
    }
    public Row Find_sceneName(string find) {
        return rowList.Find(x => x.sceneName == find);
    }
    public List<Row> FindAll_sceneName(string find) {
        return rowList.FindAll(x => x.sceneName == find);
    }
    public Row Find_useEnemyTableIndex(string find) {
        return rowList.Find(x => x.useEnemyTableIndex == find);
    }
    public List<Row> FindAll_useEnemyTableIndex(string find) {
        return rowList.FindAll(x => x.useEnemyTableIndex == find);
    }
    public Row Find_bossIndex(string find) {
        return rowList.Find(x => x.bossIndex == find);
    }
    public List<Row> FindAll_bossIndex(string find) {
        return rowList.FindAll(x => x.bossIndex == find);
    }
}
