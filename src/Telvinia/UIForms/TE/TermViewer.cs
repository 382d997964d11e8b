/*
 * Shows the terminology entries that match the current source cell of a grid, and lets the user
 * add terms by dragging text onto the list. UpdateTerminologyContext reads the current cells and
 * asks GetTranslation for matching source terms with their relations. It then lays out each
 * relation's rows into m_positions. OnPaint draws the same rows in the same sorted order, shifted
 * by the scroll offsets. The mouse, double-click and drag handlers hit-test m_positions in
 * unscrolled content coordinates and draw a reversible hover line; on a drop they add a term,
 * rebuild the layout and call notificationCB.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using Telvinia.Data.Base;
using Telvinia.Component;
using Telvinia.Resources;
using Telvinia.Str;

namespace Telvinia.UIForms.TE
{
	/// <summary>
	/// This component shows terms of a Terminology.
	/// </summary>
	public class TermViewer : System.Windows.Forms.ScrollableControl
	{
		#region private variables

		/// <summary>
		/// Terminology container taken from termi; while it is null, nothing is laid out or painted
		/// and drops are ignored.
		/// </summary>
		private TCIF m_datasource = null;
		private TerminologyIF termi = null;

		/// <summary>
		/// Source terms found by GetTranslation, each mapped to its relation; null before the first
		/// update or when GetTranslation rejected the input.
		/// </summary>
		private Dictionary<TrmIF, RelIF> m_datacache = null;

		/// <summary>
		/// Hit-test rectangles for every laid-out term and description, in content coordinates with
		/// no scroll applied; they are rebuilt on each UpdateTerminologyContext.
		/// </summary>
		private readonly Dictionary<TrmOrDscIF, Rectangle> m_positions = null;

		private readonly Font m_fontmatch = null;
		private Font m_sourcefontitalic = null;
		private Font m_sourcefontnormal = null;
		private Font m_targetfontitalic = null;
		private Font m_targetfontnormal = null;

		/// <summary>
		/// Screen-coordinate line currently drawn by ControlPaint.DrawReversibleLine; only X, Y and
		/// Right are read.
		/// </summary>
		private Rectangle m_currentline;
		/// <summary>
		/// True while that reversible line is on screen. Drawing the same line again erases it, so
		/// this flag decides whether to redraw it before moving or hiding it.
		/// </summary>
		private bool m_linedrawn;

		private readonly SolidBrush m_linebrush = null;
		private readonly SolidBrush m_alternatinglinebrush = null;
		private int scroll_x; //needed for scrolling server side
		private int scroll_y; //needed for scrolling server side

		private readonly Pen m_graypen = null;

		/// <summary>
		/// Vertical padding above and below each row; each row is its measured text height plus 2 *
		/// padd_y.
		/// </summary>
		private const int padd_y = 2;
		private const int OFFSET_MATCH_COLOR = 0;
		/// <summary>
		/// Horizontal layout in pixels: the match bar is 5 wide and the percent text starts at 5,
		/// the flag at 40, the term at 60 and the indented description at 65.
		/// </summary>
		private const int OFFSET_MATCH = 5;
		private const int OFFSET_TERM = 60;
		private const int OFFSET_SUBTERM = 65;
		private const int OFFSET_FLAG = 40;

		/// <summary>
		/// Maximum row height passed to MeasureString and DrawString; it is also used as the 255
		/// colour component of the match bar.
		/// </summary>
		private const int MAX_ENTRY_HEIGHT = 255;

		/// <summary>
		/// Called through raiseNotification after a drop has added a term.
		/// </summary>
		public Action notificationCB;
		#endregion

		/// <summary>
		/// Sets up double-buffered custom painting with vertical auto-scroll, and wires the scroll,
		/// mouse and drag handlers.
		/// </summary>
		public TermViewer()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.ResizeRedraw, true);

			AutoScroll = true;
			HScroll = false;
			VScroll = true;
			AutoScrollMinSize = new Size(0, 0);

			Scroll += TermViewer_Scroll;
			MouseWheel += TermViewer_MouseWheel;

			m_fontmatch = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);

			m_graypen = new Pen(Color.FromArgb(150, 150, 150));

			m_linebrush = new SolidBrush(Color.White);
			m_alternatinglinebrush = new SolidBrush(ColorTranslator.FromHtml("#CBDCE1"));

			m_positions = new Dictionary<TrmOrDscIF, Rectangle>();

			this.MouseMove += HandleMouseMove_pnlView;
			this.MouseLeave += HandleMouseLeave_pnlView;

			m_linedrawn = false;

			this.DragDrop += HandleDragDrop_pnlView;
			this.DragOver += HandleDragOver_pnlView;
			this.DragLeave += HandleDragLeave_pnlView;
			this.AllowDrop = true;

			this.MouseDoubleClick += HandleMouseDoubleClick_pnlView;
		}

		#region Properties
		/// <summary>
		/// Builds regular and italic variants of the target-language font; layout and painting
		/// measure with these, so they must be set before data is shown.
		/// </summary>
		public Font TargetFont
		{
			set
			{
				m_targetfontnormal = new Font(value, (FontStyle.Regular));
				m_targetfontitalic = new Font(value, (FontStyle.Italic));
			}
		}

		/// <summary>
		/// Builds regular and italic variants of the source-language font, needed before data is
		/// shown for the same reason.
		/// </summary>
		public Font SourceFont
		{
			set
			{
				m_sourcefontnormal = new Font(value, (FontStyle.Regular));
				m_sourcefontitalic = new Font(value, (FontStyle.Italic));
			}
		}

		/// <summary>
		/// Cell whose text is matched against the terminology; UpdateTerminologyContext also reads
		/// CurrentTargetCell alongside it.
		/// </summary>
		public DataGridViewCell CurrentSourceCell { get; set; }

		public DataGridViewCell CurrentTargetCell { get; set; }

		/// <summary>
		/// Grid cell a drag started from; its column name decides the language of a dropped term.
		/// </summary>
		public DataGridViewCell CurrentDragSourceCell { get; set; }
		#endregion

		#region Event Handling

		/// <summary>
		/// Records the new scroll offset so painting and hit tests can convert between content and
		/// client coordinates, then repaints.
		/// </summary>
		private void TermViewer_Scroll(object sender, ScrollEventArgs e)
		{
			if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
			{
				scroll_x = e.NewValue;
				Invalidate();
			}
			else
			{
				if (e.ScrollOrientation == ScrollOrientation.VerticalScroll)
				{
					scroll_y = e.NewValue;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// By the time this runs the wheel has already moved the auto-scroll position, so the
		/// offset is read back from VerticalScroll.
		/// </summary>
		private void TermViewer_MouseWheel(object sender, MouseEventArgs e)
		{
			scroll_y = VerticalScroll.Value;
			Invalidate();
		}

		/// <summary>
		/// Finds the row under the cursor and, if it is a TrmIF in the target language, asks the
		/// parent to edit that term's text. The parent must implement ISubject, and all other rows
		/// are ignored.
		/// </summary>
		private void HandleMouseDoubleClick_pnlView(object sender, MouseEventArgs e)
		{
			Point cursor = e.Location;
			cursor.Offset(scroll_x, scroll_y); //needed for scrolling server side

			foreach (KeyValuePair<TrmOrDscIF, Rectangle> pair in m_positions)
			{
				if (pair.Value.Top <= cursor.Y)
				{
					if (pair.Value.Bottom >= cursor.Y)
					{
						TrmIF show_trm = pair.Key as TrmIF;

						if (show_trm != null && Cul.IsSameLng(show_trm.Cul, termi.Culs.tgt))
						{
							((ISubject)Parent).Notify(WindowInfo.EDIT_TERM_CHANGE, pair.Key.Txt);
							return;
						}
					}
				}
			}
		}

		#region DragDrop
		/// <summary>
		/// Erases the hover line when a drag leaves the control.
		/// </summary>
		private void HandleDragLeave_pnlView(object sender, EventArgs e)
		{
			if (m_linedrawn)
			{
				ControlPaint.DrawReversibleLine(
					new Point(m_currentline.X, m_currentline.Y),
					new Point(m_currentline.Right, m_currentline.Y),
					Color.White);

				m_linedrawn = false;
			}
		}

		/// <summary>
		/// Chooses the drop effect and moves the insertion line under the row being hovered.
		/// </summary>
		private void HandleDragOver_pnlView(object sender, DragEventArgs e)
		{
			if (CurrentDragSourceCell != null && m_datasource != null)
			{
				DataGridViewColumn offset_col = CurrentDragSourceCell.DataGridView.Columns[CurrentDragSourceCell.ColumnIndex];

				Cul currentCi;

				//determine the lang of the col which is the drag&drop source
				if (offset_col.Name.Equals(termi.Culs.src.ColNameText))
				{
					currentCi = termi.Culs.src;
				}
				else if(offset_col.Name.Equals(termi.Culs.tgt.ColNameText))
				{
					currentCi = termi.Culs.tgt;
				}
				else
				{
					e.Effect = DragDropEffects.None;
					return;
				}

				// Drag coordinates are screen based, so they are converted to client coordinates
				// and then to content coordinates before the hit test.
				Point position = PointToClient(new Point(e.X, e.Y));

				position.Offset(scroll_x, scroll_y); //needed for scrolling server side

				TrmOrDscIF show_trm = null;

				// The first row whose vertical span contains the point wins; on a shared edge this
				// is the row listed earlier.
				foreach (KeyValuePair<TrmOrDscIF, Rectangle> pair in m_positions)
				{
					if (pair.Value.Top <= position.Y)
					{
						if (pair.Value.Bottom >= position.Y)
						{
							if (m_linedrawn)
							{
								ControlPaint.DrawReversibleLine(new Point(m_currentline.X, m_currentline.Y),
																new Point(m_currentline.Right, m_currentline.Y),
																Color.White);
							}

							// The row bottom is moved back to client coordinates by subtracting
							// scroll_y, then to screen coordinates, which DrawReversibleLine
							// expects.
							m_currentline = new Rectangle(PointToScreen(new Point(pair.Value.Left, pair.Value.Bottom - scroll_y)),
															new Size(pair.Value.Width, pair.Value.Height));

							m_linedrawn = true;

							ControlPaint.DrawReversibleLine(new Point(m_currentline.X, m_currentline.Y),
															new Point(m_currentline.Right, m_currentline.Y),
															Color.White);
							show_trm = pair.Key;

							break;
						}
					}
				}

				// A drop on empty space creates a new source-language term, so only text dragged
				// from the source column is accepted there.
				if (show_trm == null)
				{
					if (m_linedrawn)
					{
						ControlPaint.DrawReversibleLine(new Point(m_currentline.X, m_currentline.Y),
						                                new Point(m_currentline.Right, m_currentline.Y),
						                                Color.White);
						m_linedrawn = false;
					}

					if (currentCi.Equals(termi.Culs.tgt))
					{
						e.Effect = DragDropEffects.None;
					}
					else
					{
						e.Effect = DragDropEffects.Copy;
					}
				}
				else
				{
					e.Effect = DragDropEffects.Copy;
				}
			}
		}

		/// <summary>
		/// Adds the dropped string as a term. It goes into the relation of the row under the
		/// cursor, in the drag column's language, or becomes a new source term when no row is hit.
		/// </summary>
		private void HandleDragDrop_pnlView(object sender, DragEventArgs e)
		{
			if (m_datasource != null)
			{
				if (!e.Data.GetDataPresent(typeof(System.String)))
				{
					return;
				}

				DataGridViewColumn offset_col = CurrentDragSourceCell.DataGridView.Columns[CurrentDragSourceCell.ColumnIndex];

				// Any column other than the target column counts as the source language here.
				Cul cultureTo = termi.Culs.src;

				if (offset_col.Name.Equals(termi.Culs.tgt.ColNameText))
				{
					cultureTo = termi.Culs.tgt;
				}

				Point position = PointToClient(new Point(e.X, e.Y));
				position.Offset(scroll_x, scroll_y); //needed for scrolling server side

				TrmOrDscIF show_trm = null;

				foreach (KeyValuePair<TrmOrDscIF, Rectangle> pair in m_positions)
				{
					if (pair.Value.Top <= position.Y)
					{
						if (pair.Value.Bottom >= position.Y)
						{
							show_trm = pair.Key;
							break;
						}
					}
				}

				if (show_trm == null)
				{
					termi.AddTrm((string)e.Data.GetData(typeof(System.String)), termi.Culs.src);
				}
				else
				{
					// Bit 8 of KeyState is the Ctrl key; with Ctrl held, the text is added as an
					// abbreviation.
					if ((e.KeyState & 8) == 8)
					{
						termi.AddTrm(TermType.Abbreviation,
						             (string)e.Data.GetData(typeof(System.String)),
						             cultureTo,
						             "", PartOfSpeech.Unspecified, "", 50,
						             show_trm.TrmIF.rel);
					}
					else
					{
						termi.AddTrm((string)e.Data.GetData(typeof(System.String)),
						             cultureTo,
						             show_trm.TrmIF.rel);
					}
				}

				// Rebuilds the matches and layout so the new term appears, then tells listeners.
				UpdateTerminologyContext();

				raiseNotification();
			}
		}
		#endregion

		private void HandleMouseLeave_pnlView(object sender, EventArgs e)
		{
			if (m_linedrawn)
			{
				ControlPaint.DrawReversibleLine(
					new Point(m_currentline.X, m_currentline.Y),
					new Point(m_currentline.Right, m_currentline.Y),
					Color.White);

				m_linedrawn = false;
			}
		}

		/// <summary>
		/// Draws the hover line one pixel below the row under the mouse, erasing the previous line
		/// first, and hides it when no row is hit.
		/// </summary>
		private void HandleMouseMove_pnlView(object sender, MouseEventArgs e)
		{
			Point position = e.Location;

			position.Offset(scroll_x, scroll_y); //needed for scrolling server side

			bool found = false;

			// The loop has no break, so when the point lies on the shared edge of two rows, the
			// later row ends up with the line.
			foreach (KeyValuePair<TrmOrDscIF, Rectangle> pair in m_positions)
			{
				if (pair.Value.Top <= position.Y)
				{
					if (pair.Value.Bottom >= position.Y)
					{
						if (m_linedrawn)
						{
							ControlPaint.DrawReversibleLine(new Point(m_currentline.X, m_currentline.Y),
															new Point(m_currentline.Right, m_currentline.Y),
															Color.White);
						}

						m_currentline = new Rectangle(PointToScreen(new Point(pair.Value.Left, pair.Value.Bottom + 1 - scroll_y)),
														new Size(pair.Value.Width, pair.Value.Height));

						m_linedrawn = true;

						ControlPaint.DrawReversibleLine(new Point(m_currentline.X, m_currentline.Y),
														new Point(m_currentline.Right, m_currentline.Y),
														Color.White);
						found = true;
					}
				}
			}

			if (!found)
			{
				if (m_linedrawn)
				{
					ControlPaint.DrawReversibleLine(new Point(m_currentline.X, m_currentline.Y),
					                                new Point(m_currentline.Right, m_currentline.Y),
					                                Color.White);

					m_linedrawn = false;
				}
			}
		}
		#endregion

		/// <summary>
		/// Layout counterpart of DrawTermRelation. For each term of rel in the given language, it
		/// records one rectangle for the term text and one for its description, advancing py by
		/// each measured height plus 2 * padd_y. Example: a term 15 px high at py 1 gets the
		/// rectangle (60, 1, width, 19), and its description starts at py 20. These measurements
		/// must stay in step with DrawTermRelation or the hit tests miss the drawn rows.
		/// </summary>
		private void UpdateDisplayEntry(Graphics g, RelIF rel, ref int py, Cul cultureInfo, bool sourcelang)
		{
			Font tempfont;

			if (sourcelang)
			{
				tempfont = m_sourcefontnormal;
			}
			else
			{
				tempfont = m_targetfontnormal;
			}

			foreach (TrmIF t in rel.Trms)
			{
				if (Cul.IsSameLng(t.Cul, cultureInfo))
				{
					SizeF drawpos = g.MeasureString(t.Txt, tempfont,
													new SizeF(Width - OFFSET_TERM, MAX_ENTRY_HEIGHT),
													StringFormat.GenericTypographic);

					m_positions.Add(t, new Rectangle(OFFSET_TERM, py, (int)drawpos.Width, (int)drawpos.Height + 2 * padd_y));
					py = py + (int)drawpos.Height + 2 * padd_y; // position for subterm

					Font fnt = sourcelang ? m_sourcefontitalic : m_targetfontitalic;

					tempfont = sourcelang ? m_sourcefontitalic : m_targetfontitalic;

					drawpos = g.MeasureString(t.Dsc, fnt, new SizeF(Width - OFFSET_SUBTERM, MAX_ENTRY_HEIGHT), StringFormat.GenericTypographic);

					// The description is keyed by t.dscobj, so it can be hit separately from its
					// term.
					m_positions.Add(t.dscobj, new Rectangle(OFFSET_SUBTERM, py, (int)drawpos.Width, (int)drawpos.Height + 2 * padd_y));
					py = py + (int)drawpos.Height + 2 * padd_y;
				}
			}
		}

		/// <summary>
		/// Returns true as soon as any non-NotTerm term of rel in the target language is found in
		/// the target text.
		/// </summary>
		private static bool CheckTargetMatch(TerminologyIF termi, RelIF rel, string targettext, List<string> targetwords, Cul targetculture)
		{
			bool cjkTarget = targetculture.IsCJK;

			foreach (TrmIF t in rel.Trms)
			{
				if (Cul.IsSameLng(t.Cul, targetculture))
				{
					if (t.Typ != TermType.NotTerm)
					{
						string comparestr2 = t.Txt;
						// A text that ToUpper leaves unchanged, such as an all-capital
						// abbreviation, is compared case-sensitively when the term is an
						// abbreviation.
						bool stringIsEnf = comparestr2.ToUpper(targetculture).Equals(comparestr2);

						// A term with a non-word character such as a space or hyphen, or a CJK
						// target, can't be matched word by word, so it is searched as a substring
						// of the whole target text. Otherwise one target word must equal the term.
						if (Regex.IsMatch(comparestr2, "\\W") || cjkTarget)
						{
							string comparestr1 = targettext.ToLower(targetculture);
							string comparestr3 = comparestr2.ToLower(targetculture);
							
							if (t.Typ == TermType.Abbreviation && stringIsEnf)
							{
								comparestr1 = targettext;
								comparestr3 = comparestr2;
							}

							if (comparestr1.Contains(comparestr3))
							{
								return true;
							}
						}
						else
						{
							foreach (string temp in targetwords)
							{
								string comparestr1 = temp.ToLower(targetculture);
								string comparestr3 = comparestr2.ToLower(targetculture);
								bool tempIsEnf = temp.ToUpper(targetculture).Equals(temp);

								if (t.Typ == TermType.Abbreviation && (stringIsEnf || tempIsEnf))
								{
									comparestr1 = temp;
									comparestr3 = comparestr2;
								}

								if (comparestr1.Equals(comparestr3))
								{
									return true;
								}
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Scores one source term against the source text. On a match it stores the term with its
		/// relation in terms and sets MatchPercent and HasTargetMatch on the term object.
		/// </summary>
		private static void AddMatches(TerminologyIF termi, Dictionary<TrmIF, RelIF> terms, TrmIF term, TxtPair tp, List<string> sourcewords, List<string> targetwords, CulPair cp)
		{
			string term_txt = term.Txt;
			bool termIsEnf = term_txt.ToUpper(cp.Src).Equals(term_txt);

			bool cjkSource = cp.Src.IsCJK;

			// Multi-word or punctuated terms, and all terms of a CJK source, are matched as
			// substrings of the whole source text and always score 100.
			if (Regex.IsMatch(term_txt, "\\W") || cjkSource)
			{
				string strCompare1 = tp.Src.ToLower(cp.Src);
				string strCompare2 = term_txt.ToLower(cp.Src);

				if (term.Typ == TermType.Abbreviation && termIsEnf)
				{
					strCompare1 = tp.Src;
					strCompare2 = term_txt;
				}

				if (strCompare1.Contains(strCompare2))
				{
					((Trm)term).MatchPercent = 100;

					if (!terms.ContainsKey(term))
					{
						terms.Add(term, termi.TC.TrmToRel(term));
					}

					//check target
					((Trm)term).HasTargetMatch = CheckTargetMatch(termi, terms[term], tp.Tgt, targetwords, cp.Tgt);
				}
			}
			else
			{
				// Otherwise each source word is compared with the term, and the highest percent
				// over all words is kept.
				foreach (string srcword in sourcewords)
				{
					// Potentially distance lower case, but should be case sensitive at the end.
					string strCompare1 = srcword.ToLower(cp.Src);
					string strCompare2 = term_txt.ToLower(cp.Src);
					bool srcIsEnf = srcword.ToUpper(cp.Src).Equals(srcword);

					if (term.Typ == TermType.Abbreviation && (termIsEnf || srcIsEnf))
					{
						strCompare1 = srcword;
						strCompare2 = term_txt;
					}

					int dist = StrOther.DistDamLev(strCompare1, strCompare2);

					// Accepts a distance of up to one fifth of the longer string's length, rounded
					// down. Example: for 'colour' and 'color' the lengths are 6 and 5, so the
					// limit is 6/5 = 1. A distance of 1 passes and scores 100 - 100/6 = 84.
					// Strings shorter than five characters need a distance of 0.
					if (dist <= System.Math.Max(strCompare1.Length, strCompare2.Length) / 5)
					{
						int matchpercent = 100 - (dist * 100) / System.Math.Max(strCompare1.Length, strCompare2.Length);

						if (!terms.ContainsKey(term))
						{
                            terms.Add(term, termi.TC.TrmToRel(term));
							((Trm)term).MatchPercent = matchpercent;
						}
						else if (((Trm)term).MatchPercent < matchpercent)
						{
							((Trm)term).MatchPercent = matchpercent;
						}
						// The target text is checked only for exact word matches.
						if (matchpercent == 100)
						{
							//check target
							((Trm)term).HasTargetMatch = CheckTargetMatch(termi, terms[term], tp.Tgt, targetwords, cp.Tgt);
						}
					}
				}
			}
		}

		/*
		 * TermViewer.GetTranslation
		 * 
		 * Scans the available terms for the most relevant ones, calculates matching percentage.
		 */
		public Dictionary<TrmIF, RelIF> GetTranslation(TerminologyIF termi, TxtPair tp, CulPair cp)
		{
			// Returns null when there is no container, when the source culture's language differs
			// from the terminology's source language, or when the source text is empty. Otherwise
			// it returns a possibly empty map of matched source terms to their relations.
			if (termi.TC == null || !Cul.IsSameLng(cp.Src, termi.Culs.src)
				|| string.IsNullOrEmpty(tp.Src)) return null;

			List<string> sourcewords = StringOps2.SplitWords(tp.Src, false);

			List<string> targetwords = StringOps2.SplitWords(tp.Tgt, false);

			var terms = new Dictionary<TrmIF, RelIF>();

			foreach (TrmIF term in termi.TC.Trms)
			{
                try {
					// MatchPercent lives on the shared term object, so it is reset before each
					// scan; AddMatches then only raises it.
					if (Cul.IsSameLng(term.Cul, cp.Src) && term.Typ != TermType.NotTerm)
					{
						((Trm)term).MatchPercent = 0;

						// Add fuzzy matches.
						AddMatches(termi, terms, term, tp, sourcewords, targetwords, cp);
					}
                }
                catch (Exception)
                {
                    throw;
                }
			}
			return terms;
		}

		/*
		 * TermViewer.UpdateTerminologyContext
		 */
		public void UpdateTerminologyContext()
		{
			// Needs a current source cell in a real row and a data source.
			if (CurrentSourceCell != null && m_datasource != null && CurrentSourceCell.RowIndex >= 0)
			{
				int py = 1;

				TxtPair currentTxts = ExDataRow.getTxtsTT(ExDGV.getCT(CurrentSourceCell),
					new TxtPair((string)CurrentSourceCell.FormattedValue, (string)CurrentTargetCell.FormattedValue));

                m_datacache = GetTranslation(termi, currentTxts, termi.Culs.culs);

                // Old rectangles are dropped even when nothing matches, so hit tests never find
                // stale rows.
                m_positions.Clear();

                if (m_datacache != null)
				{
					using (Graphics g = CreateGraphics())
					{
						// Uses the same comparer as OnPaint, so layout and drawing visit the rows
						// in the same order.
						SortedList<TrmIF, RelIF> terms = new SortedList<TrmIF, RelIF>(new TermComparerOLD());

                        foreach (KeyValuePair<TrmIF, RelIF> pair in m_datacache)
                        {
                            terms.Add(pair.Key, pair.Value);
                        }

                        // Several matched terms can share one relation. Each relation is laid out
                        // once, source terms first, then target terms, then one pixel for the
                        // separator line.
                        var relations = new Dictionary<RelIF, object>();
						
						foreach (KeyValuePair<TrmIF, RelIF> pair in terms)
						{
							if (!relations.ContainsKey(pair.Value))
							{
								relations.Add(pair.Value, null);

								UpdateDisplayEntry(g, pair.Value, ref py, termi.Culs.src, true);
								UpdateDisplayEntry(g, pair.Value, ref py, termi.Culs.tgt, false);

								py++;
							}
						}
					}
				}
				// The total height becomes the scrollable extent.
				AutoScrollMinSize = new Size(0, py);
			}

			Refresh();
			// Refresh repaints the whole control, which wipes any reversible line, so the flag is
			// cleared.
			m_linedrawn = false;
		}

		/*
		 * TermViewer DataSource
		 */
		public TerminologyIF DataSource
		{
			// Setting null also clears m_datasource, after which nothing is laid out or drawn.
			set
			{
				termi = value;
                m_datasource = termi?.TC;
				UpdateTerminologyContext();
			}
		}

		#region Overrides
		/// <summary>
		/// Draws only when there is a current cell, a data source and a match cache. Below a double
		/// black line at the top, each relation is drawn once in sorted order, on alternating white
		/// and light blue backgrounds, followed by a gray separator, all shifted up by scroll_y.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			if (CurrentSourceCell != null && m_datasource != null && m_datacache != null)
			{
				using (var backbrush = new SolidBrush(BackColor))
				{
					e.Graphics.FillRectangle(backbrush, e.ClipRectangle);
				}

				int py = 0;

				// Draw line
				e.Graphics.DrawLine(Pens.Black, 0, py, Width, py);
				py++;
				e.Graphics.DrawLine(Pens.Black, 0, py, Width, py);

				py += 2;

				var relations = new Dictionary<RelIF, object>();

				var terms = new SortedList<TrmIF, RelIF>(new TermComparerOLD());

                foreach (KeyValuePair<TrmIF, RelIF> pair in m_datacache)
                {
                    terms.Add(pair.Key, pair.Value);
                }

                Brush tempbrush = m_linebrush;

				foreach (KeyValuePair<TrmIF, RelIF> pair in terms)
				{
					if (!relations.ContainsKey(pair.Value))
					{
						relations.Add(pair.Value, null);
						DrawTermRelation(e.Graphics, pair.Value, ref py, termi.Culs.src, tempbrush);
						DrawTermRelation(e.Graphics, pair.Value, ref py, termi.Culs.tgt, tempbrush);

						if (tempbrush == m_linebrush)
						{
							tempbrush = m_alternatinglinebrush;
						}
						else
						{
							tempbrush = m_linebrush;
						}

						e.Graphics.DrawLine(m_graypen, 0, py - scroll_y, Width, py - scroll_y);
						py++;
					}
				}
			}
		}

		/// <summary>
		/// Draws each term of rel in the given language with its italic description beneath it,
		/// advancing py exactly as UpdateDisplayEntry does.
		/// </summary>
		private void DrawTermRelation(Graphics g, RelIF rel, ref int py, Cul cultureInfo, Brush brush)
		{
			Font tempfont;
			Font tempitalics;

			if (cultureInfo.Equals(termi.Culs.src))
			{
				tempfont = m_sourcefontnormal;
				tempitalics = m_sourcefontitalic;
			}
			else
			{
				tempfont = m_targetfontnormal;
				tempitalics = m_targetfontitalic;
			}

			foreach (Trm t in rel.Trms)
			{
				if (Cul.IsSameLng(t.Cul, cultureInfo))
				{
					SizeF drawpos = g.MeasureString(t.Txt, tempfont,
													new SizeF(Width - OFFSET_TERM, MAX_ENTRY_HEIGHT),
													StringFormat.GenericTypographic);

					// Fill area for term.
					g.FillRectangle(brush, 0, py - scroll_y, Width, (int)drawpos.Height + 2 * padd_y);
					
					Brush termBrush = Brushes.Black;
					
					// Only matched source terms get the match bar and the percent text.
					if (m_datacache.ContainsKey(t))
					{
						Brush c;
						
						if (t.MatchPercent == 100)
						{
							c = new SolidBrush(Color.Green);
						}
						else
						{
							// The colour runs from red at 0 % towards yellow. With three arguments
							// FromArgb takes red, green and blue, so 80 % gives (255, 204, 0).
							c = new SolidBrush(Color.FromArgb(MAX_ENTRY_HEIGHT, (t.MatchPercent * MAX_ENTRY_HEIGHT) / 100, 0));
						}   
						
						g.FillRectangle(c, new Rectangle(0, py - scroll_y, OFFSET_MATCH, (int)drawpos.Height + 2 * padd_y));
						c.Dispose();
						
						// A full source match whose target-language terms were not found in the
						// target text is drawn in dark red.
						if (t.MatchPercent == 100 && t.HasTargetMatch == false)
						{
							termBrush = Brushes.DarkRed;
						}
						
						g.DrawString(string.Format("{0}%", t.MatchPercent),
						             m_fontmatch, Brushes.Gray, OFFSET_MATCH, py + padd_y - scroll_y,
						             StringFormat.GenericTypographic);
					}
					// Draw flag of current term.
					if (FlagDic.Instance.FlagImages.ContainsKey(t.Cul.FlagStr))
					{
						Image flag = FlagDic.Instance.FlagImages[t.Cul.FlagStr];
						
						// Centres the flag vertically in the row: a 19 px row and an 11 px flag
						// give an offset of 4.
						g.DrawImageUnscaled(flag, OFFSET_FLAG, py - scroll_y + ((int)drawpos.Height + 2 * padd_y - flag.Height) / 2);
					}

					//Draw the term
					g.DrawString(t.Txt,
						tempfont, termBrush, new Rectangle(OFFSET_TERM, py + padd_y - scroll_y, Width - OFFSET_TERM, MAX_ENTRY_HEIGHT),
					             StringFormat.GenericTypographic);

					if (t.Typ == TermType.NotTerm)
					{
						// A NotTerm entry gets a 16 px marker two pixels after its measured text.
						g.DrawImage(Telvinia.Resources.Resources.term_unwort,
						            new Rectangle(OFFSET_TERM + (int)drawpos.Width + 2, py + padd_y - scroll_y, 16, 16));
					}

					py = py + (int)drawpos.Height + 2 * padd_y;
					tempfont = tempitalics;

					// Draw subterm
					termBrush = Brushes.Black;
					tempfont = tempitalics;
					drawpos = g.MeasureString(t.Dsc, tempfont,
					                          new SizeF(Width - OFFSET_SUBTERM, MAX_ENTRY_HEIGHT),
					                          StringFormat.GenericTypographic);

					g.FillRectangle(brush, 0, py - scroll_y, Width, (int)drawpos.Height + 2 * padd_y);

					g.DrawString(t.Dsc,
						tempfont, termBrush, new Rectangle(OFFSET_SUBTERM, py + padd_y - scroll_y, Width - OFFSET_SUBTERM, MAX_ENTRY_HEIGHT),
					             StringFormat.GenericTypographic);

					py = py + (int)drawpos.Height + 2 * padd_y;
				}
			}
		}
		#endregion

		/// <summary>
		/// Calls notificationCB when a listener is set.
		/// </summary>
		private void raiseNotification()
		{
			if (notificationCB != null)
			{
				notificationCB();
			}
		}
	}
}
