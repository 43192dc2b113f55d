using System.Data;
using System.IO;
using System.Xml;

namespace FendeBex.CS
{
	// This class is specialized in writing a DataTable to output Xml.
	public class 	AdoNetXmlSerializer
	{
		#region DataTable Serialization

		// This method serializes a DataTable to a Stream (as Xml).
		public static void WriteDataTable(System.Data.DataTable dt, Stream stm)
		{
			// IgnoreSchema writes the row data only; a reader then needs the schema from elsewhere
			// to restore column types.
			WriteDataTable(dt, stm, XmlWriteMode.IgnoreSchema);
		}

		// This method serializes a DataTable to a Stream (as Xml).
		public static void WriteDataTable(System.Data.DataTable dt, Stream stm, XmlWriteMode mode)
		{
			System.Data.DataSet ds = CreateTempDataSet(dt);
			// The stream is left open and is not flushed or closed here; the caller keeps
			// ownership of it.
			ds.WriteXml(stm, mode);
		}

		// This method serializes a DataTable to a File (as Xml).
		public static void WriteDataTable(System.Data.DataTable dt, string outputFile)
		{
			WriteDataTable(dt, outputFile, XmlWriteMode.IgnoreSchema);
		}

		// This method serializes a DataTable to a File (as Xml).
		public static void WriteDataTable(System.Data.DataTable dt, string outputFile, XmlWriteMode mode)
		{
			System.Data.DataSet ds = CreateTempDataSet(dt);
			ds.WriteXml(outputFile, mode);
		}

		// This method serializes a DataTable to a XmlWriter.
		public static void WriteDataTable(System.Data.DataTable dt, XmlWriter writer)
		{
			WriteDataTable(dt, writer, XmlWriteMode.IgnoreSchema);
		}

		// This method serializes a DataTable to a XmlWriter.
		public static void WriteDataTable(System.Data.DataTable dt, XmlWriter writer, XmlWriteMode mode)
		{
			System.Data.DataSet ds = CreateTempDataSet(dt);
			ds.WriteXml(writer, mode);
		}

		// This method serializes a DataTable to a TextWriter (as Xml).
		public static void WriteDataTable(System.Data.DataTable dt, TextWriter writer)
		{
			WriteDataTable(dt, writer, XmlWriteMode.IgnoreSchema);
		}

		// This method serializes a DataTable to a TextWriter (as Xml).
		public static void WriteDataTable(System.Data.DataTable dt, TextWriter writer, XmlWriteMode mode)
		{
			System.Data.DataSet ds = CreateTempDataSet(dt);
			ds.WriteXml(writer, mode);
		}

		// This method adds the specified DataTable to a temporary DataSet object.
		private static System.Data.DataSet CreateTempDataSet(System.Data.DataTable dt)
		{
			// The DataSet name "DataTable" becomes the root element of the written Xml.
			System.Data.DataSet	ds = new DataSet("DataTable");
			// A DataTable can belong to only one DataSet, so the table is copied rather than
			// moved; the caller's table stays standalone or in its own DataSet.
			ds.Tables.Add(dt.Copy());
			return ds;
		}

		#endregion

		#region DataView Serialization

		// This method serializes a DataView to a Stream (as Xml).
		public static void WriteDataView(System.Data.DataView dv, Stream stm)
		{
			WriteDataView(dv, stm, XmlWriteMode.IgnoreSchema);
		}

		// This method serializes a DataView to a Stream (as Xml).
		public static void WriteDataView(System.Data.DataView dv, Stream stm, XmlWriteMode mode)
		{
			DataTable dt = CreateTempTable(dv);
			WriteDataTable(dt, stm, mode);
		}

		// This method serializes a DataView to a File (as Xml).
		public static void WriteDataView(System.Data.DataView dv, string outputFile)
		{
			WriteDataView(dv, outputFile, XmlWriteMode.IgnoreSchema);
		}

		// This method serializes a DataView to a File (as Xml).
		public static void WriteDataView(System.Data.DataView dv, string outputFile, XmlWriteMode mode)
		{
			DataTable dt = CreateTempTable(dv);
			WriteDataTable(dt, outputFile, mode);
		}

		// This method serializes a DataView to a XmlWriter.
		public static void WriteDataView(System.Data.DataView dv, XmlWriter writer)
		{
			WriteDataView(dv, writer, XmlWriteMode.IgnoreSchema);
		}

		// This method serializes a DataView to a XmlWriter.
		public static void WriteDataView(System.Data.DataView dv, XmlWriter writer, XmlWriteMode mode)
		{
			DataTable dt = CreateTempTable(dv);
			WriteDataTable(dt, writer, mode);
		}

		// This method serializes a DataView to a TextWriter (as Xml).
		public static void WriteDataView(System.Data.DataView dv, TextWriter writer)
		{
			WriteDataView(dv, writer, XmlWriteMode.IgnoreSchema);
		}

		// This method serializes a DataView to a TextWriter (as Xml).
		public static void WriteDataView(System.Data.DataView dv, TextWriter writer, XmlWriteMode mode)
		{
			DataTable dt = CreateTempTable(dv);
			WriteDataTable(dt, writer, mode);
		}

		// This method creates a temporary table from the specified DataView object.
		private static DataTable CreateTempTable(System.Data.DataView dv)
		{
			// Clone copies columns and constraints but no rows; ImportRow then keeps each row's
			// original and current values and its row state.
			DataTable dt = dv.Table.Clone();
			// Enumerating the view yields only rows that pass its RowFilter and RowStateFilter, in
			// its Sort order, so the output keeps the view's filtering and ordering.
			foreach (DataRowView rowview in dv)
				dt.ImportRow(rowview.Row);
			return dt;
		}

		#endregion
	}
}
