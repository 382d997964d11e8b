/*
 * Wires a provs with an AsyncSImple and an ErrHndCons that share it; its fs feeds both handlers'
 * fs.
 */
namespace Telvinia.Component
{
    public class provsDummy:provs
    {
        public ErrHnd eh { get; set; }
        public FormStack fs { get; set; }
        public AsyncIF tg { get; set; }
        public provsDummy() {
            tg = new AsyncSImple(this);
            eh = new ErrHndCons(tg);            
        }
    }
}
