/*
 * Dialog for choosing a minefield size and bomb count, either from a preset list or by editing
 * three spinners directly. Picking a preset copies its values into the spinners. Editing a spinner
 * searches the preset table for a match and selects it, or falls back to the first, custom entry.
 * A shared updating flag stops these two handlers from triggering each other, and the chosen
 * values are read back through Bombs, Columns and Rows.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using FastReport.Utils;
using FastReport.Forms;
using System.Runtime.CompilerServices;

namespace Minesweeper
{
	internal class BoardSettingsForm : BaseDialogForm
	{
		/// <summary>
		/// One preset entry, described by the combo item at the same index.
		/// </summary>
		private struct BoardPreset
		{
			public int Bombs2;

			public int Columns2;

			public int Rows2;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public BoardPreset(int bombs, int rows, int columns)
			{
				Bombs2 = bombs;
				Rows2 = rows;
				Columns2 = columns;
			}
		}

		/// <summary>
		/// Set while either handler writes to the other's controls. Without it, setting the first
		/// spinner would already re-select the combo, for example back to index 0 because the other
		/// two spinners still hold their old values.
		/// </summary>
		private bool updating;

		/// <summary>
		/// Parallel to cbxPreset.Items: 5 fixed entries plus 13 numbered ones make 18.
		/// </summary>
		private BoardPreset[] presets;

		private IContainer components;

		private Label lblDescription;

		private ComboBox cbxPreset;

		private GroupBox gbSettings;

		private Label lblColumns;

		private Label lblRows;

		private Label lblBombs;

		private NumericUpDown udRows;

		private NumericUpDown udColumns;

		private NumericUpDown udBombs;

		private Label lblPreset;

		public int Bombs
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Read from the spinner, which limits this value to 1–250.
				return (int)udBombs.Value;
			}
		}

		public int Columns
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (int)udColumns.Value;
			}
		}

		public int Rows
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (int)udRows.Value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BoardSettingsForm()
		{
			// Must run first, because Localize fills the controls created here and relies on the
			// handlers wired here.
			InitializeComponent();
			Localize();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Localize()
		{
			base.Localize();
			MyRes myRes = new MyRes(Localization4.StringTable.J1xn0ktl0sW(105408));
			Text = myRes.Get("");
			lblDescription.Text = myRes.Get(Localization4.StringTable.J1xn0ktl0sW(105454));
			gbSettings.Text = myRes.Get(Localization4.StringTable.J1xn0ktl0sW(47220));
			lblPreset.Text = myRes.Get(Localization4.StringTable.J1xn0ktl0sW(105472));
			cbxPreset.Items.Add(myRes.Get(Localization4.StringTable.J1xn0ktl0sW(46836)));
			cbxPreset.Items.Add(myRes.Get(Localization4.StringTable.J1xn0ktl0sW(105496)));
			cbxPreset.Items.Add(myRes.Get(Localization4.StringTable.J1xn0ktl0sW(105508)));
			cbxPreset.Items.Add(myRes.Get(Localization4.StringTable.J1xn0ktl0sW(105524)));
			cbxPreset.Items.Add(myRes.Get(Localization4.StringTable.J1xn0ktl0sW(105536)));
			for (var i = 1; i <= 13; i++)
			{
				cbxPreset.Items.Add(Localization4.StringTable.J1xn0ktl0sW(83622) + i);
			}
			presets = new BoardPreset[18];
			// Entry 0 is the custom slot. Its zero bombs lie below the spinner minimum of 1, so
			// the match loop never selects it by value.
			presets[0] = new BoardPreset(0, 0, 0);
			presets[1] = new BoardPreset(10, 8, 8);
			presets[2] = new BoardPreset(20, 12, 12);
			presets[3] = new BoardPreset(40, 16, 16);
			presets[4] = new BoardPreset(80, 20, 20);
			for (var level = 1; level <= 13; level++)
			{
				// Every numbered level uses a 25 by 25 board with 10 more bombs per level: index 5
				// has 90 bombs and index 17 has 210.
				presets[4 + level] = new BoardPreset(80 + (level * 10), 25, 25);
			}
			lblBombs.Text = myRes.Get(Localization4.StringTable.J1xn0ktl0sW(105552));
			lblColumns.Text = myRes.Get(Localization4.StringTable.J1xn0ktl0sW(98964));
			lblRows.Text = myRes.Get(Localization4.StringTable.J1xn0ktl0sW(105566));
			// This fires cbxPreset_SelectedIndexChanged, which replaces the designer defaults with
			// 20 bombs on a 12 by 12 board.
			cbxPreset.SelectedIndex = 2;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void cbxPreset_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (updating)
			{
				return;
			}
			try
			{
				updating = true;
				// Index 0 is the custom entry, so the spinners keep whatever the user entered.
				if (cbxPreset.SelectedIndex > 0)
				{
					var selectedIndex = cbxPreset.SelectedIndex;
					udBombs.Value = presets[selectedIndex].Bombs2;
					udColumns.Value = presets[selectedIndex].Columns2;
					udRows.Value = presets[selectedIndex].Rows2;
				}
			}
			finally
			{
				updating = false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void udValue_ValueChanged(object sender, EventArgs e)
		{
			if (updating)
			{
				return;
			}
			try
			{
				updating = true;
				for (var i = 0; i < presets.Length; i++)
				{
					// Compares the int fields against decimal spinner values, and the first full
					// match wins.
					if (presets[i].Bombs2 != udBombs.Value || presets[i].Columns2 != udColumns.Value || presets[i].Rows2 != udRows.Value)
					{
						continue;
					}
					cbxPreset.SelectedIndex = i;
					return;
				}
				// Nothing matched, so the custom entry is shown.
				cbxPreset.SelectedIndex = 0;
			}
			finally
			{
				updating = false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Rows and columns are limited to 5–25 and bombs to 1–250, and all three spinners share
		/// one ValueChanged handler.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			lblDescription = new System.Windows.Forms.Label();
			cbxPreset = new System.Windows.Forms.ComboBox();
			gbSettings = new System.Windows.Forms.GroupBox();
			lblColumns = new System.Windows.Forms.Label();
			lblRows = new System.Windows.Forms.Label();
			lblBombs = new System.Windows.Forms.Label();
			udRows = new System.Windows.Forms.NumericUpDown();
			udColumns = new System.Windows.Forms.NumericUpDown();
			udBombs = new System.Windows.Forms.NumericUpDown();
			lblPreset = new System.Windows.Forms.Label();
			gbSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)udRows).BeginInit();
			((System.ComponentModel.ISupportInitialize)udColumns).BeginInit();
			((System.ComponentModel.ISupportInitialize)udBombs).BeginInit();
			SuspendLayout();
			btnOk.Location = new System.Drawing.Point(127, 177);
			btnOk.Margin = new System.Windows.Forms.Padding(2);
			btnCancel.Location = new System.Drawing.Point(207, 177);
			btnCancel.Margin = new System.Windows.Forms.Padding(2);
			lblDescription.AutoSize = true;
			lblDescription.Location = new System.Drawing.Point(8, 14);
			lblDescription.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			lblDescription.Name = Localization4.StringTable.J1xn0ktl0sW(105578);
			lblDescription.Size = new System.Drawing.Size(228, 13);
			lblDescription.TabIndex = 2;
			lblDescription.Text = Localization4.StringTable.J1xn0ktl0sW(105598);
			cbxPreset.FormattingEnabled = true;
			cbxPreset.Location = new System.Drawing.Point(129, 17);
			cbxPreset.Margin = new System.Windows.Forms.Padding(2);
			cbxPreset.Name = Localization4.StringTable.J1xn0ktl0sW(105684);
			cbxPreset.Size = new System.Drawing.Size(137, 21);
			cbxPreset.TabIndex = 3;
			cbxPreset.SelectedIndexChanged += new System.EventHandler(cbxPreset_SelectedIndexChanged);
			gbSettings.Controls.Add(lblColumns);
			gbSettings.Controls.Add(lblRows);
			gbSettings.Controls.Add(lblBombs);
			gbSettings.Controls.Add(udRows);
			gbSettings.Controls.Add(udColumns);
			gbSettings.Controls.Add(udBombs);
			gbSettings.Controls.Add(lblPreset);
			gbSettings.Controls.Add(cbxPreset);
			gbSettings.Location = new System.Drawing.Point(11, 45);
			gbSettings.Margin = new System.Windows.Forms.Padding(2);
			gbSettings.Name = Localization4.StringTable.J1xn0ktl0sW(105712);
			gbSettings.Padding = new System.Windows.Forms.Padding(2);
			gbSettings.Size = new System.Drawing.Size(268, 117);
			gbSettings.TabIndex = 4;
			gbSettings.TabStop = false;
			gbSettings.Text = Localization4.StringTable.J1xn0ktl0sW(47220);
			lblColumns.AutoSize = true;
			lblColumns.Location = new System.Drawing.Point(4, 63);
			lblColumns.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			lblColumns.Name = Localization4.StringTable.J1xn0ktl0sW(105736);
			lblColumns.Size = new System.Drawing.Size(47, 13);
			lblColumns.TabIndex = 10;
			lblColumns.Text = Localization4.StringTable.J1xn0ktl0sW(98964);
			lblRows.AutoSize = true;
			lblRows.Location = new System.Drawing.Point(4, 85);
			lblRows.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			lblRows.Name = Localization4.StringTable.J1xn0ktl0sW(105756);
			lblRows.Size = new System.Drawing.Size(33, 13);
			lblRows.TabIndex = 9;
			lblRows.Text = Localization4.StringTable.J1xn0ktl0sW(105566);
			lblBombs.AutoSize = true;
			lblBombs.Location = new System.Drawing.Point(4, 41);
			lblBombs.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			lblBombs.Name = Localization4.StringTable.J1xn0ktl0sW(105770);
			lblBombs.Size = new System.Drawing.Size(38, 13);
			lblBombs.TabIndex = 8;
			lblBombs.Text = Localization4.StringTable.J1xn0ktl0sW(105552);
			udRows.Location = new System.Drawing.Point(129, 83);
			udRows.Margin = new System.Windows.Forms.Padding(2);
			udRows.Maximum = new decimal(new int[] { 25, 0, 0, 0 });
			udRows.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
			udRows.Name = Localization4.StringTable.J1xn0ktl0sW(105786);
			udRows.Size = new System.Drawing.Size(135, 20);
			udRows.TabIndex = 7;
			udRows.Value = new decimal(new int[] { 10, 0, 0, 0 });
			udRows.ValueChanged += new System.EventHandler(udValue_ValueChanged);
			udColumns.Location = new System.Drawing.Point(129, 61);
			udColumns.Margin = new System.Windows.Forms.Padding(2);
			udColumns.Maximum = new decimal(new int[] { 25, 0, 0, 0 });
			udColumns.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
			udColumns.Name = Localization4.StringTable.J1xn0ktl0sW(105802);
			udColumns.Size = new System.Drawing.Size(135, 20);
			udColumns.TabIndex = 6;
			udColumns.Value = new decimal(new int[] { 10, 0, 0, 0 });
			udColumns.ValueChanged += new System.EventHandler(udValue_ValueChanged);
			udBombs.Location = new System.Drawing.Point(129, 39);
			udBombs.Margin = new System.Windows.Forms.Padding(2);
			udBombs.Maximum = new decimal(new int[] { 250, 0, 0, 0 });
			udBombs.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			udBombs.Name = Localization4.StringTable.J1xn0ktl0sW(105824);
			udBombs.Size = new System.Drawing.Size(135, 20);
			udBombs.TabIndex = 5;
			udBombs.Value = new decimal(new int[] { 15, 0, 0, 0 });
			udBombs.ValueChanged += new System.EventHandler(udValue_ValueChanged);
			lblPreset.AutoSize = true;
			lblPreset.Location = new System.Drawing.Point(4, 19);
			lblPreset.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			lblPreset.Name = Localization4.StringTable.J1xn0ktl0sW(105842);
			lblPreset.Size = new System.Drawing.Size(49, 13);
			lblPreset.TabIndex = 4;
			lblPreset.Text = Localization4.StringTable.J1xn0ktl0sW(105472);
			AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			ClientSize = new System.Drawing.Size(290, 215);
			Controls.Add(gbSettings);
			Controls.Add(lblDescription);
			Margin = new System.Windows.Forms.Padding(2);
			Name = Localization4.StringTable.J1xn0ktl0sW(105868);
			Controls.SetChildIndex(lblDescription, 0);
			Controls.SetChildIndex(gbSettings, 0);
			Controls.SetChildIndex(btnOk, 0);
			Controls.SetChildIndex(btnCancel, 0);
			gbSettings.ResumeLayout(false);
			gbSettings.PerformLayout();
			((System.ComponentModel.ISupportInitialize)udRows).EndInit();
			((System.ComponentModel.ISupportInitialize)udColumns).EndInit();
			((System.ComponentModel.ISupportInitialize)udBombs).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
