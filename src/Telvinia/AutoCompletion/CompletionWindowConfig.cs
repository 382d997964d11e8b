/*
 * Settings for the completion window; icons default to 16 by 16.
 */
using System.Drawing;

namespace Telvinia.AutoCompletion
{
    public class CompletionWindowConfig
    {
        public Size DefaultIconSize { get; set; } = new Size(16, 16);
    }
}
