using System.Windows.Forms;
using BELMETO.Models;
using Action = BELRORO.Services.Action;

namespace BELRORO.Views
{
    /// <summary>
    /// Base of every view shown in a tab of the main window or in a pop-out container (point
    /// cloud, DTM, cross section, live section, basic). It holds what every view shares: the
    /// container that hosts it, the user geometry drawn over the data (lines, points, zones,
    /// shapes) and whether that geometry has been saved. Toolbar actions and start-up are
    /// handed to the concrete view.
    /// </summary>
    public class View : UserControl
    {
        /// <summary>
        /// The main window or pop-out container that hosts this view, set when the view is
        /// placed. Status-bar updates (coordinates, chainage and offset) go through it.
        /// </summary>
        public ViewContainer ViewContainer { get; set; }

        /// <summary>
        /// The user's own lines, points, selection zones and shapes drawn over the data.
        /// </summary>
        public ViewData Geometry { get; set; } = new ViewData();

        /// <summary>
        /// False once the user geometry has changed since it was last saved.
        /// </summary>
        public bool SavedUserData { get; set; } = true;

        /// <summary>
        /// False once the list of section chainages has changed since it was last saved.
        /// </summary>
        public bool SavedChainages { get; set; } = true;

        /// <summary>
        /// Second stage of construction, run once the view has its container: scenes, modes and
        /// menus are set up here. The base applies the translated texts and menus of a view
        /// that has them.
        /// </summary>
        public virtual void Initialize()
        {
            if (this is ISetup setup)
            {
                setup.SetupText();
                setup.SetupMenu();
            }
        }

        /// <summary>
        /// Carries out a toolbar or menu command in this view. The base knows only Redraw, which
        /// repaints the view and its scenes; views override this with their own commands.
        /// </summary>
        public virtual void DoToolBarAction(Action action)
        {
            if (action == Action.Redraw)
            {
                Invalidate(true);
            }
        }

        /// <summary>
        /// Shows the model as this view's foreground model. Views that draw a DTM override this;
        /// the base holds no model and only repaints.
        /// </summary>
        public virtual void LoadForegroundModel(DTM model)
        {
            Invalidate(true);
        }
    }
}
