using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using System.ComponentModel;

namespace PetriNetBase
{
    /// <summary>
    /// Abstraktní třída reprezentující prvek grafického modelu Petriho sítě.
    /// </summary>
    [Serializable]
    public abstract class Element : IPNMLWriteable
    {
        /// <summary>
        /// Pokud jsou vzneseny ladící informace, bude <code>debug</code> nastaveno na <code>true</code>.
        /// </summary>
        protected const bool debug = false;

        /// <summary>
        /// Textový identifikátor prvku.
        /// </summary>
        protected string id;
        /// <summary>
        /// Skupina vizuálních vlastností prvku
        /// </summary>
        protected VisualPack ownVP = new VisualPack(true);


        /// <summary>
        /// Sdružuje příkazy kreslící prvek na obrazovku nebo tisk.
        /// </summary>
        /// <param name="g">Zprostředkovatel pro kreslení do Windows Forms (<code>Panel.CreateGraphics()</code>) nebo přímo na tiskárnu (<code>Document.Print(Graphics g)</code>)</param>
        public abstract void Draw(GraphicsAdapter g, AppMode appMode, List<TransitionNode> EnabledTransitions);
        
        /// <summary>
        /// Testuje, zda se daný bod nachází v prvku. Pro účely označování prvků.
        /// </summary>
        /// <returns>true jestliže bod leží v prvku (včetně jeho hranic), false jinak</returns>
        public abstract bool InSelectionArea(Point coord);

        /// <summary>
        /// Testuje, zda se daný bod nachází v prvku - využitelné pro interakci s editovacím plátnem
        /// </summary>
        /// <param name="coord">pozice myši</param>
        /// <returns>true jestliže bod leží v prvku (včetně jeho hranic), false jinak</returns>
        public abstract bool InDrawingArea(Point coord);

        /// <summary>
        /// Tam, kde je to smysluplné, vrací jeden řádek textu s popisem počtu tokenů
        /// (pro místa a transitionNodes pro stav), informací o stavu či jinými informacemi.
        /// </summary>
        /// <returns>Informace o tomto prvku Petriho sítě.</returns>
        public abstract string GetDescription();

        /// <summary>
        /// Testuje, zda (celý) prvek je v obálce daného obdélníku.
        /// </summary>
        /// <param name="rect">Obdélník, v němž se má hledat.</param>
        /// <returns>true, jestliže je prvek celý v obdélníku, false jinak</returns>
        public abstract bool InRectangle(Rectangle rect);

        /// <summary>
        /// Posouvá reprezentaci prvku na plátne
        /// </summary>
        /// <param name="diff">Posun.</param>
        public abstract void Move(Point diff);

        /// <summary>
        /// Factory method. Creates a copy of itself with unique ID - remains unattached to the rest of the net.
        /// </summary>
        /// <param name="containingNet">A Petri net the new element will be (potentially) inserted to.</param>
        /// <returns>A copy with unique ID (and thus also its Name).</returns>
        public abstract Element Clone(PetriNet containingNet);

        /// <summary>
        /// Vzorec konstruktoru s přiřazením Petriho sítě v jejímž kontextu bude
        /// tento prvek použit.
        /// </summary>
        /// <param name="containingNet">Petriho síť, v níž má být tento prvek použit.</param>
        public Element(PetriNet containingNet)
        {
            // Must be assigned before GetNewID, which throws InvalidOperationException while the
            // net is null.
            this.containingNet = containingNet;
            GetNewID();
        }

        /// <summary>
        /// Vzorec konstruktoru načítajícího obraz prvku z XmlNode.
        /// </summary>
        /// <param name="containingNet">Petriho síť, v níž má být tento prvek použit.</param>
        /// <param name="xmlnode">Uzel nesoucí informace o atributech prvku.</param>
        public Element(PetriNet containingNet,XmlNode xmlnode)
        {
            this.containingNet = containingNet;
            // The id is taken from the XML as is, and no new one is generated; a node without an
            // "id" attribute throws NullReferenceException here.
            this.id = xmlnode.Attributes["id"].InnerText;

            //grafika – barvy Element(dalsích ?) - nacitani
            XmlNode XNgrafika;
            // A colour string that ColorTranslator.FromHtml cannot parse falls back to white; a
            // missing graphics, fill or color node keeps the default from ownVP.
            try
            {
                XNgrafika = xmlnode["graphics"];
                if (XNgrafika != null)
                {
                    XmlNode XNgrafika_fill = XNgrafika["fill"];
                    if (XNgrafika_fill != null)
                    {
                        XmlAttribute XAgrafika_fill_color = XNgrafika_fill.Attributes["color"];
                        if (XAgrafika_fill_color != null)
                        {
                            this.FillColor = ColorTranslator.FromHtml(XAgrafika_fill_color.InnerText);
                        }
                    }
                }
            }
            catch
            {
                this.FillColor = Color.White;
            }

            // Kept separate from the fill block, so a bad fill colour does not stop the border
            // colour loading; a bad border colour falls back to black.
            try
            {
                XNgrafika = xmlnode["graphics"];
                if (XNgrafika != null)
                {
                    XmlNode XNgrafika_line = XNgrafika["line"];
                    if (XNgrafika_line != null)
                    {
                        XmlAttribute XAgrafika_line_color = XNgrafika_line.Attributes["color"];
                        if (XAgrafika_line_color != null)
                        {
                            this.BorderColor = ColorTranslator.FromHtml(XAgrafika_line_color.InnerText);
                        }
                    }
                }
            }
            catch (Exception)
            {
                this.BorderColor = Color.Black;
            }            
        }

        /// <summary>
        /// Vytvoří nový jedinečný identifikátor a přiřadí ho prvku.
        /// </summary>
        public void GetNewID()
        {
            // Ids come from the net so they stay unique within it; an element without a net cannot
            // get one.
            if (containingNet != null)
                this.id = this.containingNet.GetNextId();
            else
                throw new InvalidOperationException("Unknown containing net.");
        }


        #region interface
        /// <summary>
        /// Vlastnost - je prvek označen jako vybraný
        /// </summary>
        [Browsable(false)]
        public bool Selected
        {
            // Selection and highlight are kept in ownVP beside the colours, so they are part of
            // the element's own visual state.
            get { return ownVP.Selected; }
            set { ownVP.Selected = value; }
        }

        /// <summary>
        /// Vlastnost - je prvek označen jako zvýraznený
        /// </summary>
        [Browsable(false)]
        public bool Highlighted
        {
            get { return ownVP.Highlighted; }
            set { ownVP.Highlighted = value; }
        }

        
        /// <summary>
        /// Vlastnost, udávající jedinečný identifikátor prvku.
        /// </summary>
        [Category("Identity")]
        [Description("Id of the element.")]
        [MergableProperty(false)]
        [ReadOnly(true)]
        public string Id
        {
            get{ return id; }
            set { id = value; }
        }

        /// <summary>
        /// Vlastnost, udávající barvu výplně prvku.
        /// </summary>
        [Category("Design")]
        [Description("Fill color.")]
        [MergableProperty(true)]
        public Color FillColor
        {
            get { return ownVP.FillColor; }
            set { ownVP.FillColor = value; }
        }

        /// <summary>
        /// Vlastnost, udávající barvu okraje prvku.
        /// </summary>
        [Category("Design")]
        [Description("Border color.")]
        [MergableProperty(true)]
        public Color BorderColor
        {
            get { return ownVP.BorderColor; }
            set { ownVP.BorderColor = value; }
        }

        /// <summary>
        /// Null is allowed here, and Kill checks for it, but GetNewID throws while it is null.
        /// </summary>
        PetriNet containingNet;
        /// <summary>
        /// A Petri net the element is referenced by.
        /// </summary>
        [Browsable(false)]
        public PetriNet ContainingNet
        {
            get {  return containingNet; }
            set { containingNet = value; }
        }

        /// <summary>
        /// Null means no rendered look is set; ClearCustomVisualPack returns to this state.
        /// </summary>
        protected VisualPack customVP = null;
        /// <summary>
        /// Vzhled tohoto prvku (VP pro zobrazení / tisk) používaný kreslícími funkcemi.
        /// </summary>
        [Browsable(false)]
        public VisualPack CustomVisualPack
        {
            get { return customVP; }
            set { customVP = value; }
        }

        /// <summary>
        /// Vypne 'vyrendrovaný' vzhled, obnovuje vzhled z VP tohoto prvku
        /// </summary>
        public void ClearCustomVisualPack()
        {
            customVP = null;
        }

        /// <summary>
        /// Virtual method - to be overriden (destructor)
        /// </summary>
        public virtual void Kill()
        {
            // Only the net's list is updated; a net of null makes this a no-op.
            if (this.containingNet != null)
                this.ContainingNet.Elements.Remove(this);
        }


        public virtual void WritePNML(XmlWriter writer)
        {
            writer.WriteComment("Element : " + this.id.ToString());  
        }

        /// <summary>
        /// Nastaví this prvku všechny vlastnosti e
        /// </summary>
        /// <param name="e">Zdroj, odkud budou převzaty společné (!) vlastnosti</param>
        public void CopyAttributesFromOtherElement(Element e)
        {
            this.BorderColor = e.BorderColor;            
            this.FillColor = e.FillColor;
        }


        /// <summary>
        /// The hash is based on id alone, so id must be non-null and should not change while the
        /// element sits in a hash-based collection.
        /// </summary>
        public override int GetHashCode()
        {
            return this.id.GetHashCode();
        }

        public virtual void Reset()
        {
        }

        /// <summary>
        /// Text bubliny s nápovědou k prvku.
        /// </summary>
        [Browsable(false)]
        public virtual string ToolTipText
        {
            get { return null; }
        }

        #endregion

    }

}
