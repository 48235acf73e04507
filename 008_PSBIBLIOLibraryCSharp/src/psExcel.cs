using ADODB;
using ClosedXML.Excel;
using System.Data;
using System.Data.OleDb;

namespace PS_BIBLIO_Library_C_Sharp
{
    public class psExcel
    {
        public void ExportToExcelWithFilters(Recordset recordset)
        {
            // Erstelle ein neues Excel-Workbook mit ClosedXML
            using (var workbook = new XLWorkbook())
            {
                // Konvertiere Recordset zu DataTable
                DataTable dataTable = ConvertRecordsetToDataTable(recordset);

                // Füge die Daten zu einem Worksheet hinzu
                var worksheet = workbook.Worksheets.Add("Exported Data");
                worksheet.Cell(1, 1).InsertTable(dataTable);

                // Speichere das Workbook
                workbook.SaveAs("c:\\temp\\YourDataWithFilters.xlsx");
            }
        }

        public static DataTable ConvertRecordsetToDataTable(Recordset recordset)
        {
            DataTable dataTable = new DataTable();

            if (recordset != null)
            {
                OleDbDataAdapter adapter = new OleDbDataAdapter();
                adapter.Fill(dataTable, recordset);
            }

            return dataTable;
        }
    }

}
