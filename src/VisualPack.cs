/*
 * Holds a node's colors and selection state for drawing. When constructed with defaultVP true, the
 * highlight, selection and selection-background colors and the more-visible-selection flag are
 * read from the global VisualizeSettings, and values set on the pack are stored but not returned.
 * Fill and border colors are always the pack's own.
 */
using System;
using System.Drawing;
namespace PetriNetBase
{
	[Serializable()]
	public class VisualPack
	{
		/// <summary>
		/// Selection and highlight state are not serialized, so a pack restored by binary
		/// deserialization starts unselected and unhighlighted.
		/// </summary>
		[NonSerialized()]
		private bool selected;
		[NonSerialized()]
		private bool highlighted;
		
		/// <summary>
		/// Fill and border start as white and black whatever defaultVP is.
		/// </summary>
		private Color fillcolor=System.Drawing.Color.White;
		private Color bordercolor=System.Drawing.Color.Black;
		private Color highlightcolor;
		private Color selectioncolor;
		private Color selectionbgcolor;
		//Gibt an, ob das Objekt erweiterte auswahlgrafische Elemente haben soll.
		private bool morevisibleselection=true;
		/// <summary>
		/// The constructor overwrites this initializer with its argument.
		/// </summary>
		private bool defaultVP=true;
			
		public VisualPack(bool defaultVP) {
			this.defaultVP=defaultVP;
		}

		public bool Selected
		{
			get { return selected; }
			set { selected = value; }
		}

        public bool Highlighted
        {
            get { return highlighted; }
            set { highlighted = value; }
        }

		public Color FillColor
		{
			get { return fillcolor; }
			set { fillcolor = value; }
		}

		public Color BorderColor
		{
			get  {return bordercolor; }
			set { bordercolor = value; }
		}

		public Color HighlightColor
        {
            get { 
                // For a default pack a set HighlightColor is kept in the field but this getter
                // keeps returning the global color; the same holds for the three properties below.
                if(defaultVP){
                    return VisualizeSettings.HighlightColor;
                }
                else{
                    return highlightcolor;
                }
            }
            set { highlightcolor = value; }
        }
		
        public Color SelectionColor
        {
            get {
                if(defaultVP){
                    return VisualizeSettings.SelectionColor;
                }
                else{
                    return selectioncolor;
                }
            }
            set { selectioncolor = value; }
        }
		
		public Color SelectionBackgroundColor
		{
			get {
                if(defaultVP){
                    return VisualizeSettings.SelectionBackgroundColor;
                }
                else{
                    return selectionbgcolor;
                }
            }
			set { selectionbgcolor = value; }
		}

		public bool MoreVisibleSelection
		{
			get {
				if(defaultVP){
					return(VisualizeSettings.MoreVisibleSelection);
				}
				else{
					return(morevisibleselection);
				}
			}
			set{morevisibleselection = value; }
		}

	}
}
