/*
 * Defines commands that have text, can be activated and deactivated, and can be executed. The UI
 * variant adds image keys for its active and inactive states.
 */
namespace SpeedDial.QuickCommand
{
    public delegate void ExecutedHandler();
    #region  IQuickCommand

    public interface IQuickCommand
    {
        string Text { get; set; }
        void Activate();
        void Deactivate();
        void Exec();
    }

    #endregion

    #region  IUICommand

    public interface IUICommand : IQuickCommand
    {
        string ImageKeyActiveState{ get;}
        string ImageKeyDeativeState{ get;}
    }

    #endregion
}
