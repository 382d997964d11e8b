/*
 * A DateTimePicker preset with the shared medium size, the shared font and the short date format.
 */
using Telvinia;
using System.Windows.Forms;

namespace Telvinia.UIForms
{
    public class ucDTP : DateTimePicker
    {
        public ucDTP()
        {
            this.Size = Style.Sizes.MEDPrt;
            this.Font = Style.Fonts.f;
            Format = DateTimePickerFormat.Short;
        }
    }
}
