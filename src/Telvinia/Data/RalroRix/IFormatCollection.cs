using System;
using System.Collections.Generic;
using Telvinia.Data.RalroRix;

namespace Telvinia.Data.RalroRix
{
    /// <summary>
    /// Holds format data for the document
    /// </summary>
    public interface IFormatCollection : ICloneable 
    {        
        /// <summary>
        /// Just retrieves all segments to walk thru them
        /// </summary>
        Dictionary<GeneralSelection, FormatInformation> Segments
        {
            get;
        }

        /// <summary>
        /// returns a strem of unique format informations, which sit on the indexed string
        /// </summary>
        /// <param name="offset">index where the format starts</param>
        /// <param name="length">length of the data</param>
        /// <returns></returns>
        FormatInformation[] GetFormats(int offset, int length);

        /// <summary>
        /// Removes a format data from the format stream
        /// </summary>
        /// <param name="segment">Segment CombinedLengthAndStartOffset</param>
        void Remove(GeneralSelection segment);


        /// <summary>
        /// Inserts a format for a segment
        /// </summary>
        /// <param name="segment"></param>
        /// <param name="format"></param>
        void Insert(GeneralSelection segment, FormatInformation format);

        /// <summary>
        /// Replaces an existing formatting start position, this usually implies that start has changed
        /// </summary>
        /// <param name="segment"></param>
        /// <param name="format"></param>
        void Replace(GeneralSelection segment, FormatInformation format);

        /// <summary>
        /// Removes formatting, or generates new default format at a given position
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="length"></param>
        void ClearFormats(int offset, int length);


        /// <summary>
        /// Finds the formatting indices if splitted by two formattings with the given selection, resilt=[t1, c, t2]
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        List<GeneralSelection[]> SplitFormats(int offset, int length);

        /// <summary>
        /// Move formatting if something is shifted within the formatting sequence (due to moving an image)
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="length"></param>
        void MoveFormats(int offset, int length);

        /// <summary>
        /// merge FI in The Dictionary
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        void MergeFormats(GeneralSelection first, GeneralSelection second);
    }
}
