namespace Telvinia.Data.RalroRix
{
    /// <summary>
    /// Simple line management interface -- only needs information of position in terms of line lengths and line breaks
    /// </summary>
    public interface LineManagerIF
    {
        /// <summary>
        /// Returns the line length without NL LF
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        int GetLengthWONLCR(int line);

        /// <summary>
        /// Gets the length with NLCR
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        int GetLengthW_NLCR(int line);

        /// <summary>
        /// Length of the document (inc NLCR)
        /// </summary>
        int TotalLength
        {
            get;
        }

        /// <summary>
        /// Total line count
        /// </summary>
        int LineCount
        {
            get;
        }

        /// <summary>
        /// Inserts a number wo affecting the line break line
        /// </summary>
        /// <param name="line"></param>
        /// <param name="len"></param>
        void Insert(int line, int len);

        /// <summary>
        /// Inserts new line at the position + lenght (length of letter or so)
        /// </summary>
        /// <param name="line"></param>
        /// <param name="len"></param>
        void InsertNewLine(int line, int len);

        /// <summary>
        /// Removes a number of characters from the line without affecting the line break line
        /// </summary>
        /// <param name="line"></param>
        /// <param name="len"></param>
        void Remove(int line, int len);

        /// <summary>
        /// adds the number to the last line in the document (e.g. to load a test quickly)
        /// </summary>
        /// <param name="x"></param>
        void Add(int x);

        /// <summary>
        /// Concats two lines
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        void ConcatLines(int first, int second);

        /// <summary>
        /// Clears everything
        /// </summary>
        void Clear();

        /// <summary>
        /// Returns a line manager clone
        /// </summary>
        /// <returns></returns>
        LineManagerIF Clone();
    }
}
