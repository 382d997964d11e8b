/*
 * Connects the virtual-mode grid to the translation cache ChcTrn_ and builds its columns. Reads
 * come from the filtered rows, except that a cell with a pending write job shows the job's value.
 * Writes are queued on jobListWriteTrn, keyed by the cell's (column, row) point. Each job's finish
 * step unlocks the cell, refreshes the editor and row height, and restarts failed term-mark work
 * up to that row. hTrnCacheChg resizes the grid after the cache changes. Column creation picks a
 * column kind for each column definition, and SetSourceAndTargetColumns then sets fonts,
 * visibility, the target column and display order, and reloads spell checking for the target
 * culture.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using Telvinia.Resources;
using Telvinia.TE.DataSource;
using Telvinia.TE.Forms;
using Telvinia.UIForms.TE;

namespace Telvinia.TE.Client
{
    public partial class WindowTranslation : WinTrnTMBase,
        IDocumentCallbacks, IBulkDelegateCallbackSource
    {
        #region "DataGridView Events"
        private void HandleGridTranslationsRowHeightInfoNeeded(object sender,
            DataGridViewRowHeightInfoNeededEventArgs e)
        {
            // The grid may ask for a row the cache no longer shows; the height is then left as the
            // grid has it.
            if ( e.RowIndex >= ChcTrn_.RowCntFiltered ) return;
            e.Height = ChcTrn_.GetRowHeight( ChcTrn_.RowsFiltered[ e.RowIndex ] );
        }
        private void HandleGridTranslationsRowHeightInfoPushed(object sender,
            DataGridViewRowHeightInfoPushedEventArgs e)
        {
            // The height the user sets is stored in the cache per row. Handled stops the grid from
            // applying its own handling as well.
            ChcTrn_.SetRowHeight( ChcTrn_.getRowFiltered( e.RowIndex ), e.Height );
            e.Handled = true;
        }

        private void HandleGridTranslationsCellToolTipTextNeeded(object sender,
            DataGridViewCellToolTipTextNeededEventArgs e)
        {
            if ( ChcTrn_ == null ) return;
            // Tips are given only for existing, non-new rows that the cache still shows.
            if ( e.RowIndex    < 0 || e.RowIndex    >= dgv_.RowCount || e.RowIndex >= ChcTrn_.RowCntFiltered ) return;
            if ( e.ColumnIndex < 0 ) return;
            if ( dgv_.Rows[ e.RowIndex ].IsNewRow )
                return;

            string tip = "";

            DataGridViewColumn c = dgv_.Columns[ e.ColumnIndex ];
            DataGridViewCell v = dgv_[ e.ColumnIndex, e.RowIndex ];

            // Edit-state columns show the raw state value; text columns show the formatted text.
            // Any other column gets an empty tip.
            if ( c.Name.StartsWith( "editstate" ) ) // editstate|tgt or editstate|chd6 are matched.
            {
                tip = v.Value.ToString();
            } else if ( c.Name.StartsWith( "txt" ) ) // txt|tgt or txtID are matched.
            {
                tip = ExDGV.getTxtTTFmt( v );
            }

            e.ToolTipText = tip;
        }

        private void startWriteWorker()
        {
            // Queue tracing is switched off for this worker.
            jobListWriteTrn = new JobListWriteTrn( _mainForm ) { TraceQueue = false };
        }

        private JobWriteTrn createJobWriteTrn( Point p, object newVal, object oldVal )
        {
            // The job carries its cell point and new value so that CellValueNeeded can show the
            // value before the worker writes it.
            return new JobWriteTrn( createWorkDelegate( p, newVal ), createFinDelegate( p, newVal, oldVal ), p, newVal );
        }

        private JobUpdTrmMrk createJobUpdTrmMrk( int rowi )
        {
            return new JobUpdTrmMrk( () =>
            {
                Session_.CacheTrnTrmMarkAsync.QRowPriStart( rowi );
            } );
        }

        private Action createWorkDelegate( Point p, object newVal )
        {
            // The row is looked up by filtered index when the job runs, not when it is queued;
            // this is why sorting waits for all jobs first.
            return () => { ChcTrn_.getRowFiltered( p.Y )[ p.X ] = newVal; };
        }

        private Action createFinDelegate( Point p, object newVal, object oldVal )
        {
            //\note Some parts of the WorkDelegate are only relevant for main TrnGrid and not Quick/SpellCheck Grids.
            return () =>
            {
                FinishCellWrite( p );
                // ===================== other parts of WorkDelegate are also meant for TrmMarkCache

                CacheUpdaterTermMarkBase trnupd = Session_.CacheTrnTrmMarkAsync.TrmMarkUpdateJobs;
                // Walks the chain of term-mark update jobs through Nx while a job's range ends at
                // or before the written row, clearing JobAdded on each. A job marked failed is
                // cleared and restarted from its start row, and the walk goes on from the job that
                // QRowPriStart returns.
                while ( trnupd != null && trnupd.RowEndedFilte <= p.Y )
                {
                    trnupd.JobAdded = false;
                    if ( trnupd.UpdateFailed )
                    {
                        trnupd.UpdateFailed = false;
                        trnupd = Session_.CacheTrnTrmMarkAsync.QRowPriStart( trnupd.RowStartedFiltered );
                    } else
                        trnupd = trnupd.Nx;
                }
            };
        }

        private void FinishCellWrite( Point p )
        {
            // Splits the column name exactly as cellLockKey does, so the lock taken at edit start
            // is the one released here.
            string colNm = dgv_.Columns[ p.X ].Name;
            string cul = null;
            string tablename = "tbl_translation_header";
            if ( colNm.Contains( "|" ) )
            {
                string[] cuds = colNm.Split( '|' );
                colNm = cuds[ 0 ];
                cul = cuds[ 1 ];
                tablename = "tbl_translation";
            }
            Session_.DS.UnlockCell( tablename, p.Y, colNm, cul );

            Action upd = () => { if ( cell != null && dgv_.CurrentCellAddress.Y == p.Y ) cell.UpdateCell( dgv_[ p.X, p.Y ] ); }; // the editor shows the current row only
            if ( dgv_.IsHandleCreated ) // on the window's thread (this runs on the write worker's), after a move of the current cell
                try { dgv_.BeginInvoke( upd ); } catch ( InvalidOperationException ) { } // the window was closed meanwhile: no editor to update (the worker must go on, or closing waits for it forever)
            else upd();
            // Refreshed after every write, since the new text can change the row height.
            UpdateRowHeight( p.Y );
        }

        private bool isDynCol( int i )
        {
            // Columns past the last-but-one index of the data-source table are dynamic. Example: a
            // table of 10 columns makes grid columns 9 and up dynamic. Their values are read
            // through getMsc and written through setMarks rather than as row fields.
            return i > DS_.Tbl.Columns.Count - 2;
        }

        private void HandleGridTranslationsCellValuePushedAsync(object sender,
            DataGridViewCellValueEventArgs e)
        {
            if ( isDynCol( e.ColumnIndex ) )
            {
                MarksDocPairWithInds pair = e.Value as MarksDocPairWithInds;
                // Dynamic columns store their marks on the row at once, with no write job and no
                // lock release.
                ExDataRow.setMarks( ChcTrn_.getRowFiltered( e.RowIndex ), pair );

                return;
            }
            object oldVal = ChcTrn_.getRowFiltered( e.RowIndex )[ e.ColumnIndex ];
            // A null from the grid becomes the table column's default value.
            object newVal = e.Value ?? ChcTrn_.Tbl.Columns[ e.ColumnIndex ].DefaultValue;

            // Values are compared as text, so an edit that changes nothing queues no job;
            // CellEndEdit then unlocks the cell itself.
            if ( oldVal.ToString() == newVal.ToString() ) return;

            JobWriteTrn j = createJobWriteTrn( new Point( e.ColumnIndex, e.RowIndex ), newVal, oldVal );
            // The job is queued without blocking the UI thread; the worker writes the value and
            // then runs the finish step.
            jobListWriteTrn.SyncedEnqueueNoBlock( j );
        }
        private void HandleGridTranslationsCellValueNeededAsync(object sender,
            DataGridViewCellValueEventArgs e)
        {
            if ( ChcTrn_ == null || e.RowIndex >= ChcTrn_.RowCntFiltered ) return;
            Point p = new Point( e.ColumnIndex, e.RowIndex );
            // The lock is shared with CellEndEdit, so the pending-job lookup is consistent with
            // theirs.
            lock ( jobListWriteTrn )
            {
                DataRow row = ChcTrn_.getRowFiltered( e.RowIndex );
                // A queued but unwritten value takes precedence, so the grid does not flash the
                // old value until the worker catches up.
                if ( jobListWriteTrn.ContainsKey( p ) ) //is not DataTable DefaultValue
                {
                    e.Value = jobListWriteTrn[ p ].Value;

                    return;
                }
                if ( Session_?.DS?.Tbl != null && isDynCol( e.ColumnIndex ) )
                {
                    // With a PostgreSQL source the column name comes from its column definitions;
                    // otherwise it comes from the data source's translation columns.
                    string colName = ( isDB ? ( DB_ as PostgreSQLDataSource ).ColDefs[ e.ColumnIndex ].Name :
                                                DS_.GetTranslationColumns()[ e.ColumnIndex ].Name );
                    e.Value = row.getMsc().getVal( colName );

                    return;
                }
                e.Value = row[ e.ColumnIndex ];
            }
        }

        private void HandleGridCellPainting( object sender, DataGridViewCellPaintingEventArgs e )
        {
            //based on LengthCheck of: Telvinia.Component.DataGridViewTextBoxEditingControl
            if ( DS_.HasLengthInfo )
            {
                if ( HLLength )
                {
                    // Rows without a length reference are painted normally.
                    string str = ExDGV.getLenRef( dgv_, e.RowIndex );

                    if ( string.IsNullOrEmpty( str ) ) return;

                    if ( e.RowIndex >= 0 && e.ColumnIndex >= 0 &&
                         dgv_.Columns[ e.ColumnIndex ].Name == TgtCul.ColNameText )
                    {
                        // The cell is painted fully first, then two lines are drawn over it: blue
                        // where the text ends and green or crimson at the maximum width.
                        e.Paint( e.CellBounds, DataGridViewPaintParts.All );
                        LengthInfo linf = DS_.GetLengthInfo( str );
                        if ( linf.Font == null || linf.MaxWidth == 0 )
                            return;

                        using ( StringFormat strfrm = ( StringFormat ) StringFormat.GenericTypographic.Clone() )
                        {
                            CharacterRange[] ranges = { new CharacterRange( 0, e.FormattedValue.ToString().Length ) };

                            strfrm.SetMeasurableCharacterRanges( ranges );
                            strfrm.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;

                            RectangleF rectf = ( RectangleF ) e.CellBounds;
                            // The layout rectangle is widened by 10000 on each side so the whole
                            // text is measured on one line, not clipped to the cell.
                            rectf.Inflate( 10000, 0 );

                            Region[] regs = e.Graphics.MeasureCharacterRanges( e.FormattedValue.ToString(), e.CellStyle.Font, rectf, strfrm );
                            int x = 0;
                            if ( regs.Length != 0 )
                                x = ( int ) regs[ 0 ].GetBounds( e.Graphics ).Width;
                            foreach ( Region reg in regs )
                                reg.Dispose();

                            e.Graphics.DrawLine( Pens.Blue, e.CellBounds.Left + x, e.CellBounds.Top, e.CellBounds.Left + x, e.CellBounds.Bottom );
                            // The maximum-width line turns crimson when the measured text is wider
                            // than MaxWidth.
                            e.Graphics.DrawLine( x > linf.MaxWidth ?
                                    Pens.Crimson :
                                    Pens.Green,
                                e.CellBounds.Left + linf.MaxWidth, e.CellBounds.Top,
                                e.CellBounds.Left + linf.MaxWidth, e.CellBounds.Bottom );

                            // Handled keeps the grid from painting the cell again over the lines.
                            e.Handled = true;
                        }
                    }

                }
            }
        }

        private void HandleGridTranslationDragDrop(object sender, DragEventArgs e)
        {
            // Only drops that carry the internal context-info format are taken; DragEnter offers
            // the Link effect for exactly those.
            if ( !e.Data.GetDataPresent( "INTERNAL_CONTEXTINFO" ) ) return;

            if ( e.Effect == DragDropEffects.Link )
            {
                System.Drawing.Point cp = dgv_.PointToClient( new System.Drawing.Point( e.X, e.Y ) );
                int rowindex = dgv_.HitTest( cp.X, cp.Y ).RowIndex;

                // A drop outside any row is ignored.
                if ( rowindex == -1 ) return;

                var ctxinf_ids = e.Data.GetData( "INTERNAL_CONTEXTINFO" ) as List<int>;
                if ( ctxinf_ids == null ) return;

                try
                {
                    object tId = dgv_[ "id", rowindex ].Value;

                    CtxInfoAbs ctxi = DS_.GetContextInformation();

                    var refs = ctxi.GetContentReferences();

                    // Each dropped context-info id is linked to the translation under the cursor,
                    // and an id already linked to it is not added twice.
                    foreach ( var cid in ctxinf_ids )
                    {
                        if ( refs.ContainsKey( ( int ) tId ) )
                        {
                            if ( !refs[ ( int ) tId ].Contains( cid ) )
                            {
                                ctxi.SetContentReference( ( int ) tId, cid );
                            }
                        } else
                        {
                            ctxi.SetContentReference( ( int ) tId, cid );
                        }
                    }

                    // Other windows are told that the context references of translations changed.
                    Notify( WindowInfo.CTXTRANSUPD, null, null );
                } catch ( Exception ex )
                {
                    ExTEMessageBoxIF.ActiveUIFB.ShowError( "error.GenericError", ex );
                }
            }
        }

        private void HandleGridTranslationDragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent( "INTERNAL_CONTEXTINFO" ) ? DragDropEffects.Link : DragDropEffects.None;
        }

        private void HandleGridTranslationsCellContentClick( object sender,
            DataGridViewCellEventArgs e)
        {
            if ( e.RowIndex < 0 || e.ColumnIndex < 0 ) return;
            // The edit-state and flag menus open only with the right to write text states and a
            // database source.
            if ( !Rights.CanWriteTextState || !isDB ) return;

            if ( StringOpsDta.isDtaEditState( dgv_.Columns[ e.ColumnIndex ].Name ) )
            {
                updateEditStateContextmenu();
                mnuContextEditState.Show( Cursor.Position );
            }
            if ( StringOpsDta.isDtaFlags( dgv_.Columns[ e.ColumnIndex ].Name ) )
            {
                updateCustomFlagsContextmenu();
                mnuContextCustomFlag.Show( Cursor.Position );
            }
        }

        private void updateCustomFlagsContextmenu()
        {
            // The flags are read from the current row's flags column of the target culture.
            long val = long.Parse( dgv_.Rows[ dgv_.CurrentRow.Index ].
                Cells[ StringOpsDta.getColNameFlags( TgtCul ) ].Value.ToString() );
            foreach ( ToolStripItem item in mnuContextCustomFlag.Items )
            {
                if ( item is ToolStripSeparator || item.Name.Equals( "FlagImport" ) )
                {
                    continue;
                }
                int flagnr = int.Parse( item.Name.Substring( 4 ) );
                // Each colour flag is offered as reset when its bit is set and as set otherwise.
                // Example: val 5 (bits 0 and 2) offers reset for Flag2 and set for the other
                // colour flags.
                string mode = ( ( 1 << flagnr ) & val ) > 0 ? "FlagReset" : "FlagSet";
                item.Text = string.Format( ExLngTxts.ExlngDefTxt( "customFlags." + mode ), flagnr );
            }

            // Bit 0 is the import flag, so with val 5 the import item offers to reset it.
            string mord_mode = ( 1 & val ) > 0 ? "ResetImport" : "SetImport";
            mnuContextCustomFlag.Items[ "FlagImport" ].Text = ExLngTxts.ExlngDefTxt( "customFlags." + mord_mode );
        }
        private void updateEditStateContextmenu()
        {
            // The current state is compared with each item Name, which is an EditState name.
            object currentstate = dgv_.CurrentRow.Cells[ StringOpsDta.getColNameES( TgtCul ) ].Value;
            foreach ( ToolStripItem item in mnuContextEditState.Items )
            {
                //Do not allow editor to choose the same state as the current state has already.
                item.Enabled = !item.Name.Equals( currentstate );
            }
        }

        private void HandleGridTranslationsColumnHeaderMouseClick(object sender,
            DataGridViewCellMouseEventArgs e)
        {
            // A pending new row is cancelled and added again as the last row, and the current cell
            // moves to it, so it stays last after the grid is reloaded.
            if ( ChcTrn_.InAddition )
            {
                ChcTrn_.CancelNewRow();
                ChcTrn_.AddNewRow( DS_.CreateTranslation() );
                dgv_.CurrentCell = dgv_[ dgv_.CurrentCell.ColumnIndex, ChcTrn_.RowCntFiltered - 1 ];
            }

            if ( e.Button == MouseButtons.Left )
            {
                // Sort the Grid Table
                if ( curSrtColi == e.ColumnIndex )
                {
                    // A click on the column sorted last steps curSrtDir with Next(); a click on
                    // another column starts at ascending.
                    curSrtDir = curSrtDir.Next();
                }
                else
                {
                    curSrtDir = SortOrderEnum.Ascending;
                }
                SortTranslationGridSynced( dgv_.Columns[ e.ColumnIndex ], curSrtDir );
            }

        }
        private void HandleGridTranslationsEditingControlShowing(object sender,
            DataGridViewEditingControlShowingEventArgs e)
        {
            TETextBoxEditingControl tebox = e.Control as TETextBoxEditingControl;

            // The editor's toolbar bindings are updated for each editor that opens. The Leave hook
            // below removes itself in HandleEditingControlLeave, so one editor never holds it
            // twice.
            UpdateWinCCFlexBindings( tebox );

            if ( sender != null )
            {
                tebox.Leave += HandleEditingControlLeave;
            }
        }

        private void hTrnCacheChg()
        {
            // While SuspendCacheChanged is set, cache changes do not reach the grid.
            if ( SuspendCacheChanged ) return;
            dgv_.SuspendLayout();

            int rcount = ChcTrn_.RowCntFiltered;
            /* Clear content that is not needed */
            if ( rcount < dgv_.RowCount ) dgv_.Rows.Clear();

            // In virtual mode setting RowCount is enough; the grid then asks for cell values and
            // heights as rows are shown.
            dgv_.RowCount = rcount;
            // Heights are reloaded from row 0 on, because rows now sit at different indexes.
            if ( rcount > 0 )
                dgv_.UpdateRowHeightInfo( 0, true );

            dgv_.Invalidate();
            dgv_.ResumeLayout();

            Notify( WindowInfo.TFWIDTHSSAVE );//This is called, because column widths should/need to be saved when filtering a column

            // The filtered rows are handed to the term-mark cache to compute first, under a lock
            // on the window.
            lock ( this ) //sync method with window thread
            {
                Session_.CacheTrnTrmMarkAsync.QSetPriRowsModelA( ChcTrn_.RowsFiltered );
            }
        }

        private void HandleEditingControlLeave(object sender, EventArgs e)
        {
            TETextBoxEditingControl tebox = sender as TETextBoxEditingControl;

            if ( tebox != null )
            {
                // The handler detaches itself, so a reused editor does not collect one handler per
                // edit.
                tebox.Leave -= HandleEditingControlLeave;
            }
            SetWinCCFlexToolstripButtonsEnabled( false );
        }

        private void HandleUpdateData(int headerid, string columnname, object newvalue)
        {
            int colindex = dgv_.Columns.IndexOf( dgv_.Columns[ columnname ] );
            // Only a row the filter shows is searched for, by its header id; the first match is
            // written and refreshed.
            if ( ChcTrn_.isShownKey( headerid ) )
                for ( int i = 0; i <= ChcTrn_.RowCntFiltered; i++ )
                {
                    if ( ExDataRow.getTrnIDInt( ChcTrn_.getRowFiltered( i ) ) == headerid )
                    {
                        // SuspendColumnChanged is set only around this one write, so the data
                        // source does not treat the value as a new user change.
                        DS_.SuspendColumnChanged = true;
                        ChcTrn_.getRowFiltered( i )[ colindex ] = newvalue;
                        DS_.SuspendColumnChanged = false;

                        dgv_.UpdateCellValue( colindex, i );
                        dgv_.InvalidateRow( i );
                        break;
                    }
                }
        }
        #endregion

        #region "Translationgrid column creation"
        private void CreateTranslationColumn(ColDef coldef)
        {
            // Names are matched in lower case with surrounding spaces removed. Misc columns get no
            // grid column, as their marks are read and written through the row.
            string name = coldef.Name.ToLower().Trim();

            //\note MarkDoc/"marks" get applied on-demand via ExDataRow.setMarks and fetched via ExDataRow.getMsc
            if ( StringOpsDta.isDtaMisc( name ) )
                return;
            if ( StringOpsDta.isDtaEditState( name ) )
            {
                // Edit-state columns are shown as images, visible only when the definition allows
                // it and the user may read text states.
                ExtDGVColumnAdding.AddImgCol( dgv_, coldef.Name, coldef.Display,
                        coldef.cdVis != ColDefVis.Never && Rights.CanReadTextState,
                        coldef.Typ);
            } else if ( StringOpsDta.isDtaFlags( name ) )
            {
                ExtDGVColumnAdding.AddImgColFlags( dgv_, coldef.Name );
            } else if ( StringOpsDta.isDtaTrn( name ) )//txt,txt|cul,txtxxx"
            {
                // Text columns are visible when their culture is visible in the data source's
                // culture set.
                ExtDGVColumnAdding.AddTeBoxTrnWT( dgv_, coldef, DS_.CulCol.IsVisible( ExCol.getColCul( name ) ) );
            } else if ( StringOpsDta.isDtaTxtIDLo(name) ) //(txtIDx,bits[,comments]) or (txtIDWrml, looks like txt|edtstLo,flagsLo,commentsLo)
            {
                ExtDGVColumnAdding.AddDefWinTrn( dgv_, coldef.Name, coldef, DS_ is FileDataSource, DataGridViewTriState.True );
            } else //all other columns like 'contentref','repetitions','transflags'
            {
                ExtDGVColumnAdding.AddDefWinTrn( dgv_, coldef.Name, coldef, DS_ is FileDataSource, DataGridViewTriState.True );
            }
        }

        private void CreateTranslationColumns()
        {
            if ( DS_ == null )
                return;

            // Column widths are not saved while columns are rebuilt. The flag is cleared only
            // after SetSourceAndTargetColumns has applied the saved widths.
            lockcolumnwidthsave = true;//Now prevent the some wrong save of colum widths by DataError-Method

            dgv_.Columns.Clear();
            foreach ( ColDef cd in DS_.GetTranslationColumns().all )
                CreateTranslationColumn( cd );

            // Source and target columns are set up only after every column exists, since display
            // order is assigned over all of them.
            SetSourceAndTargetColumns();

            lockcolumnwidthsave = false;

            ExLngTxts.LocalizeControl( dgv_, "TrnTMGrid" );
        }
        #endregion

        #region "translationgrid column widths and order"
        private void SetSourceAndTargetColumns()
        {
            List<DataGridViewColumn> srcCols = new List<DataGridViewColumn>();

            SortedDictionary<int, DataGridViewColumn> dicdgv = new SortedDictionary<int, DataGridViewColumn>();
            // SINGLEFONT makes every source column use the target culture's font instead of its
            // own.
            bool asciET = Ini_.Display.SINGLEFONT;

            int unkIndx = 1;
            foreach ( DataGridViewColumn col in dgv_.Columns )
            {
                // Names of the form "prefix|culture" are culture columns. The "|" is put back on
                // the prefix so it matches the culture-column checks.
                if ( col.Name.Contains( "|" ) )
                {
                    string[] arr = col.Name.Split( '|' );
                    arr[ 0 ] = arr[ 0 ] + "|";
                    Cul cul = CulFac.FromIETFRef( arr[ 1 ] );

                    // A visible text column of a culture other than the target is a read-only
                    // source column.
                    if ( StringOpsDta.isDtaTrn( arr[ 0 ] ) && DS_.CulCol.IsVisible( cul ) && !BelnerenCul.STRICT.Equals( cul, TgtCul ) )
                    {
                        //\note asciET == true -> SetAsciiFont()
                        col.DefaultCellStyle.Font = asciET ? Ini_.Cols.BuildIniFont( TgtCul ) : Ini_.Cols.BuildIniFont( cul );

                        col.Visible = true;
                        col.ReadOnly = true;
                        //Set Right-to-Left Property for RTL cultures:
                        TETextBoxColumn teCol = col as TETextBoxColumn;
                        if ( ( teCol != null ) && ( cul.UsesRTLScript ) )
                        {
                            teCol.RTLEnabled = UserSet.EnableRTLInput;
                        }

                        // colSrcs keeps grid column order, and colSrcs[0] is the source that
                        // length checks compare against.
                        srcCols.Add( col );
                    } else if ( StringOpsDta.isDtaTrn( arr[ 0 ] ) && BelnerenCul.STRICT.Equals( cul, TgtCul ) )
                    {
                        // A target column gets the length check only when highlighting is on, the
                        // mode is LengthInfo, and the data source has length info.
                        if ( Ini_.Display.HIGHLIGHT )
                        {
                            if ( Ini_.Display.getHLM1( DS_ ) == HighlightMode.LengthInfo.ToString() && DS_.HasLengthInfo )
                            {
                                ( ( TETextBoxColumn ) col ).LengthCheck = true;
                                ( ( TETextBoxColumn ) col ).LengthInfo = DS_.LengthInfos;
                            }
                        }
                        col.DefaultCellStyle.Font = Ini_.Cols.BuildIniFont( TgtCul );

                        Font hdrFont;
                        // The header font comes from the header's own style, else the grid's
                        // header style when the column has its own cell style, else the inherited
                        // style; it is then made bold italic to mark the target.
                        if ( col.HeaderCell.HasStyle && col.HeaderCell.Style.Font != null )
                        {
                            hdrFont = col.HeaderCell.Style.Font;
                        } else if ( col.HasDefaultCellStyle )
                        {
                            hdrFont = dgv_.ColumnHeadersDefaultCellStyle.Font;
                        } else
                        {
                            hdrFont = col.InheritedStyle.Font;
                        }
                        hdrFont = new Font( hdrFont, ( FontStyle.Bold | FontStyle.Italic ) );
                        col.HeaderCell.Style.Font = hdrFont;

                        col.Visible = true;
                        if ( DS_.ApplicationType == ApplicationType.OSProject && !LicenseCheck.ExDSIF.IsDataSourceLicensed( DS_ ) )
                        {
                            col.ReadOnly = true;
                        }
                        // This assignment is made last, so the target column's read-only state
                        // follows the right to write translations.
                        col.ReadOnly = !Rights.CanWriteTranslation;
                        //Set Right-to-Left Property for RTL cultures:
                        TETextBoxColumn teCol = col as TETextBoxColumn;
                        if ( ( teCol != null ) && ( DS_.CulCol.Tgt.Eff.UsesRTLScript ) )
                        {
                            teCol.RTLEnabled = UserSet.EnableRTLInput;
                        }

                        // colTgt is used throughout the window as the target column, and spell
                        // checking is loaded for this column only.
                        colTgt = col;
                        ReloadSpellCheck( ( TETextBoxColumn ) col, DS_.CulCol.Tgt.Eff );

                    } else if ( StringOpsDta.isDtaES( arr[ 0 ] ) )
                    {
                        // Edit-state and flag columns are hidden for every culture except the
                        // effective target.
                        if ( !cul.Equals( DS_.CulCol.Tgt.Eff ) )
                        { col.Visible = false; }
                    } else if ( StringOpsDta.isDtaFlags( arr[ 0 ] ) )
                    {
                        if ( !cul.Equals( DS_.CulCol.Tgt.Eff ) )
                        { col.Visible = false; }
                    }

                    // The display order key is culSection * 100 + colOrder. The section is 1 for
                    // the source, 2 + i for additional source i, and 100 for the target; the order
                    // is 0 for text, 1 for edit state, 2 and 3 for the two remaining kinds.
                    // Example: target text gives 10000 and target edit state 10001, so target
                    // columns come last.
                    if ( DS_.CulCol.IsVisible( cul ) )
                    {
                        int culSection = 0;
                        if ( BelnerenCul.STRICT.Equals( cul, DS_.CulCol.Src.Eff ) )
                        { culSection = 1; } else if ( BelnerenCul.STRICT.Equals( cul, DS_.CulCol.Tgt.Eff ) )
                        { culSection = 100; } else
                        {
                            for ( int i = 0; i < DS_.CulCol.AdditionalSourceCultures.Count; i++ )
                            {
                                if ( BelnerenCul.ASCIETF.Equals( DS_.CulCol.AdditionalSourceCultures[ i ].Eff, cul ) )
                                { culSection = 2 + i; }
                            }
                        }

                        int colOrder = -1;
                        if ( StringOpsDta.isDtaTrn( arr[ 0 ] ) )
                        { colOrder = 0; } else if ( StringOpsDta.isDtaES( arr[ 0 ] ) )
                        { colOrder = 1; } else if ( StringOpsDta.isDtaChu( arr[ 0 ] ) )
                        { colOrder = 2; } else if ( StringOpsDta.isDtaChd( arr[ 0 ] ) )
                        { colOrder = 3; }

                        if ( colOrder != -1 )
                            dicdgv.Add( ( culSection * 100 + colOrder ), col );
                    }
                } else if ( StringOpsDta.isDtaCmprCnt( col.Name ) )
                {
                    col.Width = 45;
                    col.DefaultCellStyle.Font = TEHelpers.DefaultCellFont;
                    // The compressed-count column shows only for a database source with the user
                    // setting on, and then takes key 0, the first position.
                    col.Visible = UserSet.ShowCompressedNumbers && isDB;
                    if ( col.Visible )
                        dicdgv.Add( 0, col );
                } else
                {
                    col.DefaultCellStyle.Font = TEHelpers.DefaultCellFont;
                    // Columns of no known kind keep their grid order through unkIndx 1, 2, 3 and
                    // so on, placed before culture columns of section 1 or above.
                    dicdgv.Add( unkIndx++, col );
                }
                //Set an relative column width

                string colWidth = Ini_.GetSectionValue( "ColumnWidths", col.Name );
                // A saved relative width is applied only to visible columns that have an ini
                // entry.
                if ( col.Visible && colWidth != null )
                { col.FillWeight = float.Parse( colWidth ); }
            }
            colSrcs = srcCols.ToArray();

            int srcOrder = 0;
            // SortedDictionary enumerates by key, so display indexes are assigned from the lowest
            // key up.
            foreach ( KeyValuePair<int, DataGridViewColumn> pair in dicdgv )
            {
                //dictionary is sorted
                pair.Value.DisplayIndex = srcOrder++;
            }
        }

        #region spellcheck related
        internal void ReloadSpellCheck( TETextBoxColumn column, Cul culture )
        {
            SpellDic dict = null;
            // Spell checking is off for RTL cultures. The current data is still saved and the
            // checker reset first, so no checker stays attached to the old culture.
            bool usespell = Ini_.Language.SPELLCHECK && !culture.UsesRTLScript;

            SaveSpellCheck();
            dgvS_.ResetSpellCheck();

            if ( !usespell ) return;

            //first check, if already one custom dict assigned.
            string dpath = UserSet.SpellCheckDictionaryPath;
            // The dictionary named for the culture in the language ini is used if the dictionary
            // manager knows it. An unknown name is dropped and a matching dictionary is searched
            // for instead.
            string dictName = Ini_.Language.getDICT( culture );
            if ( dictName != null )
            {
                foreach ( SpellDic cur in Session_.SpellDicManager.Dictionaries )
                {
                    if ( cur.DictName == dictName ) { dict = cur; break; }
                }
                if ( dict == null )
                //Unknown assignmend in language.ini
                //The Dictinary specified isn't available in the
                //Dictinary path.
                { dictName = null; }
            }

            //Second try, take first dict in culture
            if ( dictName == null )
            {
                dict = Session_.SpellDicManager.FindMatchingDict( culture );
                // A dictionary found by culture is written back to the language ini, so the next
                // load finds it by name.
                if ( dict != null )
                {
                    //Fix Entry in Language.ini for App_Module
                    Ini_.Language.setDICT( culture, dictName = dict.DictName );
                }
            }

            if ( dict != null && dict.DictName.Length > 0 )
            {
                //Only procede if a dictionary-file is available.
                string applyToDict = Path.Combine( dpath, dict.DictName );
                string applyToAffix = Path.Combine( dpath, dict.AffixName );
                // Without the dictionary file in the dictionary path, spell checking stays off.
                if ( !File.Exists( applyToDict ) ) return;

                if ( !dgvS_.CreateSpellCheck(( rowi ) => {
                        return ChcTrn_.getRowFilteredSafe( rowi );
                }, applyToDict, applyToAffix ) ) return;

                //Load User Dictionary; must be loaded after creation of SpellCheck, because the
                //creation of a new SpellCheck resets the user dictionary path in the class "SpellCheck"

                if ( string.IsNullOrEmpty( UserSet.SpellCheckUserDictionaryPath ) )
                {
                    UserSet.SpellCheckUserDictionaryPath = S.FILES.APP_DATA_DIR;
                }

                dpath = UserSet.SpellCheckUserDictionaryPath;
                // The user dictionary is named after the main one, e.g. "de_DE.dic" gives
                // "de_DE_spellcheck.txt", in the user dictionary path, which falls back to the
                // application data directory.
                string applyToUser = Path.Combine( dpath, Path.GetFileNameWithoutExtension(dict.DictName) + "_spellcheck.txt" );
                SpellCheck.UserDict = null;
                if ( File.Exists( applyToUser ) )
                {
                    string errMsg;
                    // A user dictionary that cannot be opened exclusively is reported and not
                    // loaded.
                    if ( !ExIO.CheckExclusive( applyToUser, out errMsg ) )
                    {
                        ExTEMessageBoxIF.ActiveUIFB.ShowError( "error.OpenUserDict", applyToUser, errMsg );
                    } else
                    {
                        try
                        {
                            SpellCheck.SpellCheck.LoadOwn( applyToUser );
                            SpellCheck.UserDict = applyToUser;
                        } catch ( Exception exp )
                        {
                            ExTEMessageBoxIF.ActiveUIFB.ShowError( "error.OpenUserDict", applyToUser, exp.Message );
                        }
                    }
                } else
                {
                    //make user dictionary path, so the creation of
                    //the first word takes to right place.
                    SpellCheck.UserDict = applyToUser;
                }

                SpellCheck.Columns = new List<DataGridViewColumn>( new DataGridViewColumn[]{ column } );
            }
        }

        #endregion

        #endregion
    }
}
