/*
 * Writes the first page of a FastReport report into a hand-built XML text file, one WriteLine per
 * element, after the user confirms a prompt in SaveReport. SaveReport opens the file and calls
 * WriteXML. WriteXML writes the paper size, the title or page-header band, the first data band,
 * the page footer, the width and the margins, in that order, and SaveReport then closes the root
 * element. Each band passes its objects to WriteObjects through the shared parent field. Each
 * object writer sets the shared component field before calling the helpers that read it, and table
 * and matrix cells are written by pointing component at the cell for a moment and then restoring
 * it. Free text from the report goes through ReplaceString before it is written.
 */
using System;
using System.Drawing;
using System.IO;

using System.Runtime.CompilerServices;
using ReportFormatting;
namespace ReportExport {
    /// <summary>
    /// Export plugin whose state lives in four fields that the Write methods read instead of taking
    /// parameters. A Write method is valid only after its caller has set every field it depends on.
    /// </summary>
    class ReportDumpPlugin : FastReport.Design.ExportPlugin {
        /// <summary>
        /// Set in SaveReport to the output file's writer. Every Write method writes through it, so
        /// none of them can run before SaveReport opens the file.
        /// </summary>
        StreamWriter writer;
        /// <summary>
        /// First page of the report being saved. WriteGLSettings, the band writers, WriteXML and
        /// WritePaperMargins read it.
        /// </summary>
        FastReport.ReportPage page = null;
        /// <summary>
        /// Band whose objects WriteObjects lists. Each band writer assigns it just before its
        /// WriteObjects call.
        /// </summary>
        FastReport.Base parent = null;
        /// <summary>
        /// Object being written at the moment. WriteObject, the border helpers, WritePositions and
        /// the chart, table and matrix helpers read it, and the helpers cast it to the type they
        /// expect, so it must hold that type when they run.
        /// </summary>
        FastReport.ReportComponentBase component = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReportDumpPlugin() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReportDumpPlugin(FastReport.Design.Designer designer) : base(designer) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        string ReplaceString(string str) {
            str = str.Replace("&", "&amp;");
            // Only the exact Environment.NewLine sequence is replaced, by the two characters
            // backslash and n. Where NewLine is two characters, a lone line feed passes through
            // unchanged.
            str = str.Replace(Environment.NewLine, "\\n");
            str = str.Replace("\"", "&quot;");
            // Braces are doubled, so "{x}" becomes "{{x}}" in the output.
            str = str.Replace("{", "{{");
            str = str.Replace("}", "}}");
            str = str.Replace("<", "&lt;");
            str = str.Replace(">", "&gt;");
            return str;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteFrame(string spc) {
            if (component.Border.Lines != FastReport.BorderLines.None) {
                bool all = true;
                bool left = true;
                bool right = true;
                bool top = true;
                bool bottom = true;
                // BorderLines is a flags enum, so a partial set prints as a comma list. Left and
                // Top together give "Left, Top", and the substring search on that text then sets
                // left and top to true and right and bottom to false.
                if (component.Border.Lines != FastReport.BorderLines.All) {
                    all = false;
                    string lines = component.Border.Lines.ToString();
                    left = lines.Contains(FastReport.BorderLines.Left.ToString());
                    right = lines.Contains(FastReport.BorderLines.Right.ToString());
                    top = lines.Contains(FastReport.BorderLines.Top.ToString());
                    bottom = lines.Contains(FastReport.BorderLines.Bottom.ToString());
                }
                // The element is opened only inside the outer check, so a border with no lines
                // leaves no empty ChildFrame.
                writer.WriteLine(spc + "<ChildFrame>");
                if (all) {
                    writer.WriteLine(spc + "    <All>" + ValueFormatter.LineStyleToString(component.Border.Style) + "</All>");
                }
                if (left) {
                    writer.WriteLine(spc + "    <Left>" + ValueFormatter.LineStyleToString(component.Border.LeftLine.Style) + "</Left>");
                }
                if (right) {
                    writer.WriteLine(spc + "    <Right>" + ValueFormatter.LineStyleToString(component.Border.RightLine.Style) + "</Right>");
                }
                if (top) {
                    writer.WriteLine(spc + "    <Top>" + ValueFormatter.LineStyleToString(component.Border.TopLine.Style) + "</Top>");
                }
                if (bottom) {
                    writer.WriteLine(spc + "    <Bottom>" + ValueFormatter.LineStyleToString(component.Border.BottomLine.Style) + "</Bottom>");
                }
                writer.WriteLine(spc + "</ChildFrame>");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteBorder(string spc) {
            writer.WriteLine(spc + "<Border>");
            writer.WriteLine(spc + "    <All>" + ValueFormatter.ColorToName(component.Border.Color) + "</All>");
            writer.WriteLine(spc + "    <Left>" + ValueFormatter.ColorToName(component.Border.LeftLine.Color) + "</Left>");
            writer.WriteLine(spc + "    <Right>" + ValueFormatter.ColorToName(component.Border.RightLine.Color) + "</Right>");
            writer.WriteLine(spc + "    <Top>" + ValueFormatter.ColorToName(component.Border.TopLine.Color) + "</Top>");
            writer.WriteLine(spc + "    <Bottom>" + ValueFormatter.ColorToName(component.Border.BottomLine.Color) + "</Bottom>");
            writer.WriteLine(spc + "</Border>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteDashes(string spc) {
            writer.WriteLine(spc + "<Dashes>");
            writer.WriteLine(spc + "    <All>" + ValueFormatter.FormatFloatAsMillimeters(component.Border.Width) + "</All>");
            writer.WriteLine(spc + "    <Left>" + ValueFormatter.FormatFloatAsMillimeters(component.Border.LeftLine.Width) + "</Left>");
            writer.WriteLine(spc + "    <Right>" + ValueFormatter.FormatFloatAsMillimeters(component.Border.RightLine.Width) + "</Right>");
            writer.WriteLine(spc + "    <Top>" + ValueFormatter.FormatFloatAsMillimeters(component.Border.TopLine.Width) + "</Top>");
            writer.WriteLine(spc + "    <Bottom>" + ValueFormatter.FormatFloatAsMillimeters(component.Border.BottomLine.Width) + "</Bottom>");
            writer.WriteLine(spc + "</Dashes>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteObject(string spc) {
            writer.WriteLine(spc + "<TFRObject>");
            WriteFrame(spc);
            WriteBorder(spc);
            WriteDashes(spc);
            // The order of the type checks matters only for types that match more than one branch,
            // because the first match wins.
            if (component is FastReport.TextObject) {
                FastReport.TextObject text = component as FastReport.TextObject;
                writer.WriteLine(spc + "    <FontStyle>" + ValueFormatter.FontStyleToString(text.Font.Style) + "</FontStyle>");
                writer.WriteLine(spc + "    <FontName>" + ValueFormatter.FontFamilyName(text.Font.FontFamily) + "</FontName>");
                writer.WriteLine(spc + "    <FontSize>" + ValueFormatter.FormatFloatWithSuffix(text.Font.Size) + "</FontSize>");
                writer.WriteLine(spc + "    <HorzAlign>" + ValueFormatter.HorizontalAlignToString(text.HorzAlign) + "</HorzAlign>");
                writer.WriteLine(spc + "    <VertAlign>" + ValueFormatter.VerticalAlignToString(text.VertAlign) + "</VertAlign>");
                writer.WriteLine(spc + "    <Angle>" + ValueFormatter.RotationToString(text.Angle) + "</Angle>");
                writer.WriteLine(spc + "    <TextFill>" + ValueFormatter.ColorToName(text.TextColor) + "</TextFill>");
                // Padding sides are integers, so they go through the int formatter, while the font
                // size goes through the float one.
                writer.WriteLine(spc + "    <PaddingBottom>" + ValueFormatter.FormatIntWithSuffix(text.Padding.Bottom) + "</PaddingBottom>");
                writer.WriteLine(spc + "    <PaddingLeft>" + ValueFormatter.FormatIntWithSuffix(text.Padding.Left) + "</PaddingLeft>");
                writer.WriteLine(spc + "    <PaddingRight>" + ValueFormatter.FormatIntWithSuffix(text.Padding.Right) + "</PaddingRight>");
                writer.WriteLine(spc + "    <PaddingTop>" + ValueFormatter.FormatIntWithSuffix(text.Padding.Top) + "</PaddingTop>");
                writer.WriteLine(spc + "    <FillBack>" + ValueFormatter.ColorToName(text.FillColor) + "</FillBack>");
            } else if (component is FastReport.ShapeObject) {
                writer.WriteLine(spc + "    <FillBack>" + ValueFormatter.ColorToName((component as FastReport.ShapeObject).FillColor) + "</FillBack>");
            } else if (component is FastReport.MSChart.MSChartObject) {
                FastReport.MSChart.MSChartObject chart = component as FastReport.MSChart.MSChartObject;
                writer.WriteLine(spc + "    <FillBack>" + ValueFormatter.ColorToName(chart.Chart.BackColor) + "</FillBack>");
                writer.WriteLine(spc + "    <GradientStyle>" + ValueFormatter.GradientStyleToString(chart.Chart.BackGradientStyle) + "</GradientStyle>");
                writer.WriteLine(spc + "    <SecondBack>" + ValueFormatter.ColorToName(chart.Chart.BackSecondaryColor) + "</SecondBack>");
                // Padding is reached through a cast of the inner chart to
                // System.Windows.Forms.Control.
                writer.WriteLine(spc + "    <PaddingBottom>" + ValueFormatter.FormatIntWithSuffix(((System.Windows.Forms.Control)chart.Chart).Padding.Bottom) + "</PaddingBottom>");
                writer.WriteLine(spc + "    <PaddingLeft>" + ValueFormatter.FormatIntWithSuffix(((System.Windows.Forms.Control)chart.Chart).Padding.Left) + "</PaddingLeft>");
                writer.WriteLine(spc + "    <PaddingRight>" + ValueFormatter.FormatIntWithSuffix(((System.Windows.Forms.Control)chart.Chart).Padding.Right) + "</PaddingRight>");
                writer.WriteLine(spc + "    <PaddingTop>" + ValueFormatter.FormatIntWithSuffix(((System.Windows.Forms.Control)chart.Chart).Padding.Top) + "</PaddingTop>");
            } else if (component is FastReport.Table.TableObject) {
                writer.WriteLine(spc + "    <FillBack>" + ValueFormatter.ColorToName((component as FastReport.Table.TableObject).FillColor) + "</FillBack>");
            } else if (component is FastReport.PictureObject) {
                FastReport.PictureObject image = component as FastReport.PictureObject;
                writer.WriteLine(spc + "    <PaddingBottom>" + ValueFormatter.FormatIntWithSuffix(image.Padding.Bottom) + "</PaddingBottom>");
                writer.WriteLine(spc + "    <PaddingLeft>" + ValueFormatter.FormatIntWithSuffix(image.Padding.Left) + "</PaddingLeft>");
                writer.WriteLine(spc + "    <PaddingRight>" + ValueFormatter.FormatIntWithSuffix(image.Padding.Right) + "</PaddingRight>");
                writer.WriteLine(spc + "    <PaddingTop>" + ValueFormatter.FormatIntWithSuffix(image.Padding.Top) + "</PaddingTop>");
            }
            writer.WriteLine(spc + "</TFRObject>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteTitle(FastReport.DataVisualization.Charting.Title title, string spc) {
            writer.WriteLine(spc + "<TFRObject>");
            writer.WriteLine(spc + "<Border>");
            writer.WriteLine(spc + "    <All>" + ValueFormatter.ColorToName(title.BorderColor) + "</All>");
            writer.WriteLine(spc + "</Border>");
            writer.WriteLine(spc + "<ChildFrame>");
            writer.WriteLine(spc + "    <All>" + ValueFormatter.ChartDashStyleToString(title.BorderDashStyle) + "</All>");
            writer.WriteLine(spc + "</ChildFrame>");
            writer.WriteLine(spc + "<Dashes>");
            writer.WriteLine(spc + "    <All>" + ValueFormatter.FormatFloatAsMillimeters(title.BorderWidth) + "</All>");
            writer.WriteLine(spc + "</Dashes>");
            writer.WriteLine(spc + "    <FillBack>" + ValueFormatter.ColorToName(title.BackColor) + "</FillBack>");
            writer.WriteLine(spc + "    <GradientStyle>" + ValueFormatter.GradientStyleToString(title.BackGradientStyle) + "</GradientStyle>");
            writer.WriteLine(spc + "    <SecondBack>" + ValueFormatter.ColorToName(title.BackSecondaryColor) + "</SecondBack>");
            writer.WriteLine(spc + "    <FontStyle>" + ValueFormatter.FontStyleToString(title.Font.Style) + "</FontStyle>");
            writer.WriteLine(spc + "    <FontName>" + ValueFormatter.FontFamilyName(title.Font.FontFamily) + "</FontName>");
            writer.WriteLine(spc + "    <FontSize>" + ValueFormatter.FormatFloatWithSuffix(title.Font.Size) + "</FontSize>");
            // Both alignments come from the one ContentAlignment value, split into horizontal and
            // vertical parts by the two formatter calls.
            writer.WriteLine(spc + "    <HorzAlign>" + ValueFormatter.ContentAlignmentToHorizontal(title.Alignment) + "</HorzAlign>");
            writer.WriteLine(spc + "    <VertAlign>" + ValueFormatter.ContentAlignmentToVertical(title.Alignment) + "</VertAlign>");
            writer.WriteLine(spc + "    <TextFill>" + ValueFormatter.ColorToName(title.ForeColor) + "</TextFill>");
            writer.WriteLine(spc + "</TFRObject>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteBands(bool visible, string spc) {
            if (!visible) {
                writer.WriteLine(spc + "<Bands>");
                writer.WriteLine(spc + "    <Item1 Visible=\"false\"/>");
                writer.WriteLine(spc + "</Bands>");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteGLSettings() {
            writer.WriteLine("    <GLWidth>" + ValueFormatter.FormatFloatWithUnitSuffix(page.PaperWidth) + "</GLWidth>");
            writer.WriteLine("    <GLHeight>" + ValueFormatter.FormatFloatWithUnitSuffix(page.PaperHeight) + "</GLHeight>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteLegend() {
            FastReport.DataVisualization.Charting.Legend legend = (component as FastReport.MSChart.MSChartObject).Chart.Legends[0];
            writer.WriteLine("    <Legend>");
            writer.WriteLine("        <Enabled>" + ValueFormatter.BoolToLowerString(legend.Enabled) + "</Enabled>");
            // Docking and alignment are combined into one position value by the formatter.
            writer.WriteLine("        <Pos>" + ValueFormatter.DockingAlignmentToString(legend.Docking, legend.Alignment) + "</Pos>");
            writer.WriteLine("        <ShowType>" + ValueFormatter.LegendStyleToString(legend.LegendStyle) + "</ShowType>");
            writer.WriteLine("        <Inside>" + ValueFormatter.BoolToLowerString(legend.IsDockedInsideChartArea) + "</Inside>");
            writer.WriteLine("    </Legend>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteGrid(FastReport.DataVisualization.Charting.Grid grid) {
            writer.WriteLine("                <ShowGrid>" + ValueFormatter.BoolToLowerString(grid.Enabled) + "</ShowGrid>");
            writer.WriteLine("            <TFRObject>");
            writer.WriteLine("                <DashStyle>" + ValueFormatter.ChartDashStyleToString(grid.LineDashStyle) + "</DashStyle>");
            writer.WriteLine("                <DashColor>" + ValueFormatter.ColorToName(grid.LineColor) + "</DashColor>");
            writer.WriteLine("                <DashWidth>" + ValueFormatter.FormatFloatAsMillimeters(grid.LineWidth) + "</DashWidth>");
            writer.WriteLine("            </TFRObject>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteAxis(FastReport.DataVisualization.Charting.Axis axis) {
            writer.WriteLine("        <Axis>");
            writer.WriteLine("            <Enabled>" + ValueFormatter.AxisEnabledToString(axis.Enabled) + "</Enabled>");
            writer.WriteLine("            <Title>");
            // The caption goes through ReplaceString because it is free text; every other value
            // here comes from an enum, a boolean or a number.
            writer.WriteLine("                <Caption>" + ReplaceString(axis.Title) + "</Caption>");
            writer.WriteLine("            <TFRObject>");
            writer.WriteLine("                <FontStyle>" + ValueFormatter.FontStyleToString(axis.TitleFont.Style) + "</FontStyle>");
            writer.WriteLine("                <FontName>" + ValueFormatter.FontFamilyName(axis.TitleFont.FontFamily) + "</FontName>");
            writer.WriteLine("                <FontSize>" + ValueFormatter.FormatFloatWithSuffix(axis.TitleFont.Size) + "</FontSize>");
            writer.WriteLine("                <HorzAlign>" + ValueFormatter.StringAlignmentToString(axis.TitleAlignment) + "</HorzAlign>");
            writer.WriteLine("                <TextFill>" + ValueFormatter.ColorToName(axis.TitleForeColor) + "</TextFill>");
            writer.WriteLine("            </TFRObject>");
            writer.WriteLine("            </Title>");
            writer.WriteLine("            <IsMarginVisible>" + ValueFormatter.BoolToLowerString(axis.IsMarginVisible) + "</IsMarginVisible>");
            writer.WriteLine("            <Major>" + ValueFormatter.TickMarkStyleToString(axis.MajorTickMark.TickMarkStyle) + "</Major>");
            writer.WriteLine("            <Minor>" + ValueFormatter.TickMarkStyleToString(axis.MinorTickMark.TickMarkStyle) + "</Minor>");
            writer.WriteLine("            <MajorGrid>");
            WriteGrid(axis.MajorGrid);
            writer.WriteLine("            </MajorGrid>");
            writer.WriteLine("            <MinorGrid>");
            WriteGrid(axis.MinorGrid);
            writer.WriteLine("            </MinorGrid>");
            writer.WriteLine("            <IsReversed>" + ValueFormatter.BoolToLowerString(axis.IsReversed) + "</IsReversed>");
            writer.WriteLine("            <IsInterlaced>" + ValueFormatter.BoolToLowerString(axis.IsInterlaced) + "</IsInterlaced>");
            writer.WriteLine("        </Axis>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteAxisX() {
            writer.WriteLine("        <AxisX>");
            WriteAxis((component as FastReport.MSChart.MSChartObject).Chart.ChartAreas[0].AxisX);
            writer.WriteLine("        </AxisX>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteAxisY() {
            writer.WriteLine("        <AxisY>");
            WriteAxis((component as FastReport.MSChart.MSChartObject).Chart.ChartAreas[0].AxisY);
            writer.WriteLine("        </AxisY>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteGraphTitle() {
            if ((component as FastReport.MSChart.MSChartObject).Chart.Titles.Count == 0) {
                return;
            }
            FastReport.DataVisualization.Charting.Title title = (component as FastReport.MSChart.MSChartObject).Chart.Titles[0];
            writer.WriteLine("    <GraphTitle>");
            writer.WriteLine("        <Caption>" + ReplaceString(title.Text) + "</Caption>");
            WriteTitle(title, "        ");
            writer.WriteLine("    </GraphTitle>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Write3DStyle() {
            FastReport.MSChart.MSChartObject chart = component as FastReport.MSChart.MSChartObject;
            writer.WriteLine("        <Area3DStyle>");
            writer.WriteLine("            <Enable3D>" + ValueFormatter.BoolToLowerString(chart.Chart.ChartAreas[0].Area3DStyle.Enable3D) + "</Enable3D>");
            writer.WriteLine("            <Rotation>" + chart.Chart.ChartAreas[0].Area3DStyle.Rotation.ToString() + "</Rotation>");
            writer.WriteLine("            <Inclination>" + chart.Chart.ChartAreas[0].Area3DStyle.Inclination.ToString() + "</Inclination>");
            writer.WriteLine("            <Perspective>" + chart.Chart.ChartAreas[0].Area3DStyle.Perspective.ToString() + "</Perspective>");
            writer.WriteLine("            <PointDepth>" + chart.Chart.ChartAreas[0].Area3DStyle.PointDepth.ToString() + "</PointDepth>");
            writer.WriteLine("            <Light>" + ValueFormatter.LightStyleToString(chart.Chart.ChartAreas[0].Area3DStyle.LightStyle) + "</Light>");
            writer.WriteLine("            <PointGapDepth>" + chart.Chart.ChartAreas[0].Area3DStyle.PointGapDepth.ToString() + "</PointGapDepth>");
            writer.WriteLine("            <WallWidth>" + chart.Chart.ChartAreas[0].Area3DStyle.WallWidth.ToString() + "</WallWidth>");
            writer.WriteLine("            <IsClustered>" + ValueFormatter.BoolToLowerString(chart.Chart.ChartAreas[0].Area3DStyle.IsClustered) + "</IsClustered>");
            writer.WriteLine("        </Area3DStyle>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteColumn(FastReport.Table.TableColumn column) {
            writer.WriteLine("        <Column>");
            writer.WriteLine("            <Width>" + ValueFormatter.FormatFloatAsMillimeters(column.Width) + "</Width>");
            WriteBands(column.Visible, "                ");
            writer.WriteLine("        </Column>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteHeaderColumns() {
            writer.WriteLine("    <Columns>");
            foreach (FastReport.Table.TableColumn column in (component as FastReport.Table.TableObject).Columns) {
                WriteColumn(column);
            }
            writer.WriteLine("    </Columns>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteTableCell(FastReport.Table.TableCell cell) {
            writer.WriteLine("<Col>");
            writer.WriteLine("    <Cell>");
            writer.WriteLine("        <Function Name=\"" + ReplaceString(cell.Name) + "\">");
            FastReport.ReportComponentBase currentObj = component;
            component = cell;
            WriteObject("            ");
            component = currentObj;
            writer.WriteLine("            <CanGrow>" + ValueFormatter.BoolToLowerString(cell.CanGrow) + "</CanGrow>");
            writer.WriteLine("            <CanShrink>" + ValueFormatter.BoolToLowerString(cell.CanShrink) + "</CanShrink>");
            writer.WriteLine("            <Text>" + ReplaceString(cell.Text) + "</Text>");
            writer.WriteLine("        </Function>");
            writer.WriteLine("    </Cell>");
            // ColSpan is written as a plain number, for example 2 for a cell merged across two
            // columns. WriteHeaderRow still writes a Col for every column index, including the
            // ones the span covers.
            writer.WriteLine("    <Span>" + cell.ColSpan.ToString() + "</Span>");
            writer.WriteLine("</Col>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteHeaderRow(FastReport.Table.TableRow row, int rowIndex) {
            writer.WriteLine("<Row>");
            writer.WriteLine("    <Cols>");
            for (int i = 0; i < (component as FastReport.Table.TableObject).ColumnCount; i++) {
                // The table is cast from component on every pass, which is why each cell write
                // must leave component pointing at the table.
                WriteTableCell((component as FastReport.Table.TableObject)[i, rowIndex]);
            }
            writer.WriteLine("    </Cols>");
            writer.WriteLine("    <Height>" + ValueFormatter.FormatFloatAsMillimeters(row.Height) + "</Height>");
            WriteBands(row.Visible, "    ");
            writer.WriteLine("</Row>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteHeaderRows() {
            writer.WriteLine("    <Header>");
            writer.WriteLine("        <Rows>");
            WriteHeaderRow((component as FastReport.Table.TableObject).Rows[0], 0);
            writer.WriteLine("        </Rows>");
            writer.WriteLine("    </Header>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteHeaderRows2() {
            FastReport.Table.TableObject table = component as FastReport.Table.TableObject;
            if (table.Rows.Count > 1) {
                writer.WriteLine("    <Header2>");
                writer.WriteLine("        <Rows>");
                WriteHeaderRow(table.Rows[1], 1);
                writer.WriteLine("        </Rows>");
                WriteBands(table.Rows[1].Visible, "        ");
                writer.WriteLine("    </Header2>");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteFooterRows() {
            FastReport.Table.TableObject table = component as FastReport.Table.TableObject;
            if (table.Rows.Count > 2) {
                writer.WriteLine("    <Footer>");
                writer.WriteLine("        <Rows>");
                // The index is Rows.Count - 1, so for 3 rows the footer is row 2.
                WriteHeaderRow(table.Rows[table.Rows.Count - 1], table.Rows.Count - 1);
                writer.WriteLine("        </Rows>");
                writer.WriteLine("    </Footer>");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteHeaderRowsForMatrix() {
            FastReport.Matrix.MatrixObject matrix = component as FastReport.Matrix.MatrixObject;
            FastReport.ReportComponentBase currentObj = component;
            FastReport.Table.TableCell cell = matrix[0, 0];

            writer.WriteLine("    <Rows>");
            writer.WriteLine("        <Header>");
            writer.WriteLine("            <Height>" + ValueFormatter.FormatFloatAsMillimeters(matrix.Rows[0].Height) + "</Height>");
            // The header fill and the empty Name and Filter source elements are fixed text, not
            // read from the matrix.
            writer.WriteLine("            <FillBack>White</FillBack>");
            writer.WriteLine("        </Header>");
            writer.WriteLine("        <Source>");
            writer.WriteLine("            <Name/>");
            writer.WriteLine("            <Filter/>");
            writer.WriteLine("        </Source>");
            writer.WriteLine("        <Cells>");
            // Each cell is written with the same switch of component as WriteTableCell. The later
            // matrix helpers called by WriteMatrix cast component again, so they still find the
            // matrix there.
            cell = matrix[1, 0];
            writer.WriteLine("            <Function Name=\"" + ReplaceString(cell.Name) + "\">");
            currentObj = component;
            component = cell;
            WriteObject("                ");
            component = currentObj;
            writer.WriteLine("                <CanGrow>" + ValueFormatter.BoolToLowerString(cell.CanGrow) + "</CanGrow>");
            writer.WriteLine("                <CanShrink>" + ValueFormatter.BoolToLowerString(cell.CanShrink) + "</CanShrink>");
            writer.WriteLine("                <Text>" + ReplaceString(cell.Text) + "</Text>");
            writer.WriteLine("            </Function>");
            writer.WriteLine("        </Cells>");
            writer.WriteLine("        <Totals>");
            writer.WriteLine("            <Total>");
            // With a single column, ColumnCount - 1 is 0, so the total is the corner cell [0,0].
            cell = matrix[matrix.ColumnCount - 1, 0];
            writer.WriteLine("                <Function Name=\"" + ReplaceString(cell.Name) + "\">");
            currentObj = component;
            component = cell;
            WriteObject("                    ");
            component = currentObj;
            writer.WriteLine("                    <CanGrow>" + ValueFormatter.BoolToLowerString(cell.CanGrow) + "</CanGrow>");
            writer.WriteLine("                    <CanShrink>" + ValueFormatter.BoolToLowerString(cell.CanShrink) + "</CanShrink>");
            writer.WriteLine("                    <Text>" + ReplaceString(cell.Text) + "</Text>");
            writer.WriteLine("                </Function>");
            writer.WriteLine("            </Total>");
            writer.WriteLine("        </Totals>");
            // Visibility here comes from the total cell, the last value assigned to cell.
            WriteBands(cell.Visible, "    ");
            writer.WriteLine("        <Footer/>");
            writer.WriteLine("        <Summary/>");
            writer.WriteLine("    </Rows>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteHeaderColumnsForMatrix() {
            FastReport.Matrix.MatrixObject matrix = component as FastReport.Matrix.MatrixObject;
            FastReport.ReportComponentBase currentObj = component;
            FastReport.Table.TableCell cell = matrix[0, 0];

            writer.WriteLine("    <Columns>");
            writer.WriteLine("        <Column>");
            writer.WriteLine("            <Width>" + ValueFormatter.FormatFloatAsMillimeters(matrix.Columns[0].Width) + "</Width>");
            writer.WriteLine("            <Header>");
            writer.WriteLine("            </Header>");
            writer.WriteLine("        <Source>");
            writer.WriteLine("            <Name/>");
            writer.WriteLine("            <Filter/>");
            writer.WriteLine("        </Source>");
            writer.WriteLine("        <Cells>");
            cell = matrix[0, 1];
            writer.WriteLine("            <Function Name=\"" + ReplaceString(cell.Name) + "\">");
            currentObj = component;
            component = cell;
            WriteObject("                ");
            component = currentObj;
            writer.WriteLine("                <CanGrow>" + ValueFormatter.BoolToLowerString(cell.CanGrow) + "</CanGrow>");
            writer.WriteLine("                <CanShrink>" + ValueFormatter.BoolToLowerString(cell.CanShrink) + "</CanShrink>");
            writer.WriteLine("                <Text>" + ReplaceString(cell.Text) + "</Text>");
            writer.WriteLine("            </Function>");
            writer.WriteLine("        </Cells>");
            writer.WriteLine("        <Totals>");
            writer.WriteLine("            <Total>");
            cell = matrix[0, matrix.RowCount - 1];
            writer.WriteLine("                <Function Name=\"" + ReplaceString(cell.Name) + "\">");
            currentObj = component;
            component = cell;
            WriteObject("                    ");
            component = currentObj;
            writer.WriteLine("                    <CanGrow>" + ValueFormatter.BoolToLowerString(cell.CanGrow) + "</CanGrow>");
            writer.WriteLine("                    <CanShrink>" + ValueFormatter.BoolToLowerString(cell.CanShrink) + "</CanShrink>");
            writer.WriteLine("                    <Text>" + ReplaceString(cell.Text) + "</Text>");
            writer.WriteLine("                </Function>");
            writer.WriteLine("            </Total>");
            writer.WriteLine("        </Totals>");
            WriteBands(cell.Visible, "    ");
            writer.WriteLine("            <Footer/>");
            writer.WriteLine("        </Column>");
            writer.WriteLine("    </Columns>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteColumnWidthForMatrix() {
            FastReport.Matrix.MatrixObject matrix = component as FastReport.Matrix.MatrixObject;
            writer.WriteLine("    <MatrixColumns>");
            writer.WriteLine("        <MatrixColumn>");
            writer.WriteLine("            <Width>" + ValueFormatter.FormatFloatAsMillimeters(matrix.Columns[0].Width) + "</Width>");
            writer.WriteLine("        </MatrixColumn>");
            writer.WriteLine("    </MatrixColumns>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteAllTableRowsAndColumnsForMatrix() {
            FastReport.Matrix.MatrixObject matrix = component as FastReport.Matrix.MatrixObject;

            writer.WriteLine("    <MatrixRows>");
            writer.WriteLine("        <Row>");
            writer.WriteLine("            <Height>" + ValueFormatter.FormatFloatAsMillimeters(matrix.Rows[1].Height) + "</Height>");
            writer.WriteLine("            <Cols>");
            FastReport.Table.TableCell cell = matrix[1, 1];
            writer.WriteLine("                <Col>");
            writer.WriteLine("            <Total>");
            writer.WriteLine("                <Function Name=\"" + ReplaceString(cell.Name) + "\">");
            FastReport.ReportComponentBase currentObj = component;
            component = cell;
            WriteObject("                    ");
            component = currentObj;
            writer.WriteLine("                    <CanGrow>" + ValueFormatter.BoolToLowerString(cell.CanGrow) + "</CanGrow>");
            writer.WriteLine("                    <CanShrink>" + ValueFormatter.BoolToLowerString(cell.CanShrink) + "</CanShrink>");
            writer.WriteLine("                    <Text>" + ReplaceString(cell.Text) + "</Text>");
            writer.WriteLine("                </Function>");
            writer.WriteLine("            </Total>");
            writer.WriteLine("                </Col>");
            writer.WriteLine("            </Cols>");
            writer.WriteLine("        </Row>");
            writer.WriteLine("    </MatrixRows>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WritePositions() {
            writer.WriteLine("        <Top>" + ValueFormatter.FormatFloatAsMillimeters(component.Top) + "</Top>");
            writer.WriteLine("        <Left>" + ValueFormatter.FormatFloatAsMillimeters(component.Left) + "</Left>");
            writer.WriteLine("        <Height>" + ValueFormatter.FormatFloatAsMillimeters(component.Height) + "</Height>");
            writer.WriteLine("        <Width>" + ValueFormatter.FormatFloatAsMillimeters(component.Width) + "</Width>");
            WriteObject("    ");
            // Visibility is read from component itself, so a hidden object is still written, only
            // marked invisible.
            WriteBands(component.Visible, "    ");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteLine(FastReport.LineObject obj) {
            writer.WriteLine("    <TLabelLine Name=\"" + ReplaceString(obj.Name) + "\">");
            component = obj;
            WritePositions();
            writer.WriteLine("    </TLabelLine>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteShape(FastReport.ShapeObject obj) {
            writer.WriteLine("    <TLabelShape Name=\"" + ReplaceString(obj.Name) + "\">");
            component = obj;
            WritePositions();
            writer.WriteLine("    </TLabelShape>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteLabel(FastReport.TextObject obj) {
            writer.WriteLine("    <TLabel Name=\"" + ReplaceString(obj.Name) + "\">");
            component = obj;
            WritePositions();
            writer.WriteLine("        <CanGrow>" + ValueFormatter.BoolToLowerString(obj.CanGrow) + "</CanGrow>");
            writer.WriteLine("        <CanShrink>" + ValueFormatter.BoolToLowerString(obj.CanShrink) + "</CanShrink>");
            writer.WriteLine("        <Text>" + ReplaceString(obj.Text) + "</Text>");
            writer.WriteLine("    </TLabel>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteImage(FastReport.PictureObject obj) {
            writer.WriteLine("    <TLabelImage Name=\"" + ReplaceString(obj.Name) + "\">");
            component = obj;
            WritePositions();
            writer.WriteLine("        <Picture/>");
            writer.WriteLine("        <Text>" + ReplaceString(obj.ImageLocation) + "</Text>");
            writer.WriteLine("        <SizeMode>" + ValueFormatter.PictureBoxSizeModeToString(obj.SizeMode) + "</SizeMode>");
            writer.WriteLine("    </TLabelImage>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteSubReport(FastReport.SubreportObject obj) {
            writer.WriteLine("    <TLabelSubreport Name=\"" + ReplaceString(obj.Name) + "\">");
            component = obj;
            WritePositions();
            writer.WriteLine("        <Subreport Name=\"" + ReplaceString(obj.Name) + "\"/>");
            writer.WriteLine("    </TLabelSubreport>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteMSChart(FastReport.MSChart.MSChartObject obj) {
            writer.WriteLine("    <MSChart Window=\"MSChart\" Name=\"" + ReplaceString(obj.Name) + "\">");
            component = obj;
            WritePositions();
            writer.WriteLine("    <ChartType>" + ValueFormatter.SeriesChartTypeToString(obj.Series[0].SeriesSettings.ChartType) + "</ChartType>");

            WriteLegend();
            WriteAxisX();
            WriteAxisY();
            WriteGraphTitle();

            writer.WriteLine("        <Palette>" + ValueFormatter.ChartColorPaletteToString(obj.Chart.Palette) + "</Palette>");
            Write3DStyle();
            // Nothing from the chart's series data is written; this block is the same for every
            // chart.
            writer.WriteLine("    <Series>");
            writer.WriteLine("        <Item>");
            writer.WriteLine("            <Values/>");
            writer.WriteLine("            <Labels/>");
            writer.WriteLine("        <Source>");
            writer.WriteLine("            <Name/>");
            writer.WriteLine("            <Filter/>");
            writer.WriteLine("        </Source>");
            writer.WriteLine("        </Item>");
            writer.WriteLine("    </Series>");
            writer.WriteLine("    <DataGraph1/>");
            writer.WriteLine("    </MSChart>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteTable(FastReport.Table.TableObject obj) {
            writer.WriteLine("    <ManageableTable Name=\"" + ReplaceString(obj.Name) + "\">");
            component = obj;
            WritePositions();
            WriteHeaderColumns();
            WriteHeaderRows();
            WriteHeaderRows2();
            WriteFooterRows();
            writer.WriteLine("    </ManageableTable>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteMatrix(FastReport.Matrix.MatrixObject obj) {
            writer.WriteLine("<FormattedTableMatrix Name=\"" + ReplaceString(obj.Name) + "\">");
            component = obj;
            WritePositions();
            WriteHeaderRowsForMatrix();
            WriteHeaderColumnsForMatrix();
            WriteColumnWidthForMatrix();
            WriteAllTableRowsAndColumnsForMatrix();
            writer.WriteLine("</FormattedTableMatrix>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteObjects() {
            if (parent.AllObjects.Count != 0) {
                writer.WriteLine("    <TLabels>");
                foreach (object obj in parent.AllObjects) {
                    if (obj is FastReport.LineObject) {
                        WriteLine(obj as FastReport.LineObject);
                    } else if (obj is FastReport.ShapeObject) {
                        WriteShape(obj as FastReport.ShapeObject);
                    } else if (obj is FastReport.TextObject) {
                        // Cells appear in this collection, and writing them here would repeat them
                        // outside their table.
                        if (!(obj is FastReport.Table.TableCell)) {
                            WriteLabel(obj as FastReport.TextObject);
                        }
                    } else if (obj is FastReport.PictureObject) {
                        WriteImage(obj as FastReport.PictureObject);
                    } else if (obj is FastReport.SubreportObject) {
                        WriteSubReport(obj as FastReport.SubreportObject);
                    } else if (obj is FastReport.MSChart.MSChartObject) {
                        WriteMSChart(obj as FastReport.MSChart.MSChartObject);
                    } else if (obj is FastReport.Table.TableObject) {
                        WriteTable(obj as FastReport.Table.TableObject);
                    } else if (obj is FastReport.Matrix.MatrixObject) {
                        WriteMatrix(obj as FastReport.Matrix.MatrixObject);
                    } else if (obj is FastReport.ReportComponentBase) {
                        // The label built here is a new TextObject carrying only the name,
                        // position, size and visibility, so its style block shows a new
                        // TextObject's defaults rather than the source object's style.
                        FastReport.TextObject errorLabel = new FastReport.TextObject();
                        FastReport.ReportComponentBase source = obj as FastReport.ReportComponentBase;
                        errorLabel.Name = source.Name;
                        errorLabel.Text = source.Name;
                        errorLabel.Top = source.Top;
                        errorLabel.Left = source.Left;
                        errorLabel.Width = source.Width;
                        errorLabel.Height = source.Height;
                        errorLabel.Visible = source.Visible;
                        WriteLabel(errorLabel);
                    }
                }
                writer.WriteLine("    </TLabels>");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteTitleBand() {
            writer.WriteLine("    <ReportHeaders>");
            string height = "0";
            string printOn = "";
            if (page.ReportTitle != null) {
                FastReport.ReportTitleBand band = page.ReportTitle;
                height = ValueFormatter.FormatFloatAsMillimeters(band.Height);
                printOn = band.PrintOn.ToString();
                parent = band;
                WriteObjects();
            } else if (page.PageHeader != null) {
                FastReport.PageHeaderBand band = page.PageHeader;
                height = ValueFormatter.FormatFloatAsMillimeters(band.Height);
                printOn = band.PrintOn.ToString();
                parent = band;
                WriteObjects();
            }
            // PrintOn is a flags enum that prints as a list, so NoFirstPage is true when FirstPage
            // is missing from that text. Example: printOn "LastPage" gives NoFirstPage true and
            // NoLastPage false. With no band, printOn stays empty and both flags are false.
            string first = (printOn != "" && !printOn.Contains(FastReport.PrintOn.FirstPage.ToString())).ToString().ToLower();
            string last = (printOn != "" && !printOn.Contains(FastReport.PrintOn.LastPage.ToString())).ToString().ToLower();
            writer.WriteLine("        <Height>" + height + "</Height>");
            writer.WriteLine("        <NoFirstPage>" + first + "</NoFirstPage>");
            writer.WriteLine("        <NoLastPage>" + last + "</NoLastPage>");
            writer.WriteLine("    </ReportHeaders>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteBody() {
            writer.WriteLine("    <ReportBody>");
            if (page.Bands.Count != 0 && page.Bands[0] is FastReport.DataBand) {
                writer.WriteLine("        <Height>" + ValueFormatter.FormatFloatAsMillimeters(page.Bands[0].Height) + "</Height>");
                parent = page.Bands[0] as FastReport.DataBand;
                WriteObjects();
            } else {
                writer.WriteLine("        <Height>0</Height>");
            }
            writer.WriteLine("    </ReportBody>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WritePages() {
            writer.WriteLine("    <ReportPages>");
            FastReport.PageFooterBand band = page.PageFooter;
            if (band != null) {
                writer.WriteLine("        <Height>" + ValueFormatter.FormatFloatAsMillimeters(band.Height) + "</Height>");
                string printOn = band.PrintOn.ToString();
                bool first = !printOn.Contains(FastReport.PrintOn.FirstPage.ToString());
                bool last = !printOn.Contains(FastReport.PrintOn.LastPage.ToString());
                writer.WriteLine("        <NoFirstPage>" + first.ToString().ToLower() + "</NoFirstPage>");
                writer.WriteLine("        <NoLastPage>" + last.ToString().ToLower() + "</NoLastPage>");
                parent = band;
                WriteObjects();
            } else {
                writer.WriteLine("        <Height>0</Height>");
                writer.WriteLine("        <NoFirstPage>false</NoFirstPage>");
                writer.WriteLine("        <NoLastPage>false</NoLastPage>");
            }
            writer.WriteLine("    </ReportPages>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WritePaperMargins() {
            writer.WriteLine("    <PaperMarginB>" + ValueFormatter.FormatFloatWithUnitSuffix(page.BottomMargin) + "</PaperMarginB>");
            writer.WriteLine("    <PaperMarginL>" + ValueFormatter.FormatFloatWithUnitSuffix(page.LeftMargin) + "</PaperMarginL>");
            writer.WriteLine("    <PaperMarginR>" + ValueFormatter.FormatFloatWithUnitSuffix(page.RightMargin) + "</PaperMarginR>");
            writer.WriteLine("    <PaperMarginT>" + ValueFormatter.FormatFloatWithUnitSuffix(page.TopMargin) + "</PaperMarginT>");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteXML() {
            writer.WriteLine("<ManagedTable Description=\"" + ReplaceString(Report.ReportInfo.Description) + "\"");
            writer.WriteLine("              Author=\"" + ReplaceString(Report.ReportInfo.Author) + "\">");
            WriteGLSettings();
            WriteTitleBand();
            WriteBody();
            WritePages();
            // The paper width appears twice in the output: here and as GLWidth.
            writer.WriteLine("    <Width>" + ValueFormatter.FormatFloatWithUnitSuffix(page.PaperWidth) + "</Width>");
            WritePaperMargins();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetFilter() {
            return new FastReport.Utils.MyRes("Export,TLabel").Get("XMLFiles");
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SaveReport(FastReport.Report report, string filename) {
            if (System.Windows.Forms.MessageBox.Show(new FastReport.Utils.MyRes("ExportMessage").Get("exportTables"), new FastReport.Utils.MyRes("ExportMessage").Get("exportTablesTitle"), System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes) {
                this.Report = report;
                // Report is set before writing because WriteXML reads the description and author
                // from it.
                page = this.Report.Pages[0] as FastReport.ReportPage;
                if (page != null) {
                    // writer and the local file are the same StreamWriter. The using block
                    // disposes it, which flushes the output and closes the file even if a write
                    // throws, and the writer field still points at the disposed writer afterwards.
                    StreamWriter file = writer = new StreamWriter(new FileStream(filename, FileMode.Create));
                    using (file) {
                        // A StreamWriter built on a stream without an encoding writes UTF-8, which
                        // matches this declaration.
                        writer.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                        writer.WriteLine("<!-- This is XML file, generated by FastReport .NET. It contains information about TLPlus.NET reports and used by TLPlus WebTable. -->");
                        WriteXML();
                        // The closing tag for the root opened in WriteXML is written here, inside
                        // the using block, so it is flushed with the rest of the output.
                        writer.WriteLine("</ManagedTable>");
                    }
                }
            }
        }
    }
}
