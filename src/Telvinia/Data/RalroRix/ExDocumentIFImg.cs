/*
 * Reads a document's image collection by line, by column range or for the whole document. Range
 * queries are forwarded to ImgColl, while positions and dictionaries are built by scanning its
 * keys here. GetImagePositions and getImageDictionary hand out the collection's own key objects,
 * so editing them changes the collection. GetImagePosition returns a position created through
 * DocPosFac instead.
 */
using System;
using System.Collections.Generic;
using Telvinia.Data.Base;

namespace Telvinia.Data.RalroRix
{
    public static class ExDocumentIFImg
    {
        public static List<ImageEntryIF> GetImages(this DocumentIF doc, int line, int column, int length)
        {
            return doc.ImgColl.GetImages(line, column, length);
        }

        public static List<ImageEntryIF> GetImages(this DocumentIF doc, int line)
        {
            return doc.ImgColl.GetImages(line);
        }

        public static List<ImageEntryIF> GetImages(this DocumentIF doc, DocPosAbs pos, int length)
        {
            return doc.GetImages( pos.Line, pos.Column, length);
        }

        public static DocPosAbs GetImagePosition(this DocumentIF doc, ImageEntryIF img)
        {
            // A linear scan that matches the entry by reference and returns the first match's
            // position, or null.
            foreach( var p in doc.ImgColl.Poss)
            {
                if( doc.ImgColl[p] == img)
                {
                    return DocPosFac.Create(p.Line, p.Column);
                }
            }
            return null;
        }

        public static List<DocPosAbs> GetImagePositions(this DocumentIF doc)
        {
            // The copy is sorted with DocPosAbs's own comparison, leaving the collection's order
            // untouched.
            var poss = new List<DocPosAbs>(doc.ImgColl.Poss);
            poss.Sort();
            return poss;
        }

        public static List<DocPosAbs> GetImagePositions(this DocumentIF doc, int line)
        {
            List<DocPosAbs> poss = new List<DocPosAbs>();
            foreach ( var p in doc.ImgColl.Poss)
            {
                if( p.Line == line)
                {
                    poss.Add( p);
                }
            }
            poss.Sort();
            return poss;
        }

        /// <summary>
        /// check for img in pos with given length
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static bool HasImageAt( this DocumentIF doc, DocPosAbs pos, int length)
        {
            return doc.HasImageAt( pos.Line, pos.Column, length);
        }

        public static bool HasImageAt(this DocumentIF doc, int line, int column, int length)
        {
            return doc.ImgColl.HasImageAt(line, column, length);
        }

        public static IDictionary<DocPosAbs, ImageEntryIF> getImageDictionary(this DocumentIF doc, int line)
        {
            // Only images on the given line are included; keys are the live collection keys.
            Dictionary<DocPosAbs, ImageEntryIF> dictImages = new Dictionary<DocPosAbs, ImageEntryIF>();
            foreach (var p in doc.ImgColl.Poss)
            {
                if (p.Line == line)
                {
                    dictImages.Add(p, doc.ImgColl[p]);
                }
            }
            return dictImages;
        }
        public static IEnumerable<(int, ImageEntryIF)> getImageContent(this DocumentIF doc)
        {
            // Lazily yields, for each image, its buffer offset without line-break characters
            // paired with its entry. The offset comes from GetTextOffsetWONLCR.
            foreach (var p in doc.ImgColl.Poss)
            {
                yield return (doc.GetTextOffsetWONLCR(p), doc.ImgColl[p]);
            }
        }

        public static IDictionary<DocPosAbs, ImageEntryIF> getImageDictionary(this DocumentIF doc)
        {
            Dictionary<DocPosAbs, ImageEntryIF> dictImages = new Dictionary<DocPosAbs, ImageEntryIF>();
            foreach (var p in doc.ImgColl.Poss)
            {
                dictImages.Add(p, doc.ImgColl[p]);
            }
            return dictImages;
        }

        public static IEnumerable<ImageEntryIF> GetImages(this DocumentIF doc)
        {
            return doc.ImgColl.Imgs;
        }
    }
}
