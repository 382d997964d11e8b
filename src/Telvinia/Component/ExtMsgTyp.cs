/*
 * Gives each MsgTyp its buttons and icon. The MsgContent constructor looks up both, so building a
 * message for a MsgTyp missing from either table throws KeyNotFoundException.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Telvinia.Component
{
    public static class ExtMsgTyp
    {
        /// <summary>
        /// Retry gets RetrySkip, so ErrHnd.Rtry is true only when Dia returns Retry.
        /// </summary>
        private static readonly Dictionary<MsgTyp, EnumCtlBtn> typ2Btn2 = new Dictionary<MsgTyp, EnumCtlBtn>() {
            { MsgTyp.Info, EnumCtlBtn.OK },
            { MsgTyp.Error, EnumCtlBtn.OK },
            { MsgTyp.Retry, EnumCtlBtn.RetrySkip },
            { MsgTyp.Warn, EnumCtlBtn.OKCancel },
            { MsgTyp.Ask, EnumCtlBtn.YesNo },
        };

        public static EnumCtlBtn getBtn2(this MsgTyp typ) {
            return typ2Btn2[typ];
        }

        /// <summary>
        /// Retry and Ask share the Question icon.
        /// </summary>
        private static readonly Dictionary<MsgTyp, MessageBoxIcon> typ2Icon = new Dictionary<MsgTyp, MessageBoxIcon>() {
            { MsgTyp.Info, MessageBoxIcon.Asterisk },
            { MsgTyp.Error, MessageBoxIcon.Hand },
            { MsgTyp.Retry, MessageBoxIcon.Question },
            { MsgTyp.Warn, MessageBoxIcon.Exclamation },
            { MsgTyp.Ask, MessageBoxIcon.Question},
        };

        public static MessageBoxIcon getIcon(this MsgTyp typ)
        {
            return typ2Icon[typ];
        }
    }
}
