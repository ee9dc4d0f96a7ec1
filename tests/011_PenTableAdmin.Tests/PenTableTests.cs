/*
 * Drives the pen table panel as a user would, against a fresh root folder per test whose sys
 * folder gets copies of the files in the example folder beside the test assembly. Each test opens
 * the panel, finds the grid and buttons by walking the control tree, edits cells or uses the
 * grid's context menu, presses Accept, and then reads PenTable.xml under the project folder to
 * check what was saved. A second open checks that saved values come back from disk. The
 * definitions admin is a field so a test can check it after a deletion, and Dispose removes the
 * whole root.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using PenTableAdmin;
using PenTableAdmin.ListViews;
using weldavik.bridge;
using weldavik.bridge.attr;
using Xunit;

public class PenTableTests : IDisposable
{
	/// <summary>
	/// Ids of two pens and a colour expected in the copied example tables; rows and list items are
	/// found by them.
	/// </summary>
	static readonly Guid RedPen = Guid.Parse("788c837c-83d6-5068-98cb-949a1a6aa557");
	static readonly Guid BluePen = Guid.Parse("c8b644e0-ae2a-520e-b581-4c256230bd19");
	static readonly Guid Blue = Guid.Parse("1433eb20-980f-5a2b-8d59-c485dfe7b48f");

	/// <summary>
	/// A new folder name per test instance, so tests never share saved tables.
	/// </summary>
	private readonly string m_root = Path.Combine(Path.GetTempPath(), "pentable-" + Guid.NewGuid().ToString("N"));
	private readonly weldavik.bridge.definition.Admin m_definitions = new weldavik.bridge.definition.Admin();

	public PenTableTests()
	{
		string sys = Directory.CreateDirectory(Path.Combine(m_root, "sys")).FullName;
		foreach (string file in Directory.GetFiles(Path.Combine(Path.GetDirectoryName(typeof(PenTableTests).Assembly.Location), "example")))
			File.Copy(file, Path.Combine(sys, Path.GetFileName(file)));
	}

	public void Dispose() => Directory.Delete(m_root, true);

	/// <summary>The panel as the host creates it, shown.</summary>
	private PenTablePanel open()
	{
		var directories = new Directories(m_root);
		var panel = new PenTablePanel(directories, new weldavik.bridge.classification.Admin(), m_definitions, null,
			directories.projectDirectory(), "PenTable", "ColourTable", "AlphaTable", "LineWidthTable", "LineTypeTable");
		panel.Show();
		// Lets the shown panel handle its pending messages so the grid is filled before a test
		// reads it.
		Application.DoEvents();
		return panel;
	}

	/// <summary>
	/// Depth-first search: a child that is a T and passes match is returned, otherwise its own
	/// children are searched; the first non-null hit wins, and null comes back when nothing
	/// matches.
	/// </summary>
	private static T find<T>(Control root, Func<T, bool> match = null) where T : Control =>
		root.Controls.Cast<Control>().Select(c => c as T != null && (match == null || match((T)c)) ? (T)c : find(c, match))
			.FirstOrDefault(c => c != null);

	/// <summary>
	/// Single throws unless exactly one row carries the pen, so a lost or duplicated row fails the
	/// test.
	/// </summary>
	private static DataGridViewRow row(DataGridView grid, Guid pen) => grid.Rows.Cast<DataGridViewRow>().Single(r => ((Pen)r.Tag).id() == pen);

	private static void rename(DataGridView grid, Guid pen, string sName)
	{
		// Cell 0 holds the name; the text goes through the editing control and EndEdit, the same
		// path as typing.
		grid.CurrentCell = row(grid, pen).Cells[0];
		grid.BeginEdit(true);
		grid.EditingControl.Text = sName;
		grid.EndEdit();
	}

	private static void accept(PenTablePanel panel) => find<Button>(panel, b => b.Name == "Accept").PerformClick();

	private XElement[] savedPens() => XDocument.Load(Path.Combine(m_root, "project", "PenTable.xml")).Root.Elements("Pen").ToArray();

	[Fact]
	public void OpenShowsEveryPenWithItsValues()
	{
		using (var panel = open())
		{
			var grid = find<DataGridView>(panel);
			// The example table holds four pens.
			Assert.Equal(4, grid.Rows.Count);
			var blue = row(grid, BluePen);
			var pen = (Pen)blue.Tag;
			// The name cell starts empty; the other four cells hold the pen's colour, alpha, line
			// width and line type ids, in that order.
			Assert.Equal(new object[] { "", pen.colId(), pen.alphaId(), pen.lwId(), pen.ltId() }, blue.Cells.Cast<DataGridViewCell>().Select(c => c.Value));
			Assert.Equal(Blue, pen.colId());
		}
	}

	[Fact]
	public void RenameAndColourPickAreSavedOnOkAndShownOnReopen()
	{
		using (var panel = open())
		{
			var grid = find<DataGridView>(panel);
			rename(grid, RedPen, "Red pen");

			grid.CurrentCell = row(grid, RedPen).Cells[1];
			// BeginEdit(false) opens the colour list as the editing control; m_item is set to the
			// item whose ColourValue has the Blue id before the edit ends.
			grid.BeginEdit(false);
			var list = (ColourListView)grid.EditingControl;
			list.m_item = list.Items.Cast<ListViewItem>().Single(i => (i.Tag as ColourValue)?.id() == Blue);
			grid.EndEdit();

			accept(panel);
			Assert.Equal(DialogResult.OK, panel.DialogResult);
			Assert.True(panel.m_boNeedRepaint);
		}
		// Read after the panel is disposed: the red pen's colour attribute in the saved file is
		// the Blue id.
		Assert.Equal(Blue.ToString(), (string)savedPens().Single(p => (string)p.Attribute("id") == RedPen.ToString()).Attribute("colour"));
		// A fresh panel reads the saved table, so the name and colour shown come from disk.
		using (var panel = open())
		{
			var red = row(find<DataGridView>(panel), RedPen);
			Assert.Equal("Red pen", red.Cells[0].Value);
			Assert.Equal(Blue, red.Cells[1].Value);
		}
	}

	[Fact]
	public void NewPenIsSavedAndDeletedPenLosesItsRowEntryAndName()
	{
		Guid added;
		using (var panel = open())
		{
			var grid = find<DataGridView>(panel);
			rename(grid, BluePen, "Blue pen");

			var menu = grid.ContextMenuStrip.Items;
			// Menu item 0 appends a new pen row at the end, so the last row's tag gives its id.
			menu[0].PerformClick();
			added = ((Pen)grid.Rows[grid.Rows.Count - 1].Tag).id();
			Assert.Equal(5, grid.Rows.Count);

			// Clearing first leaves the blue pen as the only selected row for menu item 1, which
			// deletes it.
			grid.ClearSelection();
			row(grid, BluePen).Selected = true;
			menu[1].PerformClick();
			Assert.Equal(4, grid.Rows.Count);
			// Deleting the row also drops the pen from the shared definitions admin.
			Assert.Null(m_definitions.itemGet("Pen", BluePen.ToString("D")));
			accept(panel);
		}
		var ids = savedPens().Select(p => Guid.Parse((string)p.Attribute("id"))).ToList();
		Assert.Contains(added, ids);
		Assert.DoesNotContain(BluePen, ids);
		// Four original pens, one added and one deleted, so four are saved.
		Assert.Equal(4, ids.Count);
	}
}
