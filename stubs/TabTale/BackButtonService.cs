// Stand-in for TabTale's back-button service (publisher SDK): a stack of listeners; PressBack stands in for the Android back key.
using System.Collections.Generic;

namespace TabTale
{
    public interface IBackButtonListener
    {
        bool HandleBackButtonPress();
    }

    public interface IBackButtonService
    {
        void AddListener(IBackButtonListener listener);
        void RemoveListener(IBackButtonListener listener);
    }

    public class BackButtonService : IBackButtonService
    {
        readonly List<IBackButtonListener> listeners = new List<IBackButtonListener>();

        public void AddListener(IBackButtonListener listener)
        {
            listeners.Remove(listener);
            listeners.Add(listener);
        }

        public void RemoveListener(IBackButtonListener listener)
        {
            listeners.Remove(listener);
        }

        // The newest listener is asked first; a press goes down the stack until one consumes it.
        public bool PressBack()
        {
            for (int i = listeners.Count - 1; i >= 0; i--)
            {
                if (i < listeners.Count && listeners[i].HandleBackButtonPress())
                    return true;
            }
            return false;
        }
    }
}
