using System;
using System.Threading;

namespace Telvinia.TE.Client
{
    public partial class WindowAutoTranslationContext
    {
        /// <summary>
        /// Asks every translation service at once (one thread each) and shows the answers when all have answered,
        /// unless the request was given up meanwhile.
        /// </summary>
        private void StartTranslations(object req)
        {
            m_canceledTranslation = false;
            for (int i = 0; i < Bases.Count; i++)
            {
                threads[i] = new Thread(Bases[i].DoWork) { IsBackground = true };
                threads[i].Start(req);
            }
            foreach (Thread thread in threads)
                thread.Join();
            if (m_canceledTranslation || IsDisposed)
                return;
            BeginInvoke(new Action(AddTranslatedTexts));
        }
    }
}
