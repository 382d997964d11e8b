/*
 * Pairs a field image with a selection flag. Clone keeps the flag and clones the image, and the
 * one-argument constructor leaves Selected false.
 */
using System;

namespace Telvinia.Data.Base
{
    [Serializable]
    public class ImageEntry : ImageEntryIF
    {
        public ImageEntry(  FieldImageIF image)
        {
            Image = image;
        }

        public ImageEntry( bool selected, FieldImageIF image)
        {
            Selected = selected;
            Image = image;
        }

        public FieldImageIF Image { get; }

        public bool Selected { get; set; }

        public ImageEntryIF Clone()
        {
            return new ImageEntry( Selected, Image.Clone());
        }
    }
}
