/*
 * Keeps a document's images keyed by line/column position and keeps those positions in step with
 * text edits. Insert, InsertNewLine, ConcatLines and MoveImages change the key objects in place.
 * Remove and RemoveLine rebuild the dictionary from the surviving, shifted keys. Each image
 * occupies one column, so inserting one pushes later images on its line one column right. The
 * query methods scan every key and filter by line and by a half-open column range.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base
{
	[Serializable]
	public class ImageColl : ImageCollIF, ImageCollIFRO
	{
		public IEnumerable<ImageEntryIF> Imgs => Images.Values;

		public IEnumerable<DocPosAbs> Poss => Images.Keys;

		public bool hasImgs => Images.Count > 0;

		public ImageEntryIF this[DocPosAbs pos] => Images[pos];

		public List<DocPosAbs> getPoss() => Images.Keys.ToList();

		public List<DocPosAbs> getPoss(int line) => Images.Keys.Where(p => p.Line == line).ToList();

		public void Clear() => Images.Clear();

		[Serializable]
		public class DicImages : SortedDictionary<DocPosAbs, ImageEntryIF>
		{
		}

		/// <summary>
		/// The setter is private because Remove and RemoveLine replace the whole dictionary with a
		/// rebuilt one instead of editing this one.
		/// </summary>
		public DicImages Images { get; private set; } = new DicImages();

		public ImageColl()
		{
		}

		public int Count => Images.Count;

		/// <summary>
		/// Example: with images at (2,3) and (2,5), Insert at (2,3) moves them to (2,4) and (2,6).
		/// It then stores the key built by DocPosFac.Create(pos) rather than the caller's pos.
		/// </summary>
		public void Insert(DocPosAbs pos, FieldImageIF image)
		{
			foreach (var p in Images.Keys)
			{
				if (p.Line == pos.Line && p.Column >= pos.Column)
				{
					p.Column++;
				}
			}
			Images.Add(DocPosFac.Create(pos), new ImageEntry( image));
		}

		public void InsertNewLine(int line, int column)
		{
			foreach (var p in Images.Keys)
			{
				if (p.Line > line)
				{
					p.Line++;
				}
				else if (p.Line == line && p.Column >= column)
				{
					p.Line++;
					p.Column -= column;
				}
			}
		}

		/// <summary>
		/// Images on the second line move to the first and shift right by firstlength. Images below
		/// the second line move up one.
		/// </summary>
		public void ConcatLines(int first, int firstlength, int second)
		{
			if (first > second)
			{
				throw new ArgumentException("First line must not be greater than the second");
			}
			foreach (var p in Images.Keys)
			{
				if (p.Line == second)
				{
					p.Line = first;
					p.Column += firstlength;
				}
				else if (p.Line > second)
				{
					p.Line--;
				}
			}
		}

		/// <summary>
		/// Images on line inside [column, column+length) are dropped and later ones shift left by
		/// length. Example: Remove(0,2,3) drops an image at column 4 and moves one at column 6 to
		/// column 3.
		/// </summary>
		public void Remove(int line, int column, int length)
		{
			DicImages Ximages = new DicImages();
			foreach (var p in Images.Keys)
			{
				if (p.Line == line)
				{
					if(p.Column < column)
					{
						Ximages.Add(p, Images[p]);
					}
					else if(p.Column >= (column + length))
					{
						var img = Images[p];
						p.Column -= length;
						Ximages.Add(p, img);
					}
				}
				else
				{
					Ximages.Add(p, Images[p]);
				}
			}
			Images = Ximages;
		}

		/// <summary>
		/// Drops the images on line and moves every image below it up by one.
		/// </summary>
		public void RemoveLine(int line)
		{
			DicImages Ximages = new DicImages();
			foreach (var p in Images.Keys)
			{
				if (p.Line > line)
				{
					var img = Images[p];
					p.Line --;
					Ximages.Add(p, img);
				}
				else if (p.Line < line)
				{
					Ximages.Add(p, Images[p]);
				}
			}
			Images = Ximages;
		}

		public bool HasImageAt(int line, int column, int length)
		{
			int ex = column + length;
			foreach (var p in Images.Keys)
			{
				if (p.Line == line && p.Column >= column && p.Column < ex)
				{
					return true;
				}
			}
			return false;
		}

		public List<ImageEntryIF> GetImages(int line)
		{
			var list = new List<ImageEntryIF>();
			foreach (var p in Images.Keys)
			{
				if (p.Line == line)
				{
					list.Add(Images[p]);
				}
			}
			return list;
		}

		public List<ImageEntryIF> GetImages(int line, int column, int length)
		{
			var ex = column + length;
			var list = new List<ImageEntryIF>();
			foreach (var p in Images.Keys)
			{
				if (p.Line == line && p.Column >= column && p.Column < ex)
				{
					list.Add(Images[p]);
				}
			}
			return list;
		}

		public void MoveImages(int line, int column, int length)
		{
			foreach (var p in Images.Keys)
			{
				if (p.Line == line && p.Column >= column)
				{
					p.Column += length;
				}
			}
		}

		/// <summary>
		/// Returns a newly created position equal to the first image at or after (line, column) in
		/// DocPosAbs sort order, or null when there is none.
		/// </summary>
		public DocPosAbs GetNextImagePosition(int line, int column)
		{
			var l = new List<DocPosAbs>();
			foreach (var p in Images.Keys)
			{
				if (p.Line > line || (p.Line == line && p.Column >= column))
				{
					l.Add(p);
				}
			}
			l.Sort();
			if (l.Count > 0)
			{
				return DocPosFac.Create(l[0].Line, l[0].Column);
			}
			return null;
		}

		public ImageCollIF Clone()
		{
			var icoll = new ImageColl();
			// Builds each key through DocPosFac.Create and each value through Clone rather than
			// reusing this collection's objects.
			foreach (var pos in Images.Keys) icoll.Images.Add(DocPosFac.Create(pos), Images[pos].Clone());
			return icoll;
		}
	}
}
