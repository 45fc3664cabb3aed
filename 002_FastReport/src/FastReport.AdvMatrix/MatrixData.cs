using System.Collections.Generic;
using FastReport.Data;
using System;
using MatrixCalculation;
using TopNMatrixHelpers;
using MatrixInteractiveSort;

namespace FastReport.AdvMatrix
{
    /// <summary>
    /// Encapsulates information about rows, columns and cells of matrix.
    /// </summary>
    public class MatrixData
    {
        #region Fields

        /// <summary>
        /// The owning matrix. The header names, manual build and TopN step all read their settings
        /// from it.
        /// </summary>
        private AdvMatrixObject matrix;
        private bool built;
        private MatrixHeader columns;
        private MatrixHeader rows;
        private MatrixCalculator dataProcessor;
        /// <summary>
        /// An object containing and providing work with all constant and variable values in the matrix.
        /// </summary>
        /// <remarks>
        /// The constant and variable values in the matrix are contained in the <see cref="Cells.Data">Cells.Data</see> property.
        /// </remarks>       
        public Context Context { get; private set; }
        #endregion

        #region Internal Properties

        internal AdvMatrixObject Matrix
        {
            get { return matrix; }
            private set { matrix = value; }
        }

        internal bool IsBuilt()
        {
            return built;
        }

        private void SetBuilt(bool value)
        {
            built = value;
        }

        internal InteractiveSortState InteractiveSort { get; private set; }

        #endregion Internal Properties

        #region Public Properties

        /// <summary>
        /// Gets matrix <see cref="MatrixHeader">columns</see> data.
        /// </summary>
        public MatrixHeader Columns
        {
            get { return columns; }
            private set { columns = value; }
        }

        /// <summary>
        /// Gets matrix <see cref="MatrixHeader">rows</see> data.
        /// </summary>
        public MatrixHeader Rows
        {
            get { return rows; }
            private set { rows = value; }
        }

        #endregion Public Properties

        #region Internal Methods

        internal MatrixCalculator GetDataProcessor()
        {
            return dataProcessor;
        }

        private void SetDataProcessor(MatrixCalculator value)
        {
            dataProcessor = value;
        }

        internal bool IsEmpty()
        {
            // Emptiness is judged by the column headers alone. A matrix with no column items
            // counts as empty whatever its rows hold.
            return Columns.Data.Children().Count == 0;
        }

        internal string[] GetHeaderNames()
        {
            // Aliases are collected in a fixed order: column expressions, then row expressions,
            // then the calculator's. The returned array keeps that order.
            List<string> aliases = new List<string>();
            Columns.PrepareExpressions(aliases);
            Rows.PrepareExpressions(aliases);
            GetDataProcessor().CollectExpressions(aliases);
            return aliases.ToArray();
        }

        internal void ResetLayout()
        {
            // Both headers are reset before the calculator assigns indexes, so the indexes are
            // built from the reset layout.
            Columns.Reset();
            Rows.Reset();
            GetDataProcessor().AssignIndexes();
        }

        internal void BuildMatrix()
        {
            // The build steps run only once until Reset clears the flag. The result table is
            // filled again on every call while the matrix is not empty.
            if (IsBuilt() == false)
            {
                // With no column items and PrintIfEmpty set, one row is processed so the headers
                // get an entry and the table below can still be filled.
                if (IsEmpty() && Matrix.PrintIfEmpty)
                    ProcessDataRow();
                // TopN runs after all rows are collected, because it works on the complete header
                // data.
                TopNProcessor.ApplyTopNToMatrix(Matrix);
                SetBuilt(true);
            }
            if (IsEmpty() == false)
                MatrixLayout.MatrixLayoutBuilder.FillResultTable(Matrix);
        }

        internal void ProcessDataSource()
        {
            DataSourceBase dataSource = Matrix.DataSource;
            if (dataSource != null)
            {
                // Init applies the matrix filter before the first read. Next is called after
                // processing, so the current row is never skipped.
                dataSource.Init(Matrix.Filter);
                while (dataSource.HasMoreRows)
                {
                    ProcessDataRow();
                    dataSource.Next();
                }
            }
            else
            {
                // Without a data source, rows come only from the OnManualBuild handler calling
                // ProcessDataRow.
                Matrix.OnManualBuild(EventArgs.Empty);
            }
        }
        #endregion Internal Methods

        #region Public Methods

        /// <summary>
        /// Processes the data row of datasource.
        /// </summary>
        /// <remarks>
        /// This method must be called if you use manual building of a matrix object - i.e. you need to assign
        /// the <see cref="AdvMatrixObject.DataSource"/> property to null and perform building manually, i.e.
        /// call <see cref="ProcessDataRow"/> method for all desired rows.
        /// </remarks>
        public void ProcessDataRow()
        {
            // Each data row builds the column and row header cell lists and hands them to the
            // calculator as pairs.
            GetDataProcessor().EvaluateHeaderPairs(Columns.BuildCellList(), Rows.BuildCellList());
        }

        /// <summary>
        /// Resets the built state of the matrix data.
        /// </summary>
        public void Reset()
        {
            // Only the flag is cleared. Collected header and cell data stay in place.
            SetBuilt(false);
        }
        #endregion Public Methods

        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="MatrixData"/> class.
        /// </summary>
        /// <param name="matrix">The matrix for wchich this <see cref="MatrixData">MatrixData</see> oblect is created</param>
        public MatrixData(AdvMatrixObject matrix)
        {
            Matrix = matrix;
            Columns = new MatrixHeader(matrix, "Columns");
            Rows = new MatrixHeader(matrix, "Rows");
            SetDataProcessor(new MatrixCalculator(matrix));
            Context = new Context();
            // Created last, because it receives this instance.
            InteractiveSort = new InteractiveSortState(this);
        }
        #endregion Construction
    }
}
