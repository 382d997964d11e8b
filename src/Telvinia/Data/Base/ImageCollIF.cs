namespace Telvinia.Data.Base
{
    #region Using directives
    
    using System.Collections.Generic;
    

    #endregion

    /// <summary>
    /// This is an Interface for an image collection (read write)
    /// </summary>
    public interface ImageCollIF : ImageCollIFRO
    {
        /// <summary>
        /// Inserts an image at position 
        /// </summary>
        /// <param name="pos">position where the first character should appear</param>
        /// <param name="image">the image object itself</param>
        void Insert(DocPosAbs pos, FieldImageIF image);

       
        /// <summary>
        /// Notified when one insert a new Line (ENTER) anywhere in the document
        /// </summary>
        /// <param name="line">current line in document</param>
        /// <param name="column">Column at which a linebreak was inserted (count from 0)</param>
        void InsertNewLine(int line, int column);

        /// <summary>
        /// Notified when one presses shift-del for instance to join two lines, or pressed bcksp on the first column
        /// </summary>
        /// <param name="first">Line of the first line</param>
        /// <param name="firstlength">Length of the first line</param>
        /// <param name="second">Line of the second line</param>
        void ConcatLines(int first, int firstlength, int second);

        /// <summary>
        /// Performs a deletion on the Document
        /// </summary>
        /// <param name="line">current line in document</param>
        /// <param name="column">Column at which the deletion was performed</param>
        /// <param name="length">Nr of characters deleted</param>
        void Remove(int line, int column, int length);

        /// <summary>
        /// Removes a whole line!
        /// </summary>
        /// <param name="line"></param>
        void RemoveLine(int line);

        /// <summary>
        /// Moves Images right beyond a certain position (e.g. when inserting text before an the first char)
        /// </summary>
        /// <param name="line"></param>
        /// <param name="column"></param>
        /// <param name="length"></param>
        void MoveImages(int line, int column, int length);

        /// <summary>
        /// This shall return a clone of this ImageColl
        /// </summary>
        ImageCollIF Clone();

        /// <summary>
        /// Clears the image collection
        /// </summary>
        void Clear();
    }
    
    /// <summary>
    /// This is an Interface for an image collection (ro only)
    /// </summary>
    public interface ImageCollIFRO
    {
        /// <summary>
        /// returns behind next image
        /// </summary>
        /// <param name="line"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        DocPosAbs GetNextImagePosition(int line, int column);
               
        /// <summary>
        /// fetch image Entry at given col ar line
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        ImageEntryIF this[DocPosAbs pos]
        {
            get;
        }

        /// <summary>
        /// Retrieves imagery at a certain position (one line), image width does not matter, we only want to know where it is.
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        List<ImageEntryIF> GetImages(int line);


        /// <summary>
        /// Retrieves imagery at a certain position, column and length give the region we want to get images from
        /// </summary>
        /// <param name="line"></param>
        /// <param name="column"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        List<ImageEntryIF> GetImages(int line, int column, int length);
        
        
        /// <summary>
        /// Tests if there's an image within the range -- no split
        /// </summary>
        /// <param name="line"></param>
        /// <param name="column"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        bool HasImageAt(int line, int column, int length);

        /// <summary>
        /// How many images are in this collection
        /// </summary>
        int Count{get;}
        
        /// <summary>
        /// Returns the collection of docpostoffsets of the images
        /// </summary>
        /// <returns></returns>
        List<DocPosAbs> getPoss();
        
        /// <summary>
        /// Returns a collection of DocposStructs of the image at that linenr
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        List<DocPosAbs> getPoss(int line);
        
        /// <summary>
        ///  Returns the collection of DocPosAbs
        /// </summary>
        IEnumerable<DocPosAbs> Poss { get; }
        
        /// <summary>
        /// Returns the imge entries
        /// </summary>
        IEnumerable<ImageEntryIF> Imgs { get; }
        
        /// <summary>
        /// tests if this container contains at least one image
        /// </summary>
        bool hasImgs { get; }
    }
    
    /// <summary>
    /// Interface for an image entry, encapsulates the selection and FieldImageIF object; 
    /// </summary>
    public interface ImageEntryIF 
    {
        /// <summary>
        ///  The image itself
        /// </summary>        
        FieldImageIF Image
        {
            get;
        }

        /// <summary>
        /// Image currently selected (or not)
        /// </summary>
        bool Selected
        {
            get;
            set;
        }

        /// <summary>
        /// Creates a clone of the element
        /// </summary>
        ImageEntryIF Clone();
    }
}
