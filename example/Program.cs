using System;
using System.Data;

namespace FendeBex.CS.Example
{
	// This class writes a small table, then a filtered and sorted view of it, to the console.
	public class Program
	{
		// This method is the example's entry point.
		public static void Main()
		{
			System.Data.DataTable dt = new DataTable("Person");
			dt.Columns.Add("Name");
			dt.Columns.Add("Age", typeof(int));
			dt.Rows.Add("Ann", 30);
			dt.Rows.Add("Bob", 20);
			dt.Rows.Add("Cid", 40);
			AdoNetXmlSerializer.WriteDataTable(dt, Console.Out);
			Console.WriteLine();

			System.Data.DataView dv = new DataView(dt, "Age > 25", "Age DESC", DataViewRowState.CurrentRows);
			AdoNetXmlSerializer.WriteDataView(dv, Console.Out);
			Console.WriteLine();
		}
	}
}
