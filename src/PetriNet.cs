/*
 * Holds one level of a hierarchical Petri net: its elements and its child subnets, with the root
 * of the tree owning the state that all levels share. The settings collections, coloured-net
 * declarations, logic time and id counter are read and written through GetRootNet or Parent, so a
 * subnet acts as a view onto its root for them. The editing methods create elements whose names
 * and ids are unique across the whole tree. The simulation methods gather the highest-priority
 * enabled transitions across subnets and advance the root's logic time. WritePNML walks the tree,
 * writing the root's settings and declarations first and each subnet as a nested page, and Clone
 * copies the whole object graph through binary serialization.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Xml;
using PetriNetBase.PNException;
using System.ComponentModel;
using System.Drawing.Design;
using PetriNetBase.CPN;
using PetriNetBase.CPN.Binding;
using PetriNetBase.Reward;
using PetriNetBase.Sensitivity;
using System.Collections.ObjectModel;
using PetriNetBase.Mtff;
using System.Linq;
namespace PetriNetBase
{
    /// <summary>
    /// Serializable because Clone round-trips the object graph through BinaryFormatter, so every
    /// object reachable from these fields must also be serializable for Clone to work.
    /// </summary>
    [Serializable]
    [DefaultProperty("Name")]
    public class PetriNet : ICloneable
    {
        private const bool debug = false;
        /// <summary>
        /// Net id, written as the page id of a subnet in WritePNML and checked for collisions by
        /// AddSubnet and GetNextNetId.
        /// </summary>
        private string id;
        private Guid guid;
        private string name;
        /// <summary>
        /// Elements placed directly on this level; subnets keep their own lists, so the recursive
        /// getters and the name and id searches walk Subnets to cover the whole tree.
        /// </summary>
        private List<Element> elements;
        private List<PetriNet> subnets;
        /// <summary>
        /// Only the root's value is used: the ColouredNetData property forwards to the parent on
        /// subnets and creates this lazily on the root.
        /// </summary>
        private ColouredNetData colouredNetData;
        /// <summary>
        /// The properties of the same names read and write only the root's copies; a subnet's own
        /// fields are filled by its constructor and, for state rewards and sensitivity parameters,
        /// cleared when it gets a parent.
        /// </summary>
        private StateRewardConfigurationCollection stateRewardConfigurationCollection;
        private EventRewardConfigurationCollection eventRewardConfigurationCollection;
        private ComplexRewardConfigurationCollection complexRewardConfigurationCollection;
        private SensitivityNetParameterCollection sensitivityNetParameterCollection;
        private SensitivityConfigurationCollection sensitivityConfigurationCollection;
        private SensitivityConfiguration currentSensitivityConfiguration;
        private MtffFaultConfigurationCollection mtffFailureConfigurationCollection;
        /// <summary>
        /// Stored per net; unlike the settings collections it is not forwarded to the root.
        /// </summary>
        private string globalCode;

        /// <summary>
        /// Each settings property below reads and writes the root's field rather than this net's,
        /// so every level of the hierarchy shares one collection; the setter also sets a non-null
        /// collection's Net (or PetriNet) back-reference to the root.
        /// </summary>
        [Browsable(false)]
        public ComplexRewardConfigurationCollection ComplexRewardConfigurationCollection 
        {
            
            get 
            { 
                return GetRootNet().complexRewardConfigurationCollection;
            }
            set
            {
                GetRootNet().complexRewardConfigurationCollection = value;
                // A null value clears the root's collection and touches no back-reference.
                if (value != null)
                {
                    value.Net = GetRootNet();
                }
            }
        }

        [Browsable(false)]
        public StateRewardConfigurationCollection StateRewardConfigurationCollection
        {
            get
            {
                return GetRootNet().stateRewardConfigurationCollection;
            }
            set
            {
                GetRootNet().stateRewardConfigurationCollection = value;
                if (value != null)
                {
                    value.Net = GetRootNet();
                }
            }
        }

        [Browsable(false)]
        public EventRewardConfigurationCollection EventRewardConfigurationCollection
        {
            get
            {
                return GetRootNet().eventRewardConfigurationCollection;
            }
            set
            {
                GetRootNet().eventRewardConfigurationCollection = value;
                if (value != null)
                {
                    value.Net = GetRootNet();
                }
            }
        }

        [Browsable(false)]
        public SensitivityNetParameterCollection SensitivityNetParameterCollection
        {
            get
            {
                return GetRootNet().sensitivityNetParameterCollection;
            }
            set
            {
                GetRootNet().sensitivityNetParameterCollection = value;
                if (value != null)
                {
                    // The sensitivity collections use a PetriNet back-reference where the reward
                    // collections use Net.
                    value.PetriNet = GetRootNet();
                }
            }
        }

        [Browsable(false)]
        public SensitivityConfigurationCollection SensitivityConfigurationCollection
        {
            get
            {
                return GetRootNet().sensitivityConfigurationCollection;
            }
            set
            {
                GetRootNet().sensitivityConfigurationCollection = value;
                if (value != null)
                {
                    value.PetriNet = GetRootNet();
                }
            }
        }

        [Browsable(false)]
        public SensitivityConfiguration CurrentSensitivityConfiguration
        {
            get
            {
                return GetRootNet().currentSensitivityConfiguration;
            }
            // Only the root's field is replaced; no back-reference is set on the configuration.
            set
            {
                GetRootNet().currentSensitivityConfiguration = value;
            }
        }

        [Browsable(false)]
        public MtffFaultConfigurationCollection MtffFailureConfigurationCollection
        {
            get
            {
                return GetRootNet().mtffFailureConfigurationCollection;
            }
            set
            {
                GetRootNet().mtffFailureConfigurationCollection = value;
                if (value != null)
                {
                    value.Net = GetRootNet();
                }
            }
        }
        /// <summary>
        /// Counter for generated element ids. Only the root's counter advances, since GetNextId on
        /// a subnet forwards to its parent; starting at 1, the first id handed out is id1.
        /// </summary>
        private int nextId = 1;


        #region C_D_T_O_R
        /// <summary>
        /// Constructor
        /// </summary>
        public PetriNet()
        {
            // Name and id are assigned to the fields directly, bypassing the Name setter's check.
            id = "";
            name = "";
            elements = new List<Element>();
            subnets = new List<PetriNet>();
            parent = null;
            // Parent is still null here, so each settings setter stores into this net's own field
            // and points the collection at this net; the Parent setter later clears two of them if
            // the net becomes a subnet.
            StateRewardConfigurationCollection = new StateRewardConfigurationCollection();
            EventRewardConfigurationCollection = new EventRewardConfigurationCollection();
            ComplexRewardConfigurationCollection = new ComplexRewardConfigurationCollection();
            SensitivityNetParameterCollection = new SensitivityNetParameterCollection();
            SensitivityConfigurationCollection = new SensitivityConfigurationCollection();
            MtffFailureConfigurationCollection = new MtffFaultConfigurationCollection();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public PetriNet(string _Id, string _Name)
        {
            // The name field is set directly, so a name that Node.CheckNodeName would reject is
            // kept as given.
            id = _Id;
            name = _Name;
            elements = new List<Element>();
            subnets = new List<PetriNet>();
            parent = null;
            StateRewardConfigurationCollection = new StateRewardConfigurationCollection();
            EventRewardConfigurationCollection = new EventRewardConfigurationCollection();
            ComplexRewardConfigurationCollection = new ComplexRewardConfigurationCollection();
            SensitivityNetParameterCollection = new SensitivityNetParameterCollection();
            SensitivityConfigurationCollection = new SensitivityConfigurationCollection();
            MtffFailureConfigurationCollection = new MtffFaultConfigurationCollection();
        }
        #endregion

        #region IDs

        public string GetNextId()
        {
                // Ids come from the root's counter so they stay unique across the tree; each call
                // climbs one parent.
                if (this.parent != null)
                {
                    return this.parent.GetNextId();
                }

                // Post-increment returns the current value and then advances it, e.g. a counter of
                // 7 yields "id7" and leaves 8.
                return "id" + this.nextId++;
        }

        /// <summary>
        /// Only raises the counter; a value at or below the current one is ignored, so the counter
        /// never moves backwards.
        /// </summary>
        public void SetNextId(int id)
        {
            if (id > this.nextId)
                this.nextId = id;
        }

        /// <summary>
        /// Scans this level's element ids for the largest numeric suffix and raises the counter
        /// above it. It then refreshes each subnet and raises this counter with their results, and
        /// returns this net's counter after all of that.
        /// </summary>
        public int RefreshNextId()
        {
                int maxId = -1;
                string maxIdString = "";
                foreach (Element elem in this.Elements)
                {
                    // Skips ids shorter than the best one so far; without leading zeros a shorter
                    // digit string is a smaller number, e.g. after id12 the id id9 is not parsed
                    // at all.
                    if (maxIdString.Length <= elem.Id.Length)
                    {
                        int tmpId = -1;
                        try
                        {
                            // Every "id" substring is removed before parsing, so id15 parses as
                            // 15, while a suffix that is not a number is marked -2, below the
                            // starting -1, and can never become the maximum.
                            if (!int.TryParse(elem.Id.Replace("id", ""), out tmpId))
                            {
                                tmpId = -2;
                            }
                        }
                        catch { }
                        // Equal lengths can still lose here: after id12, id10 has the same length
                        // but 10 is not greater than 12.
                        if(tmpId > maxId)
                        {
                            maxId = tmpId;
                            maxIdString = elem.Id;
                        }
                    }
                }

                // For example, with the largest id "id12" and the counter at 5, the counter
                // becomes 13; with "id4" and the counter at 4 it becomes 5.
                if (maxId >= nextId)
                    this.nextId = maxId + 1;

                // Each call refreshes the subnet's own counter, and its return value raises this
                // one, so the root ends above every numeric id in the tree.
                foreach (PetriNet pnet in this.Subnets)
                {
                    this.SetNextId(pnet.RefreshNextId());
                }

            return this.nextId;
        }
        #endregion

        #region Properties
        [Browsable(false)]
        public Guid GuID
        {
            get { return guid; }
        }
        /// <summary>
        /// Id property. Unique ID of the Petri net
        /// </summary>
        [CategoryAttribute("Identity"),
        DescriptionAttribute("Id of the Petri net."),
        MergableProperty(false),
        Browsable(true),
        ReadOnly(true)]
        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        /// <summary>
        /// Name property. Name of the Petri net
        /// </summary>
        [CategoryAttribute("Identity"),
        DescriptionAttribute("Name of the Petri net."),
        MergableProperty(false)]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                // A name rejected by Node.CheckNodeName is dropped silently: nothing is thrown and
                // the previous name stays.
                if (Node.CheckNodeName(value))
                    name = value;
            }
        }

        /// <summary>
        /// GlobalCode property. Contains global code.
        /// </summary>
        [CategoryAttribute("Operation"),
        DescriptionAttribute("Global code."),
        MergableProperty(false),
        Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(UITypeEditor)),
        Browsable(false)]
        public string GlobalCode
        {
            get
            {
                return globalCode;
            }
            set
            {
                globalCode = value;
            }
        }

        /// <summary>
        /// Elements property. Elements have to be handled through this property.
        /// Array contains all Elements.
        /// </summary>
        [Browsable(false)]
        public List<Element> Elements
        {
            // Returns the live list; adding through it skips the naming and id handling of
            // AddPlace, SafeAdd and the other add methods.
            get
            {
                return elements;
            }
            set { elements = value; }
        }

        /// <summary>
        /// Available colored token types
        /// </summary>
        [CategoryAttribute("Coloured net"),
        DescriptionAttribute("Available coloured token types"),
        DisplayName("Token types"),
        MergableProperty(false),
        Editor(typeof(ColouredTokenTypesCollectionEditor), typeof(UITypeEditor)),
        Browsable(true)]
        public ReadOnlyCollection<ColouredSingleTokenType> ColouredTokenTypes
        {
            get
            {
                // Token types and variables are declared once, at the root; subnets read the
                // root's lists.
                if (this.Parent != null)
                    return this.GetRootNet().ColouredNetData.SingleTokenTypes;
                return this.ColouredNetData.SingleTokenTypes;
            }
        }

        /// <summary>
        /// Declared variables
        /// </summary>
        [CategoryAttribute("Coloured net"),
        DescriptionAttribute("Declared variables"),
        MergableProperty(false),
        Editor(typeof(VariableCollectionEditor), typeof(UITypeEditor)),
        Browsable(true)]
        public List<Variable> Variables
        {
            get
            {
                if (this.Parent != null)
                    return this.GetRootNet().ColouredNetData.Variables;
                return this.ColouredNetData.Variables;
            }
        }

        /// <summary>
        /// The special attributes of a coloured Petri net
        /// </summary>
        [Browsable(false)]
        public ColouredNetData ColouredNetData
        {
            get 
            {
                // Forwards one level at a time up to the root, which creates its data on first
                // read, so this getter never returns null.
                if (this.Parent != null)
                    return this.Parent.ColouredNetData;
                if (colouredNetData == null)
                {
                    this.colouredNetData = new ColouredNetData(this);
                }
                return this.colouredNetData;
            }
            set
            {
                // Setting on a subnet replaces the root's data, so every level sees the new value.
                if (this.Parent != null) {
                    this.Parent.ColouredNetData = value;
                    return;
                }
                this.colouredNetData = value;
            }
        }

        /// <summary>
        /// Subnets property.
        /// SubNet property contains the Petri nets named subnets.
        /// </summary>
        [CategoryAttribute("Hierarchy"),
        DescriptionAttribute("Subnets of the Petri net."),
        MergableProperty(false),
        Editor(typeof(SubnetCollectionEditor), typeof(UITypeEditor)),
        Browsable(false)]
        public List<PetriNet> Subnets
        {
            get
            {
                return subnets;
            }
            set { subnets = value; }
        }
        /// <summary>
        /// Parent net; null marks the root, which owns the shared settings, declarations, logic
        /// time and id counter.
        /// </summary>
        private PetriNet parent;
        /// <summary>
        /// Reference for the parent network. Null if this is the root net.
        /// </summary>
        [Browsable(false)]
        public PetriNet Parent
        {
            get
            {
                return parent;
            }
            set
            {
                // Runs only when the parent actually changes. The settings setters below resolve
                // GetRootNet through the previous parent, because parent is assigned only at the
                // end; for a fresh net becoming a subnet that is the net itself, so its own
                // state-reward and sensitivity-parameter fields are cleared.
                if (parent != value)
                {
                    // if there is parent, then this net is a subnet
                    StateRewardConfigurationCollection stateRewards;
                    if (value != null)
                    {
                        stateRewards = null;
                    }
                    else
                    {
                        // A net becoming a root gets a fresh collection aimed at this net; the
                        // property setter then sets Net again to whatever GetRootNet returns at
                        // that moment.
                        stateRewards = new StateRewardConfigurationCollection();
                        stateRewards.Net = this;
                    }
                    this.StateRewardConfigurationCollection = stateRewards;

                    // Only these two settings collections are swapped; the event-reward,
                    // complex-reward, sensitivity-configuration and failure collections keep their
                    // values.
                    SensitivityNetParameterCollection sensitivityParameters;
                    if (value != null)
                    {
                        sensitivityParameters = null;
                    }
                    else
                    {
                        sensitivityParameters = new SensitivityNetParameterCollection();
                        sensitivityParameters.PetriNet = this;
                    }
                    this.SensitivityNetParameterCollection = sensitivityParameters;
                }
                parent = value;
            }
        }

        /// <summary>
        /// Meaningful only on the root; the LogicTime property reads and writes it through the
        /// parent chain.
        /// </summary>
        private double logicTime;

        /// <summary>
        /// The current global logic time
        /// </summary>
        [ReadOnly(true)]
        [Browsable(false)]
        public double LogicTime
        {
            get
            {
                if (this.parent == null)
                {
                    return this.logicTime;
                }
                else
                {
                    return this.Parent.LogicTime;
                }
            }
            set
            {
                // Logic time only moves forward: a value at or below the current root time is
                // ignored, e.g. at time 5 setting 3 leaves 5. Only ResetLogicTime sets it back to
                // 0.
                if (value > this.LogicTime)
                {
                    if (this.parent == null)
                    {
                        this.logicTime = value;
                    }
                    else
                    {
                        this.Parent.LogicTime = value;
                    }
                }
            }
        }

        public string FileName
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Resets the logic time to 0
        /// </summary>
        public void ResetLogicTime()
        {
            // Climbs to the root, whose field holds the time for the whole tree.
            if (this.parent == null)
            {
                this.logicTime = 0;
            }
            else
            {
                this.parent.ResetLogicTime();
            }
        }

        /// <summary>
        /// Fires a transition in this petri net. Transition have to be in this net.
        /// 
        /// </summary>
        /// <param name="transition">Transition to fire, if it is enabled</param>
        public bool FireTransition(TransitionNode transition, bool fromReference)
        {
            // Only transitions stored directly on this level can fire here; one from a subnet
            // returns false and has to be fired through that subnet.
            if (!elements.Contains(transition))
            {
                return false;
            }
            
            if (transition is Transition)
            {
                Transition timetrans = (transition as Transition);
                // A timed transition whose deadline Tau lies after the current logic time is
                // refused, e.g. Tau 4.0 at time 3.5; this method never advances the time itself.
                if (timetrans.IsTimed && (timetrans.Tau > this.LogicTime))
                {
                    return false;
                }
            }

            // Enabling is not rechecked here; only membership and timing are.
            transition.Fire();

            return true;
        }

        /// <summary>
        /// Sums the weights of this level's edges running from the place to the transition with the
        /// given inhibitor flag, e.g. two normal edges of weights 2 and 3 give 5; returns 0 when no
        /// edge matches.
        /// </summary>
        private int EdgeWeightsSum(Place place, Transition transition, bool inhibitor)
        {
            int retSum = 0;
            foreach (Element elem in elements)
            {
                if (elem is Edge)
                {
                    Edge edge = (elem as Edge);
                    if ((edge.Source == place) && (edge.Target == transition) && (edge.Inhibitor == inhibitor))
                    {
                        retSum += edge.Weight;
                    }
                }
            }
            

            return retSum;
        }

        /// <summary>
        /// Determines whether the Petri File is a deadlock or not
        /// </summary>
        /// <param name="IsDeadlock">determines that the given state is a deadlock or not</param>
        /// <param name="IsWaiting">determines that the given state is a waiting state or not.
        /// Waiting means that there are no active transitions but there is at least one that waits.</param>
        /// <returns>List with enabled transitions. If Priority of the first element - entry level - is negative, then the net is timed.</returns>
        public List<TransitionNode> GetEnabledTransitions(bool autoTimeStep, out bool IsDeadlock, out bool IsWaiting)
        {
            // Priority filtering happens in the helper; this method adds the timing step on top of
            // it.
            List<TransitionNode> result = GetEnabledOrWaitingTransitions();
            // Deadlock is decided before any timing filter: it means nothing is enabled at all.
            IsDeadlock = (result.Count == 0);

            // The first entry's priority is taken as representative of the whole list; a negative
            // value switches on the timing logic.
            if ((result.Count > 0) && (result[0].Priority < 0)) //timed
            {
                // Transitions that became enabled without a deadline get one drawn now; an
                // existing Tau is kept, so a waiting transition keeps its deadline across calls.
                foreach (Transition trans in result)
                {
                    if ((trans != null) && (!trans.IsTauSet))
                    {
                        trans.SetNewTau();
                    }
                }

                // With autoTimeStep the clock jumps to the earliest deadline, e.g. at time 2 with
                // Tau values 5 and 7 the time becomes just past 5 and only the first transition
                // passes the filter below. The jump is taken only when that deadline is ahead of
                // the current time.
                if (autoTimeStep)
                {
                    double minTau = double.MaxValue;
                    foreach (Transition trans in result)
                    {
                        if ((trans != null) && (trans.Tau < minTau))
                        {
                            minTau = trans.Tau;
                        }
                    }

                    if (minTau > LogicTime)
                    {
                        LogicTime = minTau + double.Epsilon;
                    }
                }

                // Keeps the transitions whose deadline has been reached; with autoTimeStep false
                // and every deadline still ahead, the list ends up empty.
                List<TransitionNode> newResult = new List<TransitionNode>();

                foreach (Transition trans in result)
                {
                    if (trans.Tau <= LogicTime)
                    {
                        newResult.Add(trans);
                    }
                }
                result = newResult;
            }
            // Waiting means something was enabled but every candidate is still short of its
            // deadline.
            IsWaiting = (!IsDeadlock && (result.Count == 0));
            return result;
        }

        /// <summary>
        /// Returns enabled and waiting transitions.
        /// Warning: waiting transitions has to be evaluated.
        /// </summary>
        public List<TransitionNode> GetEnabledOrWaitingTransitions()
        {
            // Collects the enabled transitions of the highest priority across this level and all
            // subnets, without looking at time.
            List<TransitionNode> result = new List<TransitionNode>();
            // Starting at int.MinValue makes the first enabled transition always set the level.
            int maxPriority = int.MinValue;

            foreach (Element elem in elements)
            {
                if (elem is Transition)
                {
                    Transition transition = (elem as Transition);
                    if (transition.ConnectedEdgesEnabled)
                    {
                        // A higher priority discards everything collected so far, e.g. enabled
                        // priorities 1, 3, 3 leave the two transitions of priority 3.
                        if (transition.Priority > maxPriority)
                        {
                            maxPriority = transition.Priority;
                            result.Clear();
                            result.Add(transition);
                        }
                        else if (transition.Priority == maxPriority)
                        {
                            result.Add(transition);
                        }

                    }
                    else
                    {
                        // A transition that has lost its enabling forgets its deadline, so a new
                        // one is drawn when it becomes enabled again.
                        transition.DeleteTau();
                    }
                }
                else if ((elem is ColouredTransition) && ((elem as ColouredTransition).ConnectedEdgesEnabled))
                {
                    // Coloured transitions are appended without a priority comparison, but a later
                    // higher-priority transition or subnet result clears them along with
                    // everything else.
                    result.Add((elem as ColouredTransition));
                }
            }

            //coarse
            foreach (PetriNet pnet in Subnets)
            {
                // Each subnet returns its own highest-priority set, and that set's first priority
                // stands for the whole set when it is merged here.
                List<TransitionNode> subnetResult = pnet.GetEnabledOrWaitingTransitions();
                if ((subnetResult != null) && (subnetResult.Count > 0))
                {
                    if (subnetResult[0].Priority > maxPriority)
                    {
                        maxPriority = subnetResult[0].Priority;
                        result.Clear();
                        result.AddRange(subnetResult);
                    }
                    else if (subnetResult[0].Priority == maxPriority)
                    {
                        result.AddRange(subnetResult);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Defaults to advancing the logic time to the earliest deadline.
        /// </summary>
        public List<TransitionNode> GetEnabledTransitions() {
            return GetEnabledTransitions(true);
        }

        public List<TransitionNode> GetEnabledTransitions(bool autoTimeStep)
        {
            bool IsDeadlock, IsWaiting;
            return GetEnabledTransitions(autoTimeStep, out IsDeadlock, out IsWaiting);
        }

        /// <summary>
        /// Draws all Elements of the Petri net with the given graphics.
        /// </summary>
        /// <param name="g">Graphics to draw with.</param>
        public void Draw(GraphicsAdapter g, AppMode appMode)
        {
            List<TransitionNode> enabledTransitions = new List<TransitionNode>();
            // In token game mode the enabled transitions are computed over the whole tree from the
            // root without the time step, so drawing does not move logic time; a PetriNetException
            // leaves the list empty.
            if (appMode == AppMode.TokenGameSimulationMode)
            {
                try
                {
                    enabledTransitions = GetRootNet().GetEnabledTransitions(false);
                }
                catch (PetriNetException)
                { }
            } 

            // Edges are drawn in a first pass and nodes in a second, so nodes are painted over the
            // lines that meet them.
            foreach (Element element in elements)
            {
                if (element is Edge)
                    element.Draw(g, appMode, enabledTransitions);
            }
            foreach (Element element in elements)
            {
                if (element is Node)
                    element.Draw(g, appMode, enabledTransitions);
                


            }
        }

        public Place AddPlace(Point Coordinates)
        {
            // The new place is named Place followed by the smallest number not yet used among the
            // node names of the whole tree.
            Place new_place = new Place(this);
            new_place.Coordinate = Coordinates;
            new_place.Name = GetNextName("Place");

            elements.Add(new_place);

            return new_place;
        }

        public ColouredPlace AddColouredPlace(Point Coordinates)
        {
            ColouredPlace new_place = new ColouredPlace(this);
            new_place.Coordinate = Coordinates;
            new_place.Name = GetNextName("CPlace");

            elements.Add(new_place);

            return new_place;
        }

        /// <summary>
        /// Adds the place as given, without naming or id checks.
        /// </summary>
        public void AddColouredPlace(ColouredPlace place)
        {
            elements.Add(place);
        }


        public void AddPlace(Place place)
        {
            elements.Add(place);
        }

        /// <summary>
        /// Convenience overload that discards the created reference place and visual edge.
        /// </summary>
        public bool CreateReferencePlaceInSubnet(Place parentPlace, CoarseTransition coarseTransition, VisualEdge.VisualEdgeDirection direction, List<Point> edgePoints)
        {
            ReferencePlace subnetplace;
            VisualEdge new_edge;
            return this.CreateReferencePlaceInSubnet(parentPlace, coarseTransition, direction, edgePoints, out subnetplace, out new_edge);
        }

        public bool CreateReferencePlaceInSubnet(Place parentPlace, CoarseTransition coarseTransition, VisualEdge.VisualEdgeDirection direction, List<Point> edgePoints, out ReferencePlace subnetplace, out VisualEdge new_edge)
        {
            // Both arguments must sit directly on this level; otherwise PNInvalidArgumentException
            // with code 54 is thrown.
            if (!this.Elements.Contains(parentPlace) || !this.Elements.Contains(coarseTransition))
            {
                throw new PNInvalidArgumentException(54, "The net doesn't contain the given place or coarse transition.");
            }

            // Keeps the place as passed, possibly itself a reference, for the visual edge's place
            // end, while parentPlace is rewritten below to the top of the reference chain.
            Place parentplace = parentPlace;

            // search for the highmost reference
            while (parentPlace is ReferencePlace) 
            {
                parentPlace = (Place)(parentPlace as ReferencePlace).ReferenceParent;
            }

            // Because of the climb above, the new reference always points at a non-reference
            // place. It lives in the net attached to the coarse transition, copies that place's
            // attributes and coordinate, and gets the coarse fill colour and a hidden name.
            subnetplace = new ReferencePlace(coarseTransition.AttachedNet, parentPlace);
            subnetplace.CopyAttributesFromOtherPlace(parentPlace);
            subnetplace.Coordinate = parentPlace.Coordinate;
            subnetplace.FillColor = VisualizeSettings.CoarsePlaceFillColor;
            subnetplace.NameVisible = false;
            

            coarseTransition.AttachedNet.AddPlace(subnetplace);

            // Registers the new reference as a child of the original place.
            parentPlace.AddChildReference(subnetplace);
            
            // The visual edge belongs to this net, joins the passed place with the coarse
            // transition, and is tied to the new reference; the given points are copied in order.
            new_edge = new VisualEdge(this, subnetplace);
            new_edge.PlaceEnd = parentplace;
            new_edge.CoarseTransitionEnd = coarseTransition;
            new_edge.Direction = direction;

            if (edgePoints != null)
            {
                foreach (Point point in edgePoints)
                {
                    new_edge.Points.Add(point);
                }
            }

            this.AddEdge(new_edge);
            subnetplace.VisualEdge = new_edge;

            // This is the method's only return; failures surface as exceptions.
            return true;
        }

        /// <summary>
        /// Returns the first unused name in the net.
        /// </summary>
        /// <param name="NameBase">Base of the name.</param>
        /// <returns>First unused name in the net.</returns>
        private string GetNextName(string NameBase)
        {
            // Scans the node names of the whole tree, so numbering is global and fills gaps: with
            // Place1 and Place3 present the result is Place2.
            int Number = 1;
            PetriNet RootNet = this;

            while (RootNet.Parent != null)
            {
                RootNet = RootNet.Parent;
            }

            List<string> Names = new List<string>();
            List<string> Ids = new List<string>();
            GetElementNamesAndIds(RootNet, Names, Ids);

            while (Names.Contains(NameBase + Number.ToString()))
                Number++;

            return NameBase + Number.ToString();
        }

        /// <summary>
        /// The same search over net names instead of node names; SafeAdd uses it to name coarse
        /// transitions.
        /// </summary>
        private string GetNextNetName(string NameBase)
        {
            int Number = 1;
            PetriNet RootNet = this;

            while (RootNet.Parent != null)
            {
                RootNet = RootNet.Parent;
            }

            List<string> Names = new List<string>();
            List<string> Ids = new List<string>();
            GetNetNamesAndIds(RootNet, Names, Ids);

            while (Names.Contains(NameBase + Number.ToString()))
                Number++;

            return NameBase + Number.ToString();
        }

        /// <summary>
        /// Searches net ids rather than names, e.g. with n1 and n2 taken and base n the result is
        /// n3.
        /// </summary>
        private string GetNextNetId(string NameBase)
        {
            int Number = 1;
            PetriNet RootNet = this;

            while (RootNet.Parent != null)
            {
                RootNet = RootNet.Parent;
            }

            List<string> Names = new List<string>();
            List<string> Ids = new List<string>();
            GetNetNamesAndIds(RootNet, Names, Ids);

            while (Ids.Contains(NameBase + Number.ToString()))
                Number++;

            return NameBase + Number.ToString();
        }

        /// <summary>
        /// Creates a new transition in the net.
        /// </summary>
        /// <param name="Coordinates">Base coordinates of the transition.</param>
        /// <param name="orientation">Orientation of the transition.</param>
        public Transition AddTransition(Point Coordinates, TransitionOrientation orientation)
        {
            // Named Transition plus the smallest unused number across the tree.
            Transition new_trans = new Transition(this);
            new_trans.Coordinate = Coordinates;
            new_trans.Orientation = orientation;

            new_trans.Name = GetNextName("Transition");

            elements.Add(new_trans);

            return new_trans;
        }

        public void AddTransition(Transition transition)
        {
            elements.Add(transition);
        }

        public void AddColouredTransition(ColouredTransition transition)
        {
            elements.Add(transition);
        }

        public ColouredTransition AddColouredTransition(Point Coordinates, TransitionOrientation orientation)
        {
            ColouredTransition newTransition = new ColouredTransition(this);
            newTransition.Coordinate = Coordinates;
            newTransition.Orientation = orientation;

            newTransition.Name = GetNextName("CTransition");
            elements.Add(newTransition);

            return newTransition;
        }

        /// <summary>
        /// Creates edge between Source and Target. Points of the line are in Points.
        /// 
        /// </summary>
        /// <param name="Source">Source Node</param>
        /// <param name="Target">Target Node</param>
        /// <param name="Points">Points of the line.</param>
        public Edge AddEdge(Node Source, Node Target, List<Point> Points)
        {
            return this.AddEdge(false, Source, Target, Points);
        }

        /// <summary>
        /// Creates edge between Source and Target. Points of the line are in Points.
        /// 
        /// </summary>
        /// <param name="Source">Source Node</param>
        /// <param name="Target">Target Node</param>
        /// <param name="Points">Points of the line.</param>
        public Edge AddColouredEdge(Node Source, Node Target, List<Point> Points)
        {
            return this.AddEdge(true, Source, Target, Points);
        }

        /// <summary>
        /// Builds a plain or a coloured edge, sets its endpoints and copies the optional points one
        /// by one; a null list leaves the edge with no points. The types of source and target are
        /// not checked here.
        /// </summary>
        private Edge AddEdge(bool coloured, Node Source, Node Target, List<Point> Points)
        {
            Edge edge = null;
            if (!coloured)
            {
                edge = new Edge(this);
            }
            else
            {
                edge = new ColouredEdge(this);
            }
            edge.Source = Source;
            edge.Target = Target;
            if (Points != null)
            {
                foreach (Point p in Points)
                {
                    edge.Points.Add(p);
                }
            }

            elements.Add(edge);

            return edge;
        }

        /// <summary>
        /// Pre-order walk that collects the names and ids of this net and of every subnet below it.
        /// </summary>
        private void GetNetNamesAndIds(PetriNet RootNet, List<string> Names, List<string> Ids)
        {
            Names.Add(RootNet.Name);
            Ids.Add(RootNet.Id);
            foreach (PetriNet SubNet in RootNet.Subnets)
            {
                GetNetNamesAndIds(SubNet, Names, Ids);
            }
        }
        
        /// <summary>
        /// Adds a subnet.
        /// </summary>
        /// <returns>Added subnet.</returns>
        public PetriNet AddSubnet()
        {
            // Finds the smallest free name number, then the smallest free id number starting from
            // there, and uses the larger of the two so the name and the id share one suffix. For
            // example, with names Net1 and Net2 and ids n1 and n3 taken, the name search stops at
            // 3, the id search moves on to 4, and the result is Net4 with id n4.
            PetriNet RootNet = GetRootNet();

            List<string> Names = new List<string>();
            List<string> Ids = new List<string>();
            GetNetNamesAndIds(RootNet, Names, Ids);

            int nameN = 1;
            while (Names.Contains("Net" + nameN.ToString()))
                nameN++;

            int idN = nameN;
            while (Ids.Contains("n" + idN.ToString()))
                idN++;

            int N = System.Math.Max(nameN, idN);

            return AddSubnet("Net" + N.ToString(), "n" + N.ToString());
        }

        /// <summary>
        /// Adds a subnet.
        /// </summary>
        /// <param name="name">Name of the subnet</param>
        /// <param name="id">ID of the subnet</param>
        /// <returns>Added subnet</returns>
        public PetriNet AddSubnet(string name, string id)
        {
            // The name goes through the Name setter's check; setting Parent clears the new net's
            // own state-reward and sensitivity-parameter collections.
            PetriNet subnet = new PetriNet();
            subnet.Name = name;
            subnet.Id = id;
            subnet.Parent = this;

            // No coarse transition is created here; WritePNML needs one in this net attached to
            // the subnet, which AddCoarseTransition can add.
            Subnets.Add(subnet);

            return subnet;
        }

        public CoarseTransition AddCoarseTransition(Point coord, PetriNet net)
        {
            // The coarse transition is added without a name; SafeAdd is the path that names one.
            CoarseTransition trans = new CoarseTransition(this, net);
            trans.Coordinate = coord;
            elements.Add(trans);
            return trans;
        }

        /// <summary>
        /// Returns IdBase plus the smallest number unused among the element ids of the whole tree,
        /// edges included.
        /// </summary>
        private string GetNextId(string IdBase)
        {
            int number = 1;
            PetriNet RootNet = this;

            while (RootNet.Parent != null)
            {
                RootNet = RootNet.Parent;
            }

            List<string> Names = new List<string>();
            List<string> Ids = new List<string>();
            GetElementNamesAndIds(RootNet, Names, Ids);

            while (Ids.Contains(IdBase + number.ToString()))
            {
                number++;
            }

            return IdBase + number.ToString();
        }

        #region Add element with restrictions
        /// <summary>
        /// Adds an edge to the net.
        /// </summary>
        /// <param name="edge">Edge to add.</param>
        public void AddEdge(Edge edge)
        {
            // Added as given, with no id or name checks.
            elements.Add(edge);
        }
        #endregion

        /// <summary>
        /// Returns element from given location.
        /// </summary>
        /// <param name="Coordinates">Location of the element.</param>
        /// <returns>Element.</returns>
        public Element GetElement(Point Coordinates)
        {
            // Returns the first element in list order whose selection area holds the point, so
            // earlier-added elements win where areas overlap; null when none does, and subnets are
            // not searched.
            IEnumerator elemEnumerator = elements.GetEnumerator();

            while (elemEnumerator.MoveNext())
            {
                Element elem = (Element)elemEnumerator.Current;

                if (elem.InSelectionArea(Coordinates))
                    return elem;
            }

            return null;

        }

        /// <summary>
        /// Returns element from given location.
        /// </summary>
        /// <param name="Coordinates">Location of the element.</param>
        /// <returns>Element.</returns>
        public Element GetElementArea(Point Coordinates)
        {
            // The same search using the drawing area instead of the selection area.
            IEnumerator elemEnumerator = elements.GetEnumerator();

            while (elemEnumerator.MoveNext())
            {
                Element elem = (Element)elemEnumerator.Current;

                if (elem.InDrawingArea(Coordinates))
                    return elem;
            }

            return null;
        }

        /// <summary>
        /// Clones the net and gives a deep copy of it. No references will reference the original net.
        /// </summary>
        /// <returns>Deep copy of the net.</returns>
        public object Clone()
        {
            // Everything reachable from this net is serialized and rebuilt together, including its
            // parent chain, its subnets and the elements' references back to their nets.
            MemoryStream ms = new MemoryStream();
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(ms, this);
            ms.Position = 0;
            object retobject = bf.Deserialize(ms);
            ms.Close();
            return retobject;
        }

        #region Private functions
        /// <summary>
        /// Checks if Id exists within petri net's Ids. This is used when create new element.
        /// </summary>
        /// <param name="id">Id to check.</param>
        /// <returns>If exists return true else false.</returns>
        private bool ElementIdExist(string id)
        {
            // Checks the ids of every element in the tree, edges included, whereas
            // ElementNameExist checks node names only.
            PetriNet RootNet = this;

            while (RootNet.Parent != null)
            {
                RootNet = RootNet.Parent;
            }

            List<string> Names = new List<string>();
            List<string> Ids = new List<string>();
            GetElementNamesAndIds(RootNet, Names, Ids);
            return Ids.Contains(id);
        }

        /// <summary>
        /// Checks if name exists within petri net's names. This is used when create new element.
        /// </summary>
        /// <param name="name">Name to check.</param>
        /// <returns>If exists return true else false.</returns>
        private bool ElementNameExist(string name)
        {
            PetriNet RootNet = this;

            while (RootNet.Parent != null)
            {
                RootNet = RootNet.Parent;
            }

            List<string> Names = new List<string>();
            List<string> Ids = new List<string>();
            GetElementNamesAndIds(RootNet, Names, Ids);
            return Names.Contains(name);
        }

        /// <summary>
        /// Find out all names and Ids in the net.
        /// </summary>
        /// <param name="RootNet">Net to start with.</param>
        /// <param name="Names">List of names. Result unsorted array.</param>
        /// <param name="Ids">List of Ids. Result unsorted array.</param>
        private void GetElementNamesAndIds(PetriNet RootNet, List<string> Names, List<string> Ids)
        {

            // Only nodes contribute names, but every element contributes its id; both lists are
            // filled in pre-order down through the subnets.
            foreach (Element tempElem in RootNet.Elements)
            {
                if (tempElem is Node)
                {
                    Names.Add((tempElem as Node).Name);
                }
                Ids.Add(tempElem.Id);
            }

            foreach (PetriNet SubNet in RootNet.Subnets)
            {
                GetElementNamesAndIds(SubNet, Names, Ids);
            }
        }
        #endregion


        /// <summary>
        /// Adds an element to a net.
        /// </summary>
        /// <param name="ElementToAdd">Element to add.</param>
        public void SafeAdd(Element ElementToAdd)
        {
            // A coarse transition always gets a fresh name from the net-name search, e.g. Net3
            // when Net1 and Net2 are taken; its id is left as it is.
            if (ElementToAdd is CoarseTransition)
            {
                (ElementToAdd as CoarseTransition).Name = this.GetNextNetName("Net");
            }
            else if ((ElementToAdd is Node) && (!((ElementToAdd as Node).HasReference())) && this.ElementIdExist(ElementToAdd.Id))
            {
                // A node that is not a reference and whose id is already used anywhere in the tree
                // gets a new id; reference nodes and edges keep theirs.
                ElementToAdd.GetNewID();
            }
            elements.Add(ElementToAdd);
        }

        /// <summary>
        /// Returns a Node from its Id.
        /// </summary>
        /// <param name="id">ID of the Node.</param>
        /// <returns>Node.</returns>
        public bool GetNodeById(string id, out Node node)
        {
            // Searches this level first, then every subnet in order.
            bool found = false;
            node = null;

            foreach (Element elem in elements)
            {
                if (elem is Node)
                {
                    Node tempNode = (elem as Node);
                    if (tempNode.Id == id)
                    {
                        node = tempNode;
                        found = true;
                        break;
                    }
                }
            }

            // The subnet loop runs even after a local match, and a match found in a subnet
            // replaces it and returns at once.
            foreach (PetriNet tempPn in subnets)
            {
                Node tempNode;
                if (tempPn.GetNodeById(id, out tempNode))
                {
                    node = tempNode;
                    return true;
                }
            }

            return found;
        }

        #region Reset the Petri net

        /// <summary>
        /// Resets the Petri net to its original form.
        /// </summary>
        public void ResetNet()
        {
            // Resets the whole tree starting from the root, whichever level it is called on.
            ResetNet(true);
        }

        /// <summary>
        /// Resets the Petri net to its orginal form.
        /// </summary>
        /// <param name="upDirection">True if we search for the RootNet, False if we have the RootNet</param>
        private void ResetNet(bool upDirection)
        {
            if (upDirection)
            {
                GetRootNet().ResetNet(false);
                return;
            }

            // Logic time goes back to 0 before the elements reset, then each subnet resets the
            // same way.
            this.ResetLogicTime();

            foreach (Element elem in elements)
            {
                elem.Reset();
            }

            foreach (PetriNet pNet in Subnets)
            {
                pNet.ResetNet(false);
            }
        }
        #endregion

        /// <summary>
        /// Returns the name of the net.
        /// </summary>
        /// <returns>Name of the net.</returns>
        public override string ToString()
        {
            return name;
        }

        #region Write into PNML file

        /// <summary>
        /// Returns the nodes, which are not part of a reference.
        /// </summary>
        /// <param name="place">True if the places sholud be returned, false if the transitions should be returned.</param>
        /// <returns>Nodes of the net, which are not part of a reference.</returns>
        public List<Node> GetNonReferencedNodes(bool place)
        {
            // Scans only this level: true collects places and false collects Transition instances,
            // in both cases skipping nodes for which HasReference is true.
            List<Node> returnList = new List<Node>();

            foreach (Element el in elements)
            {
                if (((el is Place) && place) || ((el is Transition) && !place))
                {
                    if (!((el as Node).HasReference()))
                    {
                        returnList.Add(el as Node);
                    }
                }
            }

            return returnList;
        }

        public CoarseTransition FindCoarseTransition(PetriNet pnet)
        {
            // Searches only this level; returns null when no coarse transition here is attached to
            // the given net.
            foreach (Element elem in elements)
            {
                if (elem is CoarseTransition)
                {
                    if ((elem as CoarseTransition).AttachedNet == pnet)
                    {
                        return (elem as CoarseTransition);
                    }
                }
            }

            return null;
        }

        public PetriNet GetRootNet()
        {
            // Climbs Parent links; a net without a parent is its own root.
            PetriNet constructPN = this;
            while (constructPN.Parent != null)
            {
                constructPN = constructPN.Parent;
            }
            return constructPN;
        }

        public List<Edge> GetNonVisualEdges()
        {
            // Collects edges of positive weight from this level and all subnets, so zero-weight
            // edges are left out.
            List<Edge> returnList = new List<Edge>();

            foreach (Element el in Elements)
            {
                
                Edge edge = el as Edge;
                if ((edge != null) && (edge.Weight > 0))
                {
                    returnList.Add(edge);
                }
            }

            foreach (PetriNet pnet in Subnets)
            {
                returnList.AddRange(pnet.GetNonVisualEdges());
            }

            return returnList;
        }

        public List<Transition> GetTransitions()
        {
            // Pre-order collection over the tree: this level's transitions first, then each
            // subnet's in turn; the coloured and place variants below work the same way.
            List<Transition> returnList = new List<Transition>();

            foreach (Element el in Elements)
            {
                if (el is Transition)
                {
                    returnList.Add(el as Transition);
                }
            }

            foreach (PetriNet pnet in Subnets)
            {
                returnList.AddRange(pnet.GetTransitions());
            }

            return returnList;
        }

        public List<ColouredTransition> GetColouredTransitions()
        {
            List<ColouredTransition> returnList = new List<ColouredTransition>();

            foreach (Element el in Elements)
            {
                if (el is ColouredTransition)
                {
                    returnList.Add(el as ColouredTransition);
                }
            }

            foreach (PetriNet pnet in Subnets)
            {
                returnList.AddRange(pnet.GetColouredTransitions());
            }

            return returnList;
        }

        public List<Place> GetPlaces()
        {
            List<Place> returnList = new List<Place>();

            foreach (Element el in Elements)
            {
                if (el is Place)
                {
                    returnList.Add(el as Place);
                }
            }

            foreach (PetriNet pnet in Subnets)
            {
                returnList.AddRange(pnet.GetPlaces());
            }

            return returnList;
        }

        public List<ColouredPlace> GetColouredPlaces()
        {
            List<ColouredPlace> returnList = new List<ColouredPlace>();

            foreach (Element el in Elements)
            {
                if (el is ColouredPlace)
                {
                    returnList.Add(el as ColouredPlace);
                }
            }

            foreach (PetriNet pnet in Subnets)
            {
                returnList.AddRange(pnet.GetColouredPlaces());
            }

            return returnList;
        }

        public List<Place> GetNonVisualPlaces()
        {
            // Takes the places for which HasParentReference is false, from this level and all
            // subnets.
            List<Place> returnList = new List<Place>();

            foreach (Element el in Elements)
            {
                Place place = el as Place;
                if ((place != null) && (!place.HasParentReference()))
                {
                    returnList.Add(el as Place);
                }
            }

            foreach (PetriNet pnet in Subnets)
            {
                returnList.AddRange(pnet.GetNonVisualPlaces());
            }

            return returnList;
        }

        public NetType GetNetType()
        {
            return new NetType(this);
        }

        public void WritePNML(XmlWriter writer)
        {
            // The root writes its settings and declarations before its elements and subnets.
            if (this.Parent == null)
            {
                // The tool-specific block is written only when at least one settings collection is
                // non-empty or a current sensitivity configuration is set, so a net with no such
                // settings writes none.
                if((this.stateRewardConfigurationCollection != null && this.stateRewardConfigurationCollection.Count > 0 )|| 
                    (this.eventRewardConfigurationCollection != null && this.eventRewardConfigurationCollection.Count > 0) ||
                    (this.sensitivityNetParameterCollection != null && this.sensitivityNetParameterCollection .Count > 0) || 
                    (this.sensitivityConfigurationCollection != null && this.sensitivityConfigurationCollection.Count > 0) ||
                    (this.complexRewardConfigurationCollection != null && this.complexRewardConfigurationCollection.Count > 0 ) ||
                    (this.mtffFailureConfigurationCollection != null && this.mtffFailureConfigurationCollection.Count > 0 ) ||
                    this.currentSensitivityConfiguration != null)
                {
                    XmlHelper.WriteToolspecificStart(writer);


                    // Each collection is serialized with XmlSerializer and wrapped in its own tag,
                    // in a fixed order: state rewards, event rewards, complex rewards, failure
                    // settings, sensitivity parameters, sensitivity configurations.
                    if (this.stateRewardConfigurationCollection != null &&
                        this.stateRewardConfigurationCollection.Count > 0)
                    {
                        this.InsertXmlFromObject(writer, this.stateRewardConfigurationCollection, "reward-configs");
                    }
                    if (this.eventRewardConfigurationCollection != null &&
                        this.eventRewardConfigurationCollection.Count > 0)
                    {
                        this.InsertXmlFromObject(writer, this.eventRewardConfigurationCollection, "event-reward-configs");
                    }

                    if (this.complexRewardConfigurationCollection != null &&
                        this.complexRewardConfigurationCollection.Count > 0)
                    {
                        this.InsertXmlFromObject(writer, this.complexRewardConfigurationCollection, "complex-reward-configs");
                    }

                    if (this.mtffFailureConfigurationCollection != null && this.mtffFailureConfigurationCollection.Count > 0)
                    {
                        this.InsertXmlFromObject(writer, this.mtffFailureConfigurationCollection, "mtff-failure-configs");
                    }

                    if (this.sensitivityNetParameterCollection != null &&
                        this.sensitivityNetParameterCollection.Count > 0)
                    {
                        this.InsertXmlFromObject(writer, this.sensitivityNetParameterCollection, "sensitivity-parameters");
                    }

                    if (this.sensitivityConfigurationCollection != null &&
                        this.sensitivityConfigurationCollection.Count > 0)
                    {
                        this.InsertXmlFromObject(writer, this.SensitivityConfigurationCollection, "sensitivity-configs");
                    }

                    if (this.currentSensitivityConfiguration != null)                       
                    {
                        // Only the configuration's name is written, not its contents.
                        writer.WriteElementString("current-sensitivity-config", this.currentSensitivityConfiguration.Name);
                    }

                    XmlHelper.WriteToolspecificEnd(writer);
                }

                // At the root the getter creates the data when needed, so this block is written
                // for every root; single token types, complex token types and variables follow in
                // that order inside declaration, structure and declarations.
                if (this.ColouredNetData != null)
                {
                    writer.WriteStartElement("declaration");
                    writer.WriteStartElement("structure");
                    writer.WriteStartElement("declarations");
                    foreach (ColouredSingleTokenType tokenType in this.ColouredNetData.SingleTokenTypes)
                    {
                        tokenType.WritePNML(writer);
                    }
                    foreach (ColouredDescartesTokenType complexTokenType in this.ColouredNetData.ComplexTokenTypes)
                    {
                        complexTokenType.WritePNML(writer);
                    }
                    foreach (Variable variable in this.ColouredNetData.Variables)
                    {
                        variable.WritePNML(writer);
                    }
                    
                    // Closes declarations, structure and declaration, in reverse order of opening.
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
            }
            else // If this is the Subnet
            {
                // A subnet opens a page carrying its id, and its tool-specific block holds the
                // parent's coarse transition attached to this net; the parent must contain such a
                // transition, or FindCoarseTransition returns null and the call on it throws.
                writer.WriteStartElement("page");
                writer.WriteAttributeString("id", this.Id);
                XmlHelper.WriteToolspecificStart(writer);
                this.Parent.FindCoarseTransition(this).WritePNML(writer);
                XmlHelper.WriteToolspecificEnd(writer);
            }

            // Writes the elements 
            foreach (Element elem in Elements)
            {
                // Elements are written before subnets, and a subnet's page stays open while its
                // own subnets are written, so the pages nest like the hierarchy.
                elem.WritePNML(writer);
            }

            // Write SubNets 
            foreach (PetriNet subNet in Subnets)
            {
                subNet.WritePNML(writer);
            }

            // Closes the page opened above; the root opened no wrapping element in this method.
            if (this.Parent != null)
                writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the xml representation of a specified object into the writer, wrapped in the given tag.
        /// </summary>
        /// <param name="writer">Writer to write into.</param>
        /// <param name="collection">Object to hold in the result xml.</param>
        /// <param name="tag">Name of the wrapping element.</param>
        private void InsertXmlFromObject(XmlWriter writer, object collection, string tag)
        { 
            // Serializes the object to a string without an XML declaration, which could not appear
            // in the middle of a document, then reads it back and copies it into the outer writer
            // inside the given tag.
            StringBuilder xmlString = new StringBuilder();
            using (XmlWriter xmlwriter2 = XmlWriter.Create(xmlString, new XmlWriterSettings() { OmitXmlDeclaration = true }))
            {
                var serializer = new System.Xml.Serialization.XmlSerializer(collection.GetType());
                serializer.Serialize(xmlwriter2, collection);
            }
            using (StringReader reader = new StringReader(xmlString.ToString()))
            {
                using (XmlReader xmlreader2 = XmlReader.Create(reader))
                {
                    writer.WriteStartElement(tag);
                    // With the second argument false, default attributes from a schema are not
                    // copied.
                    writer.WriteNode(xmlreader2, false);
                    writer.WriteEndElement();
                }
            }
        }
        #endregion
    }
}
