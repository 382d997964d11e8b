using System;
using System.Collections.Generic;
using System.Drawing;
using Telvinia.Data.Base;

namespace Telvinia.Data.RalroRix
{
    /// <summary>
    /// Draw Delegate for documents
    /// </summary>
    public delegate void DocumentDrawDelegate( DocumentIF d, Graphics g, Rectangle clip);

    /// <summary>
    /// The interface which describes the data and methods of a document
    /// </summary>
    public interface DocumentIF
    {
        #region Accessor functions of the DocumentIFelements
        
        /// <summary>
        /// Just get the image collection
        /// </summary>
        ImageCollIF ImgColl { get; }

        /// <summary>
        /// Just get the text buffer
        /// </summary>
        TextBufferIF TxtBuffer { get; }

        /// <summary>
        /// gets the format manager
        /// </summary>
        FormattingManager FormatMng
        {
            get;
        }

        /// <summary>
        /// Gets the data inbetween two positions
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        string GetText(DocPosAbs start, DocPosAbs end);

        /// <summary>
        /// Position on display from a given position
        /// </summary>
        /// <param name="offset"></param>
        /// <returns></returns>
        DocPosAbs GetTextPosition(DocPosAbs offset);

        /// <summary>
        /// Return the line count on the document
        /// </summary>
        int LineCount
        {
            get;
        }

        /// <summary>
        /// Retrieves the line indices 
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        GeneralSelection getLineIndices(int line);

        /// <summary>
        /// the selection of the document
        /// </summary>
        DocPosAbs SelectionStart
        {
            get;
        }

        /// <summary>
        /// The end of the selection (=start iff no selection)
        /// </summary>
        DocPosAbs SelectionEnd
        {
            get;
        }

        /// <summary>
        /// Retrieves if a selection exists
        /// </summary>
        bool HasSelected { get; }

        /// <summary>
        /// Use this to observe doc changes
        /// </summary>
        event Action<DocEvArgs> evDocChg;

        /// <summary>
        /// A change in the format occured
        /// </summary>
        event Action<DocFmtEvArgs> evFmtChg;

        /// <summary>
        /// A text changed event occured (called normally when text changed, regardless of the raw text)
        /// </summary>
        event Action TextChanged;

        /// <summary>
        /// Document was cleared
        /// </summary>
        event Action Cleared;

        /// <summary>
        /// Selection changed, and the doc does not know about this
        /// </summary>
        event Action SelectionChanged;

        /// <summary>
        /// removes the nl cr from one integer offset
        /// </summary>
        /// <param name="offset"></param>
        /// <returns></returns>
        int removeNLCRfromOffset(int offset);

        /// <summary>
        /// adds the nl cr to one integer offset
        /// </summary>
        /// <param name="offset"></param>
        /// <returns></returns>
        int includeNLCRtoOffset(int offset);

        /// <summary>
        /// Gets or sets the default default format
        /// </summary>
        FormatInformation DefaultFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Gets all formats of a area
        /// </summary>
        /// <param name="Start"></param>
        /// <param name="Length"></param>
        /// <returns></returns>
        FormatInformation[] GetFormats(DocPosAbs Start, DocPosAbs Length);

        /// <summary>
        /// Gets all formats of a given line.
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        FormatInformation[] GetFormats(int line);

        /// <summary>
        /// Determines whether the selection hast image.
        /// </summary>
        /// <returns><c>true</c> if the selection has image; otherwise, <c>false</c>.</returns>
        bool SelectionHasImage
        {
            get;
        }

        /// <summary>
        /// Readonly document property -- Determines if this document is readonly or not
        /// </summary>
        /// <value><c>true</c> if [read only]; otherwise, <c>false</c>.</value>
        bool ReadOnly
        {
            get;
            set;
        }

        
        /// <summary>
        /// Selection length depending on clipboard operation
        /// </summary>
        int SelectionLength
        {
            get;
        }


        /// <summary>
        /// Selects text from start to stop; clips the positions to valid ones
        /// </summary>
        /// <param name="start">start</param>
        /// <param name="stop">stop</param>        
        void Select(DocPosAbs start, DocPosAbs stop);

        /// <summary>
        /// Selected without NL parameter (Like TextBoxSelect)
        /// </summary>
        /// <param name="start"></param>
        /// <param name="stop"></param>
        void SelectWONLCR(int start, int stop);

        
        void SelectW_NLCR(int start, int stop);


        
        /// <summary>
        /// Returns the length of the document including the NL CR
        /// </summary>
        /// <value></value>
        int Size
        {
            get;
        }


        #endregion

        // For change ops
        #region Functions for changing Format,etc

        /// <summary>
        /// Changes the casing of the text portion indexed by the selection. 
        /// </summary>
        /// <param name="casing">Upper or lower</param>
        void ChangeCasing(DocPosAbs start, DocPosAbs stop, CharCasing casing, Cul cul);

        /// <summary>
        /// Inverts the current casing.
        /// </summary>
        void InvertCasing(DocPosAbs start, DocPosAbs stop, Cul cul);

        #endregion region

        #region Insert and deletions

        /// <summary>
        /// Clears the whole document (incl selects everything)
        /// </summary>
        void Clear();

        /// <summary>
        /// Clears all the text of this document (imgs, formats keep)
        /// </summary>
        void ClearText();

        /// <summary>
        /// Inserts new line at a given lin with a given column-offset
        /// </summary>
        /// <param name="line"></param>
        /// <param name="col"></param>
        void InsertNL(int line, int col);

        /// <summary>
        /// Inserts a new dataset (automatically applies standard format information)
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="txt"></param>
        DocPosAbs Insert(DocPosAbs pos, string txt, bool queued);

        /// <summary>
        /// Removes a part of the data
        /// </summary>
        /// <param name="start"></param>
        /// <param name="stop"></param>
        void Remove(DocPosAbs start, DocPosAbs stop);

        /// <summary>
        /// Resets the internal selection
        /// </summary>
        void ResetSelection();


        /// <summary>
        /// Inserts an image at position
        /// </summary>
        /// <param name="p">start is handled as start</param>
        /// <param name="i"></param>
        void Insert(DocPosAbs p, FieldImageIF i);

        /// <summary>
        /// Inserts a format to a given position
        /// </summary>
        void Insert(DocPosAbs p, int length, FormatInformation fi);

        /// <summary>
        /// Inserts format information to the document; Selects the selection start/stop
        /// </summary>
        void Insert(GeneralSelection s, FormatInformation fi);


        /// <summary>
        /// Removes a format from a given position (nothing if it is not there)
        /// </summary>
        /// <param name="s"></param>
        void RemoveFormat(GeneralSelection s);

        /// <summary>
        /// Clears formats a file, works like remove format
        /// </summary>
        /// <param name="start"></param>
        /// <param name="length"></param>
        void ClearFormat(DocPosAbs start, int length);

        /// <summary>
        /// Sets the formats, calls remove first.
        /// </summary>
        void SetFormats(GeneralSelection[] keys, FormatInformation[] values);

        /// <summary>
        /// Returns the format at a given position (null iff no format was found)
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        FormatInformation[] GetFormatAt(DocPosAbs p);

        /// <summary>
        /// Get only raw formats from the document (with full u/off/length only)
        /// </summary>
        FormatInformation[] RawFormats
        {
            get;
        }

        /// <summary>
        /// Gets a general description on the document contents (ie. num images, etc. etc.)
        /// </summary>
        TEContentType ContentType
        {
            get;
        }
        #endregion


        #region Functions changing the look of the document

        /// <summary>
        /// Updates all fonts in the document
        /// </summary>
        /// <param name="f"></param>
        void ChangeFont(Font f);

        /// <summary>
        /// Changes all the foreground colors of the document
        /// </summary>
        /// <param name="fg"></param>
        void ChangeFgCol(Color fg);

        /// <summary>
        /// Changes the background color of the document
        /// </summary>
        /// <param name="bg"></param>
        void ChangeBgCol(Color bg);
        #endregion

        #region Operations on Lines
        /// <summary>
        /// Concats one line to another at the end of a line
        /// </summary>
        /// <param name="line1"></param>
        /// <param name="line2"></param>
        void ConcatLines(int line1, int line2);
        #endregion

        #region Merge and Undo Operations

        /// <summary>
        /// merges segments
        /// </summary>
        /// <param name="segments"></param>
        void MergeSegments(List<GeneralSelection[]> segments);

        /// <summary>
        /// merges a document into this document
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="p"></param>
        DocPosAbs Merge(DocumentIF doc, DocPosAbs p, bool queued);

        /// <summary>
        /// return the UndoStack
        /// </summary>
        UndoStack UndoStack { get; }
        #endregion

        #region Functions for changing fieldcontent in .Net Integration

        /// <summary>
        /// Sets a draw delegate
        /// </summary>
        DocumentDrawDelegate DrawDelegate
        { get; set; }

        /// <summary>
        /// Gets the content between two positions as a document
        /// </summary>
        /// <param name="start"></param>
        /// <param name="stop"></param>
        /// <returns></returns>
        DocumentIF GetSelection(DocPosAbs start, DocPosAbs stop);

        /// <summary>
        /// Finds first position of a text from pos(x,y) to pos(x*) NLCRless
        /// </summary>
        /// <param name="text">text</param>
        /// <param name="pstart">start location</param>
        /// <param name="pend">end location</param>
        bool FindText(string text, bool caseinsensitive, Cul cul, int offset, out DocPosAbs pstart, out DocPosAbs pend);

        /// <summary>
        /// Replaces one text with another. True iff something was replaced
        /// </summary>
        /// <param name="text"></param>
        /// <param name="replace"></param>
        /// <param name="offset"></param>
        /// <param name="caseinsensitive"></param>
        /// <param name="cul"></param>
        /// <param name="matchindex"></param>
        /// <returns></returns>
        bool ReplaceText(string text, string replace, int offset, bool caseinsensitive, Cul cul, ref int matchindex);

        /// <summary>
        /// Gets the selection end offset
        /// </summary>
        int SelectionEndOffset
        {
            get;
        }

        /// <summary>
        /// Gets the document position of a text offset
        /// </summary>
        /// <param name="offset"></param>
        /// <returns></returns>
        DocPosAbs GetRealPosition(int offset);

        void Replace(DocPosAbs pos, string s);

        /// <summary>
        /// Gets the all line indices.
        /// </summary>
        /// <returns></returns>
        GeneralSelection[] getAllLineIndices();

        #endregion

        IDocumentCallbacks SessionDocumentFormat { get; set; }

        /// <summary>
        /// gets a copy of the current selection selected
        /// </summary>
        /// <returns></returns>
        DocumentIF GetCurrentSelection();

        #region objectmodel

        /// <summary>
        /// the line manager
        /// </summary>
        LineManagerIF Lines { get; }

        int PositionToTextOffsetWONLCR(int line, int col);

        int PositionToTextOffsetW_NLCR(int line, int col);

        #endregion 
    }

    /// <summary>
    /// The documents callbacks for fieldimages (format images, show/hide etc etc)
    /// </summary>
    public interface IDocumentCallbacks
    {
        /// <summary>
        /// Condition blanks are replaced with some type of marker
        /// </summary>
        /// <returns></returns>
        bool maskBlanks();

        /// <summary>
        /// Condition linefeeds are replaced with some type of marker
        /// </summary>
        /// <returns></returns>
        bool maskLineFeeds();

        /// <summary>
        /// Condition tabs are replaced with some type of marker
        /// </summary>
        /// <returns></returns>
        bool maskTabs();

        /// <summary>
        /// Condition directionals are replaced with some type of marker
        /// </summary>
        /// <returns></returns>
        bool maskDirectional();

        /// <summary>
        /// Condition line exceeded is true eg. in preview document    
        /// </summary>
        /// <returns></returns>
        bool showLineExceeded();
    }
}
