// Replaces the maker's common library (Obremex.CommonLib), which is not available.
// This file stands for its Excel helper: saving and reading a DataTable through NPOI.
using System;
using System.Data;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Obremex.CommonLib.App;

namespace Obremex.CommonLib.Util
{
    public class ExcelIOHelper
    {
        public static ExcelIOHelper Instance { get; } = new ExcelIOHelper();

        // .xlsx
        public bool Save07File(string path, DataTable dt, int sheetIndex)
        {
            return save(new XSSFWorkbook(), path, dt);
        }

        // .xls
        public bool Save03File(string path, DataTable dt, int sheetIndex)
        {
            return save(new HSSFWorkbook(), path, dt);
        }

        // One sheet: row 0 the column names, then one row a DataRow, as strings.
        private static bool save(IWorkbook wb, string path, DataTable dt)
        {
            try
            {
                ISheet sheet = wb.CreateSheet("Sheet1");
                IRow header = sheet.CreateRow(0);
                for (int c = 0; c < dt.Columns.Count; c++)
                    header.CreateCell(c).SetCellValue(dt.Columns[c].ColumnName);
                for (int r = 0; r < dt.Rows.Count; r++)
                {
                    IRow row = sheet.CreateRow(r + 1);
                    for (int c = 0; c < dt.Columns.Count; c++)
                        row.CreateCell(c).SetCellValue(dt.Rows[r][c].ToString());
                }
                using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
                {
                    wb.Write(fs);
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.OutputException(ex);
                return false;
            }
            finally
            {
                wb.Close();
            }
        }

        // Reads .xls or .xlsx: row 0 gives the column names, later rows the values as strings.
        public DataTable ReadFile(string path, int sheetIndex)
        {
            DataTable dt = new DataTable();
            DataFormatter formatter = new DataFormatter();
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                IWorkbook wb = WorkbookFactory.Create(fs);
                ISheet sheet = wb.GetSheetAt(sheetIndex);
                IRow header = sheet.GetRow(0);
                for (int c = 0; c < header.LastCellNum; c++)
                {
                    ICell cell = header.GetCell(c);
                    dt.Columns.Add(cell == null ? "" : formatter.FormatCellValue(cell));
                }
                for (int r = 1; r <= sheet.LastRowNum; r++)
                {
                    IRow row = sheet.GetRow(r);
                    if (row == null)
                        continue;
                    DataRow dr = dt.NewRow();
                    for (int c = 0; c < dt.Columns.Count; c++)
                    {
                        ICell cell = row.GetCell(c);
                        dr[c] = cell == null ? "" : formatter.FormatCellValue(cell);
                    }
                    dt.Rows.Add(dr);
                }
            }
            return dt;
        }
    }
}
