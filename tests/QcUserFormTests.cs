/*
 * Each test resets the QcUser table to rows Q01 and Q02 and then opens a QcUserForm on it. A timer
 * sets _Answer as the DialogResult of every other open form and counts each one in _Boxes. The
 * tests press keys through the grid's message handling and type into cells, and they find the
 * toolbar buttons by name. They then check the grid's values, its read-only state and which
 * buttons are enabled. To check saved changes, a test reopens the form so that it reads the table
 * again.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Torvoza.Controls;
using Torvoza.Fgs.Agent;
using Torvoza.Wms;
using Xunit;

/// <summary>
/// Drives QcUserForm against the test database; a timer answers its message boxes with _Answer.
/// </summary>
public class QcUserFormTests : IDisposable
{
    private readonly QcUserForm _Form;
    private readonly DevGridControl _Grid;
    /// <summary>
    /// A WinForms timer ticks only while a message loop runs on this thread, such as the loop of a
    /// modal dialog.
    /// </summary>
    private readonly Timer _Timer = new Timer { Interval = 50, Enabled = true };
    private DialogResult _Answer = DialogResult.Yes;
    private int _Boxes;

    public QcUserFormTests()
    {
        DataTable dt = Generic.GetTableData("QcUser");
        foreach (DataRow dr in dt.Rows)
        {
            // Delete only marks a loaded row as Deleted and keeps it in Rows, so the loop can go
            // on over the same collection.
            dr.Delete();
        }
        // The values are the code, the name and the disabled flag, in column order.
        dt.Rows.Add("Q01", "张三", false);
        dt.Rows.Add("Q02", "李四", true);
        // Saving here makes every test start from the same two rows in the database.
        Generic.SaveDataSet(dt.DataSet);
        _Timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => !(f is QcUserForm)).ToList().ForEach(f => { f.DialogResult = _Answer; _Boxes++; });
        _Form = Open();
        _Grid = _Form.Controls.OfType<DevGridControl>().Single();
    }

    public void Dispose()
    {
        _Timer.Dispose();
        _Form.Dispose();
    }

    private static QcUserForm Open()
    {
        QcUserForm form = new QcUserForm();
        form.Show();
        return form;
    }

    private static ToolStripItem[] Buttons(Form form)
    {
        // Index 0 is the item named New, whose text the form shows as 编辑(&E); indexes 1 to 3 are
        // Save, Cancel and Exit.
        return new[] { "New", "Save", "Cancel", "Exit" }.Select(n => form.Controls.OfType<ToolStrip>().First().Items[n]).ToArray();
    }

    // A key pressed on the grid, put into its message handling as the window system does.
    private void Key(int row, Keys key)
    {
        _Grid.CurrentCell = _Grid.Rows[row].Cells[0];
        // The grid's protected WndProc is invoked with a message that carries the key code, so the
        // key runs through ProcessDataGridViewKey just as a real key press does.
        typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_Grid, new object[] { Message.Create(_Grid.Handle, 0x100, (IntPtr)key, IntPtr.Zero) });
    }

    private void Type(int row, int column, string text)
    {
        _Grid.CurrentCell = _Grid.Rows[row].Cells[column];
        // The cell is now in edit mode, so EditingControl exists; the typed text is committed and
        // validated only when the current cell moves.
        _Grid.BeginEdit(true);
        _Grid.EditingControl.Text = text;
    }

    private static object[] Values(DataGridView grid)
    {
        // Cells are flattened row by row, so two rows of three columns give six values.
        return grid.Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>().Select(c => c.Value)).ToArray();
    }

    [Fact]
    public void Opens_showing_the_rows_read_only()
    {
        Assert.Equal(new object[] { "Q01", "张三", false, "Q02", "李四", true }, Values(_Grid));
        Assert.Equal(new[] { "QC人员代码", "姓名", "停用" }, _Grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
        Assert.True(_Grid.ReadOnly);
        Assert.Equal("编辑(&E)", Buttons(_Form)[0].Text);
        Assert.Equal(new[] { true, false, false, true }, Buttons(_Form).Select(b => b.Enabled));
    }

    [Fact]
    public void Edit_makes_the_grid_editable_and_coloured()
    {
        var viewColor = _Grid.Rows[0].Cells[0].InheritedStyle.BackColor;
        Buttons(_Form)[0].PerformClick();
        Assert.False(_Grid.ReadOnly);
        Assert.NotEqual(viewColor, _Grid.Rows[0].Cells[0].InheritedStyle.BackColor);
        Assert.Equal(new[] { false, true, true, true }, Buttons(_Form).Select(b => b.Enabled));
    }

    [Fact]
    public void Down_adds_a_row_only_in_edit_mode()
    {
        // The grid is still read-only, so Down on the last row adds nothing.
        Key(1, Keys.Down);
        Assert.Equal(2, _Grid.Rows.Count);
        Buttons(_Form)[0].PerformClick();
        Key(1, Keys.Down);
        // Skip(6) passes over the two loaded rows; the added row has no code or name and its flag
        // is false.
        Assert.Equal(new object[] { DBNull.Value, DBNull.Value, false }, Values(_Grid).Skip(6));
        Assert.Equal(new System.Drawing.Point(0, 2), _Grid.CurrentCellAddress);
    }

    [Fact]
    public void A_code_that_another_row_holds_is_refused()
    {
        Buttons(_Form)[0].PerformClick();
        Type(1, 0, "Q01");
        // Leaving the cell validates Q01 against row 0, which already holds it, so one box shows,
        // the error text is set and the cursor stays.
        _Grid.CurrentCell = _Grid.Rows[0].Cells[1];
        Assert.Equal(1, _Boxes);
        Assert.Equal("此QC人员代码已存在", _Grid.Rows[1].ErrorText);
        // Q02 is this row's own code, so the move is allowed and no further box shows.
        _Grid.EditingControl.Text = "Q02";
        _Grid.CurrentCell = _Grid.Rows[0].Cells[1];
        Assert.Equal(0, _Grid.CurrentCellAddress.Y);
        Assert.Equal(1, _Boxes);
    }

    [Fact]
    public void Delete_asks_and_marks_the_row_deleted_only_in_edit_mode()
    {
        // Before Edit the grid is read-only, so this Delete shows no box.
        Key(0, Keys.Delete);
        Buttons(_Form)[0].PerformClick();
        _Answer = DialogResult.No;
        Key(0, Keys.Delete);
        Assert.Equal(2, _Grid.Rows.Count);
        _Answer = DialogResult.Yes;
        Key(0, Keys.Delete);
        Assert.Equal(2, _Boxes);
        // The row stays in the table, marked Deleted, until the table is saved.
        Assert.Equal(DataRowState.Deleted, ((DataTable)_Grid.DataSource).Rows[0].RowState);
    }

    [Fact]
    public void Save_writes_the_changes_and_drops_rows_without_a_code()
    {
        Buttons(_Form)[0].PerformClick();
        Key(0, Keys.Delete);
        // With Q01 deleted and hidden, Q02 at row 0 is the last row, so Down adds a row; Down on
        // row 1 then adds another, which never gets a code.
        Key(0, Keys.Down);
        Key(1, Keys.Down);
        Type(1, 0, "Q03");
        Type(0, 1, "王五");
        Buttons(_Form)[1].PerformClick();
        Assert.True(_Grid.ReadOnly);
        // Two boxes are answered in all, and the first of them is the delete prompt.
        Assert.Equal(2, _Boxes);
        using (QcUserForm form = Open())
        {
            // The reopened form reads the saved table, so Q01 and the row without a code are
            // absent.
            Assert.Equal(new object[] { "Q02", "王五", true, "Q03", DBNull.Value, false }, Values(form.Controls.OfType<DevGridControl>().Single()));
        }
    }

    [Fact]
    public void Cancel_asks_and_undoes_every_change()
    {
        Buttons(_Form)[0].PerformClick();
        Type(0, 1, "王五");
        Key(1, Keys.Down);
        Key(1, Keys.Delete);
        _Answer = DialogResult.No;
        Buttons(_Form)[2].PerformClick();
        Assert.False(_Grid.ReadOnly);
        // Q02 is deleted and hidden, so the grid shows Q01 and the added row, and answering No
        // kept those changes.
        Assert.Equal(2, _Grid.Rows.Count);
        _Answer = DialogResult.Yes;
        Buttons(_Form)[2].PerformClick();
        Assert.True(_Grid.ReadOnly);
        Assert.Equal(new object[] { "Q01", "张三", false, "Q02", "李四", true }, Values(_Grid));
    }

    [Fact]
    public void Exit_closes_the_form()
    {
        Buttons(_Form)[3].PerformClick();
        Assert.True(_Form.IsDisposed);
    }

    [Fact]
    public void Save_stays_disabled_without_the_save_right()
    {
        DataTable dt = Generic.GetTableData("AccessRight");
        // The first row that grants Save is removed, whatever its user and function.
        dt.Select("ItemName = 'Save'")[0].Delete();
        Generic.SaveDataSet(dt.DataSet);
        try
        {
            using (QcUserForm form = Open())
            {
                Buttons(form)[0].PerformClick();
                // Without the save right, Save stays disabled in edit mode, while Cancel and Exit
                // remain enabled.
                Assert.Equal(new[] { false, false, true, true }, Buttons(form).Select(b => b.Enabled));
            }
        }
        finally
        {
            // The right is put back in UserNo, FunctionNo, ItemName column order even when the
            // assertion fails.
            dt.Rows.Add("admin", "WMS_QcUser", "Save");
            Generic.SaveDataSet(dt.DataSet);
        }
    }
}
