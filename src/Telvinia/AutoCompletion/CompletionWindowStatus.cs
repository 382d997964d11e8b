using System;

namespace Telvinia.AutoCompletion
{
    /// <summary>
    /// The reasons (<see cref="SF"/>) that keep the completion window hidden; it shows when there are none
    /// </summary>
    public class CompletionWindowStatus
    {
        private readonly IControlWrapper _wrapper;
        private SF _supp;

        public CompletionWindowStatus(IControlWrapper wrapper)
        {
            _wrapper = wrapper;
        }

        public event EventHandler Showing;
        public event EventHandler Hiding;

        public Boolean Visible
        {
            get { return _supp == 0 && !_wrapper.ErrorFlag; }
        }

        /// <summary>
        /// nothing typed yet, nothing to offer
        /// </summary>
        public void initStatus()
        {
            _supp = SF.EmptyString | SF.EmptyListBox;
        }

        public void Set(SF reasons)
        {
            change(_supp | reasons);
        }

        public void Reset(SF reasons)
        {
            change(_supp & ~reasons);
        }

        private void change(SF supp)
        {
            Boolean was = Visible;
            _supp = supp;
            if (was && !Visible)
                Hiding?.Invoke(this, EventArgs.Empty);
            else if (!was && Visible)
                Showing?.Invoke(this, EventArgs.Empty);
        }
    }
}
