/*
 * Loads rows of a semicolon-separated text file into new objects of one type. The first row gives
 * the column names, and a map ties each column name to an object variable name.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace selbeZa
{
    public class csiDataImport
    {
        /*
         * Riempe logicamente un oggetto in base alla mappa che lega il fields all'oggetto
         */
        public static bool fillObject(csiObject csiObj, Dictionary<string, string> map, string[] fields, string[] values)
        {
            foreach (KeyValuePair<string, string> field in map)
            {
                // The result is read as 1-based: 0 or less means the column is missing, and the
                // value is taken at id - 1.
                int id = ExtStrings.indexOf(field.Key, fields);
                // A row with fewer values than the header throws IndexOutOfRangeException here,
                // and importCSV swallows it for that row.
                if (id > 0) csiObj.setVar(field.Value, values[id - 1]);
            }
            return true;
        }
        public static bool importCSV(string filename,csiComponent component,int ot_type,Dictionary<string,string> map)
        {
            /*leggo le righe del file in memoria*/
            string[] rows = File.ReadAllLines(filename);
            // A file with only a header gives false before any data is touched. A missing file
            // throws from ReadAllLines, outside any try.
            if (rows == null || rows.Length < 2) return false;
            /*leggo la prima riga e getto i nomi delle colonne*/
            string[] fields = rows[0].Split(';');
            if (fields == null || fields.Length < map.Count) return false;
            // Existing data of this type is cleared before any row is parsed, so if every row
            // fails, the type is left empty and the method still returns true.
            component.clearData(ot_type);
            // i runs from 2 to Length and reads rows[i-1], which covers every row after the
            // header. Split has no quoting, so a value containing ';' shifts the later columns.
            for (int i = 2; i <= rows.Length; i++)
            {
                try
                {
                    csiObject OBJ = component.getObjectAutomatic(ot_type, 0);
                    if (OBJ!=null)
                    {
                        OBJ.createDataRow();
                        OBJ.setDefault();
                        string[] values = rows[i-1].Split(';');

                        if (fillObject(OBJ, map, fields, values))
                            component.addNewObject(OBJ);
                    }
                }
                catch (Exception)
                {
                }
                
            }
            return true;

        }
    }
}
