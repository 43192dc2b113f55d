/*
 * Tests AdoNetXmlSerializer by building a fixed Person table, writing it or a DataView over it
 * through the serializer, and parsing the output back with LINQ to XML. People supplies the data,
 * WriteToEach repeats one write across stream, file path, XmlWriter and TextWriter targets, and
 * Names pulls the row names from whichever element holds the DataTable. The checks cover root
 * naming, row filtering and order, diffgram change flags, schema presence and DataSet ownership.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Xunit;

namespace FendeBex.CS.Tests
{
	// This class tests the Xml that AdoNetXmlSerializer writes for tables and views.
	public class AdoNetXmlSerializerTests
	{
		/// <summary>
		/// Namespace of the diffgram attributes, needed to read hasChanges.
		/// </summary>
		static readonly XNamespace DiffGram = "urn:schemas-microsoft-com:xml-diffgram-v1";

		// This method builds a Person table of three unchanged rows.
		static DataTable People()
		{
			DataTable dt = new DataTable("Person");
			dt.Columns.Add("Name");
			dt.Columns.Add("Age", typeof(int));
			dt.Rows.Add("Ann", 30);
			dt.Rows.Add("Bob", 20);
			dt.Rows.Add("Cid", 40);
			// Marks all rows Unchanged, so only edits made later in a test appear as modified or
			// inserted in a diffgram.
			dt.AcceptChanges();
			return dt;
		}

		// This method returns the names of the Person rows written under the DataTable root.
		static string[] Names(XDocument doc)
		{
			// The DataTable element is either the root itself or a child of it, as when a diffgram
			// wraps the data.
			XElement root = doc.Root.Name.LocalName == "DataTable" ? doc.Root : doc.Root.Element("DataTable");
			return root.Elements("Person").Select(p => (string)p.Element("Name")).ToArray();
		}

		// This method writes through each of the four destinations and returns the Xml of each.
		static XDocument[] WriteToEach(Action<dynamic> write)
		{
			// The lambda takes dynamic, so each call binds to the serializer overload matching the
			// runtime type of the target.
			MemoryStream stream = new MemoryStream();
			write(stream);
			string file = Path.GetTempFileName();
			write(file);
			StringBuilder built = new StringBuilder();
			// Disposing the writer flushes its output into the builder before it is parsed.
			using (XmlWriter writer = XmlWriter.Create(built))
				write(writer);
			StringWriter text = new StringWriter();
			write(text);
			// The file is loaded before it is deleted.
			XDocument fromFile = XDocument.Load(file);
			File.Delete(file);
			return new[] { XDocument.Load(new MemoryStream(stream.ToArray())), fromFile, XDocument.Parse(built.ToString()), XDocument.Parse(text.ToString()) };
		}

		[Fact]
		public void WriteDataTable_WritesEveryRowUnderTheDataTableRoot()
		{
			MemoryStream stream = new MemoryStream();
			AdoNetXmlSerializer.WriteDataTable(People(), stream);
			XDocument doc = XDocument.Load(new MemoryStream(stream.ToArray()));
			Assert.Equal("DataTable", doc.Root.Name.LocalName);
			Assert.Equal(new[] { "Ann", "Bob", "Cid" }, Names(doc));
		}

		[Fact]
		public void WriteDataView_WritesOnlyShownRowsInSortOrderKeepingRowState()
		{
			DataTable dt = People();
			dt.Rows[0]["Age"] = 31;
			// Ann becomes 31 and Dan is added at 50, so the filter Age > 25 drops Bob and the
			// descending sort gives Dan 50, Cid 40, Ann 31.
			dt.Rows.Add("Dan", 50);
			DataView dv = new DataView(dt, "Age > 25", "Age DESC", DataViewRowState.CurrentRows);
			StringWriter text = new StringWriter();
			AdoNetXmlSerializer.WriteDataView(dv, text, XmlWriteMode.DiffGram);
			XDocument doc = XDocument.Parse(text.ToString());
			Assert.Equal(new[] { "Dan", "Cid", "Ann" }, Names(doc));
			// Cid is unchanged and carries no hasChanges attribute, so it reads as null.
			Assert.Equal(new[] { "inserted", null, "modified" }, doc.Root.Element("DataTable").Elements("Person").Select(p => (string)p.Attribute(DiffGram + "hasChanges")));
		}

		[Fact]
		public void EveryDestination_WritesNoSchemaByDefaultAndTheGivenModeOtherwise()
		{
			DataTable dt = People();
			DataView dv = new DataView(dt);
			XNamespace xs = "http://www.w3.org/2001/XMLSchema";
			foreach (XDocument doc in WriteToEach(d => AdoNetXmlSerializer.WriteDataTable(dt, d)).Concat(WriteToEach(d => AdoNetXmlSerializer.WriteDataView(dv, d))))
			{
				Assert.Null(doc.Root.Element(xs + "schema"));
				Assert.Equal(new[] { "Ann", "Bob", "Cid" }, Names(doc));
			}
			foreach (XDocument doc in WriteToEach(d => AdoNetXmlSerializer.WriteDataTable(dt, d, XmlWriteMode.WriteSchema)).Concat(WriteToEach(d => AdoNetXmlSerializer.WriteDataView(dv, d, XmlWriteMode.WriteSchema))))
				Assert.NotNull(doc.Root.Element(xs + "schema"));
		}

		[Fact]
		public void WriteDataTable_LeavesAStandaloneTableStandaloneAndATableInADataSetInIt()
		{
			DataTable standalone = People();
			DataTable owned = People();
			DataSet mine = new DataSet("Mine");
			mine.Tables.Add(owned);
			StringWriter text = new StringWriter();
			AdoNetXmlSerializer.WriteDataTable(standalone, text);
			AdoNetXmlSerializer.WriteDataTable(owned, text);
			Assert.Null(standalone.DataSet);
			Assert.Same(mine, owned.DataSet);
			// This Add throws if the table still belongs to a DataSet, so it checks ownership a
			// second way.
			new DataSet().Tables.Add(standalone);
		}
	}
}
