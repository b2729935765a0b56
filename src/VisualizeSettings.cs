using System.Drawing;
using System.Drawing.Design;


namespace PetriNetBase
{
    /// <summary>
    /// Gives you ability to set, how to analyse and show objects in PetriNet assembly.
    /// </summary>
    public static class VisualizeSettings
    {
        #region Fields

        #region Visualization

        /// <summary>
        /// Names are hidden by default while commands are shown; these statics are shared by every
        /// net in the process.
        /// </summary>
        private static bool showNames = false;

        private static bool drawEdgeSectionsArrowCap = false;

        private static float edgeArrowSize = 5.0f;

        private static bool showTransitionCommands = true;

        private static Color coarsePlaceFillColor = Color.LightSteelBlue;

        /// <summary>
        /// Alpha 100 keeps the selection background partly transparent so the node beneath stays
        /// visible.
        /// </summary>
        private static Color selectionBackgroundColor = Color.FromArgb(100, Color.LightSteelBlue);

        private static Color edgeWeightBackColor = Color.Yellow;

        private static Color selectionColor = Color.SeaGreen;

        private static Color highlightColor = Color.Blue;

        private static Color errorColor = Color.Red;

        private static Color guardTextColor = Color.DarkGreen;

        private static Color colouredNodeDefaultColor = Color.PaleGreen;

        #endregion

        #endregion

        #region Properties

        #region Visualization

        /// <summary>
        /// Gets or sets, if names will be shown.
        /// </summary>
        public static bool ShowNames
        {
            get
            {
                return showNames;
            }
            set
            {
                showNames = value;
            }
        }

        /// <summary>
        /// Gets or sets, if cap of arrow will be drawn.
        /// </summary>
        public static bool DrawEdgeSectionsArrowCap
        {
            get
            {
                return drawEdgeSectionsArrowCap;
            }
            set
            {
                drawEdgeSectionsArrowCap = value;
            }
        }

        /// <summary>
        /// Gets or sets edge arrow size.
        /// </summary>
        public static float EdgeArrowSize
        {
            get
            {
                return edgeArrowSize;
            }
            set
            {
                edgeArrowSize = value;
            }
        }

        /// <summary>
        /// Gets or sets, if transition commands will be shown.
        /// </summary>
        public static bool ShowTransitionCommands
        {
            get
            {
                return showTransitionCommands;
            }
            set
            {
                showTransitionCommands = value;
            }
        }

        /// <summary>
        /// Gets or sets fill color of coarse places.
        /// </summary>
        public static Color CoarsePlaceFillColor
        {
            get
            {
                return coarsePlaceFillColor;
            }
            set
            {
                coarsePlaceFillColor = value;
            }
        }

        /// <summary>
        /// Gets or sets, if more visible selection will be shown.
        /// </summary>
        public static bool MoreVisibleSelection { get; set; }

        /// <summary>
        /// Gets or sets selection background color, valid if MoreVisibleSelection is true.
        /// </summary>
        public static Color SelectionBackgroundColor
        {
            get
            {
                return selectionBackgroundColor;
            }
            set
            {
                selectionBackgroundColor = value;
            }
        }

        /// <summary>
        /// Gets or sets edge text background color.
        /// </summary>
        public static Color EdgeWeightBackColor
        {
            get
            {
                return edgeWeightBackColor;
            }
            set
            {
                edgeWeightBackColor = value;
            }
        }

        /// <summary>
        /// Gets or sets selection color.
        /// </summary>
        public static Color SelectionColor
        {
            get
            {
                return selectionColor;
            }
            set
            {
                selectionColor = value;
            }
        }

        /// <summary>
        /// Gets or sets highlight color.
        /// </summary>
        public static Color HighlightColor
        {
            get
            {
                return highlightColor;
            }
            set
            {
                highlightColor = value;
            }
        }

        /// <summary>
        /// Gets or sets error color.
        /// </summary>
        public static Color ErrorColor
        {
            get
            {
                return errorColor;
            }
            set
            {
                errorColor = value;
            }
        }

        /// <summary>
        /// Gets or sets guard text color.
        /// </summary>
        public static Color GuardTextColor
        {
            get
            {
                return guardTextColor;
            }
            set
            {
                guardTextColor = value;
            }
        }

        /// <summary>
        /// Gets or sets ColouredNodeDefaultColor.
        /// </summary>
        public static Color ColouredNodeDefaultColor
        {
            get
            {
                return colouredNodeDefaultColor;
            }
            set
            {
                colouredNodeDefaultColor = value;
            }
        }
        #endregion

        #endregion
    }
}
