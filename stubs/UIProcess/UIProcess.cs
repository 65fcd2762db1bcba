// Replacement for the UI process application block the model builder is written on, which no
// registry serves: the members the Editor calls, and the wizard window that shows its steps.
using System.Collections;
using System.Windows.Forms;

namespace Microsoft.ApplicationBlocks.UIProcess
{
    /// <summary>
    /// A step of the wizard, as the wizard window moves through them.
    /// </summary>
    public interface IWizardViewTransition
    {
        bool DoNext();
        bool DoBack();
        bool DoFinish();
        bool DoCancel();
        bool SupportsFinish { get; }
        bool SupportsCancel { get; }
        void WizardActivated();
    }

    /// <summary>
    /// A form that works for a controller.
    /// </summary>
    public class WindowsFormView : Form
    {
        private ControllerBase _controller;

        public ControllerBase Controller
        {
            get { return _controller; }
            set { _controller = value; }
        }
    }

    public class ControllerBase
    {
        private Navigator _navigator;

        public ControllerBase(Navigator navigator)
        {
            _navigator = navigator;
        }

        public Navigator Navigator
        {
            get { return _navigator; }
        }
    }

    public delegate void NavigateEventHandler(string navigateValue);

    /// <summary>
    /// Holds the state the views share and passes navigation on to whoever shows the views.
    /// </summary>
    public class Navigator
    {
        private State _currentState = new State();

        public event NavigateEventHandler Navigated;

        public State CurrentState
        {
            get { return _currentState; }
        }

        public void Navigate(string navigateValue)
        {
            if (Navigated != null)
            {
                Navigated(navigateValue);
            }
        }
    }

    /// <summary>
    /// Values by name, the navigation asked for and the view it concerns.
    /// </summary>
    public class State
    {
        private Hashtable _values = new Hashtable();
        private string _navigateValue;
        private string _currentView;

        public object this[string name]
        {
            get { return _values[name]; }
            set { _values[name] = value; }
        }

        public string NavigateValue
        {
            get { return _navigateValue; }
            set { _navigateValue = value; }
        }

        public string CurrentView
        {
            get { return _currentView; }
            set { _currentView = value; }
        }
    }

    public delegate void StateEventHandler(State state);

    public class UIPManager
    {
        private static ControllerBase _controller;

        /// <summary>
        /// Raised by InvokeEventHandlers with the state it is given.
        /// </summary>
        public static event StateEventHandler StateEvent;

        public static ControllerBase Controller
        {
            get { return _controller; }
            set { _controller = value; }
        }

        public static void InvokeEventHandlers(State state)
        {
            if (StateEvent != null)
            {
                StateEvent(state);
            }
        }
    }
}
