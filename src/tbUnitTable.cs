/*
 * Loads a unit-stats CSV into rows of 17 string cells and finds rows by any cell. Load empties the
 * list, parses the text with CsvParser2, skips the header line and copies cells 0 through 16 of
 * each later line into the Row fields in column order. Every value stays text, so callers convert
 * numbers themselves, as MyUnitManager does with isLock through int.Parse. Each Find method
 * returns the first row whose field equals the argument, or null. Each FindAll method returns a
 * new list of all such rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class tbUnitTable {
    /// <summary>
    /// Field order matches CSV column order, so adding a column means extending both Row and Load.
    /// </summary>
    public class Row {
        
        public string index;
        
        public string prefabName;
        
        public string side;
        
        public string isLock;
        
        public string makeDelay;
        
        public string type;
        
        public string typeStep;
        
        public string maxLv;
        
        public string minHp;
        
        public string maxHp;
        
        public string minAtk;
        
        public string maxAtk;
        
        public string spd;
        
        public string atkCooltime;
        
        public string range;
        
        public string shotPrefab;
        
        public string atkEffectPrefab;
    }
    
    /// <summary>
    /// False until the first Load completes. A Load that throws partway leaves this flag unchanged
    /// while the list holds only the rows read so far.
    /// </summary>
    private bool isLoaded;
    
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
        // Each data row needs 17 cells, indices 0-16, or the copy throws partway through.
        for(int i = 1 ; i < grid.Length ; i++) {
            Row row = new Row();
            row.index = grid[i][0];
            row.prefabName = grid[i][1];
            row.side = grid[i][2];
            row.isLock = grid[i][3];
            row.makeDelay = grid[i][4];
            row.type = grid[i][5];
            row.typeStep = grid[i][6];
            row.maxLv = grid[i][7];
            row.minHp = grid[i][8];
            row.maxHp = grid[i][9];
            row.minAtk = grid[i][10];
            row.maxAtk = grid[i][11];
            row.spd = grid[i][12];
            row.atkCooltime = grid[i][13];
            row.range = grid[i][14];
            row.shotPrefab = grid[i][15];
            row.atkEffectPrefab = grid[i][16];
            rowList.Add(row);
        }
        isLoaded = true;
    }
    
    public int NumRows() {
        return rowList.Count;
    }
    
    /// <summary>
    /// With 10 rows, GetAt(10) returns null and GetAt(9) returns the last row.
    /// </summary>
    public Row GetAt(int i) {
        if(rowList.Count <= i) {
            return null;
        }
        return rowList[i];
    }
    
    /// <summary>
    /// MyUnitManager looks up unit rows here by the decimal text of the unit number, such as 20, so
    /// the CSV cell must match that text exactly.
    /// </summary>
    public Row Find_index(string find) {
        return rowList.Find(x => x.index == find);
    }
    public List<Row> FindAll_index(string find) {
        return rowList.FindAll(x => x.index == find);
    }
    public Row Find_prefabName(string find) {
        return rowList.Find(x => x.prefabName == find);
    }
    public List<Row> FindAll_prefabName(string find) {
        return rowList.FindAll(x => x.prefabName == find);
    }
    public Row Find_side(string find) {
        return rowList.Find(x => x.side == find);
    }
    public List<Row> FindAll_side(string find) {
        return rowList.FindAll(x => x.side == find);
    }
    /// <summary>
    /// Matches the lock cell as text, so FindAll_isLock("0") lists every row whose cell is exactly
    /// 0.
    /// </summary>
    public Row Find_isLock(string find) {
        return rowList.Find(x => x.isLock == find);
    }
    public List<Row> FindAll_isLock(string find) {
        return rowList.FindAll(x => x.isLock == find);
    }
    public Row Find_makeDelay(string find) {
        return rowList.Find(x => x.makeDelay == find);
    }
    public List<Row> FindAll_makeDelay(string find) {
        return rowList.FindAll(x => x.makeDelay == find);
    }
    /// <summary>
    /// When several rows share a type, Find_type returns the earliest in file order and
    /// FindAll_type returns all of them in file order.
    /// </summary>
    public Row Find_type(string find) {
        return rowList.Find(x => x.type == find);
    }
    public List<Row> FindAll_type(string find) {
        return rowList.FindAll(x => x.type == find);
    }
    public Row Find_typeStep(string find) {
        return rowList.Find(x => x.typeStep == find);
    }
    public List<Row> FindAll_typeStep(string find) {
        return rowList.FindAll(x => x.typeStep == find);
    }
    public Row Find_maxLv(string find) {
        return rowList.Find(x => x.maxLv == find);
    }
    public List<Row> FindAll_maxLv(string find) {
        return rowList.FindAll(x => x.maxLv == find);
    }
    /// <summary>
    /// Numeric columns are still compared as text, so a cell holding 100 does not match a search
    /// for 100.0.
    /// </summary>
    public Row Find_minHp(string find) {
        return rowList.Find(x => x.minHp == find);
    }
    public List<Row> FindAll_minHp(string find) {
        return rowList.FindAll(x => x.minHp == find);
    }
    public Row Find_maxHp(string find) {
        return rowList.Find(x => x.maxHp == find);
    }
    public List<Row> FindAll_maxHp(string find) {
        return rowList.FindAll(x => x.maxHp == find);
    }
    public Row Find_minAtk(string find) {
        return rowList.Find(x => x.minAtk == find);
    }
    public List<Row> FindAll_minAtk(string find) {
        return rowList.FindAll(x => x.minAtk == find);
    }
    public Row Find_maxAtk(string find) {
        return rowList.Find(x => x.maxAtk == find);
    }
    public List<Row> FindAll_maxAtk(string find) {
        return rowList.FindAll(x => x.maxAtk == find);
    }
    public Row Find_spd(string find) {
        return rowList.Find(x => x.spd == find);
    }
    public List<Row> FindAll_spd(string find) {
        return rowList.FindAll(x => x.spd == find);
    }
    public Row Find_atkCooltime(string find) {
        return rowList.Find(x => x.atkCooltime == find);
    }
    public List<Row> FindAll_atkCooltime(string find) {
        return rowList.FindAll(x => x.atkCooltime == find);
    }
    public Row Find_range(string find) {
        return rowList.Find(x => x.range == find);
    }
    public List<Row> FindAll_range(string find) {
        return rowList.FindAll(x => x.range == find);
    }
    /// <summary>
    /// A FindAll with no match returns an empty list, never null.
    /// </summary>
    public Row Find_shotPrefab(string find) {
        return rowList.Find(x => x.shotPrefab == find);
    }
    public List<Row> FindAll_shotPrefab(string find) {
        return rowList.FindAll(x => x.shotPrefab == find);
    }
    public Row Find_atkEffectPrefab(string find) {
        return rowList.Find(x => x.atkEffectPrefab == find);
    }
    public List<Row> FindAll_atkEffectPrefab(string find) {
        return rowList.FindAll(x => x.atkEffectPrefab == find);
    }
}
